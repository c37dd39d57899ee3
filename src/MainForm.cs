/*
 * Finds a TriggerBox on a serial or USB port, reads its network and bit settings into the form,
 * and writes edited settings back before rebooting the device. A WinForms timer drives everything:
 * while no device is connected each tick searches for ports and tries to connect, and once
 * connected each tick polls the network link state into the group box titles. The radio-button
 * handlers keep Ethernet and WiFi from both being active, and ValidateAll guards btnApply_Click
 * before any write. All device I/O goes through one TriggerBoxConfig instance, and m_lockApply is
 * held around the polling reads and the batch of writes. A failed connect leaves the port closed,
 * so the next tick retries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using PortLibrary;
using System.ComponentModel;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.IO;

namespace TriggerBoxConfiguration
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// UI-thread timer whose interval and handler are set in MainForm_Shown; the handler stops
        /// it on entry and restarts it at the end, so a slow device exchange cannot pile up ticks.
        /// </summary>
        Timer m_PortScanTimer = new Timer();
        /// <summary>
        /// Port name of the device last tried; reset to empty when a scan finds no candidate.
        /// </summary>
        string m_DevicePort = "";
        /// <summary>
        /// Single link to the device; its IsConnected value decides which branch each timer tick
        /// takes.
        /// </summary>
        TriggerBoxConfig m_Configurator = new TriggerBoxConfig();
        /// <summary>
        /// Set from the executable name in MainForm_Shown; it changes the title and routes edit
        /// access only to the serial-number button.
        /// </summary>
        bool m_IsProductionTool;
        /// <summary>
        /// Held while the status is polled and while Apply writes its batch of properties, so those
        /// two exchanges do not interleave.
        /// </summary>
        readonly object m_lockApply = new object();

        public MainForm()
        {
            // Only builds the controls; port scanning does not start until the form is shown.
            InitializeComponent();
        }

        protected override void WndProc(ref Message m)
        {
            // The custom WM_SHOWME message brings this window forward; the message is still passed
            // to the base handler afterwards.
            if (m.Msg == NativeMethods.WM_SHOWME)
            {
                ShowMe();
            }
            base.WndProc(ref m);
        }

        private void ShowMe()
        {
            // A minimized window must be restored first, or raising it would have no visible
            // effect.
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
            // get our current "TopMost" value (ours will always be false though)
            bool top = TopMost;
            // make our form jump to the top of everything
            TopMost = true;
            // set it back to whatever it was
            TopMost = top;
        }

        public bool ValidateIPv4(string ipString)
        {
            byte tempForParsing;
            if (String.IsNullOrWhiteSpace(ipString))
            {
                return false;
            }

            // An empty part such as the one in "1..2.3" fails the byte parse.
            string[] splitValues = ipString.Split('.');
            if (splitValues.Length != 4)
            {
                return false;
            }

            return splitValues.All(r => byte.TryParse(r, out tempForParsing));
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Element zero of the command line is the executable path; a name like
            // "TriggerBoxProduction.exe" lowercases to contain "production" and enables production
            // mode.
            string executablePath = Environment.GetCommandLineArgs()[0];
            string exeName = System.IO.Path.GetFileNameWithoutExtension(executablePath);
            m_IsProductionTool = exeName.ToLower().Contains("production");

            var ver = new Version(Application.ProductVersion);
            if (m_IsProductionTool)
            {
                Text = "TriggerBox Plus Production Tool " + ver.ToString(3);
            }
            else
            {
                Text = "TriggerBox Plus Configuration " + ver.ToString(3);
            }
            // Locks all editing until the first successful connection.
            ConnectionState(false);

            // Hooked here rather than in the constructor so scanning begins only once the window
            // is visible.
            m_PortScanTimer.Tick += onPortScanTimer;
             m_PortScanTimer.Interval = 500;
            m_PortScanTimer.Start();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Releases the serial port when the window closes.
            m_Configurator.ClosePort();
        }

        private void EnableEdit(bool enable)
        {
            // in production tool serial numbers can only be edited using a dedicated button
            // (more difficult to catch unintended modification by production technician)
            if (m_IsProductionTool)
            {
                // In production mode only the Edit button follows the requested state; every
                // configuration control stays disabled and the button, hidden by the designer, is
                // made visible.
                btnSerialEdit.Enabled = enable;
                enable = false;
                btnSerialEdit.Visible = true;
            }
            btnApply.Enabled = enable;
            btnDefault.Enabled = enable;
            gbEthernet.Enabled = enable;
            gbWiFi.Enabled = enable;
            gbBitSettings.Enabled = enable;
        }

        /// <summary>
        /// Three display states: connected (green, editable), connected with reboot (orange
        /// "Reconnecting ...", locked) and disconnected (gray, locked).
        /// </summary>
        private void ConnectionState(bool connected, bool reboot = false)
        {
            if (connected)
            {
                if (!reboot)
                {
                    Connection_Status.Text = "Connected";
                    Connection_Status.ForeColor = System.Drawing.Color.Green;
                    EnableEdit(true);
                }
                else
                {
                    Connection_Status.Text = "Reconnecting ...";
                    Connection_Status.ForeColor = System.Drawing.Color.DarkOrange;
                    EnableEdit(false);
                }
            }
            else
            {
                Connection_Status.Text = "Disconnected";
                Connection_Status.ForeColor = System.Drawing.SystemColors.GrayText;
                EnableEdit(false);
            }
        }

        private void onPortScanTimer(object sender, EventArgs e)
        {
            // Stopped first so the serial work below cannot overlap another tick.
            m_PortScanTimer.Stop();

            if (!m_Configurator.IsConnected)
            {
                // try finding TriggerBox USB devices
                var usbPorts = PortLibrary.Win32DeviceMgmt.GetAllCOMPorts();
                List<PortItem> portItems = new List<PortItem>();
                foreach (var usbPort in usbPorts)
                {
                    // Ports are matched by exact bus description; these entries are added first,
                    // so they are tried before ports found by id.
                    if (usbPort.bus_description == "TriggerBox2 LSL" || usbPort.bus_description == "TriggerBox2s LSL")
                    {
                        PortItem triggerBoxItem = new PortItem(usbPort.name, "", "", usbPort.bus_description);
                        portItems.Add(triggerBoxItem);
                    }
                }

                // find other USB and Serial devices by their VID and PID
                PortLibrary.PortEnumerator portEnum = new PortEnumerator();
                // Ports found by these id strings are labelled "TriggerBox2 LSL", so they are
                // opened at the 2000000 baud rate below.
                var portItemsFoundPort =
                    portEnum.GetAvailablePorts("1103", "0022");
                foreach (var port in portItemsFoundPort)
                {
                    port.Description = "TriggerBox2 LSL";
                    portItems.Add(port);
                }

                // Only the first candidate is tried per tick; if it fails, the port is closed and
                // the next tick tries again.
                if (portItems.Count > 0)
                {
                    // try connecting
                    PortItem portItem = portItems[0];
                    m_DevicePort = portItem.PortName;
                    try
                    {
                        // A description starting with "TriggerBox2s" selects 921600 baud; every
                        // other description, including "TriggerBox2 LSL", selects 2000000.
                        if (portItem.Description.StartsWith("TriggerBox2s"))
                        {
                            m_Configurator.OpenPort(m_DevicePort,921600);
                        }
                        else
                        {
                            m_Configurator.OpenPort(m_DevicePort, 2000000);
                        }

                        // Settings are read only after the device accepts configuration mode;
                        // otherwise the port is closed again.
                        if (m_Configurator.EnableConfigMode())
                        {
                            try
                            {
                                // read everything ...
                                label_FirmwareVersion.Text = m_Configurator.FirmwareVersion;
                                label_HardwareRevision.Text = m_Configurator.HardwareRevision;
                                label_SerialNumber.Text = m_Configurator.SerialNumber;
                                ipEthernet.Text = m_Configurator.EthernetIP;
                                ipWiFi.Text = m_Configurator.WiFiIP;
                                tbWiFiSSID.Text = m_Configurator.WiFiSSID;
                                tbWiFiPassword.Text = m_Configurator.WiFiPassword;
                                
                                // Setting Checked fires the CheckedChanged handlers, which enforce
                                // exclusivity. If the device reports DHCP server and access point,
                                // Ethernet is set first, then the WiFi switch forces
                                // rbEthernetOff, so WiFi wins. Unknown mode values show as Off.
                                switch (m_Configurator.EthernetMode)
                                {
                                    case TriggerBoxConfig.ETH_DHCP_S:
                                        rbEthernetDHCPs.Checked = true;
                                        break;
                                    case TriggerBoxConfig.ETH_DHCP_C:
                                        rbEthernetDHCPc.Checked = true;
                                        break;
                                    case TriggerBoxConfig.ETH_STATIC:
                                        rbEthernetStatic.Checked = true;
                                        break;
                                    default:
                                        rbEthernetOff.Checked = true;
                                        break;
                                }
                                switch (m_Configurator.WiFiMode)
                                {
                                    case TriggerBoxConfig.WIFI_AP:
                                        rbWiFiAP.Checked = true;
                                        break;
                                    case TriggerBoxConfig.WIFI_STA:
                                        rbWiFiSTA.Checked = true;
                                        break;
                                    default:
                                        rbWiFiOff.Checked = true;
                                        break;
                                }
                                // Any value other than BITS_ALL is shown as bits 0-7.
                                if (m_Configurator.LslBitMode == TriggerBoxConfig.BITS_ALL)
                                {
                                    rbLslBits_0_15.Checked = true;
                                }
                                else
                                {
                                    rbLslBits_0_7.Checked = true;
                                }
                                // Any value other than BITS_UPPER is shown as bits 0-7.
                                if (m_Configurator.SerialBitMode == TriggerBoxConfig.BITS_UPPER)
                                {
                                    rbSerialBits_8_15.Checked = true;
                                }
                                else
                                {
                                    rbSerialBits_0_7.Checked = true;
                                }
                                
                            }
                            catch (Exception ex)
                            {
                                // A read failure closes the port, so IsConnected goes false below
                                // and the next tick rescans.
                                errorProvider.SetError(Connection_Status, "Failed to read properties: " + ex.Message);
                                m_Configurator.ClosePort();
                            }

                        }
                        else
                        {
                            errorProvider.SetError(Connection_Status,
                                "Failed to switch into configuration mode");
                            m_Configurator.ClosePort();
                        }
                    }
                    catch (Exception ex)
                    {
                        errorProvider.SetError(Connection_Status, "Failed to open the port: " + ex.Message);
                        m_Configurator.ClosePort();
                    }

                    // The status error is cleared only after a successful connect; a failure
                    // message stays visible until then.
                    if (m_Configurator.IsConnected)
                    {
                        errorProvider.SetError(Connection_Status, "");
                    }
                    ConnectionState(m_Configurator.IsConnected);
                }
                else
                {
                    // With no device present, the port name is cleared and any port left open is
                    // closed.
                    m_DevicePort = "";
                    ConnectionState(false);
                    m_Configurator.ClosePort();
                }
            }
            else
            {
                // Connected branch: polls one shared link state and current IP from the device and
                // appends them to the title of each interface whose mode is not off; both titles
                // get the same state and IP.
                string wifiConnectionString = "WiFi";
                string ethernetConnectionString = "Ethernet";
                try
                {
                    // EthernetMode and WiFiMode are read back from the device on every tick, not
                    // taken from the radio buttons.
                    lock (m_lockApply)
                    {
                        var currentState = m_Configurator.NetworkConnectionState;
                        if (m_Configurator.EthernetMode != TriggerBoxConfig.ETH_OFF)
                        {
                            if (currentState == TriggerBoxConfig.CONN_WAITING)
                            {
                                ethernetConnectionString += " waiting ... ";
                            }
                            else if (currentState == TriggerBoxConfig.CONN_CONNECTED)
                            {
                                ethernetConnectionString += " connected (" + m_Configurator.NetworkCurrentIP + ")";
                            }
                        }
                        if (m_Configurator.WiFiMode != TriggerBoxConfig.WIFI_OFF)
                        {
                            if (currentState == TriggerBoxConfig.CONN_WAITING)
                            {
                                wifiConnectionString += " waiting ... ";
                            }
                            else if (currentState == TriggerBoxConfig.CONN_CONNECTED)
                            {
                                wifiConnectionString += " connected (" + m_Configurator.NetworkCurrentIP +")";
                            }
                        }
                    }
                    // Titles are assigned only after all reads succeed; on an exception they keep
                    // their previous text.
                    gbWiFi.Text = wifiConnectionString;
                    gbEthernet.Text = ethernetConnectionString;
                }
                catch (Exception)
                {
                    // probably a timeout failure, do nothing it will retry anyways
                }
            }

            m_PortScanTimer.Start();
        }

        private void ReadAllProperties()
        {


        }
        /// <summary>
        /// Clears the WiFi field errors first, then checks only when WiFi is not off. The SSID
        /// needs at least 4 characters in access-point mode and 2 in station mode, so "abc" fails
        /// for AP but passes for station. The password must be empty or at least 8 characters: ""
        /// and "12345678" pass, "1234567" fails.
        /// </summary>
        private bool ValidateAll()
        {
            bool valid = true;
            errorProvider.SetError(tbWiFiSSID, "");
            errorProvider.SetError(tbWiFiPassword, "");
            if (!rbWiFiOff.Checked)
            {
                if (rbWiFiAP.Checked)
                {
                    if (tbWiFiSSID.Text.Length < 4)
                    {
                        tbWiFiSSID.Focus();
                        errorProvider.SetError(tbWiFiSSID, "must be at least 4 characters long!");
                        valid = false;
                    }
                    else
                    {
                        errorProvider.SetError(tbWiFiSSID, "");
                    }
                }
                else
                {
                    if (tbWiFiSSID.Text.Length < 2)
                    {
                        tbWiFiSSID.Focus();
                        errorProvider.SetError(tbWiFiSSID, "must be at least 2 characters long!");
                        valid = false;
                    }
                    else
                    {
                        errorProvider.SetError(tbWiFiSSID, "");
                    }
                }
                // A failing password takes focus after the SSID check, so when both fail the
                // password field ends up focused.
                if ((tbWiFiPassword.Text.Length < 8) && (tbWiFiPassword.Text.Length > 0))
                {
                    tbWiFiPassword.Focus();
                    errorProvider.SetError(tbWiFiPassword, "must either be empty or at least 8 characters long!");
                    valid = false;
                }
                else
                {
                    errorProvider.SetError(tbWiFiPassword, "");
                }

            }

            return valid;
        }

        /// <summary>
        /// Nothing is written unless ValidateAll passes. All fields are written inside the lock,
        /// and the device is rebooted only if every write succeeded.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            // validation
            if (ValidateAll())
            {
                try
                {
                    lock (m_lockApply)
                    {
                        errorProvider.SetError(btnApply, "");
                        // and write values
                        m_Configurator.EthernetIP = ipEthernet.Text;
                        m_Configurator.WiFiIP = ipWiFi.Text;
                        m_Configurator.WiFiSSID = tbWiFiSSID.Text;
                        m_Configurator.WiFiPassword = tbWiFiPassword.Text;
                        // One local variable is reused for the Ethernet, WiFi and both bit modes;
                        // each block assigns it before use, with Off as the fallback when no radio
                        // matches.
                        int mode = TriggerBoxConfig.ETH_OFF;
                        if (rbEthernetDHCPs.Checked)
                        {
                            mode = TriggerBoxConfig.ETH_DHCP_S;
                        }
                        else if (rbEthernetDHCPc.Checked)
                        {
                            mode = TriggerBoxConfig.ETH_DHCP_C;
                        }
                        else if (rbEthernetStatic.Checked)
                        {
                            mode = TriggerBoxConfig.ETH_STATIC;
                        }
                        m_Configurator.EthernetMode = mode;

                        mode = TriggerBoxConfig.WIFI_OFF;
                        if (rbWiFiAP.Checked)
                        {
                            mode = TriggerBoxConfig.WIFI_AP;
                        }
                        else if (rbWiFiSTA.Checked)
                        {
                            mode = TriggerBoxConfig.WIFI_STA;
                        }
                        m_Configurator.WiFiMode = mode;

                        if (rbLslBits_0_15.Checked)
                        {
                            mode = TriggerBoxConfig.BITS_ALL;
                        }
                        else
                        {
                            mode = TriggerBoxConfig.BITS_LOWER;
                        }
                        m_Configurator.LslBitMode = mode;
                        // Checking bits 0-7 maps to BITS_LOWER; the other choice maps to
                        // BITS_UPPER.
                        if (rbSerialBits_0_7.Checked)
                        {
                            mode = TriggerBoxConfig.BITS_LOWER;
                        }
                        else
                        {
                            mode = TriggerBoxConfig.BITS_UPPER;
                        }
                        m_Configurator.SerialBitMode = mode;
                    }
                }
                catch (Exception ex)
                {
                    errorProvider.SetError(btnApply, "Failed to update properties: " + ex.Message);
                    // Returning here skips the reboot when a write has failed.
                    return;
                }

                // re-write config and reboot
                try { 
                    m_Configurator.Reboot();
                    // After the reboot request, status shows reconnecting and edits are locked.
                    ConnectionState(true, true);
                }
                catch (Exception ex)
                {
                    errorProvider.SetError(btnApply, "Failed to restart the device: " + ex.Message);
                }

            }
     
        }

        private void cbShowPassword_CheckedChanged(object sender, EventArgs e)
        {
            if (cbShowPassword.Checked)
            {
                // A null character turns masking off, so the password shows as plain text.
                tbWiFiPassword.PasswordChar = '\0';   //show the password
            }
            else
            {
                tbWiFiPassword.PasswordChar = '*';  //hide the password
            }
        }

        /// <summary>
        /// Runs for both the radio that lost and the radio that gained the check, so one switch
        /// calls it twice. Off shows the IP disabled, AP makes it editable, and Station hides it.
        /// </summary>
        private void rbWiFi_CheckedChanged(object sender, EventArgs e)
        {
            // remove all error states
                ResetErrorProviders(this.Controls);


            if (rbWiFiOff.Checked)
            {
                ipWiFi.Enabled = false;
                ipWiFi.Visible = true;
                lblWiFiIP.Visible = true;
                tbWiFiSSID.Enabled = false;
                tbWiFiPassword.Enabled = false;
                cbShowPassword.Enabled = false;
                
            } else
            {
                tbWiFiSSID.Enabled = true;
                tbWiFiPassword.Enabled = true;
                cbShowPassword.Enabled = true;
                if (rbWiFiAP.Checked)
                {
                    ipWiFi.Enabled = true;
                    ipWiFi.Visible = true;
                    lblWiFiIP.Visible = true;
                }
                else
                {
                    ipWiFi.Enabled = false;
                    ipWiFi.Visible = false;
                    lblWiFiIP.Visible = false;
                }

                // make sure Wifi and Ethernet are not simultaneously the connection type
                rbEthernetOff.Checked = true;
            }
        }

        /// <summary>
        /// DHCP client hides the IP; static and DHCP server make it editable. Off first hides it,
        /// then the block below shows it again, disabled.
        /// </summary>
        private void rbEthernet_CheckedChanged(object sender, EventArgs e)
        {
            // remove all error states
            ResetErrorProviders(this.Controls);

            if (rbEthernetOff.Checked || rbEthernetDHCPc.Checked)
            {
                ipEthernet.Enabled = false;
                ipEthernet.Visible = false;
                lblEthIP.Visible = false;
            } 
            else
            {
                ipEthernet.Enabled = true;
                ipEthernet.Visible = true;
                lblEthIP.Visible = true;
            }

            if (rbEthernetOff.Checked)
            {
                ipEthernet.Visible = true;
                lblEthIP.Visible = true;
            }
            else
            {
                // make sure Wifi and Ethernet are not simultaneously the connection type
                rbWiFiOff.Checked = true;
            }
        }

        private void btnSerialEdit_Click(object sender, EventArgs e)
        {
            // create a serial number validator.
            InputBoxValidation inputBoxValidation = (string val) =>
            {
                if (val == "")
                    return "Value cannot be empty.";
                var r = new Regex(@"^[0-9]{6}-[0-9]{4}$");
                if (r.IsMatch(val))
                    return "";
                return val + " is not a valid Contoso serial number.";
            };

            // run an input box to obtain the new serial number.
            string serialStr = label_SerialNumber.Text;
            // serialStr is passed by ref; it starts as the current label text and holds the
            // accepted input on OK.
            if (InputBox.Show("Enter the TriggerBox serial number", "Serial number:", ref serialStr,
                    inputBoxValidation) == DialogResult.OK)
            {
                // save the new serial number
                try
                {
                    errorProvider.SetError(label_SerialNumber, "");
                    // The label is updated only after the device accepts the new value.
                    m_Configurator.SerialNumber = serialStr;
                    label_SerialNumber.Text = serialStr;
                }
                catch (Exception ex)
                {
                    errorProvider.SetError(label_SerialNumber, "Failed to update serial number: " + ex.Message);
                    return;
                }

                // re-write config and reboot
                try
                {
                    // As in Apply, a failed write returns early and skips the reboot.
                    m_Configurator.Reboot();
                    ConnectionState(true, true);
                }
                catch (Exception ex)
                {
                    errorProvider.SetError(label_SerialNumber, "Failed to restart the device: " + ex.Message);
                }
            }
        }

        private void btnDefault_Click(object sender, EventArgs e)
        {
            // set factory defaults
            ipEthernet.Text = "192.168.20.1";
            ipWiFi.Text = "192.168.30.1";
            tbWiFiSSID.Text = "TriggerBox";
            tbWiFiPassword.Text = "";
            rbEthernetDHCPs.Checked = true;
            rbSerialBits_8_15.Checked = true;
            rbLslBits_0_7.Checked = true;
        }

        /// <summary>
        /// clears all error states in all controls
        /// </summary>
        /// <param name="controls">The root collection</param>
        private void ResetErrorProviders(Control.ControlCollection controls)
        {
            // Depth-first recursion, so controls inside group boxes are cleared as well.
            foreach (Control c in controls)
            {
                errorProvider.SetError(c, "");
                ResetErrorProviders(c.Controls);
            }

        }
    }

}
