using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Reflection;
using System.Text;
using System.Threading;
using Xunit;

namespace TransferHelper.Tests
{
    /// <summary>
    /// Calls Transfer as a caller does, while the frames a band sends are fed into its receive
    /// path. The port stays unopened: sends only log.
    /// </summary>
    public class TransferTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private Transfer transfer = new Transfer();
        private UartDataCommunication uart = new UartDataCommunication(new SerialPort());

        public TransferTests()
        {
            // What Connect does once the port is open.
            typeof(Transfer).GetField("mUartClass", Private).SetValue(transfer, uart);
            transfer.mIsConnected = true;
            uart.handleRecvDataCB = (UartDataCommunication.HandleRecvDataCallBack)Delegate.CreateDelegate(
                typeof(UartDataCommunication.HandleRecvDataCallBack), transfer,
                typeof(Transfer).GetMethod("HandleRecvDataCallBack", Private));
            uart.StartThread();
            transfer.SetTimeout(1000);
        }

        [Fact]
        public void DeviceInfoIsReadFromItsFrame()
        {
            List<byte> frame = new List<byte> { 0x5a, 0x01 };
            frame.AddRange(Encoding.ASCII.GetBytes("JR0123456789"));
            frame.AddRange(new byte[] { 85, 24, 5, 17, 9, 30, 1, 2, 0, 3 });
            FeedLater(frame.ToArray());

            Transfer.DeviceInfo info = new Transfer.DeviceInfo();
            Assert.Equal((int)Transfer.Err.HANDLE_SUCCESS, transfer.ReadDeviceInfo(ref info));
            Assert.Equal("JR0123456789", info.deviceId);
            Assert.Equal(85, info.powerPercent);
            Assert.Equal(new byte[] { 24, 5, 17, 9, 30 }, info.timeStamp);
            Assert.Equal("1.2.0.3", info.version);
        }

        [Fact]
        public void EachMotionRecordReachesTheCallbackUntilTheCompleteFlag()
        {
            // 16 stray bytes put the last record's first byte on the ring buffer's last slot
            // (16 + 157 * 19 = 2999), so its payload continues from the buffer's start.
            List<byte> stream = new List<byte>(new byte[16]);
            for (int i = 0; i < 158; i++)
            {
                stream.AddRange(new byte[] { 0x5a, 0x06 });
                stream.AddRange(Record(i));
            }
            stream.AddRange(new byte[] { 0x5a, 0x0b });
            FeedLater(stream.ToArray());

            List<byte[]> records = new List<byte[]>();
            Assert.Equal((int)Transfer.Err.HANDLE_SUCCESS, transfer.ReadMotionRecord(new byte[5], r => { records.Add(r); return 0; }));
            Assert.Equal(158, records.Count);
            for (int i = 0; i < 158; i++)
            {
                Assert.Equal(Record(i), records[i]);
            }
        }

        [Fact]
        public void NoAnswerTimesOutAndAnUnknownWriteStatusIsReported()
        {
            Transfer.DeviceInfo info = new Transfer.DeviceInfo();
            Assert.Equal((int)Transfer.Err.TIME_OUT, transfer.ReadDeviceInfo(ref info));
            // A time-out of a record read or of an image's start leaves the next request free.
            Assert.Equal((int)Transfer.Err.TIME_OUT, transfer.ReadMotionRecord(new byte[5], null));
            Assert.Equal((int)Transfer.Err.TIME_OUT, Within(() => transfer.SendUpdateImage(Image(), null)));

            FeedLater(new byte[] { 0x5a, 0x19, 0x02 });
            Assert.Equal((int)Transfer.Err.UNKNOW_RESULT, transfer.WriteDaylyTarget(8000));

            // The second packet of the diag device info never comes.
            transfer.mMode = Transfer.Flag.FLAG_DIAG;
            List<byte> first = new List<byte> { 0x5a, 0x00, 0x01 };
            first.AddRange(Encoding.ASCII.GetBytes("JR0123456789"));
            first.AddRange(Encoding.ASCII.GetBytes("12"));
            FeedLater(first.ToArray());
            Transfer.DiagDeviceInfo diag = new Transfer.DiagDeviceInfo();
            Assert.Equal((int)Transfer.Err.TIME_OUT, Within(() => transfer.DiagTestReadDeviceInfo(ref diag)));
            Assert.Equal("JR0123456789", diag.deviceId);
        }

        [Fact]
        public void ImageUploadFailsOnABadChecksumAndTheNextUploadIsSent()
        {
            // The band acknowledges the start and the only packet at once.
            FeedLater(new byte[] { 0x5a, 0x1c, 0x30, 0x5a, 0x1c, 0x31, 0, 0 });
            Assert.Equal((int)Transfer.Err.WRITE_FAILED, Within(() => transfer.SendUpdateImage(Image(), null)));

            int sum = 0x01 + 0x0c + 0x26 + 8 * 7;
            FeedLater(new byte[] { 0x5a, 0x1c, 0x30, 0x5a, 0x1c, 0x31, (byte)sum, (byte)(sum >> 8) });
            List<int> progress = new List<int>();
            Assert.Equal((int)Transfer.Err.HANDLE_SUCCESS, Within(() => transfer.SendUpdateImage(Image(), p => { progress.Add(p[0]); return 0; })));
            Assert.Equal(new[] { 100 }, progress);
        }

        /// <summary>
        /// An 8-byte image of sevens, written once.
        /// </summary>
        private static string Image()
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "transfer-image.bin");
            System.IO.File.WriteAllBytes(path, new byte[] { 7, 7, 7, 7, 7, 7, 7, 7 });
            return path;
        }

        /// <summary>
        /// Runs a call that may hang, for at most 10 s.
        /// </summary>
        private static int Within(Func<int> call)
        {
            int result = -1;
            Thread thread = new Thread(() => result = call());
            thread.IsBackground = true;
            thread.Start();
            Assert.True(thread.Join(10000), "the call did not return");
            return result;
        }

        private static byte[] Record(int i)
        {
            byte[] record = new byte[17];
            for (int j = 0; j < record.Length; j++)
            {
                record[j] = (byte)(i + j);
            }
            return record;
        }

        /// <summary>
        /// While the call waits, stores the bytes in the ring buffer and starts a handling pass,
        /// at most 1024 bytes at a time, as serialPort_DataReceived does.
        /// </summary>
        private void FeedLater(byte[] data)
        {
            Type type = typeof(UartDataCommunication);
            byte[] buf = (byte[])type.GetField("mInBuf", Private).GetValue(uart);
            FieldInfo end = type.GetField("mEndInBufIndex", Private);
            FieldInfo left = type.GetField("mInBufhandleLeft", Private);
            new Thread(() =>
            {
                for (int start = 0; start < data.Length; start += 1024)
                {
                    Thread.Sleep(100);
                    int len = Math.Min(1024, data.Length - start);
                    for (int i = 0; i < len; i++)
                    {
                        buf[((int)end.GetValue(uart) + i) % buf.Length] = data[start + i];
                    }
                    end.SetValue(uart, ((int)end.GetValue(uart) + len) % buf.Length);
                    left.SetValue(uart, (int)left.GetValue(uart) + len);
                    new Thread(() => type.GetMethod("HandleRecvData", Private).Invoke(uart, null)).Start();
                }
            }).Start();
        }
    }
}
