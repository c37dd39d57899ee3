/*
 * Edits the connected form against simulated boxes and checks what reaches the box. Writes picks
 * the write lines out of what the box received, so a test can show that validation or a refused
 * write stopped the tool before it wrote or restarted. ProductionToolTests turns the form into the
 * production tool through a private flag to test serial-number editing. It also starts a renamed
 * copy of the program to check the title that copy chooses.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TriggerBoxConfiguration.Tests
{
    public class EditTests : FormTest
    {
        /// <summary>Refuses to store the Ethernet mode and the serial number.</summary>
        internal class RefusingDevice : TriggerBoxDevice.Device
        {
            public RefusingDevice(string folder) : base(folder) { }

            /// <summary>
            /// A write to ethmode or sn gets ERR before the base could store it, so the box keeps
            /// its old value. Every other line, reads included, gets the base answer.
            /// </summary>
            protected override string Answer(string line)
            {
                return line.StartsWith("ethmode;") || line.StartsWith("sn;") ? "ERR" : base.Answer(line);
            }
        }

        void Check(string radioButton)
        {
            Get<RadioButton>(radioButton).Checked = true;
        }

        string[] Writes()
        {
            // The box's thread adds to Received under this same lock. Reads arrive as a bare name
            // such as ethip and writes as name;value, so the lines with a semicolon are the
            // writes.
            lock (m_Device.Received)
            {
                return m_Device.Received.Where(line => line.Contains(";")).ToArray();
            }
        }

        [Fact]
        public void EthernetAndWiFiAreExclusiveAndShowTheirIPFieldByMode()
        {
            Plug();
            WaitForStatus("Connected");
            // Static Ethernet turns WiFi off, and an access point turns Ethernet off, leaving
            // ipEthernet visible but disabled. WiFi as a station hides ipWiFi. A DHCP-client
            // Ethernet turns WiFi off again and hides ipEthernet.
            Ui.Run(() =>
            {
                Check("rbEthernetStatic");
                Assert.True(Get<RadioButton>("rbWiFiOff").Checked);
                Assert.True(Get<IPAddressControl>("ipEthernet").Enabled);
                Assert.False(Get<IPAddressControl>("ipWiFi").Enabled);
                Assert.False(Get<TextBox>("tbWiFiSSID").Enabled);

                Check("rbWiFiAP");
                Assert.True(Get<RadioButton>("rbEthernetOff").Checked);
                Assert.False(Get<IPAddressControl>("ipEthernet").Enabled);
                Assert.True(Get<IPAddressControl>("ipEthernet").Visible);
                Assert.True(Get<IPAddressControl>("ipWiFi").Enabled);
                Assert.True(Get<TextBox>("tbWiFiSSID").Enabled);

                Check("rbWiFiSTA");
                Assert.False(Get<IPAddressControl>("ipWiFi").Visible);

                Check("rbEthernetDHCPc");
                Assert.True(Get<RadioButton>("rbWiFiOff").Checked);
                Assert.False(Get<IPAddressControl>("ipEthernet").Visible);
            });
        }

        [Fact]
        public void ShowPasswordRevealsAndHidesIt()
        {
            // Needs no box. A PasswordChar of '\0' shows the text as typed, while '*' masks each
            // character.
            Ui.Run(() =>
            {
                Get<CheckBox>("cbShowPassword").Checked = true;
                Assert.Equal('\0', Get<TextBox>("tbWiFiPassword").PasswordChar);
                Get<CheckBox>("cbShowPassword").Checked = false;
                Assert.Equal('*', Get<TextBox>("tbWiFiPassword").PasswordChar);
            });
        }

        /// <summary>
        /// Each case expects only the named field to be marked. The cases are a three-character
        /// SSID for an access point, a one-character SSID for a station, and a seven-character
        /// password for a station with a two-character SSID.
        /// </summary>
        [Theory]
        [InlineData("rbWiFiAP", "abc", "", "tbWiFiSSID")]
        [InlineData("rbWiFiSTA", "a", "", "tbWiFiSSID")]
        [InlineData("rbWiFiSTA", "ab", "1234567", "tbWiFiPassword")]
        public void InvalidWiFiFieldIsMarkedAndNothingIsWritten(string mode, string ssid, string password, string failing)
        {
            Plug();
            WaitForStatus("Connected");

            Ui.Run(() =>
            {
                Check(mode);
                Get<TextBox>("tbWiFiSSID").Text = ssid;
                Get<TextBox>("tbWiFiPassword").Text = password;
                Click("btnApply_Click");
                Assert.NotEqual("", ErrorOf(failing));
                Assert.Equal("Connected", Status);
            });
            // Validation stops Apply before the first write, so the box has received no name;value
            // line.
            Assert.Empty(Writes());
        }

        [Fact]
        public void ApplyWritesEverySettingRestartsAndReconnectsWithThem()
        {
            Plug();
            WaitForStatus("Connected");

            Ui.Run(() =>
            {
                Check("rbEthernetStatic");
                Get<IPAddressControl>("ipEthernet").Text = "10.0.0.7";
                Get<TextBox>("tbWiFiSSID").Text = "x";   // not checked with WiFi off
                Get<TextBox>("tbWiFiPassword").Text = "short";
                Check("rbLslBits_0_15");
                Check("rbSerialBits_0_7");
                Click("btnApply_Click");
                Assert.Equal("Reconnecting ...", Status);
            });

            // Every setting is written in this order, even an unchanged one such as wifiip at its
            // default 192.168.30.1. rbEthernetStatic sends ethmode 3, rbLslBits_0_15 sends
            // lslbitmode 0 and rbSerialBits_0_7 sends serialbitmode 1. With WiFi off, the typed
            // password goes out as "_".
            Assert.Equal(new[] { "ethip;10.0.0.7", "wifiip;192.168.30.1", "ssid;x", "pass;_", "ethmode;3",
                "wifimode;0", "lslbitmode;0", "serialbitmode;1" }, Writes());
            // Boot follows the writes. The box then drops its link for about a second and plugs it
            // back in.
            Assert.Equal("boot", m_Device.Received.Last());
            // Cleared so that the wait below sees only lines from after the restart. A bare
            // serialbitmode read then shows the form has read the box again.
            m_Device.Received.Clear();
            Ui.WaitFor(() => m_Device.Received.Contains("serialbitmode") && Status == "Connected", 20);
            Ui.Run(() =>
            {
                Assert.Equal("10.0.0.7", Get<IPAddressControl>("ipEthernet").Text);
                Assert.Equal("x", Get<TextBox>("tbWiFiSSID").Text);
                Assert.True(Get<RadioButton>("rbEthernetStatic").Checked);
                Assert.True(Get<RadioButton>("rbLslBits_0_15").Checked);
                Assert.True(Get<RadioButton>("rbSerialBits_0_7").Checked);
            });
        }

        [Fact]
        public void ApplyThatFailsToWriteASettingDoesNotRestart()
        {
            Plug(new RefusingDevice(m_Devices));
            WaitForStatus("Connected");

            Ui.Run(() =>
            {
                // The RefusingDevice answers ERR to the ethmode write. The error lands on
                // btnApply, and no boot follows.
                Click("btnApply_Click");
                Assert.StartsWith("Failed to update properties", ErrorOf("btnApply"));
                Assert.Equal("Connected", Status);
            });
            Assert.DoesNotContain("boot", m_Device.Received);
        }

        [Fact]
        public void DefaultSettingsFillTheFormAndWriteNothing()
        {
            TriggerBoxDevice.Device device = Plug();
            // These stored values differ from the factory ones, so the checks below pass only if
            // Default refilled the form.
            device.Settings["ethmode"] = "0";
            device.Settings["wifimode"] = "1";
            device.Settings["ssid"] = "LabNet";
            device.Settings["ethip"] = "10.0.0.7";
            WaitForStatus("Connected");

            Ui.Run(() =>
            {
                Click("btnDefault_Click");
                // The expected values equal the box's starting Settings, which gives the mapping:
                // ethmode 1 is rbEthernetDHCPs, wifimode 0 is rbWiFiOff, lslbitmode 1 is
                // rbLslBits_0_7 and serialbitmode 2 is rbSerialBits_8_15.
                Assert.Equal("192.168.20.1", Get<IPAddressControl>("ipEthernet").Text);
                Assert.Equal("192.168.30.1", Get<IPAddressControl>("ipWiFi").Text);
                Assert.Equal("TriggerBox", Get<TextBox>("tbWiFiSSID").Text);
                Assert.True(Get<RadioButton>("rbEthernetDHCPs").Checked);
                Assert.True(Get<RadioButton>("rbWiFiOff").Checked);
                Assert.True(Get<RadioButton>("rbLslBits_0_7").Checked);
                Assert.True(Get<RadioButton>("rbSerialBits_8_15").Checked);
            });
            // Default fills the form only, and the box receives no write.
            Assert.Empty(Writes());
        }

        [Theory]
        [InlineData("192.168.0.1", true)]
        [InlineData("256.1.1.1", false)]
        [InlineData("1.2.3", false)]
        [InlineData("", false)]
        public void ValidateIPv4AcceptsFourBytesOnly(string address, bool valid)
        {
            // 256 is out of byte range, 1.2.3 has three parts and the empty string is rejected, so
            // only the first address passes.
            Assert.Equal(valid, Ui.Run(() => m_Form.ValidateIPv4(address)));
        }
    }

    public class ProductionToolTests : FormTest
    {
        Form InputBoxForm()
        {
            // Found by its title among the open forms, or null once the input box has closed.
            return Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Text == "Enter the TriggerBox serial number");
        }

        string Answer(string serial)
        {
            Form inputBox = InputBoxForm();
            // Types into the box's only text box and clicks OK. The last label carries the box's
            // message, which callers check when a value is refused.
            inputBox.Controls.OfType<TextBox>().Single().Text = serial;
            inputBox.Controls.OfType<Button>().Single(button => button.Text == "OK").PerformClick();
            return inputBox.Controls.OfType<Label>().Last().Text;
        }

        /// <summary>Turns the shown form into the production tool, as a production name would.</summary>
        void MakeProductionTool()
        {
            // Waits until the form has moved off its designer title before the private
            // m_IsProductionTool is set by reflection. ConnectionState is then called with false,
            // false, and the checks that follow expect the controls set for the production tool.
            Ui.WaitFor(() => m_Form.Text != "TriggerBox Plus Configuration");
            Ui.Run(() =>
            {
                typeof(MainForm).GetField("m_IsProductionTool", System.Reflection.BindingFlags.Instance
                    | System.Reflection.BindingFlags.NonPublic).SetValue(m_Form, true);
                Ui.Call(m_Form, "ConnectionState", false, false);
            });
        }

        [Fact]
        public void SettingsStayLockedAndTheSerialNumberIsEdited()
        {
            MakeProductionTool();
            TriggerBoxDevice.Device device = Plug();
            WaitForStatus("Connected");
            Ui.Run(() =>
            {
                Assert.True(Get<Button>("btnSerialEdit").Visible);
                Assert.True(Get<Button>("btnSerialEdit").Enabled);
                Assert.False(Get<Button>("btnApply").Enabled);
                Assert.False(Get<GroupBox>("gbEthernet").Enabled);
            });

            // Posted rather than run and awaited, so the test can go on to find and fill the input
            // box the click opens.
            Ui.Post(() => Click("btnSerialEdit_Click"));
            Ui.WaitFor(() => InputBoxForm() != null);
            Ui.Run(() =>
            {
                Assert.Equal("100200-0001", InputBoxForm().Controls.OfType<TextBox>().Single().Text);
                // An empty and a malformed value are refused with a message, and the box stays
                // open. 123456-7890 is taken and closes it.
                Assert.Equal("Value cannot be empty.", Answer(""));
                Assert.Equal("12345 is not a valid Contoso serial number.", Answer("12345"));
                Assert.NotNull(InputBoxForm());
                Answer("123456-7890");
            });
            Ui.WaitFor(() => InputBoxForm() == null && Get<Label>("label_SerialNumber").Text == "123456-7890");
            Assert.Equal("123456-7890", device.Settings["sn"]);
            Assert.Contains("boot", device.Received);
            device.Received.Clear();
            // The new serial number was stored and the box restarted. The form reading sn again
            // shows it reconnected.
            Ui.WaitFor(() => device.Received.Contains("sn") && Status == "Connected", 20);
        }

        [Fact]
        public void RefusedSerialNumberIsMarkedAndDoesNotRestart()
        {
            MakeProductionTool();
            Plug(new EditTests.RefusingDevice(m_Devices));
            WaitForStatus("Connected");

            Ui.Post(() => Click("btnSerialEdit_Click"));
            Ui.WaitFor(() => InputBoxForm() != null);
            // The RefusingDevice answers ERR to sn;123456-7890, so the label keeps 100200-0001 and
            // carries the error.
            Ui.Run(() => { Answer("123456-7890"); });
            Ui.WaitFor(() => ErrorOf("label_SerialNumber") != "");
            Ui.Run(() =>
            {
                Assert.StartsWith("Failed to update serial number", ErrorOf("label_SerialNumber"));
                Assert.Equal("100200-0001", Get<Label>("label_SerialNumber").Text);
                Assert.Equal("Connected", Status);
            });
            Assert.DoesNotContain("boot", m_Device.Received);
        }

        [Fact]
        public void ProgramUnderAProductionNameHasTheProductionTitle()
        {
            string folder = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
            string production = Path.Combine(folder, "TriggerBoxProduction.exe");
            // The copy sits beside the test assembly under the production name. The expected title
            // ends in the assembly version's first three fields.
            File.Copy(Path.Combine(folder, "TriggerBoxConfiguration.exe"), production, true);
            using (Process program = Process.Start("mono", "\"" + production + "\""))
            {
                try
                {
                    string title = "TriggerBox Plus Production Tool " + typeof(MainForm).Assembly.GetName().Version.ToString(3);
                    DateTime end = DateTime.Now.AddSeconds(20);
                    while (!WindowExists(title))
                    {
                        Assert.True(DateTime.Now < end, "no window titled " + title);
                        // Polls every 200 ms for up to 20 seconds.
                        System.Threading.Thread.Sleep(200);
                    }
                }
                finally
                {
                    // Killed in finally, so a failed check leaves no program running.
                    program.Kill();
                }
            }
        }

        static bool WindowExists(string title)
        {
            // xdotool prints one id per matching window. The ^ and $ anchor the pattern to the
            // whole title, and empty output means no such window.
            ProcessStartInfo search = new ProcessStartInfo("xdotool", "search --name \"^" + title + "$\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (Process xdotool = Process.Start(search))
            {
                string found = xdotool.StandardOutput.ReadToEnd();
                xdotool.WaitForExit();
                return found.Trim() != "";
            }
        }
    }
}
