using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TriggerBoxConfiguration.Tests
{
    public class StartTests : IDisposable
    {
        readonly string m_Devices = Path.Combine(Path.GetTempPath(), "tbtest-" + Guid.NewGuid().ToString("N"));
        MainForm m_Form;

        public StartTests()
        {
            Directory.CreateDirectory(m_Devices);
            Environment.SetEnvironmentVariable("PORTLIBRARY_DEVICES", m_Devices);
            m_Form = Ui.Run(() => { MainForm form = new MainForm(); form.Show(); return form; });
        }

        public void Dispose()
        {
            Ui.Run(() => m_Form.Close());
            Directory.Delete(m_Devices, true);
        }

        [Fact]
        public void StartsDisconnectedWithEditorsDisabled()
        {
            Ui.WaitFor(() => m_Form.Text.StartsWith("TriggerBox Plus Configuration "));
            Ui.Run(() =>
            {
                Assert.Equal("TriggerBox Plus Configuration " + typeof(MainForm).Assembly.GetName().Version.ToString(3), m_Form.Text);
                Assert.Equal("Disconnected", Ui.Field<Label>(m_Form, "Connection_Status").Text);
                foreach (string name in new[] { "btnApply", "btnDefault", "gbEthernet", "gbWiFi", "gbBitSettings" })
                {
                    Assert.False(Ui.Field<Control>(m_Form, name).Enabled, name);
                }
            });
        }

        [Fact]
        public void ShowMeMessageRestoresMinimizedWindow()
        {
            Ui.Run(() => m_Form.WindowState = FormWindowState.Minimized);
            Ui.WaitFor(() => m_Form.WindowState == FormWindowState.Minimized);
            Ui.Run(() =>
            {
                Message message = Message.Create(m_Form.Handle, NativeMethods.WM_SHOWME, IntPtr.Zero, IntPtr.Zero);
                object[] args = { message };
                typeof(MainForm).GetMethod("WndProc", System.Reflection.BindingFlags.Instance
                    | System.Reflection.BindingFlags.NonPublic).Invoke(m_Form, args);
            });
            Ui.WaitFor(() => m_Form.WindowState == FormWindowState.Normal);
        }
    }
}
