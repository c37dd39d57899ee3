/*
 * Builds a fixed-size modal WinForms dialog with a prompt, a text box pre-filled from value, a red
 * error line and OK/Cancel buttons. It returns the dialog result and copies the final text back
 * through value. The validation delegate runs inside the FormClosing handler, and only when the
 * closing result is OK. Any other way of closing skips validation entirely.
 */
using System.Windows.Forms;

namespace TriggerBoxConfiguration
{
    /// <summary>
    /// Receives the current text-box contents. It returns an empty string to accept, or the message
    /// to show beneath the box.
    /// </summary>
    public delegate string InputBoxValidation(string errorMessage);

    /// <summary>
    /// A modal dialog asking for one line of text. OK is accepted only when the validation returns
    /// an empty string; any other answer is shown in the dialog, which stays open.
    /// </summary>
    public class InputBox
    {
        public static DialogResult Show(string title, string promptText, ref string value,
            InputBoxValidation validation)
        {
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Label errorLabel = new Label();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            textBox.Text = value;
            errorLabel.ForeColor = System.Drawing.Color.Red;
            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            label.SetBounds(12, 12, 372, 16);
            textBox.SetBounds(12, 34, 372, 22);
            errorLabel.SetBounds(12, 62, 372, 16);
            buttonOk.SetBounds(228, 86, 75, 26);
            buttonCancel.SetBounds(309, 86, 75, 26);

            form.ClientSize = new System.Drawing.Size(396, 124);
            form.Controls.AddRange(new Control[] { label, textBox, errorLabel, buttonOk, buttonCancel });
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;
            // Pressing OK or Enter sets form.DialogResult to OK and starts closing. Setting
            // e.Cancel keeps the dialog open with the message visible, so the user can edit the
            // text and press OK again.
            form.FormClosing += (sender, e) =>
            {
                if (form.DialogResult == DialogResult.OK)
                {
                    errorLabel.Text = validation(textBox.Text);
                    e.Cancel = errorLabel.Text != "";
                }
            };

            DialogResult dialogResult = form.ShowDialog();
            // value receives the edited text whatever the result, including Cancel.
            value = textBox.Text;
            // Read the text before disposing, because disposing the form also disposes its child
            // controls.
            form.Dispose();
            return dialogResult;
        }
    }
}
