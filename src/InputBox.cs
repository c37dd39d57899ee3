using System.Windows.Forms;

namespace TriggerBoxConfiguration
{
    /// <summary>
    /// Takes and returns a message string, so the same delegate type can pass back an error text
    /// for the input box to show.
    /// </summary>
    public delegate string InputBoxValidation(string errorMessage);
}
