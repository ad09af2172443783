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

            FeedLater(new byte[] { 0x5a, 0x19, 0x02 });
            Assert.Equal((int)Transfer.Err.UNKNOW_RESULT, transfer.WriteDaylyTarget(8000));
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
