/*
 * Checks how the main form finds a simulated box in the fixture's device folder and connects to
 * it. Each test either builds a TriggerBoxDevice.Device, setting its stored values before Start
 * puts its link into m_Devices, or places a bare link whose target is not a box. UI checks run
 * through Ui.Run, and waits go through Ui.WaitFor and WaitForStatus.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TriggerBoxConfiguration.Tests
{
    public class ConnectTests : FormTest
    {
        /// <summary>
        /// Each box matches on one ground only. The first has the expected bus description but
        /// other VID/PID, and the second has the expected VID/PID under a generic description.
        /// </summary>
        [Theory]
        [InlineData("TriggerBox2 LSL", "0403", "6001")]   // found by bus description
        [InlineData("USB Serial Port", "1103", "0022")]   // found by VID/PID
        public void FindsTheBoxAndReadsEverySetting(string description, string vid, string pid)
        {
            TriggerBoxDevice.Device device = new TriggerBoxDevice.Device(m_Devices, description, vid, pid);
            device.Settings["ethip"] = "10.1.2.3";
            device.Settings["wifiip"] = "10.4.5.6";
            device.Settings["ssid"] = "LabNet";
            device.Settings["pass"] = "secret-pass";
            device.Settings["ethmode"] = "3";
            device.Settings["lslbitmode"] = "0";
            device.Settings["serialbitmode"] = "1";
            m_Device = device;
            // The settings are changed before Start, because Start is what plugs the link into the
            // folder the form scans.
            device.Start();

            WaitForStatus("Connected");
            Ui.Run(() =>
            {
                Assert.Equal("1.4.2", Get<Label>("label_FirmwareVersion").Text);
                Assert.Equal("3", Get<Label>("label_HardwareRevision").Text);
                Assert.Equal("100200-0001", Get<Label>("label_SerialNumber").Text);
                Assert.Equal("10.1.2.3", Get<IPAddressControl>("ipEthernet").Text);
                Assert.Equal("10.4.5.6", Get<IPAddressControl>("ipWiFi").Text);
                Assert.Equal("LabNet", Get<TextBox>("tbWiFiSSID").Text);
                Assert.Equal("secret-pass", Get<TextBox>("tbWiFiPassword").Text);
                // Traced through the stored modes: ethmode 3 checks rbEthernetStatic, the
                // untouched wifimode 0 checks rbWiFiOff, lslbitmode 0 checks rbLslBits_0_15 and
                // serialbitmode 1 checks rbSerialBits_0_7.
                Assert.True(Get<RadioButton>("rbEthernetStatic").Checked);
                Assert.True(Get<RadioButton>("rbWiFiOff").Checked);
                Assert.True(Get<RadioButton>("rbLslBits_0_15").Checked);
                Assert.True(Get<RadioButton>("rbSerialBits_0_7").Checked);
                Assert.True(Get<Button>("btnApply").Enabled);
                Assert.True(Get<GroupBox>("gbWiFi").Enabled);
            });
        }

        [Theory]
        [InlineData("3", "0", "gbEthernet", "Ethernet connected (192.168.20.1)")]
        [InlineData("0", "2", "gbWiFi", "WiFi waiting ... ")]
        public void CaptionsShowTheLiveNetworkState(string ethmode, string wifimode, string group, string caption)
        {
            TriggerBoxDevice.Device device = new TriggerBoxDevice.Device(m_Devices);
            device.Settings["ethmode"] = ethmode;
            device.Settings["wifimode"] = wifimode;
            m_Device = device;
            device.Start();

            Ui.WaitFor(() => Get<GroupBox>(group).Text == caption);
        }

        [Fact]
        public void SilentPortFailsConfigModeAndTheScanGoesOn()
        {
            string link = Path.Combine(m_Devices, "1103_0022_TriggerBox2 LSL");
            // /dev/null takes every write and reads as end of file, so the port opens but no reply
            // to the configuration-mode request ever comes.
            TriggerBoxDevice.Device.symlink("/dev/null", link);

            Ui.WaitFor(() => ErrorOf("Connection_Status") == "Failed to switch into configuration mode", 20);
            Assert.Equal("Disconnected", Status);

            File.Delete(link);
            // Once the silent link is gone, a box plugged in afterwards must still be found.
            Plug();
            WaitForStatus("Connected", 20);
        }

        [Fact]
        public void MissingPortFailsToOpen()
        {
            // The dangling link is still listed as a device, but opening its target fails.
            TriggerBoxDevice.Device.symlink("/dev/no-such-port", Path.Combine(m_Devices, "1103_0022_TriggerBox2 LSL"));

            Ui.WaitFor(() => ErrorOf("Connection_Status").StartsWith("Failed to open the port: "));
            Assert.Equal("Disconnected", Status);
        }

        [Fact]
        public void ClosingSendsExitAndClosesThePort()
        {
            TriggerBoxDevice.Device device = Plug();
            WaitForStatus("Connected");

            CloseForm();

            // Exit must be the last line the box received, so it goes out before the port is
            // closed.
            Assert.Equal("exit", device.Received[device.Received.Count - 1]);
            Assert.False(Get<TriggerBoxConfig>("m_Configurator").IsConnected);
        }
    }
}
