// Stand-in for the maker's port library, which asks Windows for serial ports. Here the plugged
// devices are symbolic links in one folder: PORTLIBRARY_DEVICES, else "PortLibrary" in the temp
// folder. Each link is named "<VID>_<PID>_<bus description>" and opens the device's port.
using System;
using System.Collections.Generic;
using System.IO;

namespace PortLibrary
{
    public class Win32DeviceMgmt
    {
        public class DeviceInfo
        {
            public string name;
            public string bus_description;
        }

        public static List<DeviceInfo> GetAllCOMPorts()
        {
            List<DeviceInfo> ports = new List<DeviceInfo>();
            foreach (string[] entry in Devices())
            {
                ports.Add(new DeviceInfo { name = entry[0], bus_description = entry[3] });
            }
            return ports;
        }

        /// <summary>
        /// Each plugged device as { port, VID, PID, bus description }; a missing folder means none.
        /// </summary>
        internal static IEnumerable<string[]> Devices()
        {
            string folder = Environment.GetEnvironmentVariable("PORTLIBRARY_DEVICES");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Path.GetTempPath(), "PortLibrary");
            }
            if (!Directory.Exists(folder))
            {
                yield break;
            }
            foreach (string path in Directory.GetFileSystemEntries(folder))
            {
                string[] parts = Path.GetFileName(path).Split(new[] { '_' }, 3);
                if (parts.Length == 3)
                {
                    yield return new[] { path, parts[0], parts[1], parts[2] };
                }
            }
        }
    }

    public class PortEnumerator
    {
        public List<PortItem> GetAvailablePorts(string vid, string pid)
        {
            List<PortItem> ports = new List<PortItem>();
            foreach (string[] entry in Win32DeviceMgmt.Devices())
            {
                if (entry[1] == vid && entry[2] == pid)
                {
                    ports.Add(new PortItem(entry[0], vid, pid, entry[3]));
                }
            }
            return ports;
        }
    }

    public class PortItem
    {
        public PortItem(string portName, string vid, string pid, string description)
        {
            PortName = portName;
            Description = description;
        }

        public string PortName { get; private set; }
        public string Description { get; set; }
    }
}
