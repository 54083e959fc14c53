// Stand-in for the Dynamics NAV Windows client's add-in framework: only the types and members FormTweaker uses.
using System;
using System.Windows.Forms;

namespace Microsoft.Dynamics.Framework.UI.Extensibility
{
    public class ControlAddInExportAttribute : Attribute
    {
        /// <summary>
        /// The name argument is discarded here; the client's attribute keeps it as the add-in's
        /// name.
        /// </summary>
        public ControlAddInExportAttribute(string name)
        {
        }
    }

    public class ApplicationVisibleAttribute : Attribute
    {
    }
}

namespace Microsoft.Dynamics.Framework.UI.Extensibility.WinForms
{
    public abstract class WinFormsControlAddInBase
    {
        Control _control;

        public Control Control
        {
            get
            {
                return _control ?? (_control = CreateControl());
            }
        }

        protected abstract Control CreateControl();
    }
}

namespace Microsoft.Dynamics.Framework.UI.WinForms.Controls
{
    public class CaptionLabel : Label
    {
    }
}
