/*
 * Drives TriggerBoxConfig against a simulated device in a fresh temporary folder, opening the port
 * to the device's link path and entering config mode before each check. Each test gets its own
 * instance, so Dispose closes the port, disposes the device and removes the folder after every
 * test.
 */
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace TriggerBoxConfiguration.Tests
{
    public class TriggerBoxConfigTests : IDisposable
    {
        readonly string m_Devices = Path.Combine(Path.GetTempPath(), "tbtest-" + Guid.NewGuid().ToString("N"));
        readonly TriggerBoxConfig m_Config = new TriggerBoxConfig();
        TriggerBoxDevice.Device m_Device;

        public void Dispose()
        {
            m_Config.ClosePort();
            m_Device.Dispose();
            Directory.Delete(m_Devices, true);
        }

        /// <summary>
        /// Config mode must succeed here, so a failed handshake stops the test before any setting
        /// is read.
        /// </summary>
        void Connect(TriggerBoxDevice.Device device)
        {
            m_Device = device;
            device.Start();
            m_Config.OpenPort(device.LinkPath, 2000000);
            Assert.True(m_Config.EnableConfigMode());
        }

        /// <summary>Sends each value reply in two parts, the line end only in the second.</summary>
        class SplittingDevice : TriggerBoxDevice.Device
        {
            public SplittingDevice(string folder) : base(folder) { }

            protected override string Answer(string line)
            {
                string answer = base.Answer(line);
                // For a 10-character answer, 5 characters are written now and the other 5 are
                // returned after a 200 ms pause, so the reader gets the reply over two reads.
                Write(answer.Substring(0, answer.Length / 2));
                Thread.Sleep(200);
                return answer.Substring(answer.Length / 2);
            }
        }

        [Fact]
        public void ReplySplitAcrossReadsWithCrLfIsParsedWhole()
        {
            Connect(new SplittingDevice(m_Devices));

            Assert.Equal("1.4.2", m_Config.FirmwareVersion);
            Assert.Equal("192.168.20.1", m_Config.EthernetIP);
        }

        [Fact]
        public void ShortPasswordIsSentAsUnderscoreAndReadBackEmpty()
        {
            Connect(new TriggerBoxDevice.Device(m_Devices));

            m_Config.WiFiPassword = "short";

            Assert.Equal("_", m_Device.Settings["pass"]);
            Assert.Equal("", m_Config.WiFiPassword);
        }
    }
}
