// Stand-in for a trigger box, which can't be had here. It opens a pseudo-terminal in raw mode,
// plugs in by putting a link to it into the port library's device folder, and answers the
// configuration protocol: lines end in "\r" ("\n" is ignored), replies end in "\r\n".
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Mono.Unix;
using Mono.Unix.Native;

namespace TriggerBoxDevice
{
    public class Device : IDisposable
    {
        /// <summary>
        /// The stored settings, starting as the configuration tool's factory defaults.
        /// </summary>
        public readonly Dictionary<string, string> Settings = new Dictionary<string, string>
        {
            { "sn", "100200-0001" }, { "fw", "1.4.2" }, { "hw", "3" },
            { "ethip", "192.168.20.1" }, { "wifiip", "192.168.30.1" }, { "ssid", "TriggerBox" }, { "pass", "" },
            { "ethmode", "1" }, { "wifimode", "0" }, { "lslbitmode", "1" }, { "serialbitmode", "2" },
        };
        /// <summary>Every line received, in order.</summary>
        public readonly List<string> Received = new List<string>();
        public readonly string LinkPath;

        static readonly string[] s_Writable = { "sn", "ethip", "wifiip", "ssid", "pass", "ethmode", "wifimode", "lslbitmode", "serialbitmode" };
        int m_Master;
        int m_Slave;
        string m_PortPath;
        Thread m_Thread;
        volatile bool m_Running;

        public Device(string folder, string description = "TriggerBox2 LSL", string vid = "1103", string pid = "0022")
        {
            LinkPath = Path.Combine(folder, vid + "_" + pid + "_" + description);
        }

        public void Start()
        {
            m_Master = posix_openpt(O_RDWR | O_NOCTTY);
            if (m_Master < 0 || grantpt(m_Master) != 0 || unlockpt(m_Master) != 0)
            {
                throw new IOException("No pseudo-terminal (errno " + Marshal.GetLastWin32Error() + ")");
            }
            m_PortPath = Marshal.PtrToStringAnsi(ptsname(m_Master));
            // Holding the port open keeps the raw mode and the terminal itself while the
            // configuration tool closes and reopens it.
            m_Slave = open(m_PortPath, O_RDWR | O_NOCTTY);
            byte[] termios = new byte[256];
            tcgetattr(m_Slave, termios);
            cfmakeraw(termios);
            tcsetattr(m_Slave, 0, termios);

            Plug();
            m_Running = true;
            m_Thread = new Thread(Run) { IsBackground = true };
            m_Thread.Start();
        }

        public void Dispose()
        {
            m_Running = false;
            m_Thread?.Join();
            Unplug();
            close(m_Slave);
            close(m_Master);
        }

        public void Plug()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(LinkPath));
            symlink(m_PortPath, LinkPath);
        }

        public void Unplug()
        {
            File.Delete(LinkPath);
        }

        void Run()
        {
            PollFd[] fds = { new PollFd { fd = m_Master, events = POLLIN } };
            byte[] buffer = new byte[256];
            StringBuilder line = new StringBuilder();
            while (m_Running)
            {
                if (poll(fds, (UIntPtr)1, 100) <= 0)
                {
                    continue;
                }
                int count = (int)read(m_Master, buffer, (IntPtr)buffer.Length);
                for (int i = 0; i < count; i++)
                {
                    char c = (char)buffer[i];
                    if (c == '\r')
                    {
                        Handle(line.ToString());
                        line.Clear();
                    }
                    else if (c != '\n')
                    {
                        line.Append(c);
                    }
                }
            }
        }

        void Handle(string line)
        {
            string answer = Answer(line);
            lock (Received)
            {
                Received.Add(line);
            }
            Console.WriteLine(line + " -> " + answer);
            Write(answer + "\r\n");
            if (line == "boot")
            {
                // The box restarts: it is gone for about a second and keeps what it stored.
                Unplug();
                Thread.Sleep(1000);
                Plug();
            }
        }

        protected virtual string Answer(string line)
        {
            string[] words = line.Split(';');
            if (line == "config" || line == "exit" || line == "boot")
            {
                return "OK";
            }
            if (words.Length == 2 && Array.IndexOf(s_Writable, words[0]) >= 0)
            {
                Settings[words[0]] = words[1];
                return "OK";
            }
            if (words.Length == 1 && (Settings.ContainsKey(line) || line == "connection" || line == "currentip"))
            {
                return line + ";" + Value(line);
            }
            return "ERR";
        }

        string Value(string name)
        {
            string ethmode = Settings["ethmode"];
            string wifimode = Settings["wifimode"];
            string state = "0";
            string ip = "0.0.0.0";
            if (ethmode == "1" || ethmode == "3")
            {
                state = "2";
                ip = Settings["ethip"];
            }
            else if (wifimode == "1")
            {
                state = "2";
                ip = Settings["wifiip"];
            }
            else if (ethmode == "2" || wifimode == "2")
            {
                state = "1";
            }
            return name == "connection" ? state : name == "currentip" ? ip : Settings[name];
        }

        protected void Write(string text)
        {
            byte[] data = Encoding.ASCII.GetBytes(text);
            write(m_Master, data, (IntPtr)data.Length);
        }

        const int O_RDWR = 2;
        const int O_NOCTTY = 0x100;
        const short POLLIN = 1;

        [StructLayout(LayoutKind.Sequential)]
        struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc")] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")] static extern int tcsetattr(int fd, int actions, byte[] termios);
        [DllImport("libc")] static extern int poll([In, Out] PollFd[] fds, UIntPtr count, int timeout);
        [DllImport("libc")] static extern long read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern long write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] public static extern int symlink(string target, string link);
    }

    static class Program
    {
        /// <summary>
        /// Arguments: [bus description] [VID] [PID]. Plugs into PORTLIBRARY_DEVICES, else
        /// "PortLibrary" in the temp folder, until Ctrl+C or kill.
        /// </summary>
        static void Main(string[] args)
        {
            string folder = Environment.GetEnvironmentVariable("PORTLIBRARY_DEVICES");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Path.GetTempPath(), "PortLibrary");
            }
            using (Device device = new Device(folder, args.Length > 0 ? args[0] : "TriggerBox2 LSL",
                args.Length > 1 ? args[1] : "1103", args.Length > 2 ? args[2] : "0022"))
            {
                device.Start();
                Console.WriteLine("Plugged in as " + device.LinkPath + "; Ctrl+C or kill unplugs it.");
                UnixSignal.WaitAny(new[] { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) });
            }
        }
    }
}
