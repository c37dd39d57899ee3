// Stand-in for System.Windows.Forms' ErrorProvider, compiled into the program off Windows only.
// Mono's ErrorProvider adds a window to the parent's Controls for every control it is asked
// about, even to clear an error that was never set; walking Controls and clearing each one then
// never ends. This one hands on to Mono's only for controls that have been given an error.
extern alias swf;

using System.Collections.Generic;
using System.ComponentModel;

namespace System.Windows.Forms
{
    public class ErrorProvider : swf::System.Windows.Forms.ErrorProvider
    {
        private readonly HashSet<Control> m_Marked = new HashSet<Control>();

        public ErrorProvider(IContainer container) : base(container)
        {
        }

        public new void SetError(Control control, string value)
        {
            if (value != "" || m_Marked.Contains(control))
            {
                m_Marked.Add(control);
                base.SetError(control, value);
            }
        }
    }
}
