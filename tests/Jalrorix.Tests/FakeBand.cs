using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;

namespace Jalrorix.Tests
{
    /// <summary>
    /// The band at the other end of the serial line, for tests: it takes the place of the open
    /// port's stream (Mono cannot open a port here), records each frame the program writes, and
    /// answers with the frames Reply gives for it, as the band does after a short while. Its
    /// answers go in through UartDataCommunication's receive handler, as DataReceived would.
    /// </summary>
    public class FakeBand : RealProxy
    {
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        public List<byte[]> Written = new List<byte[]>();
        public Func<byte[], byte[]> Reply = request => null;
        public int ReplyDelay = 300;

        private Queue<byte> mInput = new Queue<byte>();
        private UartDataCommunication mUart;

        private FakeBand() : base(typeof(SerialPort).Assembly.GetType("System.IO.Ports.ISerialStream"))
        {
        }

        /// <summary>
        /// Connects context to the band as ConnectDevice does once the port is open and the
        /// device info was read.
        /// </summary>
        public static FakeBand Attach(AppContext context, string deviceId = "QT0000000001", string version = "1.0.0.1")
        {
            FakeBand band = new FakeBand();
            SerialPort port = new SerialPort();
            typeof(SerialPort).GetField("stream", Any).SetValue(port, band.GetTransparentProxy());
            typeof(SerialPort).GetField("is_open", Any).SetValue(port, true);

            Transfer transfer = new Transfer();
            band.mUart = new UartDataCommunication(port, transfer);
            typeof(Transfer).GetField("mUartClass", Any).SetValue(transfer, band.mUart);
            transfer.mIsConnected = true;
            band.mUart.handleRecvDataCB = (UartDataCommunication.HandleRecvDataCallBack)Delegate.CreateDelegate(
                typeof(UartDataCommunication.HandleRecvDataCallBack), transfer, typeof(Transfer).GetMethod("HandleRecvDataCallBack", Any));
            band.mUart.StartThread();
            transfer.SetTimeout(2000);

            context.mTransfer = transfer;
            context.mDeviceInfo = new Transfer.DeviceInfo { deviceId = deviceId, version = version, powerPercent = 80 };
            context.IsDeviceOk = true;
            return band;
        }

        /// <summary>
        /// Sends frames from the band now, as when it starts talking by itself.
        /// </summary>
        public void Send(byte[] frames)
        {
            lock (mInput)
            {
                foreach (byte b in frames)
                {
                    mInput.Enqueue(b);
                }
            }
            typeof(UartDataCommunication).GetMethod("serialPort_DataReceived", Any).Invoke(mUart, new object[] { null, null });
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            object result = null;
            switch (call.MethodName)
            {
                case "Write":
                    byte[] data = new byte[(int)call.Args[2]];
                    Array.Copy((byte[])call.Args[0], (int)call.Args[1], data, 0, data.Length);
                    lock (Written)
                    {
                        Written.Add(data);
                    }
                    byte[] reply = Reply(data);
                    if (reply != null)
                    {
                        new Thread(() => { Thread.Sleep(ReplyDelay); Send(reply); }).Start();
                    }
                    break;
                case "Read":
                    lock (mInput)
                    {
                        byte[] buffer = (byte[])call.Args[0];
                        int count = Math.Min((int)call.Args[2], mInput.Count);
                        for (int i = 0; i < count; i++)
                        {
                            buffer[(int)call.Args[1] + i] = mInput.Dequeue();
                        }
                        result = count;
                    }
                    break;
                case "get_BytesToRead":
                    lock (mInput)
                    {
                        result = mInput.Count;
                    }
                    break;
                case "get_BytesToWrite":
                case "get_ReadTimeout":
                case "get_WriteTimeout":
                    result = 0;
                    break;
            }
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
