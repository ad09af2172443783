using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Jalrorix
{
    public static class MiscUtils
    {
        /// <summary>
        /// Waits ms milliseconds; on the UI thread the window keeps handling its messages.
        /// </summary>
        public static void Delay(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                if (Application.MessageLoop)
                {
                    Application.DoEvents();
                }
                Thread.Sleep(10);
            }
        }

        public static string GetHostMachineName()
        {
            return Environment.MachineName;
        }

        public static string GetWindowsVersion()
        {
            return Environment.OSVersion.VersionString;
        }

        /// <summary>
        /// The tool's version, such as "1.0.0".
        /// </summary>
        public static string GetCurrentVersion()
        {
            return typeof(MiscUtils).Assembly.GetName().Version.ToString(3);
        }

        /// <summary>
        /// The minor version of the tool picks its server in WebMethod's lists.
        /// </summary>
        public static int APPMinorVersion
        {
            get { return typeof(MiscUtils).Assembly.GetName().Version.Minor; }
        }

        public static string ByteArrayToString(byte[] src, int len)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < len && i < src.Length; i++)
            {
                sb.Append(src[i].ToString("x2")).Append(' ');
            }
            return sb.ToString().TrimEnd();
        }

        /// <summary>
        /// Reads 8 bytes from start as a little-endian value, the band's byte order.
        /// </summary>
        public static ulong GetUint64FromBytes(byte[] src, int start)
        {
            return BitConverter.ToUInt64(src, start);
        }

        public static byte[] GetBytesFromUint64(ulong value)
        {
            return BitConverter.GetBytes(value);
        }
    }
}
