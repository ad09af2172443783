using System;
using System.Management;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TransferHelper
{
    /// <summary>
    /// Finds the serial port of the band by its USB vendor and product id (through WMI), and
    /// turns the window's device-change messages into plug-in and pull-out calls.
    /// </summary>
    public class UsbClass
    {
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        private const int DBT_DEVTYP_PORT = 0x03;

        /// <summary>
        /// Gets the port name of the band on plug-in, or null when it was pulled out.
        /// </summary>
        public delegate void CallBackFuncForSerialPortStateChange(string portName);

        private string mVid;
        private string mPid;
        private string mDev;

        public UsbClass(string vid, string pid, string dev)
        {
            mVid = vid;
            mPid = pid;
            mDev = dev;
        }

        /// <summary>
        /// Returns the port name (such as "COM3") of the device with this vendor and product id,
        /// or null when it is not plugged in or the system cannot be asked.
        /// </summary>
        public string GetDevicePort()
        {
            try
            {
                string query = "SELECT Name FROM Win32_PnPEntity WHERE DeviceID LIKE '" + mDev + "\\\\VID_" + mVid + "&PID_" + mPid + "%'";
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                {
                    foreach (ManagementBaseObject device in searcher.Get())
                    {
                        Match match = Regex.Match(device["Name"] as string ?? "", @"\((COM\d+)\)");
                        if (match.Success)
                        {
                            return match.Groups[1].Value;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("[Usb] " + e.Message);
            }
            return null;
        }

        /// <summary>
        /// Handles WM_DEVICECHANGE for serial ports: on arrival the callback gets the band's port
        /// if it is now present, on removal it gets null if the band's port is gone.
        /// </summary>
        public void ProcessWindowsMessage(ref Message m, CallBackFuncForSerialPortStateChange callback)
        {
            if (m.Msg != WM_DEVICECHANGE || callback == null || m.LParam == IntPtr.Zero)
            {
                return;
            }
            int evt = m.WParam.ToInt32();
            if (evt != DBT_DEVICEARRIVAL && evt != DBT_DEVICEREMOVECOMPLETE)
            {
                return;
            }
            // DEV_BROADCAST_HDR: size, device type, reserved.
            if (Marshal.ReadInt32(m.LParam, 4) != DBT_DEVTYP_PORT)
            {
                return;
            }
            string port = GetDevicePort();
            if (evt == DBT_DEVICEARRIVAL && port != null)
            {
                callback(port);
            }
            else if (evt == DBT_DEVICEREMOVECOMPLETE && port == null)
            {
                callback(null);
            }
        }
    }
}
