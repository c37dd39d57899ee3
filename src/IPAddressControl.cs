using System.Windows.Forms;

namespace TriggerBoxConfiguration
{
    /// <summary>
    /// Entry field for an IPv4 address; its Text is the dotted form.
    /// </summary>
    public class IPAddressControl : TextBox
    {
    }
}
