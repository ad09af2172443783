/*
 * Wraps a SerialPort. It writes outgoing frames and collects incoming bytes from the port's
 * DataReceived event into a large buffer, then hands them to handleRecvDataCB. StartThread resets
 * the buffer and attaches the event handler, SetSerialPort and Disconnect detach it, and SetBufLen
 * resizes the buffer. A write failure disconnects the link and the Transfer attached to it.
 */
using log4net;
using System;
using System.IO.Ports;
using System.Threading;

namespace Jalrorix
{
    public class UartDataCommunication
    {
        private SerialPort mSerialPort;
        private bool mIsThreadStart;
        /// <summary>
        /// Set true by the constructors and SetSerialPort and false by Disconnect; SendData refuses
        /// to write while it is false.
        /// </summary>
        public bool mIsConnected;
        private LogHelper mLog;
        /// <summary>
        /// Count of bytes collected in mInBuf and not yet handed to the callback; reset to 0 after
        /// each hand-off.
        /// </summary>
        private int mEndInBufIndex;
        private SerialDataReceivedEventHandler mDataReceivedHander;
        private Transfer transfer;
        private bool isHandling;
        private object mRecvLock = new object();
        public HandleRecvDataCallBack handleRecvDataCB;
        public enum ErrCode
        {
            SUCCESS = 0,
            NO_CONNECTION,
            BAD_TIME,
            EXCEPTION,
            TIME_OUT
        }

        public delegate void HandleRecvDataCallBack(byte[] buf);

        #region Construct
        /// <summary>
        /// Marks the link connected at once, without opening or checking the port; the receive
        /// handler is created here but is only attached by StartThread.
        /// </summary>
        public UartDataCommunication(SerialPort port)
        {
            mSerialPort = port;
            mIsConnected = true;
            mLog = LogHelper.LogInstance;
            mIsThreadStart = false;
            mDataReceivedHander = new SerialDataReceivedEventHandler(serialPort_DataReceived);
        }

        public UartDataCommunication(SerialPort port,Transfer transfer) : this(port)
        {
            this.transfer = transfer;
        }
        #endregion
        public void SetSerialPort(SerialPort port)
        {
            // The error is only logged; the port is still swapped and the started flag cleared.
            if (mIsThreadStart)
            {
                mLog.log.Error("[Uart] Failed to SetSerialPort : Threads haved been started");
            }
            // The handler leaves the old port; StartThread attaches it to the new one.
            mSerialPort.DataReceived -= mDataReceivedHander;
            mSerialPort = port;
            mIsConnected = true;
            mIsThreadStart = false;
        }

        public void StartThread()
        {
            mEndInBufIndex = 0;
            // Clears the first mInLen bytes, which is the whole buffer because SetBufLen keeps the
            // two in step.
            Array.Clear(mInBuf, 0, mInLen);
            mSerialPort.DataReceived += mDataReceivedHander;
            mIsThreadStart = true;
        }

        public void Disconnect()
        {
            try
            {
                mSerialPort.DataReceived -= mDataReceivedHander;
            }
            catch (Exception e)
            {
                mLog.log.Error("[Disconnect] " + e.Message);
            }
            mIsConnected = false;
            mIsThreadStart = false;
            if(transfer != null)
            {
                transfer.Disconnect();
                transfer = null;
            }
        }

        public void SetBufLen(int len)
        {
            // Only logs when receiving has already started; the buffer is still replaced, which
            // drops any bytes already collected.
            if (mIsThreadStart)
            {
                AppContext.AppLoger.log.Error("[Uart] Failed to SetBufLen : Threads haved been started");
            }
            mInBuf = new byte[len];
            mInLen = len;
        }

        /// <summary>
        /// Send Data
        /// </summary>
        /// <param name="data">Data to Send</param>
        /// <param name="len">Length of data</param>
        /// <returns>0-Successed ; 1-No Connection ; 3-Exception</returns>
        public int SendData(byte[] data, int len)
        {

            if (!mIsConnected)
            {
                AppContext.AppLoger.log.Error("[Uart] Failed to SendData : No Connection");
                return (int)ErrCode.NO_CONNECTION;
            }
            try
            {
                if (!AppContext.IsUpdating)
                {
                    AppContext.AppLoger.log.Info("[Uart] Send Len = " + len + ", Flag = " + data[0] + ", MsgId = " + data[1]);
                }
                // Any exception from the write, or from the logging above, disconnects the link
                // and returns EXCEPTION (3).
                mSerialPort.Write(data, 0, len);
               
            }
            catch (Exception e)
            {
                mLog.log.Error("[Uart] " + e.Message);
                Disconnect();
                return (int)ErrCode.EXCEPTION;
            }
            return (int)ErrCode.SUCCESS;
        }

        //最大 2621440 = 20 * 128 * 1024
        #region 'deal with data comunication'
        //接收缓冲区的字节数
        int mInLen = 2621440;
        /// <summary>
        /// Holds up to mInLen received bytes between hand-offs; a receive that would run past its
        /// end throws inside the lock and is logged as a copy error, and those bytes are lost.
        /// </summary>
        byte[] mInBuf = new byte[2621440];
        /// <summary>
        /// 串口接收事件
        /// 注意：这是一个新线程
        /// </summary>
        /// <param name="sender"></param> 
        /// <param name="e"></param>
        private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (Thread.CurrentThread.Name == null)
            {
                Thread.CurrentThread.Name = "DateReceived";
            }
            //delay to wait
            Thread.Sleep(3);
            // The count is read after the short pause, so one event can pick up bytes that arrived
            // during it; a count of zero returns without reading.
            int bytes = mSerialPort.BytesToRead;
            Byte[] inData = new Byte[bytes];
            if (0 == bytes)
                return;
            if (!AppContext.IsUpdating)
            {
                mLog.log.Info("[Uart] Recv Len = " + bytes);
            }
            try
            {
                bytes = mSerialPort.Read(inData, 0, bytes);
                if (mLog.log.IsDebugEnabled && !AppContext.IsUpdating)
                {
                    mLog.log.Debug("[Uart] Recv Message " + MiscUtils.ByteArrayToString(inData, bytes));
                }

            }
            catch (Exception e1)
            {
                mLog.log.Error("[Uart] Buffer over " + e1.Message);
                return;
            }

            try
            {
                // Receive events can overlap: one that comes while a handler call is in progress
                // waits here until that call returns, then passes its own bytes on.
                lock (mRecvLock)
                {
                    //将数据封存起来
                    Array.Copy(inData, 0, mInBuf, mEndInBufIndex, bytes);
                    mEndInBufIndex += bytes;
                    if (!isHandling)
                    {
                        // The callback gets a copy sized to the collected bytes, so it never sees
                        // stale data past mEndInBufIndex, and the shared buffer can be reused once
                        // it returns.
                        byte[] buf = new byte[mEndInBufIndex];
                        Array.Copy(mInBuf, 0, buf, 0, mEndInBufIndex);
                        HandleData(buf);
                        mEndInBufIndex = 0;
                    }
                }
            }
            catch (Exception e1)
            {
                mLog.log.Error("[Uart] Copy Error " + e1.Message);
            }
        }

        private void HandleData(byte[] buf)
        {
            isHandling = true;
            // Runs on the serial receive thread while mRecvLock is held, so a slow callback delays
            // every later receive event.
            handleRecvDataCB(buf);
            isHandling = false;
        }
        #endregion
    }
}
