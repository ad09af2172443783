/*
 * Drives a USB serial link to a wearable device: it sends requests and turns the device's replies
 * into return codes and filled-in structs. Connect finds the port through UsbClass, opens it at
 * 115200 baud and hands it to a UartDataCommunication object whose receive callback is
 * HandleRecvDataCallBack. Most reads and writes set CurrenOperation, start it, then block the
 * caller on AutoEvent while received frames are passed to that operation. A timer, enabled by
 * SendRequset, reports TIME_OUT to the operation when it elapses before a frame is handled. Only
 * one operation is current at a time, so calls must be made one after another. The second partial
 * part holds the enums, structs and error text table.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using System.Timers;
using System.Threading;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using System.IO;
using log4net;

using System.Management;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TransferHelper;


namespace Jalrorix
{
    public partial class Transfer : IDisposable
    {
        /// <summary>
        /// Defaults used by the parameterless constructor, and by the other constructor when any
        /// argument is null; UsbClass receives them in VID, PID, device order.
        /// </summary>
        private const string DEFAULT_PID = "5740";
        private const string DEFAULT_VID = "0483";
        private const string DEFAULT_DEV = "USB";
        /// <summary>
        /// Start-of-frame byte; HandleRecvDataCallBack drops every byte that comes before it.
        /// </summary>
        private const byte   MAGIC_NUMBER = 0x5A;           //'Z'

        private SerialPort mSerialPort = null;
        /// <summary>
        /// Owns the receive thread and the send path. Disconnect sets it to null, so Connect builds
        /// a fresh one after a disconnect, and SendBytes reports NO_CONNECTION in the meantime.
        /// </summary>
        private UartDataCommunication mUartClass = null;
        public UsbClass mUsbClass = null;
        public AutoResetEvent AutoEvent = new AutoResetEvent(false);    //   WaitOne( )接受信号后返回True同时将状态置回false等待下一次的检测信号。
        /// <summary>
        /// Per-request reply timer: created once by SetTimeout, enabled by SendRequset, and
        /// disabled when a frame arrives for the current operation or when it elapses.
        /// </summary>
        private System.Timers.Timer mTimeOutTimer = null;
        /// <summary>
        /// Last interval given to SetTimeout, kept so that a repeat call with the same value
        /// returns early.
        /// </summary>
        private int mTimeout = 0;       //   ms
        /// <summary>
        /// Reads true only when the UART object exists, reports itself connected, and the local
        /// flag is set. Assigning sets just the local flag, so writing true does not make this read
        /// true without a connected UART object.
        /// </summary>
        public bool mIsConnected
        {
            get { return mUartClass != null && mUartClass.mIsConnected && this._isConnected; }
            set { this._isConnected = value; }
        }

        private bool _isConnected = false;
        /// <summary>
        /// The one operation in flight, shared by the caller's thread, the receive callback and the
        /// timer's elapsed handler. Each read or write replaces it, and it is not cleared
        /// afterwards, so the error logging after a call can still read its ErrMessage.
        /// </summary>
        private BaseOperation CurrenOperation = null;
        private Object EventLocker = new Object();

        #region 连接方式
        //   Constructs 方法
        public Transfer()
        {
            // Only binds the default identifiers; no port is opened until Connect.
            this.mUsbClass = new UsbClass(DEFAULT_VID, DEFAULT_PID, DEFAULT_DEV);
        }

        public Transfer(string pid, string vid, string dev)
        {
            // All three values must be non-null to be used; if any one is null, all three defaults
            // are taken, not just the missing one. UsbClass takes vid before pid, the reverse of
            // this constructor's parameter order.
            if (pid != null && vid != null && dev != null)
            {
                this.mUsbClass = new UsbClass(vid, pid, dev);
            }
            else
            {
                this.mUsbClass = new UsbClass(DEFAULT_VID, DEFAULT_PID, DEFAULT_DEV);
            }
        }

        public bool Connect()
        {
            // A null port name means no device was found; nothing is reset or opened in that case,
            // and false is returned.
            if (this.mUsbClass.GetDevicePort() == null)
            {
                return false;
            }
            // Clears any signal left from an earlier session, so the first wait after connecting
            // does not return at once.
            this.AutoEvent.Reset();

            // A port still open from an earlier connection is closed before a new one is opened.
            if (this.mSerialPort != null && this.mSerialPort.IsOpen == true)
            {
                this.mSerialPort.Close();
            }
            // A new SerialPort is built on each connect; parity, stop bits and handshake keep the
            // SerialPort defaults of none, one and none.
            this.mSerialPort = new SerialPort();
            this.mSerialPort.PortName = this.mUsbClass.GetDevicePort();
            this.mSerialPort.BaudRate = 115200;
            this.mSerialPort.DataBits = 8;
            try
            {
                if (this.mSerialPort.IsOpen == true)
                {
                    this.mSerialPort.Close();
                }
                // Open throws if the port is missing or held elsewhere; the catch closes it, logs,
                // and returns false without touching the UART object.
                this.mSerialPort.Open();
                this.mIsConnected = true;
            }
            catch (Exception e)
            {
                if (this.mSerialPort.IsOpen == true)
                {
                    this.mSerialPort.Close();
                }
                AppContext.AppLoger.log.Error("[Connect] " + e.Message);
                return false;
            }

            // A UART object survives a reconnect made without Disconnect and is only rebound to
            // the new port; after Disconnect it is null and a new one is built.
            if (this.mUartClass == null)
            {
                this.mUartClass = new UartDataCommunication(this.mSerialPort, this);
            }
            else
            {
                this.mUartClass.SetSerialPort(this.mSerialPort);
            }
            this.mIsConnected = true;
            if (!AppContext.IsUpdating)
            {
                AppContext.AppLoger.log.Debug("[Connect] Connect Successfully");
            }
            if (this.mUartClass != null)
            {
                // The callback is assigned before StartThread, so it is in place when the receive
                // thread begins.
                this.mUartClass.handleRecvDataCB = new UartDataCommunication.HandleRecvDataCallBack(this.HandleRecvDataCallBack);
                this.mUartClass.StartThread();
            }

            // On the first connect this creates the reply timer with a 2 s interval; it stays
            // disabled until a request is sent.
            SetTimeout(2 * 1000);
            return true;

        }
        #endregion

        #region 连接方式
        /// <summary>
        /// The finalizer closes the link first, then runs Dispose, so an object dropped without
        /// Dispose still has its port closed.
        /// </summary>
        ~Transfer()
        {
            this.Disconnect();
            this.Dispose();
        }
        public void Dispose()
        {
            // Once disposed, the finalizer must not run Disconnect on the closed event.
            GC.SuppressFinalize(this);
            // After this, a later SetEventWait on the object throws ObjectDisposedException.
            // Dispose leaves the UART object and its thread as they are; only the event, port and
            // timer are released.
            this.AutoEvent.Close();

            if (this.mSerialPort != null)
            {
                this.mSerialPort.Dispose();
            }
            if (this.mTimeOutTimer != null)
            {
                this.mTimeOutTimer.Dispose();
            }
        }
        #endregion

        #region Timer
        /// <summary>
        /// Runs on a thread-pool thread when the reply timer elapses. The current operation is
        /// completed with TIME_OUT, and the timer is disabled so that AutoReset does not fire it
        /// again for the same request.
        /// </summary>
        private void TimeoutEventHandle(object source, ElapsedEventArgs e)
        {
            if (CurrenOperation != null)
            {
                CurrenOperation.ReturnResult(Err.TIME_OUT, "");
            }
            AppContext.AppLoger.log.Error("[Timeout Event Handle] Timeout !!!");

            StartTimer(false);
        }

        /// <summary>
        /// Enables or disables the reply timer. This does nothing until SetTimeout has created the
        /// timer, which first happens in a successful Connect.
        /// </summary>
        private void StartTimer(bool b)
        {
            if (mTimeOutTimer == null)
                return;
            mTimeOutTimer.Enabled = b;
            if (!AppContext.IsUpdating)
            {
                AppContext.AppLoger.log.Debug("[Start Timer] " + (b ? "Enable" : "Disable"));
            }

        }
        #endregion
        #region 连接相关
        public void Disconnect()
        {//应在此函数中恢复一切连接状态	
            AppContext.AppLoger.log.Info("[Disconnect] ");
            // The timer is disabled first so it does not also fail the operation with TIME_OUT
            // once the link is gone.
            StartTimer(false);
            if (mTimeOutTimer != null)
            {
                mTimeOutTimer.Stop();
            }
            if (CurrenOperation != null)
            {
                CurrenOperation.ReturnResult(Err.NO_CONNECTION, "");     //< 解锁CEvent
                // Setting the event wakes a caller blocked in SetEventWait, which then reads the
                // operation's ErrCode.
                SetEventWait(false);
            }

            try
            {
                // The flag is cleared before closing, so mIsConnected reads false even if Close
                // throws.
                this.mIsConnected = false;
                if (this.mSerialPort != null && this.mSerialPort.IsOpen)
                {
                    this.mSerialPort.Close();
                }
            }
            catch (Exception e)
            {
                AppContext.AppLoger.log.Error("[Disconnect] " + e.Message);
            }
            if (this.mUartClass != null)
            {
                if (this.mUartClass.mIsConnected)
                {
                    this.mUartClass.Disconnect();
                }
                // Dropping the UART object makes the next Connect create a new one, and makes
                // SendBytes return NO_CONNECTION until then.
                this.mUartClass = null;
            }

        }

        #endregion

        #region Tools
        public bool SetEventWait(bool wait)
        {
            return this.SetEventWait(wait, 10 * 1000);  //默认等待10s
        }
        /// <summary>
        /// With wait true, this blocks on AutoEvent for timeout ms, or with no limit when timeout
        /// is zero or negative, and returns true if the event was signalled; the AutoResetEvent
        /// then resets itself, so the next wait blocks again. With wait false, it sets the event to
        /// release one waiter and returns false.
        /// </summary>
        public bool SetEventWait(bool wait, int timeout)
        {
            bool result = false;
            AppContext.AppLoger.log.Debug("[Wait Event] " + (wait ? "Lock" : "Release"));
            if (wait == true) //等待
            {
                // No Reset here: SendRequset resets before the request goes out, so a reply that
                // comes before this wait still ends it.
                AppContext.AppLoger.log.Debug("[Wait Event] Now Start WaitOne " + timeout + " ms");
                if (timeout <= 0)
                {
                    result = AutoEvent.WaitOne();
                }
                else
                {
                    result = AutoEvent.WaitOne(timeout);
                }
            }
            else
            {
                AutoEvent.Set();
            }
            return result;
        }
        /// <summary>
        /// Sends raw bytes with no reply handling and returns the UART's own status code.
        /// </summary>
        public int SendBytes(byte[] data, int len)
        {
            try
            {
                return this.mUartClass.SendData(data, len);
            }
            catch
            {
                // No UART object: the band is not connected.
                return (int)UartDataCommunication.ErrCode.NO_CONNECTION;
            }
        }
        /// <summary>
        /// Starts one request, arming the timer before the bytes go out. A failed send calls
        /// Disconnect, which fails the operation with NO_CONNECTION and wakes the waiter. The
        /// return is 0 on every path, including a logged exception, so the outcome is known only
        /// from the operation.
        /// </summary>
        public int SendRequset(byte[] data, int len)
        {
            try
            {
                // Clears a signal left by an earlier operation before this request can be answered.
                AutoEvent.Reset();
                StartTimer(true);
                int ret = this.mUartClass.SendData(data, len);
                if (ret != (int)UartDataCommunication.ErrCode.SUCCESS)
                {
                    Disconnect();
                }
                return 0;
            }
            catch (Exception e)
            {
                AppContext.AppLoger.log.Error("[SendRequset] " + e.Message);
                return 0;
            }
        }
        /// <summary>
        /// Creates the timer on first use or changes its interval, and leaves it disabled; the
        /// return is 1 in every case. A value equal to the current one returns before touching the
        /// timer, so an enabled timer stays enabled. A timeout of zero or less makes the Timer
        /// constructor or the Interval setter throw ArgumentException.
        /// </summary>
        public int SetTimeout(int timeout)
        {
            if (timeout == this.mTimeout)
                return 1;
            if (!AppContext.IsUpdating)
            {
                AppContext.AppLoger.log.DebugFormat("[Set Timeout] Now Set time out = {0} ms", timeout);
            }
            if (this.mTimeOutTimer == null)
            {
                this.mTimeOutTimer = new System.Timers.Timer(timeout);
                ElapsedEventHandler handle = new ElapsedEventHandler(TimeoutEventHandle);
                GC.KeepAlive(handle);
                this.mTimeOutTimer.Elapsed += handle;
                // AutoReset would fire the timer repeatedly, but TimeoutEventHandle disables it on
                // its first elapse.
                this.mTimeOutTimer.AutoReset = true;

            }
            else
            {
                this.mTimeOutTimer.Interval = timeout;
            }
            this.mTimeout = timeout;
            this.mTimeOutTimer.Enabled = false;
            return 1;
        }
        #endregion
        #region 数据操作方法
        /// <summary>
        /// 处理接收的串口数据
        /// </summary>
        /// <param name="buf"></param>
        private void HandleRecvDataCallBack(byte[] buf)
        {
            // Walks a received chunk frame by frame. Bytes before a start byte are skipped one at
            // a time. At a start byte, startP is left on the id byte that follows, and the current
            // operation's HandleBuffer reads from there and returns how many bytes it used.
            // Example: for 0x00, 0x5A, 0x01 and so on, one byte is skipped, then index 2 is
            // passed.
            int lenLeft = buf.Length;
            int startP = 0;
            byte messageId = 0;
            // Two bytes, the start byte and the id, are the minimum; a single trailing byte is
            // left unread.
            while (lenLeft >= 2)
            {
                if (buf[startP++] != MAGIC_NUMBER)
                {
                    lenLeft--;
                    if (!AppContext.IsUpdating)
                    {
                        AppContext.AppLoger.log.Debug("[Buffer Handler] Ignore 1 Byte");
                    }
                    continue;
                }
                else
                {
                    messageId = buf[startP];
                    if (!AppContext.IsUpdating)
                    {
                        AppContext.AppLoger.log.Debug("[Buffer Handler] MessgeId : " + (MessageId)messageId);
                    }
                }

                if (this.CurrenOperation != null)
                {
                    // Any start byte that arrives while an operation is current disables the reply
                    // timer, before HandleBuffer has looked at the id.
                    this.StartTimer(false);
                    // If HandleBuffer returns 0, startP stays on the id byte and the next pass
                    // tests it as a start byte, so the loop still advances by one byte.
                    startP += this.CurrenOperation.HandleBuffer(buf, startP);
                }
                else
                {
                    if (!AppContext.IsUpdating)
                    {
                        AppContext.AppLoger.log.Debug("[Buffer Handler] Ignore " + (buf.Length - startP) + " Bytes");
                    }
                    // With no operation current, the rest of the chunk is discarded, including any
                    // further frames in it.
                    startP = buf.Length;
                }
                lenLeft = buf.Length - startP;
                continue;
            }
        }
        /// <summary>
        /// Shared path for the fixed-length reads. ReadInfo is built with the id to send, the id
        /// expected back and the reply length, and its ErrCode becomes the return value. A non-null
        /// Result marks a received reply; when the 10 s wait runs out, ErrCode is overwritten with
        /// TIME_OUT.
        /// </summary>
        private int ReadInfoFormDevice(MessageId sendId, MessageId recvId, int resultLen)
        {
            this.CurrenOperation = new ReadInfo(this, sendId, recvId, resultLen);
            this.CurrenOperation.Start();
            // Gives the device 100 ms to answer. If Result is already set, the event wait is
            // skipped.
            Thread.Sleep(100);
            if (this.CurrenOperation.Result != null)
            {
                AppContext.AppLoger.log.Debug("[In time] Awesome! Every thing was done in 100ms");
                return (int)this.CurrenOperation.ErrCode;
            }
            if (this.SetEventWait(true) == false)
            {
                this.CurrenOperation.ErrCode = Err.TIME_OUT;
            }
            return (int)this.CurrenOperation.ErrCode;
        }
        /// <summary>
        /// The 18-byte reply holds the device id as one char per byte in bytes 0 to 11, the power
        /// percent in byte 12, and version digits in bytes 13 to 17; GetSoftVerfromBytes turns the
        /// bytes 1, 2, 3, 4, 5 into 1.2345. timeStamp is not filled, and on failure devInfo is left
        /// unchanged.
        /// </summary>
        public int ReadDeviceInfo(ref DeviceInfo devInfo)
        {
            AppContext.AppLoger.log.Info("[Read Device Info]");
            int result = this.ReadInfoFormDevice(MessageId.READ_DEVICE_INFO, MessageId.READ_DEVICE_INFO, (int)ResultLen.DEVICE_INFO_LEN);
            if (result != (int)Err.HANDLE_SUCCESS)
            {
                AppContext.AppLoger.log.Error("[Read Device Info] " + Transfer.GetErrString((Err)result) + " " + this.CurrenOperation.ErrMessage);
                return result;
            }
            devInfo.deviceId = new string(Transfer.GetCharsfromBytes(this.CurrenOperation.Result, 0, 12));
            devInfo.powerPercent = this.CurrenOperation.Result[12];
            devInfo.version = new string(Transfer.GetSoftVerfromBytes(this.CurrenOperation.Result, 13, 5));
            return result;
        }

        /// <summary>
        /// The 8-byte reply holds height, weight and age as two-byte little-endian values, then
        /// sex, then a time-zone byte stored with 12 added, so byte 20 becomes +8 and byte 7
        /// becomes -5. This mirrors the packing in WriteUserInfo.
        /// </summary>
        public int ReadUserInfo(ref UserInfo userInfo)
        {
            AppContext.AppLoger.log.Info("[Read User Info]");
            int result = this.ReadInfoFormDevice(MessageId.READ_USER_INFO, MessageId.READ_USER_INFO, (int)ResultLen.USER_INFO_LEN);
            if (result != (int)Err.HANDLE_SUCCESS)
            {
                AppContext.AppLoger.log.Error("[Read User Info] " + Transfer.GetErrString((Err)result) + " " + this.CurrenOperation.ErrMessage);
                return result;
            }
            userInfo.height = (short)Transfer.GetIntfromBytes(this.CurrenOperation.Result, 0, 2);
            userInfo.weight = (short)Transfer.GetIntfromBytes(this.CurrenOperation.Result, 2, 2);
            userInfo.age = (short)Transfer.GetIntfromBytes(this.CurrenOperation.Result, 4, 2);
            userInfo.sex = this.CurrenOperation.Result[6];
            userInfo.timeZone = this.CurrenOperation.Result[7];
            userInfo.timeZone = (short)(userInfo.timeZone - 12);
            return result;
        }

        /// <summary>
        /// The four reply bytes become four chars, one per byte.
        /// </summary>
        public int ReadBleVersion(ref string bleVer)
        {
            AppContext.AppLoger.log.Info("[Read BLE Version]");
            int result = this.ReadInfoFormDevice(MessageId.READ_BLE_VER, MessageId.REC_BLE_VER, (int)ResultLen.BLE_VER_LEN);
            if (result != (int)Err.HANDLE_SUCCESS)
            {
                AppContext.AppLoger.log.Error("[Read BLE Version] " + Transfer.GetErrString((Err)result) + " " + this.CurrenOperation.ErrMessage);
                return result;
            }
            bleVer = new string(Transfer.GetCharsfromBytes(this.CurrenOperation.Result, 0, 4));
            return result;
        }

        /// <summary>
        /// The eight reply bytes are decoded by MiscUtils.GetUint64FromBytes from offset 0;
        /// WriteUid encodes through the matching GetBytesFromUint64.
        /// </summary>
        public int ReadUid(ref ulong uid)
        {
            AppContext.AppLoger.log.Info("[Read Uid]");
            int result = this.ReadInfoFormDevice(MessageId.READ_AND_WRITE_UID, MessageId.READ_AND_WRITE_UID, (int)ResultLen.UID_LEN);
            if (result != (int)Err.HANDLE_SUCCESS)
            {
                AppContext.AppLoger.log.Error("[Read Uid] " + Transfer.GetErrString((Err)result) + " " + this.CurrenOperation.ErrMessage);
                return result;
            }
            uid = MiscUtils.GetUint64FromBytes(this.CurrenOperation.Result, 0);
            return result;
        }
        #endregion
        #region async operation
        /// <summary>
        /// Unlike ReadInfoFormDevice, this sleeps 100 ms before Start rather than after, and it
        /// always waits on the event, up to the default 10 s. callBackFunc is passed to the
        /// operation; this method returns only the operation's final ErrCode, and logs it when it
        /// is not HANDLE_SUCCESS.
        /// </summary>
        public int ReadSleepSetting(CallBackFunc callBackFunc)
        {
            AppContext.AppLoger.log.Info("[Read Sleep Setting]");
            ReadSleepSetting operation = new ReadSleepSetting(this, callBackFunc);

            this.CurrenOperation = operation;

            Thread.Sleep(100);
            this.CurrenOperation.Start();
            if (this.SetEventWait(true) == false)
            {
                this.CurrenOperation.ErrCode = Err.TIME_OUT;
            }
            if (this.CurrenOperation.ErrCode != Err.HANDLE_SUCCESS)
            {
                AppContext.AppLoger.log.Error("[Read Sleep Setting] " + Transfer.GetErrString(this.CurrenOperation.ErrCode) + " " + this.CurrenOperation.ErrMessage);
            }
            return (int)this.CurrenOperation.ErrCode;
        }

        /// <summary>
        /// The request id sent is REC_VERIFY_MR_RESULT (0x16) and the reply expected is
        /// REC_MR_COUNT (0x26). The four count bytes are read with BitConverter, so in host byte
        /// order, which is little-endian on x86 and x64.
        /// </summary>
        public int ReadMotionRecordCount(ref int count)
        {
            AppContext.AppLoger.log.Info("[Sync Data][Read Motion Record Count] Begin");
            int result = this.ReadInfoFormDevice(MessageId.REC_VERIFY_MR_RESULT, MessageId.REC_MR_COUNT, (int)ResultLen.RECORD_COUNT_LEN);
            if (result != (int)Err.HANDLE_SUCCESS)
            {
                AppContext.AppLoger.log.Error("[Sync Data][Read Motion Record Count] Failed : " + Transfer.GetErrString((Err)result) + " " + this.CurrenOperation.ErrMessage);
                return result;
            }
            count = System.BitConverter.ToInt32(this.CurrenOperation.Result, 0);
            AppContext.AppLoger.log.Info("[Sync Data][Read Motion Record Count] Successed Recv Count : " + count);
            return result;

        }

        /// <summary>
        /// Same as the motion count, with REC_VERIFY_SR_RESULT (0x17) sent and REC_SR_COUNT (0x27)
        /// expected.
        /// </summary>
        public int ReadSleepRecordCount(ref int count)
        {
            AppContext.AppLoger.log.Info("[Sync Data][Read Sleep Record Count] Begin");
            int result = this.ReadInfoFormDevice(MessageId.REC_VERIFY_SR_RESULT, MessageId.REC_SR_COUNT, (int)ResultLen.RECORD_COUNT_LEN);
            if (result != (int)Err.HANDLE_SUCCESS)
            {
                AppContext.AppLoger.log.Error("[Sync Data][Read Sleep Record Count] Failed : " + Transfer.GetErrString((Err)result) + " " + this.CurrenOperation.ErrMessage);
                return result;
            }
            count = System.BitConverter.ToInt32(this.CurrenOperation.Result, 0);
            AppContext.AppLoger.log.Info("[Sync Data][Read Sleep Record Count] Successed Recv Count : " + count);
            return result;
        }

        /// <summary>
        /// Only the first of the two MODE_LEN reply bytes is used.
        /// </summary>
        public int ReadMode(ref byte mode)
        {
            AppContext.AppLoger.log.Info("[Read Mode]");
            int result = this.ReadInfoFormDevice(MessageId.SWITCH_MODE, MessageId.SWITCH_MODE, (int)ResultLen.MODE_LEN);
            if (result != (int)Err.HANDLE_SUCCESS)
            {
                AppContext.AppLoger.log.Error("[Read Mode] " + Transfer.GetErrString((Err)result) + " " + this.CurrenOperation.ErrMessage);
                return result;
            }
            mode = this.CurrenOperation.Result[0];
            return result;
        }

        /// <summary>
        /// The wait limit here is 180 s, not the 10 s default. true selects motion records in
        /// ReadRecord, and time and callBackFunc go to the operation unchanged. On success, the
        /// RecordCount kept by the operation is logged.
        /// </summary>
        public int ReadMotionRecord(byte[] time, CallBackFunc callBackFunc)
        {
            AppContext.AppLoger.log.Info("[Sync Data][Read Motion Record] Begin");
            ReadRecord operation = new ReadRecord(this, callBackFunc, true, time);

            this.CurrenOperation = operation;

            Thread.Sleep(100);
            this.CurrenOperation.Start();
            if (this.SetEventWait(true, 180 * 1000) == false)
            {
                this.CurrenOperation.ErrCode = Err.TIME_OUT;
            }
            if (this.CurrenOperation.ErrCode != Err.HANDLE_SUCCESS)
            {
                AppContext.AppLoger.log.Error("[Sync Data][Read Motion Record] Failed : " + Transfer.GetErrString(this.CurrenOperation.ErrCode) + " " + this.CurrenOperation.ErrMessage);
            }
            else
            {
                AppContext.AppLoger.log.InfoFormat("[Sync Data][Read Motion Record] Successed Read {0} Records", (this.CurrenOperation as ReadRecord).RecordCount);
            }
            return (int)this.CurrenOperation.ErrCode;
        }
        /// <summary>
        /// Sleep-record counterpart of ReadMotionRecord: false selects sleep records, with the same
        /// 180 s limit.
        /// </summary>
        public int ReadSleepRecord(byte[] time, CallBackFunc callBackFunc)
        {
            AppContext.AppLoger.log.Info("[Sync Data][Read Sleep Record] Begin");
            ReadRecord operation = new ReadRecord(this, callBackFunc, false, time);
            this.CurrenOperation = operation;

            Thread.Sleep(100);
            this.CurrenOperation.Start();
            if (this.SetEventWait(true, 180 * 1000) == false)
            {
                this.CurrenOperation.ErrCode = Err.TIME_OUT;
            }
            if (this.CurrenOperation.ErrCode != Err.HANDLE_SUCCESS)
            {
                AppContext.AppLoger.log.Error("[Sync Data][Read Sleep Record] Failed : " + Transfer.GetErrString(this.CurrenOperation.ErrCode) + " " + this.CurrenOperation.ErrMessage);
            }
            else
            {
                AppContext.AppLoger.log.InfoFormat("[Sync Data][Read Sleep Record] Successed Read {0} Records", (this.CurrenOperation as ReadRecord).RecordCount);
            }
            return (int)this.CurrenOperation.ErrCode;
        }

        /// <summary>
        /// A timeout of 0 makes SetEventWait wait with no limit, so this returns only after
        /// AutoEvent is set, by the operation's completion or by Disconnect. Nothing is logged
        /// before the update starts.
        /// </summary>
        public int SendUpdateImage(string filePath, CallBackFunc callBackFunc)
        {
            UpdateImage operation = new UpdateImage(this, filePath, callBackFunc);
            this.CurrenOperation = operation;

            Thread.Sleep(100);
            this.CurrenOperation.Start();
            if (this.SetEventWait(true, 0) == false)
            {
                this.CurrenOperation.ErrCode = Err.TIME_OUT;
            }
            if (this.CurrenOperation.ErrCode != Err.HANDLE_SUCCESS)
            {
                AppContext.AppLoger.log.Error("[Update Image] " + Transfer.GetErrString(this.CurrenOperation.ErrCode) + " : " + this.CurrenOperation.ErrMessage);
            }
            return (int)this.CurrenOperation.ErrCode;
        }
        #endregion
        #region Write
        /// <summary>
        /// Shared path for writes. A WriteInfo operation sends sendData under sendId and expects
        /// recvId. After 100 ms it waits up to 10 s, unless a reply is already in. The first reply
        /// byte is the device's verdict: 1 gives HANDLE_SUCCESS, 0 gives WRITE_FAILED, and any
        /// other value gives UNKNOW_RESULT.
        /// </summary>
        public int WriteInfoToDevice(MessageId sendId, MessageId recvId, byte[] sendData)
        {
            this.CurrenOperation = new WriteInfo(this, sendId, recvId, sendData);
            this.CurrenOperation.Start();
            Thread.Sleep(100);
            if (this.CurrenOperation.Result != null)
            {
                AppContext.AppLoger.log.Info("[Result] this.CurrenOperation.Result is not null");
            }
            else if (this.SetEventWait(true) == false)
            {
                AppContext.AppLoger.log.Info("[Result] SetEventWait is time out");

                this.CurrenOperation.ErrCode = Err.TIME_OUT;
            }
            // Any non-null Result forces HANDLE_SUCCESS, including a reply that landed after the
            // wait timed out but before this check.
            if (this.CurrenOperation.Result != null)
            {
                this.CurrenOperation.ErrCode = Err.HANDLE_SUCCESS;
            }
            Err result = this.CurrenOperation.ErrCode;

            if (result != Err.HANDLE_SUCCESS)
            {
                AppContext.AppLoger.log.Error("[" + sendId + "] Error : " + Transfer.GetErrString(result) + " " + this.CurrenOperation.ErrMessage);
                return (int)result;
            }
            AppContext.AppLoger.log.Info("[" + sendId + "] result = " +  this.CurrenOperation.Result[0]);
            if (this.CurrenOperation.Result[0] == 0)
            {
                return (int)Err.WRITE_FAILED;
            }
            if (this.CurrenOperation.Result[0] == 1)
            {
                return (int)Err.HANDLE_SUCCESS;
            }
            else
            {
                return (int)Err.UNKNOW_RESULT;
            }
        }
        /// <summary>
        /// The count goes out as four BitConverter bytes in host order, sent under
        /// READ_RECORD_MOTION (0x06); the reply is expected under REC_VERIFY_MR_RESULT.
        /// </summary>
        public int VerifyMotionRecordCount(int count)
        {
            AppContext.AppLoger.log.Info("[Sync Data][Verify Motion Record] Count : " + count);
            return this.WriteInfoToDevice(MessageId.READ_RECORD_MOTION, MessageId.REC_VERIFY_MR_RESULT, System.BitConverter.GetBytes(count));
        }

        /// <summary>
        /// Sleep counterpart, sent under READ_RECORD_SLEEP (0x07).
        /// </summary>
        public int VerifySleepRecordCount(int count)
        {
            AppContext.AppLoger.log.Info("[Sync Data][Verify Sleep Record] Count : " + count);
            return this.WriteInfoToDevice(MessageId.READ_RECORD_SLEEP, MessageId.REC_VERIFY_SR_RESULT, System.BitConverter.GetBytes(count));
        }

        /// <summary>
        /// 下发个人信息
        /// </summary>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public int WriteUserInfo(UserInfo userInfo)
        {
            AppContext.AppLoger.log.Info("[Write User Info]");
            // Packs the same 8-byte layout that ReadUserInfo decodes, with the low byte first for
            // height, weight and age; a height of 170 gives byte 0 = 0xAA and byte 1 = 0.
            byte[] userByte = new byte[8];

            userByte[1] = (byte)((userInfo.height >> 8) & 0xff);
            userByte[0] = (byte)(userInfo.height & 0xff);
            userByte[3] = (byte)((userInfo.weight >> 8) & 0xff);
            userByte[2] = (byte)(userInfo.weight & 0xff);
            userByte[5] = (byte)((userInfo.age >> 8) & 0xff);
            userByte[4] = (byte)(userInfo.age & 0xff);
            userByte[6] = (byte)(userInfo.sex & 0xff);

            // Clearing the cache makes TimeZoneInfo.Local reflect a zone change made while the
            // program is running.
            TimeZoneInfo.ClearCachedData();
            TimeZoneInfo localZone = TimeZoneInfo.Local;
            TimeSpan offset = localZone.GetUtcOffset(DateTime.Now);
            // Stores whole hours plus 12: UTC+8 gives 20 and UTC-5 gives 7. Minutes of offsets
            // such as +5:30 are dropped, and the offset is taken for the current moment, daylight
            // saving included.
            userByte[7] = (byte)((12 + offset.Hours) & 0xff);

            AppContext.AppLoger.log.Info("[Write User Info] TimeZone = " + userByte[7]);

            // READ_USER_INFO has the same value, 2, as WRITE_USER_INFO, so the id byte sent is the
            // same either way.
            return this.WriteInfoToDevice(MessageId.READ_USER_INFO, MessageId.REC_WRITE_USER_INFO_RESULT, userByte);
        }
        /// <summary>
        /// 下发目标
        /// </summary>
        /// <param name="steps"></param>
        /// <returns></returns>
        public int WriteDaylyTarget(int steps)
        {
            // The step target goes out as four BitConverter bytes in host byte order.
            byte[] daylySteps = System.BitConverter.GetBytes(steps);
            return this.WriteInfoToDevice(MessageId.WRITE_DAYLY_TARGET, MessageId.REC_WRITE_DAYLY_TARGET_RESULT, daylySteps);
        }

        public int WriteRTC(byte[] timestamp)
        {
            // Exactly five bytes are always sent: a longer timestamp is cut to its first five
            // bytes, and a shorter one is zero-padded.
            int len = 5;
            byte[] rtcBytes = new byte[len];
            Array.Copy(timestamp, 0, rtcBytes, 0, timestamp.Length > 5 ? 5 : timestamp.Length);
            return WriteInfoToDevice(MessageId.WRITE_RTC, MessageId.REC_WRITE_RTC_RESULT, rtcBytes);
        }

        public int WritePairSuccessFlag()
        {
            // This bypasses WriteInfoToDevice. No reply is waited for and the timeout timer is not
            // started; the return value is the send's result.
            AppContext.AppLoger.log.Info("[Write Pair Success Flag] Clear Device Data due to is New User");
            int len = 3;
            byte[] pairFlag = new byte[len];
            // Frame: the write flag (1), then the WRITE_PAIR_RESULT id (0x0A), then the value 1.
            pairFlag[0] = (byte)Flag.FlAG_WRITE;
            pairFlag[1] = (byte)MessageId.WRITE_PAIR_RESULT;
            pairFlag[2] = 1;

            return this.SendBytes(pairFlag, len);
        }
        /// <summary>
        /// 下发UID
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public int WriteUid(ulong uid)
        {
            byte[] uidByte = MiscUtils.GetBytesFromUint64(uid);
            return this.WriteInfoToDevice(MessageId.READ_AND_WRITE_UID, MessageId.REC_WRITE_UID_RESULT, uidByte);
        }

        public int WriteMode(byte mode)
        {
            AppContext.AppLoger.log.Info("[Write Mode]");
            // The single mode byte is sent under SWITCH_MODE (0x20), the same id ReadMode uses.
            byte[] modeByte = new byte[1];
            modeByte[0] = mode;
            return this.WriteInfoToDevice(MessageId.SWITCH_MODE, MessageId.REC_SWITCH_MODE_RESULT, modeByte);
        }
        /// <summary>
        /// Builds a 9-byte packet: day, a fixed 0x01, the on flag, start time bytes 0 and 1, end
        /// time bytes 0 and 1, then two zero bytes. startTime and endTime must each hold at least
        /// two bytes, or an IndexOutOfRangeException escapes.
        /// </summary>
        public int WriteSleepSetting(byte day,byte[] startTime,byte[]endTime,byte on)
        {
            AppContext.AppLoger.log.InfoFormat("[Sleep Setting][Write Sleep Setting] Day {0} Begin", day);
            int len = 9;
            byte[] sleepSetting = new byte[len];
            sleepSetting[0] = day;
            sleepSetting[1] = 0x01;
            sleepSetting[2] = on;
            sleepSetting[3] = startTime[0];
            sleepSetting[4] = startTime[1];
            sleepSetting[5] = endTime[0];
            sleepSetting[6] = endTime[1];
            sleepSetting[7] = 0x00;
            sleepSetting[8] = 0x00;
            return this.WriteInfoToDevice(MessageId.READ_SLEEP_SETTING, MessageId.REC_WRITE_SLEEP_SETTING_RESULT, sleepSetting);
        }

        /// <summary>
        /// Sends a name in three stages and returns 1 at the first stage that fails. First goes a
        /// header with the two character counts, then the other characters as offset and code
        /// pairs, then one bitmap per Chinese character from a font file. Characters from U+4E00 to
        /// U+9FA5 count as Chinese; every other character, digits and spaces included, goes to the
        /// English list. LangguageHelper.GetLang picks the glyph tables: zh-CHT uses the BIG5
        /// files, and any other value uses GB2312.
        /// </summary>
        public int WriteContactPersonInfoName(string name)
        {
            AppContext.AppLoger.log.Info("[Write Contact Person Info]");
            char[] charList = name.ToCharArray();
            int chineseCount = 0;
            int englishCount = 0;
            List<int> engIndex = new List<int>();
            List<int> chiIndex = new List<int>();

            for (int i = 0; i < charList.Length; i++)
            {
                if(isChinese(charList[i].ToString()))
                {
                    chineseCount++;
                    chiIndex.Add(i);
                }
                else
                {
                    englishCount++;
                    engIndex.Add(i);
                }
            }
            
            
            if (WriteHeadofName(englishCount, chineseCount) != (int)Err.HANDLE_SUCCESS)
            {
                return 1;
            }
            if(WriteEnglishofName(engIndex, charList) != (int)Err.HANDLE_SUCCESS)
            {
                return 1;
            }

            string lanStr = LangguageHelper.GetLang();
            if ("zh-CHT".Equals(lanStr))
            {
                // startPostion 0 is passed by value; ReadTXTtoContactPersonName overwrites it for
                // each character.
                if (WriteChineseofNameCHT(chiIndex, charList, 0) != (int)Err.HANDLE_SUCCESS)
                {
                    return 1;
                }
            }
            else
            {
                if (WriteChineseofNameCHS(chiIndex, charList) != (int)Err.HANDLE_SUCCESS)
                {
                    return 1;
                }
            }

            return (int)Err.HANDLE_SUCCESS;
        }

        /// <summary>
        /// Header packet: type byte 0, then the English and Chinese counts. The name packets that
        /// follow use type 1, and type 2 on the packet that holds the name's last character.
        /// </summary>
        public int WriteHeadofName(int englishCount, int chineseCount)
        {
            byte[] HeadofName = new byte[3];
            HeadofName[0] = 0;
            // Each count is cast to byte, so a count of 256 would be sent as 0.
            HeadofName[1] = (byte)englishCount;
            HeadofName[2] = (byte)chineseCount;
            return this.WriteInfoToDevice(MessageId.WRITE_CONTACT_PERSON_NAME, MessageId.REC_CONTACT_PERSON_NAME, HeadofName);
        }
        //显示中文英文通知
        public int WriteChiOrPic(byte[] sendData)
        {
            // Forwards the caller's bytes unchanged. Like the three writers after it, it returns
            // WriteInfoToDevice's code, derived from the device's one-byte verdict.
            return this.WriteInfoToDevice(MessageId.WRITE_CHI_PIC,MessageId.REC_CHI_PIC, sendData);
        }
        //写入模式选择命令 显示序列
        public int WriteScreenShowNum(byte[] sendData)
        {
            return this.WriteInfoToDevice(MessageId.WRITE_SCREEN_SHOW_NUM, MessageId.REC_SCREEN_SHOW_NUM, sendData);
        }
        //写入背光类型参数不同的背光示一样的颜色
        public int WriteLightType(byte[] sendData)
        {
            return this.WriteInfoToDevice(MessageId.WRITE_LIGHTTYPE, MessageId.REC_LIGHTTYPE, sendData);
        }
        //写声光提醒背光颜色
        public int WriteReLight(byte[] sendData)
        {
            return this.WriteInfoToDevice(MessageId.WRITE_RELIGHT,MessageId.REC_RELIGHT, sendData);
        }

        //写滚动屏样式命令
        public int WriteRollingScreen(byte[] sendData)
        {
            return this.WriteInfoToDevice(MessageId.WRITE_ROLLINGSCREEN, MessageId.REC_ROLLINGSCREEN, sendData);
        }

        /// <summary>
        /// For each Chinese character, the two BIG5 bytes become a lookup string, and its line
        /// number in the BIG5 list file gives the record to send from the BIG5 .cvt file. The
        /// last-character flag is set only when the character is the final one of the whole name.
        /// </summary>
        public int WriteChineseofNameCHT(List<int> chiIndex, char[] charList, int startPostion)
        {
            try
            {
             
                for(int i = 0; i < chiIndex.Count; i++)
                {
                    byte[] chiBytes = Encoding.GetEncoding("BIG5").GetBytes(charList[chiIndex[i]].ToString());
                    // Lowercase hex without zero padding, so 0xA4 then 0x40 gives a440, and a byte
                    // below 0x10 would give a single digit.
                    string index = string.Format("{0:x}", chiBytes[0]) + string.Format("{0:x}", chiBytes[1]); 
                    int errCode = ReadTXTtoContactPersonName(index, ref startPostion);
                    if(errCode != (int)Err.HANDLE_SUCCESS)
                    {
                        return 1;
                    }
                    bool isLast = false;
                    if(chiIndex[i] == charList.Length - 1)
                    {
                        isLast = true;
                    }
                    errCode = ReadCVTtoContactPersonName(startPostion, isLast, "zh-CHT");
                    if (errCode != (int)Err.HANDLE_SUCCESS)
                    {
                        return 1;
                    }
                }
                return (int)Err.HANDLE_SUCCESS;
            }
            catch(Exception ex)
            {
                AppContext.AppLoger.log.Error("[Write Chinese Name CHT] Error:" + ex.Message);
                return 1;
            }
        }

        public int WriteChineseofNameCHS(List<int> chiIndex, char[] charList)
        {
            try
            {
                for (int i = 0; i < chiIndex.Count; i++)
                {
                    byte[] chiBytes = Encoding.GetEncoding("gb2312").GetBytes(charList[chiIndex[i]].ToString());
                    // Glyph index counted from code 0xB0 0xA1, with 94 codes per row: 0xB0 0xA1
                    // gives 0, and 0xB1 0xA2 gives 94 + 1 = 95. A character GB2312 cannot encode
                    // comes back as a single replacement byte, so reading chiBytes[1] throws and
                    // the catch returns 1.
                    int index = (chiBytes[0] - 0xB0) * 94 + chiBytes[1] - 0xA1; 
                    bool isLast = false;
                    if (chiIndex[i] == charList.Length - 1)
                    {
                        isLast = true;
                    }
                    int errCode = ReadCVTtoContactPersonName(index, isLast, "zh-CHS");
                    if (errCode != (int)Err.HANDLE_SUCCESS)
                    {
                        return 1;
                    }
                   
                }
                return (int)Err.HANDLE_SUCCESS;
            }
            catch (Exception ex)
            {
                AppContext.AppLoger.log.Error("[Write Chinese Name CHS] Error:" + ex.Message);
                return 1;
            }
        }

        /// <summary>
        /// Packs the English characters seven to an 18-byte packet. Byte 0 is 1, or 2 when the
        /// packet holds the name's last character. Byte 1 is 0, where glyph packets use 1. Byte 2
        /// is the number of pairs, and up to seven offset and char pairs follow from byte 3. Each
        /// char is cast to byte, keeping its low 8 bits. With no English characters nothing is sent
        /// and HANDLE_SUCCESS is returned.
        /// </summary>
        public int WriteEnglishofName(List<int> engIndex, char[] charList)
        {
            try
            {
                byte[] contactByte = new byte[18];
                contactByte[0] = 1;
                contactByte[1] = 0;
                contactByte[2] = 7;
                for (int i = 0; i < engIndex.Count; i++)
                {
                    int index = engIndex[i];
                    int prefix = 0;
                    // In the first packet, offsets are positions in the whole name; later packets
                    // count from just after the previous packet's last English character. Example:
                    // with English at positions 0 to 6 and 9, i = 7 uses prefix engIndex[6] + 1 =
                    // 7, so position 9 is stored as 2.
                    if (i > 6)
                        prefix = engIndex[(i / 7) * 7 - 1] + 1;
                    contactByte[(i % 7) * 2 + 3] = (byte)(index - prefix);
                    contactByte[(i % 7) * 2 + 4] = (byte)charList[engIndex[i]];
                    int errCode;
                    // A full packet goes out at i = 6, 13 and so on. Its slots are then
                    // overwritten in place by the next packet, and byte 2 stays 7.
                    if (i != 0 && (i + 1) % 7 == 0)
                    {
                        if (index == charList.Length - 1)
                        {
                            contactByte[0] = 2;
                        }
                        errCode = this.WriteInfoToDevice(MessageId.WRITE_CONTACT_PERSON_NAME, MessageId.REC_CONTACT_PERSON_NAME, contactByte);
                        if (errCode != (int)Err.HANDLE_SUCCESS)
                        {
                            return 1;
                        }
                    }
                    // The final partial packet sets byte 2 to its pair count and clears the slots
                    // after its pairs: three leftover characters give endPostion 6, byte 2 = 3,
                    // and bytes 9 to 16 zeroed.
                    if (i == engIndex.Count - 1 && (i + 1) % 7 != 0)
                    {
                        int endPostion = (i - (i / 7) * 7 + 1) * 2;
                        if (index == charList.Length - 1)
                        {
                            contactByte[0] = 2;
                        }
                        contactByte[2] = (byte)(endPostion / 2);
                        for (int j = 0; j < 14 - endPostion; j++)
                        {
                            contactByte[j + endPostion + 3] = 0;
                        }
                        contactByte[17] = 0;
                        return this.WriteInfoToDevice(MessageId.WRITE_CONTACT_PERSON_NAME, MessageId.REC_CONTACT_PERSON_NAME, contactByte);
                    }
                    // Stops once the name's final character has gone out in a full packet.
                    if(index == charList.Length - 1)
                    {
                        break;
                    }
                }
                return (int)Err.HANDLE_SUCCESS;
            }
            catch (Exception ex)
            {
                AppContext.AppLoger.log.Error("[Write English Name] Error:" + ex.Message);
                return 1;
            }
        }

        /// <summary>
        /// Looks for index as a whole line in the BIG5 list file in the program's DataBase folder
        /// and sets startPostion to its zero-based line number. When no line matches, startPostion
        /// ends as the file's line count and HANDLE_SUCCESS is still returned. A missing file
        /// returns 1 with only a console message; an I/O error is logged, shown in a message box,
        /// and returns 1.
        /// </summary>
        public int ReadTXTtoContactPersonName(string index, ref int startPostion)
        {
            try
            {
                int i = 0;
                string sFullName = System.Windows.Forms.Application.StartupPath + "\\DataBase\\BIG-5(16x15)_un.txt";

                if (File.Exists(sFullName) == false)
                {
                    Console.WriteLine("文件不存在！");
                    return 1;
                }
                using (FileStream file = new FileStream(sFullName, FileMode.Open, FileAccess.Read))
                {
                    using (StreamReader sr = new StreamReader(file))
                    {
                        string temp = sr.ReadLine();

                        while (temp != null && temp != index)
                        {
                            temp = sr.ReadLine();
                            i++;
                        }
                        startPostion = i;
                    }
                    return (int)Err.HANDLE_SUCCESS;
                }
            }
            catch (Exception ex)
            {
                AppContext.AppLoger.log.Error("[Read TXT to Contact Person Name] Error:" + ex.Message);
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK,MessageBoxIcon.Hand);
                return 1;
            }
        }

        /// <summary>
        /// Each glyph takes 32 bytes of the .cvt file, so record n starts at n times 32; index 95
        /// starts at 3040. The two 16-byte halves go in separate packets. Byte 1 is 1, byte 2 is 0
        /// for the first half and 1 for the second, and bytes 3 to 17 carry the first 15 bytes of
        /// the half. Each half's sixteenth byte is read into a scratch buffer and not sent.
        /// </summary>
        public int ReadCVTtoContactPersonName(int startPostion, bool isLast, string lang)
        {
            try
            {
                string sFullName = string.Empty;
                if (lang.Equals("zh-CHT"))
                {
                    sFullName = System.Windows.Forms.Application.StartupPath + "\\DataBase\\BIG-5(16x15).cvt";
                }
                else
                {
                    sFullName = System.Windows.Forms.Application.StartupPath + "\\DataBase\\JF1S1516.cvt";
                }
                if (File.Exists(sFullName) == false)
                {
                    Console.WriteLine("文件不存在！");
                    return 1;
                }
                using (FileStream file = new FileStream(sFullName, FileMode.Open, FileAccess.Read))
                {
                    byte[] contactByte = new byte[18];
                    byte[] contactByteTemp = new byte[1];
                    file.Position = startPostion * 32;
                    file.Read(contactByte, 3, 15);
                    file.Read(contactByteTemp, 0, 1);
                    contactByte[0] = 1;
                    if (isLast)
                    {
                        contactByte[0] = 2;
                    }
                    contactByte[1] = 1;
                    contactByte[2] = 0;
                    // The second half is sent only when the device accepted the first, and it
                    // keeps byte 0 from the first, so both halves of the last character carry 2.
                    int result = this.WriteInfoToDevice(MessageId.WRITE_CONTACT_PERSON_NAME, MessageId.REC_CONTACT_PERSON_NAME, contactByte); if (result == (int)Err.HANDLE_SUCCESS)
                    {
                        contactByte[2] = 1;
                        file.Read(contactByte, 3, 15);
                        file.Read(contactByteTemp, 0, 1);
                        return this.WriteInfoToDevice(MessageId.WRITE_CONTACT_PERSON_NAME, MessageId.REC_CONTACT_PERSON_NAME, contactByte);
                    }
                    else
                    {
                        return 1;
                    }
                }
            }
            catch(Exception ex)
            {
                AppContext.AppLoger.log.Error("[Read CVT to Contact Person Name] Error:" + ex.Message);
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return 1;
            }
        }

        /// <summary>
        /// True when the string is one character from U+4E00 to U+9FA5; the pattern's tail also
        /// accepts trailing commas. A new Regex is built on every call.
        /// </summary>
        private bool isChinese(string str)
        {
            string chinese = @"^[\u4e00-\u9fa5],{0,}$";
            Regex re = new Regex(chinese);

            return re.IsMatch(str);
        }

        public int WriteContactPersonInfoTele(byte[] telephone)
        {
            AppContext.AppLoger.log.Info("[Write Contact Person Tele]");
            // REC_SR_COUNT has the value 0x27, the same as WRITE_CONTACT_PERSON_TELE; the
            // telephone bytes go out as given.
            return this.WriteInfoToDevice(MessageId.REC_SR_COUNT, MessageId.REC_CONTACT_PERSON_TELE, telephone);
        }

        #endregion

        /// <summary>
        /// Every Err member has an entry in ErrMessage, so the fallback text applies only to ints
        /// cast to Err that name no member, such as 9 or -1.
        /// </summary>
        public static string GetErrString(Err id)
        {
            if (!ErrMessage.ContainsKey(id))
            {
                return ErrMessage[Err.UNDEFINE_ERR];
            }
            return ErrMessage[id];
        }

        #region 辅助方法
        /// <summary>
        /// Maps each byte to the char with the same code, 0 to 255; a range past the end throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static char[] GetCharsfromBytes(byte[] src, int start, int len)
        {
            char[] result = new char[len];
            for (int i = 0; i < len; i++)
            {
                result[i] = (char)src[start + i];
            }
            return result;
        }

        /// <summary>
        /// Inverse of GetCharsfromBytes for chars up to U+00FF; a wider char keeps only its low
        /// byte, so U+4E2D becomes 0x2D. Null or empty input returns null, not an empty array.
        /// </summary>
        public static byte[] GetBytesfromString(string str)
        {
            if (String.IsNullOrEmpty(str))
            {
                return null;
            }

            char[] chars = str.ToCharArray();
            byte[] result = new byte[chars.Length];
            for (int i = 0; i < chars.Length; i++)
            {
                result[i] = (byte)chars[i];
            }
            return result;
        }
        /// <summary>
        /// Copies len bytes from start; a range past the end throws IndexOutOfRangeException.
        /// </summary>
        public static byte[] GetSubBytesfromBytes(byte[] src, int start, int len)
        {
            byte[] result = new byte[len];

            for (int i = 0; i < len; i++)
            {
                result[i] = src[start + i];
            }
            return result;
        }
        /// <summary>
        /// Little-endian: the loop starts at the highest byte and shifts left, so 0xAA, 0x00 gives
        /// 170 and 0x10, 0x27 gives 10000. A range past the end returns 0 rather than throwing.
        /// With len above 4, the bytes shifted in first fall off the top of the int.
        /// </summary>
        public static int GetIntfromBytes(byte[] src, int start, int len)
        {
            int result = 0;
            if (src.Length < start + len)
            {
                return 0;
            }
            for (int i = len - 1; i >= 0; i--)
            {
                result <<= 8;
                result |= src[start + i];

            }
            return result;
        }
        /// <summary>
        /// Writes the first byte as a digit, then a dot, then the remaining len - 1 bytes as
        /// digits, for len + 1 chars. Adding '0' gives a digit only for values 0 to 9, so 10
        /// becomes a colon.
        /// </summary>
        public static char[] GetSoftVerfromBytes(byte[] src, int start, int len)
        {
            char[] result = new char[len + 1];
            result[0] = (char)(src[start + 0] + '0');
            result[1] = '.';
            for (int i = 2; i < len + 1; i++)
            {
                result[i] = (char)(src[start + i - 1] + '0');
            }
            return result;
        }
        #endregion
    }

    //描述相关选项
    partial class Transfer
    {
        /// <summary>
        /// Codes returned as int by most public methods. Members after TIME_OUT count up from 1, so
        /// WRITE_FAILED is 2 and UNDEFINE_ERR is 8; the literal 1 returned by the contact-name
        /// methods equals TIME_OUT.
        /// </summary>
        public enum Err
        {
            HANDLE_SUCCESS = 0,
            TIME_OUT = 0x01,
            WRITE_FAILED,
            BAD_TIME,
            NO_CONNECTION,
            OFILE_FAILED,
            VERIFY_ERR,
            UNKNOW_RESULT,
            UNDEFINE_ERR,
        }
        /// <summary>
        /// First byte of the raw frame sent by WritePairSuccessFlag.
        /// </summary>
        public enum Flag : byte
        {
            FLAG_READ = 0,
            FlAG_WRITE,
        }
        /// <summary>
        /// Message id bytes. Several names share a value: READ_USER_INFO and WRITE_USER_INFO are
        /// both 2, the sleep-setting pair 5, SWITCH_MODE and READ_MODE 0x20, and REC_SR_COUNT and
        /// WRITE_CONTACT_PERSON_TELE 0x27. Casting a received byte back for the log may therefore
        /// print either name. A member with no value follows the one before it, so READ_BLE_VER is
        /// 0x0F and REC_BLE_VER is 0x1F.
        /// </summary>
        public enum MessageId : byte
        {
            READ_DEVICE_INFO = 0x01,
            READ_USER_INFO, WRITE_USER_INFO = 2,
            READ_ALARM,
            READ_SLEEP_SETTING = 0x05, WRITE_SLEEP_SETTING = 0x05,
            READ_RECORD_MOTION,
            READ_RECORD_SLEEP,
            WRITE_RTC,
            WRITE_DAYLY_TARGET,
            WRITE_PAIR_RESULT,
            REC_COMPLETE_FLAG,
            SEND_UPDATE_IMG,
            READ_AND_WRITE_UID = 0x0E,
            READ_BLE_VER,
            REC_WRITE_USER_INFO_RESULT = 0x12,
            REC_WRITE_SLEEP_SETTING_RESULT = 0x15,
            REC_VERIFY_MR_RESULT,
            REC_VERIFY_SR_RESULT,
            REC_WRITE_RTC_RESULT,
            REC_WRITE_DAYLY_TARGET_RESULT,
            REC_UPDATE_IMG_INFO = 0x1c,
            REC_WRITE_UID_RESULT = 0x1E,
            REC_BLE_VER,
            SWITCH_MODE = 0x20, READ_MODE = 0x20,
            WRITE_SCREEN_SHOW_NUM = 0x23,
            WRITE_CHI_PIC = 0x24,
            WRITE_RELIGHT = 0x2B,
            WRITE_ROLLINGSCREEN = 0x2F,

            REC_MR_COUNT = 0x26,
            REC_SR_COUNT,

            WRITE_CONTACT_PERSON_TELE = 0x27,
            WRITE_CONTACT_PERSON_NAME = 0x28,
            WRITE_LIGHTTYPE = 0x29,

            REC_SCREEN_SHOW_NUM = 0x33,
            REC_CHI_PIC = 0x34,
            REC_RELIGHT = 0x3B,
            REC_ROLLINGSCREEN = 0x3F,

            REC_SWITCH_MODE_RESULT = 0x30,

            REC_CONTACT_PERSON_TELE = 0x37,
            REC_CONTACT_PERSON_NAME = 0x38,
            REC_LIGHTTYPE = 0x39,
        }
        public enum SleepFlag : byte
        {
            SLEEPING = 0,       //睡眠中
            SLEEP_STAT,         //睡眠开始
            SLEEP_END,          //睡眠结束
        }

        // 此语句睡眠算法
        public enum SleepState : byte
        {
            SLEEP_STATE_DEEP = 0,       //深度睡眠
            SLEEP_STATE_LIGHT,          //浅睡眠
            SLEEP_STATE_WAKEUP,         //清醒状态
        }
        /// <summary>
        /// ReadDeviceInfo sets deviceId, powerPercent and version; the MarshalAs attribute on
        /// timeStamp affects only interop marshalling.
        /// </summary>
        public struct DeviceInfo
        {
            public string deviceId;
            public short powerPercent;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5, ArraySubType = UnmanagedType.U8)]
            public byte[] timeStamp;     //au8timeStamp[5]
            public string version;
        }
        /// <summary>
        /// Layout shared by ReadUserInfo and WriteUserInfo; timeZone holds whole hours from UTC
        /// once the offset of 12 is removed.
        /// </summary>
        public struct UserInfo
        {
            public short height;                 //单位cm
            public short weight;
            public short age;
            public short sex;                    // 女:0, 男:1
            public short timeZone;
        }
        public struct SleepSetting
        {
            public byte day;
            public byte startHour;
            public byte startMinu;
            public byte endHour;
            public byte endMinu;
            public byte on;
        }
        public struct MotionRecord
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5, ArraySubType = UnmanagedType.U8)]
            public byte[] timeStamp;     //au8timeStamp[5]
            public int calories;
            public int steps;
            public int distance;
        }
        public struct SleepRecord
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5, ArraySubType = UnmanagedType.U8)]
            public byte[] timeStamp;
            public byte sleepState;

            public byte sleepFlag;
        }
        public struct ReadRecordArgs
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5, ArraySubType = UnmanagedType.U8)]
            public byte[] lastReadTime;
            public CallBackFunc callBackFunc;
        }
        #region Internal Variables
        /// <summary>
        /// Reply payload lengths given to ReadInfo. DEVICE_INFO_LEN 18 matches the 12 + 1 + 5 bytes
        /// that ReadDeviceInfo reads, and USER_INFO_LEN 8 matches the 2 + 2 + 2 + 1 + 1 of
        /// ReadUserInfo.
        /// </summary>
        public enum ResultLen
        {
            DEVICE_INFO_LEN = 18,
            USER_INFO_LEN = 8,
            BLE_VER_LEN = 4,
            UID_LEN = 8,
            MODE_LEN = 2,
            SLEEP_SETTING_LEN = 8,
            RECORD_MOTION_LEN = 17,
            RECORD_SLEEP_LEN = 10,
            RECORD_COUNT_LEN = 4,
        }
        #endregion

        #region Delegate Function
        /// <summary>
        /// Callback type passed to the sleep-setting, record and image-update operations: it takes
        /// a byte array and returns an int.
        /// </summary>
        public delegate int CallBackFunc(byte[] arg);
        #endregion

        /// <summary>
        /// Public and mutable table read by GetErrString; its UNDEFINE_ERR entry is the fallback
        /// text for codes that have no entry.
        /// </summary>
        public static Dictionary<Err, string> ErrMessage = new Dictionary<Err, string>()
        {
            {Err.HANDLE_SUCCESS      , "Handle Successfully"},
            {Err.WRITE_FAILED        , "Failed to Write"},
            {Err.BAD_TIME            , "Bad Time"},
            {Err.NO_CONNECTION       , "No Connection"},
            {Err.OFILE_FAILED        , "Failed to Handle File"},
            {Err.TIME_OUT            , "Timeout"},
            {Err.UNKNOW_RESULT       , "Unknow Result"},
            {Err.VERIFY_ERR          , "Failed to Verify"},
            {Err.UNDEFINE_ERR        , "Undefine Err Code"}
        };
    }
}
