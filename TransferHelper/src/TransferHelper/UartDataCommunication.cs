/*
 * Keeps a SerialPort's incoming bytes in a circular buffer and passes them to a frame parser that
 * the caller plugs in. On each DataReceived event, up to 1024 bytes are read and appended at the
 * write end of mInBuf, wrapping at mInLen. The unhandled count grows by that amount, and a new
 * thread runs HandleRecvData. That thread keeps giving the buffer, the read index and the
 * unhandled count to handleRecvDataCB, which returns how many bytes it consumed. After each call
 * the read index moves forward modulo mInLen. StartThread zeroes the indices and attaches the
 * handler, and Disconnect detaches it and makes SendData return NO_CONNECTION.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

namespace TransferHelper
{
    public class UartDataCommunication
    {
        private SerialPort mSerialPort;
        private bool mIsThreadStart;
        private bool mIsConnected;
        /// <summary>
        /// Ring size used for every wrap. SetBufLen sets it together with mInBuf, so it matches the
        /// array length.
        /// </summary>
        private int mInLen = 3000;
        private byte[] mInBuf = new byte[3000];
        /// <summary>
        /// Read position of the next byte the callback has not consumed.
        /// </summary>
        private int mInBufCurrentIndex;
        /// <summary>
        /// Write position for the next received byte.
        /// </summary>
        private int mEndInBufIndex;
        /// <summary>
        /// Number of bytes written but not yet consumed, counted from mInBufCurrentIndex.
        /// </summary>
        private int mInBufhandleLeft;
        private SerialDataReceivedEventHandler mDataReceivedHander;
        private int mIsHandling; // 1 while a handling pass runs
        /// <summary>
        /// The callback returns how many bytes it consumed from currentIndex. A value of zero or
        /// less ends the pass, and the remaining bytes wait for the next received chunk.
        /// </summary>
        public delegate int HandleRecvDataCallBack(ref byte[] recvBuf, ref int currentIndex,ref int handleLef);
        public HandleRecvDataCallBack handleRecvDataCB;

        public enum ErrCode
        {
            SUCCESS         = 0,
            NO_CONNECTION   = 1,
            BAD_TIME        = 2,
            EXCEPTION       = 3,
            TIME_OUT        = 4,
        }
        public UartDataCommunication(SerialPort port)
        {
            mSerialPort = port;
            // The connection flag starts true, so SendData works right after construction, even
            // before StartThread.
            mIsConnected = true;
            mIsThreadStart = false;
            // The handler is kept as one instance so that the same delegate can later be removed
            // with -=.
            mDataReceivedHander = new SerialDataReceivedEventHandler(serialPort_DataReceived);
        }
        public void SetSerialPort(SerialPort port)
        {
            if (mIsThreadStart)
            {
              Console.WriteLine("[Uart] Failed to SetSerialPort : Threads haved been started");  
            }
            // The handler leaves the old port; StartThread attaches it to the new one.
            mSerialPort.DataReceived -= mDataReceivedHander;
            mSerialPort = port;
            mIsConnected = true;
            mIsThreadStart = false;
        }
        public void StartThread()
        {
            mInBufCurrentIndex = 0;
            mEndInBufIndex = 0;
            mInBufhandleLeft = 0;
            // Only the first mInLen bytes are cleared, which relies on mInLen matching
            // mInBuf.Length.
            Array.Clear(mInBuf,0,mInLen);
            mSerialPort.DataReceived += mDataReceivedHander;
            mIsThreadStart = true;
        }
        public void Disconnect()
        {
            try
            {
                mSerialPort.DataReceived -= mDataReceivedHander;
            }
            catch(Exception e)
            {
                Console.WriteLine("[Disconnect] " + e.Message);
            }
            mIsConnected = false;
            mIsThreadStart = false;
        }
        public void SetBufLen(int len)
        {
            if (mIsThreadStart)
            {
              Console.WriteLine("[Uart\t] Failed to SetBufLen : Threads haved been started");  
            }
            // Only the array and length are replaced here. The indices keep their values until
            // StartThread zeroes them.
            mInBuf = new byte[len];
            mInLen = len;
        }

        /// <summary>
        /// Logs and writes the first len bytes of data, and returns an ErrCode value cast to int.
        /// </summary>
        public int SendData(byte[] data,int len)
        {
            if (!mIsConnected)
            {
                Console.WriteLine("[Uart\t] Failed to SendData : No Connection");
                return (int)ErrCode.NO_CONNECTION;
            }
            try
            {   
                Console.Write("[Uart] Send Len = " + len + " : ");
                Transfer.printfBytes(data,0,len);
                mSerialPort.Write(data, 0, len);
            }
            catch (Exception e)
            {
                Console.WriteLine("[Uart\t] " + e.Message);
                return (int)ErrCode.EXCEPTION;
            }
            return (int)ErrCode.SUCCESS;
        }

        public byte[] GetRecvBytes(int index,int len)
        {
          byte[] ret = new byte[len];
          // A frame starting near the end gives an index past it: one wrap is undone, as in GetRecvByte.
          if (index >= mInLen) index -= mInLen;
          // Splits the copy when the range crosses the end. For example, with mInLen 3000, index
          // 2990 and len 20, 10 bytes come from the end and 10 from the start.
          if (index + len > mInLen)
          {
              int left = mInLen - index;
              Array.Copy(mInBuf, index, ret, 0, left);
              Array.Copy(mInBuf, 0, ret, left, len - left);
          }
          else
          {
              Array.Copy(mInBuf, index, ret, 0, len);
          }
          return ret;
        }

        public byte GetRecvByte(int index)
        {
            // Accepts an index up to 2*mInLen-1. With mInLen 3000, index 3005 reads mInBuf[5].
            if (index > mInLen - 1)
            {
                index -= mInLen;
            }
            return mInBuf[index];
        }

        private void serialPort_DataReceived(Object sender, SerialDataReceivedEventArgs e)
        {
          byte[] tempBuf = new byte[1024];
          int len = mSerialPort.BytesToRead;
          if (len == 0)
          {
              return;
          }
          Console.Write("[Uart] Recv Len = " + len + " : ");
          try
          {
              // Read can return fewer bytes than requested, so len becomes the real count.
              len = mSerialPort.Read(tempBuf, 0, Math.Min(len, tempBuf.Length));
              Transfer.printfBytes(tempBuf,0,len);
          }
          catch(Exception ex)
          {
              Console.WriteLine(ex.Message);
              return;
          }
          try
          {       
              // With mInLen 3000, mEndInBufIndex 2900 and 150 bytes, 100 bytes go to 2900..2999,
              // 50 go to 0..49, and the end index becomes 50.
              if (len > (mInLen - mEndInBufIndex))
              {
                  int left = mInLen - mEndInBufIndex;
                  Array.Copy(tempBuf, 0, mInBuf, mEndInBufIndex, left);
                  Array.Copy(tempBuf, left, mInBuf, 0, len - left);
                  mEndInBufIndex = len - left;
              }
              else
              {
                  Array.Copy(tempBuf, 0, mInBuf, mEndInBufIndex, len);
                  mEndInBufIndex += len;
              }
              // The handler thread lowers the count at the same time, so both sides add atomically.
              Interlocked.Add(ref mInBufhandleLeft, len);
              // Each chunk starts its own thread. The busy flag in HandleRecvData lets only one of
              // them run a pass.
              new Thread(HandleRecvData).Start();
          }
          catch(Exception ex)
          {
              Console.WriteLine(ex.Message);
          }
        }

        private void HandleRecvData()
        {
              // No pass starts while another is running: the busy flag is taken atomically.
              // Unhandled bytes stay counted in mInBufhandleLeft.
              if (mInBufhandleLeft > 0 && handleRecvDataCB != null && Interlocked.CompareExchange(ref mIsHandling, 1, 0) == 0)
              {
                  int len = 0;
                  while ((len = handleRecvDataCB(ref mInBuf,ref mInBufCurrentIndex,ref mInBufhandleLeft)) > 0)
                  {
                      Interlocked.Add(ref mInBufhandleLeft, -len);
                      mInBufCurrentIndex += len;
                      // Wraps the read index, the same way the write index wraps on receive.
                      if (mInBufCurrentIndex >= mInLen)
                      {
                          mInBufCurrentIndex -= mInLen;
                      }
                      if (mInBufhandleLeft == 0)
                          break;
                  }
                  // Releases the busy flag so that a later thread can start the next pass.
                  mIsHandling = 0;
              }
        }
    }
}
