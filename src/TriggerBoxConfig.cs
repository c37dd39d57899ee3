/*
 * Talks to a trigger box over a serial port using a carriage-return-terminated text protocol.
 * Queries get "key;value" replies, while setters and plain commands get a line starting with OK or
 * ERR. Each getter or setter writes on the calling thread and blocks for up to two seconds on a
 * TaskCompletionSource that the DataReceived handler completes from another thread. Each query
 * kind has its own source field, and acknowledgements go to m_tcsResponse. Call OpenPort and
 * EnableConfigMode before using any property.
 */
using System;
using System.IO.Ports;
using System.Threading.Tasks;

namespace TriggerBoxConfiguration
{
    public class TriggerBoxConfig
    {

        /// <summary>
        /// Starts as an unopened port, so IsConnected and ClosePort can be used before OpenPort
        /// replaces it.
        /// </summary>
        protected SerialPort m_SerialPort = new SerialPort();
        /// <summary>
        /// Holds the unterminated tail of received text between DataReceived events.
        /// </summary>
        protected string m_ReceiveBuffer = "";
        readonly object m_lockReceive = new object();

        /// <summary>
        /// Each field is set only while a matching getter is waiting and is null otherwise.
        /// CommandInterpreter's ?. therefore drops values nobody asked for.
        /// </summary>
        private TaskCompletionSource<string> m_tcsSerialNumber;
        private TaskCompletionSource<string> m_tcsFirmwareVersion;
        private TaskCompletionSource<string> m_tcsEthernetIP;
        private TaskCompletionSource<string> m_tcsWiFiIP;
        private TaskCompletionSource<string> m_tcsWiFiSSID;
        private TaskCompletionSource<string> m_tcsWiFiPassword;
        private TaskCompletionSource<string> m_tcsEthernetMode;
        private TaskCompletionSource<string> m_tcsWiFiMode;
        private TaskCompletionSource<string> m_tcsLslBitMode;
        private TaskCompletionSource<string> m_tcsSerialBitMode;
        private TaskCompletionSource<string> m_tcsHardwareRevision;
        /// <summary>
        /// Completed by single-part OK/ERR lines, never by key;value replies.
        /// </summary>
        private TaskCompletionSource<string> m_tcsResponse;
        private TaskCompletionSource<string> m_tcsConnectionState;
        private TaskCompletionSource<string> m_tcsCurrentIP;

        /// <summary>
        /// These keywords are both the command sent and the first field of the reply that
        /// CommandInterpreter matches.
        /// </summary>
        protected const string CMD_SERIALNUMBER = "sn";
        protected const string CMD_FIRMWARE = "fw";
        protected const string CMD_HARDWARE = "hw";
        protected const string CMD_ETHIP = "ethip";
        protected const string CMD_WIFIIP = "wifiip";
        protected const string CMD_WIFISSID = "ssid";
        protected const string CMD_WIFIPASS = "pass";
        protected const string CMD_ETHMODE = "ethmode";
        protected const string CMD_WIFIMODE = "wifimode";
        protected const string CMD_LSLBITMODE = "lslbitmode";
        protected const string CMD_SERIALBITMODE = "serialbitmode";
        protected const string CMD_EXIT = "exit";
        protected const string CMD_BOOT = "boot";
        protected const string CMD_ERASE = "erase";
        protected const string CMD_CONNECTIONSTATE = "connection";
        protected const string CMD_CURRENTIP = "currentip";

        // ETHERNET AND WIFI MODES
        public const int WIFI_OFF = 0;
        public const int WIFI_AP = 1;
        public const int WIFI_STA = 2;
        /// <summary>
        /// The getter parses the reply with Convert.ToInt32, so a non-numeric reply throws. The
        /// setter sends decimal text, e.g. WIFI_STA becomes "wifimode;2\r".
        /// </summary>
        public int WiFiMode
        {
            get
            {
                return Convert.ToInt32(GetStringValue(CMD_WIFIMODE,ref m_tcsWiFiMode));
            }
            set
            {
                string s = value.ToString();
                SetStringValue(CMD_WIFIMODE, s);
            }
        }

        public const int ETH_OFF = 0;
        public const int ETH_DHCP_S = 1;
        public const int ETH_DHCP_C = 2;
        public const int ETH_STATIC = 3;
        /// <summary>
        /// Same pattern as WiFiMode. Any int is sent as-is with no range check against the ETH_
        /// constants.
        /// </summary>
        public int EthernetMode
        {
            get
            {
                return Convert.ToInt32(GetStringValue(CMD_ETHMODE, ref m_tcsEthernetMode));
            }
            set
            {
                string s = value.ToString();
                SetStringValue(CMD_ETHMODE, s);
            }
        }

        // BITMODE FOR LSL SIGNALING
        public const int BITS_ALL = 0;
        public const int BITS_LOWER = 1;
        public const int BITS_UPPER = 2;
        public int LslBitMode
        {
            get
            {
                return Convert.ToInt32(GetStringValue(CMD_LSLBITMODE, ref m_tcsLslBitMode));
            }
            set
            {
                string s = value.ToString();
                SetStringValue(CMD_LSLBITMODE, s);
            }
        }
        public int SerialBitMode
        {
            get
            {
                return Convert.ToInt32(GetStringValue(CMD_SERIALBITMODE, ref m_tcsSerialBitMode));
            }
            set
            {
                string s = value.ToString();
                SetStringValue(CMD_SERIALBITMODE, s);
            }
        }

        // CONNECTION VARIABLES
        public const int CONN_IDLE = 0;
        public const int CONN_WAITING = 1;
        public const int CONN_CONNECTED = 2;
        /// <summary>
        /// Read-only. The parsed value is meant to be compared with the CONN_ constants.
        /// </summary>
        public int NetworkConnectionState
        {
            get
            {
                return Convert.ToInt32(GetStringValue(CMD_CONNECTIONSTATE, ref m_tcsConnectionState));
            }
        }
        public string NetworkCurrentIP
        {
            get
            {
                return GetStringValue(CMD_CURRENTIP, ref m_tcsCurrentIP);
            }
        }

        /// <summary>
        /// Uses 8 data bits, no parity, one stop bit and no handshake. A threshold of 1 raises
        /// DataReceived as soon as any byte arrives. Handlers are attached before Open so no early
        /// data is missed.
        /// </summary>
        public virtual void OpenPort(string portName, int baudRate)
        {
            m_SerialPort = new SerialPort(portName);
            m_SerialPort.BaudRate = baudRate;
            m_SerialPort.DataBits = 8;
            m_SerialPort.Parity = Parity.None;
            m_SerialPort.StopBits = StopBits.One;
            m_SerialPort.Handshake = Handshake.None;
            m_SerialPort.ReadTimeout = 500;
            m_SerialPort.WriteTimeout = 500;
            m_SerialPort.ReceivedBytesThreshold = 1;

            m_SerialPort.DataReceived += new SerialDataReceivedEventHandler(SerialPort_DataReceived);
            m_SerialPort.ErrorReceived += new SerialErrorReceivedEventHandler(SerialPort_ErrorReceived);
            m_SerialPort.Disposed += new EventHandler(SerialPort_Disposed);
            m_SerialPort.Open();
        }

        /// <summary>
        /// Sends "config\r" up to six times and waits up to one second each time, so a silent port
        /// costs about six seconds. Any OK or ERR reply counts as success, because either proves
        /// the box understood the baud rate.
        /// </summary>
        public virtual bool EnableConfigMode()
        {
            //
            // INITIALLY ENTER CONFIG MODE WITH SHORT TIMEOUT
            // IF WE DIDN'T FIND THE TRIGGER BOX BECAUSE THE BAUD IS WRONG,
            // THEN THE PORT OPENING PROCESS WILL MOVE ON TO THE NEXT BAUD RATE
            int iRetries = 6;
            bool bSuccess = false;
            string sCommand = "config\r";

            while (iRetries > 0 && !bSuccess)
            {
                m_tcsResponse = new TaskCompletionSource<string>();
                m_SerialPort.Write(sCommand);

                string sResult = "timeout";
                // Returns on the first reply or after one second, whichever comes first.
                Task.WaitAny(m_tcsResponse.Task, Task.Delay(1000));
                if (m_tcsResponse.Task.IsCompleted) // quit waiting as soon as we get a response
                {
                    sResult = m_tcsResponse.Task.Result;
                    if (sResult.StartsWith("OK") || sResult.StartsWith("ERR"))
                    {
                        bSuccess = true;
                    }
                }
                // After clearing, a reply that arrives late is dropped unless the next attempt has
                // already installed a new source.
                m_tcsResponse = null;
                iRetries--;
            }

            if (!bSuccess)
            {
                // close the port
                m_SerialPort.Close();
            }
            return bSuccess;
        }

        protected virtual void SerialPort_Disposed(object sender, EventArgs e)
        {
        }

        protected virtual void SerialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
        }

        /// <summary>
        /// Worked example: with an empty buffer, receiving "sn;12\r\nfw" strips the LF and splits
        /// into ["sn;12","fw"]. Only "sn;12" is interpreted and "fw" is kept. A later "\r" yields
        /// ["fw",""], so "fw" is interpreted and the buffer becomes empty.
        /// </summary>
        protected virtual void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Events may overlap on several thread-pool threads, so reading and parsing take turns.
            lock (m_lockReceive)
            {
                SerialPort sp = (SerialPort)sender;
                string indata = sp.ReadExisting();

                m_ReceiveBuffer += indata.Replace("\n","");
                string [] lines = m_ReceiveBuffer.Split('\r'); // IF WE RECEIVED A PARTIAL COMMAND (no carriage return received yet), leave it as a partial command till some other data comes in                      

                for (int i = 0; i<(lines.Length-1); i++)
                {
                    CommandInterpreter(lines[i]);
                }
                // Split always yields at least one element, so this index is valid even for an
                // empty buffer.
                m_ReceiveBuffer = lines[lines.Length-1];
            }
        }

        /// <summary>
        /// Splits a complete line on ';'. Two parts dispatch by key to the matching source, and one
        /// part may be an acknowledgement. A line with two or more semicolons matches neither
        /// branch and is dropped, so its getter times out.
        /// </summary>
        protected void CommandInterpreter(string line)
        {
            string[] words = line.Split(';');
            
            if (words.Length == 2) // we have a key/value pair or something including a command and its response value                                    
            {
                if (words[0] == CMD_SERIALNUMBER)
                {
                    // TrySetResult lets the first reply win and ignores a duplicate that arrives
                    // before the getter clears the field.
                    m_tcsSerialNumber?.TrySetResult(words[1]);
                }
                if (words[0] == CMD_FIRMWARE)
                {
                    m_tcsFirmwareVersion?.TrySetResult(words[1]);
                }
                if (words[0] == CMD_HARDWARE)
                {
                    m_tcsHardwareRevision?.TrySetResult(words[1]);
                }
                if (words[0] == CMD_ETHIP)
                {
                    m_tcsEthernetIP?.TrySetResult(words[1]);
                }
                if (words[0] == CMD_WIFIIP)
                {
                    m_tcsWiFiIP?.TrySetResult(words[1]);
                }
                if (words[0] == CMD_WIFISSID)
                {
                    m_tcsWiFiSSID?.TrySetResult(words[1]);
                }
                if (words[0] == CMD_WIFIPASS)
                {
                    m_tcsWiFiPassword?.TrySetResult(words[1]);
                }
                if (words[0] == CMD_ETHMODE)
                {
                    m_tcsEthernetMode?.TrySetResult(words[1]);
                }
                if (words[0] == CMD_WIFIMODE)
                {
                    m_tcsWiFiMode?.TrySetResult(words[1]);
                }
                if (words[0] == CMD_LSLBITMODE)
                {
                    m_tcsLslBitMode?.TrySetResult(words[1]);
                }
                if (words[0] == CMD_SERIALBITMODE)
                {
                    m_tcsSerialBitMode?.TrySetResult(words[1]);
                }
                if (words[0] == CMD_CONNECTIONSTATE)
                {
                    m_tcsConnectionState?.TrySetResult(words[1]);
                }
                if (words[0] == CMD_CURRENTIP)
                {
                    m_tcsCurrentIP?.TrySetResult(words[1]);
                    return;
                }
            }
            else if (words.Length == 1)
            {
                // An empty line also lands here but starts with neither prefix, so it is ignored.
                if (words[0].StartsWith("OK") || words[0].StartsWith("ERR"))
                {
                    m_tcsResponse?.TrySetResult(words[0]);
                }
            }
        }

        /// <summary>
        /// Tries to send exit and closes the port even if that command throws. Every exception is
        /// swallowed, so this can be called in any state.
        /// </summary>
        public virtual void ClosePort()
        {
            try
            {
                if (m_SerialPort.IsOpen)
                {
                    try
                    {
                        SendCommand(CMD_EXIT);
                    }
                    catch (Exception)
                    {
                    }
                    m_SerialPort.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes e.g. "boot\r" and waits up to two seconds. An ERR reply or a timeout throws an
        /// Exception whose message is "command boot".
        /// </summary>
        protected void SendCommand(string commandID)
        {
            // send a simple command to the trigger box and check the response. throw exception if command fails.                        
            bool bSuccess = false;
            String commandString = string.Format("{0}\r", commandID);
            m_tcsResponse = new TaskCompletionSource<string>();
            m_SerialPort.Write(commandString);

            Task.WaitAny(m_tcsResponse.Task, Task.Delay(2000));
            if (m_tcsResponse.Task.IsCompleted && m_tcsResponse.Task.Result.StartsWith("OK"))
            {
                bSuccess = true;
            }
            m_tcsResponse = null;
            if(!bSuccess)
            {
                throw new Exception("command " + commandID);
            }
        }


        /// <summary>
        /// Writes "key;value\r", e.g. "wifimode;2\r". Only a line starting with OK within two
        /// seconds succeeds, and anything else throws with the key and value in the message.
        /// </summary>
        private void SetStringValue(String commandID, string value)
        {
            bool bSuccess = false;
            String commandString = string.Format("{0};{1}\r", commandID,value);
            m_tcsResponse = new TaskCompletionSource<string>();
            m_SerialPort.Write(commandString);

            Task.WaitAny(m_tcsResponse.Task, Task.Delay(2000));
            if (m_tcsResponse.Task.IsCompleted && m_tcsResponse.Task.Result.StartsWith("OK"))
            {
                bSuccess = true;
            }
            m_tcsResponse = null;
            if (!bSuccess)
            {
                throw new Exception("command " + commandID + ": " + value);
            }
        }

        /// <summary>
        /// The ref parameter installs the new source into the very field CommandInterpreter
        /// completes for this key. An ERR reply to a query goes to m_tcsResponse instead, which is
        /// null here, so that case ends as a "timeout" exception.
        /// </summary>
        private string GetStringValue(String commandID, ref TaskCompletionSource<string>tcs)
        {
            // send a command to the trigger box and wait for the response.
            // throw exception if the command fails.
            string result = "";
            String commandString = string.Format("{0}\r", commandID);
            tcs = new TaskCompletionSource<string>();
            m_SerialPort.Write(commandString);

            Task.WaitAny(tcs.Task, Task.Delay(2000));
            if (tcs.Task.IsCompleted)
            {
                result = tcs.Task.Result;
            }
            else
            {
                // Cleared before throwing, so a reply that arrives late is ignored.
                tcs = null;
                throw new Exception("timeout");
            }
            tcs = null;
            return result;
        }

        public string SerialNumber
        {
            get
            {
                return GetStringValue(CMD_SERIALNUMBER, ref m_tcsSerialNumber);
            }
            set
            {
                SetStringValue(CMD_SERIALNUMBER, value);
            }
        }
        public string FirmwareVersion
        {
            get
            {
                return GetStringValue(CMD_FIRMWARE,ref m_tcsFirmwareVersion);
            }
        }
        public string HardwareRevision
        {
            get
            {
                return GetStringValue(CMD_HARDWARE, ref m_tcsHardwareRevision);
            }
        }

        public string EthernetIP
        {
            get
            {
                return GetStringValue(CMD_ETHIP,ref m_tcsEthernetIP);
            }
            set
            {
                SetStringValue(CMD_ETHIP, value);
            }
        }
        public string WiFiIP
        {
            get
            {
                return GetStringValue(CMD_WIFIIP,ref m_tcsWiFiIP);
            }
            set
            {
                SetStringValue(CMD_WIFIIP, value);
            }
        }

        public string WiFiSSID
        {
            get
            {
                return GetStringValue(CMD_WIFISSID,ref m_tcsWiFiSSID);
            }
            set
            {
                if(value.Length>0)
                    SetStringValue(CMD_WIFISSID, value); // send at least one character to speed up serial port init
            }
        }

        public string WiFiPassword
        {
            get
            {
                string pass = GetStringValue(CMD_WIFIPASS,ref m_tcsWiFiPassword);
                // Values shorter than 8 characters read back as empty. For example, the "_"
                // placeholder written by the setter has length 1 and becomes "".
                if (pass.Length < 8)
                    pass = "";
                return pass;
            }
            set
            {
                string pass = value;
                // Short values, including an empty string, are sent as "_" so the command always
                // carries a value.
                if (pass.Length < 8)
                    pass = "_";
                SetStringValue(CMD_WIFIPASS, pass);
            }
        }

        public void Reboot()
        {
            // If the box does not answer OK, SendCommand throws before Close and the port stays
            // open.
            SendCommand(CMD_BOOT);
            m_SerialPort.Close(); // stop scanning for a response...
        }

        public bool IsConnected
        {
            // Reports only whether the port is open, not whether a box answered. EnableConfigMode
            // closes the port on failure, so this is false afterwards.
            get { return m_SerialPort.IsOpen; }
        }
    };
}
