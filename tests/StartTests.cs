/*
 * Checks the main form right after it opens with no device plugged in, and how it reacts to the
 * custom show-me window message; every form access goes through Ui.Run because the form lives on
 * the shared UI thread.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace TriggerBoxConfiguration.Tests
{
    public class StartTests : FormTest
    {
        [Fact]
        public void StartsDisconnectedWithEditorsDisabled()
        {
            Ui.WaitFor(() => m_Form.Text.StartsWith("TriggerBox Plus Configuration "));
            Ui.Run(() =>
            {
                Assert.Equal("TriggerBox Plus Configuration " + typeof(MainForm).Assembly.GetName().Version.ToString(3), m_Form.Text);
                Assert.Equal("Disconnected", Get<Label>("Connection_Status").Text);
                foreach (string name in new[] { "btnApply", "btnDefault", "gbEthernet", "gbWiFi", "gbBitSettings" })
                {
                    Assert.False(Get<Control>(name).Enabled, name);
                }
            });
        }

        [Fact]
        public void ShowMeMessageRestoresMinimizedWindow()
        {
            Ui.Run(() => m_Form.WindowState = FormWindowState.Minimized);
            Ui.WaitFor(() => m_Form.WindowState == FormWindowState.Minimized);
            // WndProc is protected, so the message is delivered by reflection on the UI thread,
            // where the form's Handle is also read.
            Ui.Run(() => Ui.Call(m_Form, "WndProc",
                Message.Create(m_Form.Handle, NativeMethods.WM_SHOWME, IntPtr.Zero, IntPtr.Zero)));
            Ui.WaitFor(() => m_Form.WindowState == FormWindowState.Normal);
        }
    }
}
