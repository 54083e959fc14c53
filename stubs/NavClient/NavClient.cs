// Stand-in for the Dynamics NAV Windows client: hosts the add-in on a page, binds ControlAddInReady and shows the page.
using System;
using System.Windows.Forms;
using Microsoft.Dynamics.Framework.UI.WinForms.Controls;
using TechDays2014.Test;

namespace NavClient
{
    public class NavTextBox : TextBox
    {
    }

    public class NavButton : Button
    {
    }

    public static class Program
    {
        public static Form CreatePage(FormTweaker addIn)
        {
            Panel field = new Panel { Dock = DockStyle.Top };
            field.Controls.Add(new NavTextBox());
            Panel action = new Panel { Dock = DockStyle.Top };
            action.Controls.Add(new NavButton { Text = "OK" });

            Form page = new Form();
            page.Controls.AddRange(new Control[] { addIn.Control, action, field, new Panel { Name = "MenuContentPane", Dock = DockStyle.Top }, new CaptionLabel { Text = "Customer", Dock = DockStyle.Top } });
            return page;
        }

        [STAThread]
        static void Main()
        {
            FormTweaker addIn = new FormTweaker();
            addIn.ControlAddInReady += delegate { Console.WriteLine("ControlAddInReady"); };
            Application.Run(CreatePage(addIn));
        }
    }
}
