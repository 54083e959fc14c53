/*
 * Restyles the form that hosts this control add-in once the add-in's window handle exists. The
 * form becomes borderless, 600 by 150, centred on its screen, 90% opaque and left out of the
 * taskbar. SetControlBackColor walks the form's control tree to recolour and resize controls, and
 * hooks MouseDown so a left press on most controls drags the whole window. ControlAddInReady is
 * raised after each handle creation.
 */
using Microsoft.Dynamics.Framework.UI.Extensibility;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;
using Microsoft.Dynamics.Framework.UI.WinForms.Controls;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TechDays2014.Test
{
    [ControlAddInExport("Contoso Form Tweaker")]
    public class FormTweaker : WinFormsControlAddInBase
    {
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [ApplicationVisible]
        public event MethodInvoker ControlAddInReady;

        Control _control;
        Form _form;
        /// <summary>
        /// The form last passed through SetControlBackColor, kept so a form is only restyled once.
        /// </summary>
        Form _styledForm;

        /// <summary>
        /// Tells Windows a left press happened on the title bar (the caption hit-test value).
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        public Form Form
        {
            get
            {
                return _form;
            }
        }

        /// <summary>
        /// Releasing the mouse capture and then posting a caption press makes Windows start its own
        /// window move, even though the form has no border.
        /// </summary>
        void MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) //if holding the left mouse button
            {
                ReleaseCapture(); //Release the mouse "key"
                SendMessage(_form.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0); //Fire a virtual mouse drag to the parent form     
            }
        }

        void SetControlBackColor(Control control, Color color)
        {
            if (control.Name == "MenuContentPane")
            {
                control.Visible = false;
            }

            if (control.GetType() == typeof(CaptionLabel))
                control.ForeColor = Color.White;

            // IsSubclassOf is false for the exact base type, so only types derived from Label are
            // restyled here.
            if (control.GetType().IsSubclassOf(typeof(Label)))
            {
                control.Font = new Font("Segoe UI Light", 14f);
                control.Dock = DockStyle.None;
                control.AutoSize = false;
                control.Parent.Dock = DockStyle.None;
                // Moves the label up 12 pixels from its current spot on every call, so this must
                // not run twice on the same form.
                control.Top -= 12;
            }

            // Text boxes stay white. Every other control takes the colour that was passed in.
            if (control.GetType().IsSubclassOf(typeof(TextBox)))
            {
                control.Dock = DockStyle.None;
                control.Parent.Dock = DockStyle.None;
                control.BackColor = Color.White;
                control.ForeColor = Color.DodgerBlue;
                control.Parent.BackColor = Color.White;
                control.Parent.AutoSize = false;
                control.Parent.Height += 8;
                control.AutoSize = false;
                control.Height += 8;
                control.Width = 80;
            }
            else control.BackColor = color;

            if (control.GetType().IsSubclassOf(typeof(Button)))
            {
                (control as Button).FlatStyle = FlatStyle.Flat;

                control.BackColor = Color.RoyalBlue;
                (control as Button).FlatAppearance.BorderSize = 0;
                control.ForeColor = Color.White;
                control.Font = new Font("Segoe UI Light", 14f);
                // Centres the button from its width before it grows. For example, a 600 wide
                // parent and a 100 wide button give Left 250; after Width += 24 the button sits 12
                // pixels right of centre.
                control.Left = (control.Parent.Width / 2) - (control.Width / 2);
                control.Dock = DockStyle.None;
                control.AutoSize = false;
                control.Height += 8;
                control.Width += 24;

                // The button's parent gets the drag handler instead of the button, so clicks still
                // reach the button.
                control.Parent.MouseDown += MouseDown;
            }
            else control.MouseDown += MouseDown;

            // Recursion styles every descendant with the same colour.
            foreach (Control c in control.Controls)
                SetControlBackColor(c, color);
        }

        protected override System.Windows.Forms.Control CreateControl()
        { 
            _control = new Control();
            // A zero height keeps the add-in from taking visible space on the form.
            _control.Height = 0;
           	
            // FindForm only returns the form once the control is attached, so the work waits for
            // handle creation.
            _control.HandleCreated += delegate(object sender, EventArgs args)
            {
                _form = _control.FindForm();
                if (_form != null)
                {
                    // The form stays hidden while it is restyled and moved.
                    _form.Visible = false;
                    _form.FormBorderStyle = FormBorderStyle.None;

                    _form.Width = 600;
                    _form.Height = 150;

                    // Example: a 1920 pixel wide screen gives Left = 960 - 300 = 660.
                    _form.Left = Screen.FromControl(_form).Bounds.Width / 2 - _form.Width / 2;
                    _form.Top = Screen.FromControl(_form).Bounds.Height / 2 - _form.Height / 2;

                    // The size changes are cumulative, so running them again would shift the
                    // controls a second time.
                    if (_styledForm != _form) //ShowInTaskbar below recreates the handles, so this runs again
                        SetControlBackColor(_form, Color.CornflowerBlue);
                    _styledForm = _form;

                    _form.Opacity = 0.9;

                    _form.ShowInTaskbar = false;
                    _form.Visible = true;
                    _form.Activate();
                    _form.BringToFront();
                }

                // This runs on every handle creation, so subscribers may be called more than once.
                if (ControlAddInReady != null)
                    ControlAddInReady();
            };

            return _control;
        }

    }
}
