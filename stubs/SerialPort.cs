// Stand-in for System.dll's SerialPort, compiled into the program off Windows only, where Mono's
// class neither raises DataReceived nor opens a pseudo-terminal. It opens the port's path for
// reading and writing; line settings are kept but not applied.
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace System.IO.Ports
{
    public class SerialPort : Component
    {
        private int m_Handle = -1;
        private Thread m_Reader;
        private volatile bool m_Reading;
        private readonly StringBuilder m_Received = new StringBuilder();

        public SerialPort()
        {
        }

        public SerialPort(string portName)
        {
            PortName = portName;
        }

        public string PortName { get; set; }
        /// <summary>
        /// Every setting starts at zero or its enum's zero member and is never checked or applied.
        /// In .NET, SerialPort starts at 9600 baud, 8 data bits and one stop bit.
        /// </summary>
        public int BaudRate { get; set; }
        public int DataBits { get; set; }
        public Parity Parity { get; set; }
        public StopBits StopBits { get; set; }
        public Handshake Handshake { get; set; }
        public int ReadTimeout { get; set; }
        public int WriteTimeout { get; set; }
        public int ReceivedBytesThreshold { get; set; }

        public event SerialDataReceivedEventHandler DataReceived;
        // A pseudo-terminal reports no line errors.
        public event SerialErrorReceivedEventHandler ErrorReceived { add { } remove { } }

        public bool IsOpen
        {
            get { return m_Handle >= 0; }
        }

        public void Open()
        {
            // Opening a port that is already open opens the path again and starts a second reader,
            // whereas .NET throws InvalidOperationException.
            int handle = open(PortName, O_RDWR | O_NOCTTY);
            if (handle < 0)
            {
                throw new IOException("Cannot open " + PortName + " (errno " + Marshal.GetLastWin32Error() + ")");
            }
            m_Handle = handle;
            m_Reading = true;
            m_Reader = new Thread(ReadLoop) { IsBackground = true };
            m_Reader.Start(handle);
        }

        public void Close()
        {
            if (!IsOpen)
            {
                return;
            }
            m_Reading = false;
            if (Thread.CurrentThread != m_Reader)
            {
                m_Reader.Join();
            }
            close(m_Handle);
            m_Handle = -1;
        }

        public void Write(string text)
        {
            if (!IsOpen)
            {
                throw new InvalidOperationException("The port is closed.");
            }
            byte[] data = Encoding.ASCII.GetBytes(text);
            if (write(m_Handle, data, (IntPtr)data.Length).ToInt64() != data.Length)
            {
                throw new IOException("Write to " + PortName + " failed (errno " + Marshal.GetLastWin32Error() + ")");
            }
        }

        public string ReadExisting()
        {
            lock (m_Received)
            {
                string text = m_Received.ToString();
                m_Received.Clear();
                return text;
            }
        }

        /// <summary>
        /// Waits for bytes at most 50 ms at a time, so that Close stops it at once.
        /// </summary>
        private void ReadLoop(object handle)
        {
            PollFd[] fds = { new PollFd { fd = (int)handle, events = POLLIN } };
            byte[] buffer = new byte[4096];
            while (m_Reading)
            {
                if (poll(fds, (UIntPtr)1, 50) <= 0)
                {
                    continue;
                }
                int count = (int)read((int)handle, buffer, (IntPtr)buffer.Length).ToInt64();
                if (count <= 0)
                {
                    // End of file or a hung-up port: nothing to hand on.
                    Thread.Sleep(50);
                    continue;
                }
                lock (m_Received)
                {
                    m_Received.Append(Encoding.ASCII.GetString(buffer, 0, count));
                }
                // The event is raised with null arguments, whereas .NET passes a
                // SerialDataReceivedEventArgs whose EventType tells Chars from Eof.
                DataReceived?.Invoke(this, null);
            }
        }

        private const int O_RDWR = 2;
        private const int O_NOCTTY = 0x100;
        private const short POLLIN = 1;

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int open(string path, int flags);
        [DllImport("libc")]
        private static extern int close(int fd);
        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")]
        private static extern int poll([In, Out] PollFd[] fds, UIntPtr count, int timeout);
    }
}
