using System;
using TransferHelper;

namespace TransferExample
{
    /// <summary>
    /// The caller's part: connect to the plugged band and print its device info.
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            Transfer transfer = new Transfer();
            if (!transfer.Connect())
            {
                Console.WriteLine("No band is plugged.");
                return 1;
            }
            Transfer.DeviceInfo info = new Transfer.DeviceInfo();
            // Results come back through info; the returned int is an Err value.
            int err = transfer.ReadDeviceInfo(ref info);
            if (err == (int)Transfer.Err.HANDLE_SUCCESS)
            {
                Console.WriteLine("Device id: " + info.deviceId);
                Console.WriteLine("Power: " + info.powerPercent + "%");
                Console.WriteLine("Version: " + info.version);
            }
            else
            {
                Console.WriteLine("Reading the device info failed: " + Transfer.GetErrString((Transfer.Err)err));
            }
            // Disconnect runs whether or not the read succeeded, but not when Connect failed.
            transfer.Disconnect();
            // The exit code is the read result itself, so it matches the value GetErrString names.
            return err;
        }
    }
}
