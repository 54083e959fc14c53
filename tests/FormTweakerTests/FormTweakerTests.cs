/*
 * Exercises FormTweaker through the page that Program.CreatePage builds, so controls are picked by
 * their position in page.Controls, which follows the AddRange order there: 1 is the action panel,
 * 2 the field panel, 4 the caption label. Each test shows the page before checking anything, then
 * inspects the restyled form, the ControlAddInReady count, or the lines written to a log file
 * whose path is passed through the USER32_LOG environment variable.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NavClient;
using TechDays2014.Test;
using Xunit;

namespace FormTweakerTests
{
    public class FormTweakerTests
    {
        [Fact]
        public void ShowingThePageRestylesIt()
        {
            FormTweaker addIn = new FormTweaker();
            using (Form page = Program.CreatePage(addIn))
            {
                page.Show();
                Rectangle screen = Screen.FromControl(page).Bounds;
                Control caption = page.Controls[4], field = page.Controls[2].Controls[0];
                Button action = (Button)page.Controls[1].Controls[0];
                Assert.Same(page, addIn.Form);
                Assert.Equal(FormBorderStyle.None, page.FormBorderStyle);
                // The expected rectangle is centred on the screen: on a 1920 by 1080 screen it is
                // x 660, y 465, 600 wide and 150 high.
                Assert.Equal(new Rectangle(screen.Width / 2 - 300, screen.Height / 2 - 75, 600, 150), page.Bounds);
                Assert.Equal(0.9, page.Opacity);
                // Passes only when both the taskbar entry and the MenuContentPane panel are
                // hidden.
                Assert.False(page.ShowInTaskbar || page.Controls["MenuContentPane"].Visible);
                // The arrays are compared position by position, so each expected value pairs with
                // the property in the same slot, for example -12 with the caption's Top and
                // CornflowerBlue with the action panel's BackColor.
                Assert.Equal(new object[] { -12, Color.White, 14f, Color.White, Color.DodgerBlue, 80, FlatStyle.Flat, Color.RoyalBlue, Color.CornflowerBlue },
                    new object[] { caption.Top, caption.ForeColor, caption.Font.Size, field.BackColor, field.ForeColor, field.Width, action.FlatStyle, action.BackColor, action.Parent.BackColor });
            }
        }

        [Fact]
        public void ControlAddInReadyIsRaisedWithAndWithoutAPage()
        {
            int ready = 0;
            FormTweaker addIn = new FormTweaker();
            addIn.ControlAddInReady += delegate { ready++; };
            using (Form page = Program.CreatePage(addIn))
            {
                page.Show();
                // With a page any nonzero count passes.
                Assert.NotEqual(0, ready);
            }

            ready = 0;
            FormTweaker alone = new FormTweaker();
            alone.ControlAddInReady += delegate { ready++; };
            // Reading Handle forces the control's window to exist with no form around it, and the
            // test expects exactly one ControlAddInReady from that.
            Assert.NotEqual(IntPtr.Zero, alone.Control.Handle);
            Assert.Equal(1, ready);
            Assert.Null(alone.Form);
        }

        [Fact]
        public void OnlyALeftButtonPressStartsTheDrag()
        {
            // GetTempFileName creates the file empty, which is what the right-button check
            // compares against.
            string log = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("USER32_LOG", log);
            // OnMouseDown is protected, so reflection raises the press on the text box without a
            // real click.
            MethodInfo press = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
            using (Form page = Program.CreatePage(new FormTweaker()))
            {
                page.Show();
                Control field = page.Controls[2].Controls[0];
                press.Invoke(field, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                Assert.Equal("", File.ReadAllText(log));
                press.Invoke(field, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                // Exactly one line is expected, and it carries the page's handle rather than the
                // text box's.
                Assert.Equal(new[] { "SendMessage " + page.Handle + " 0xA1 2 0" }, File.ReadAllLines(log));
            }
        }
    }
}
