/*
 * Base for one request/response exchange over a Transfer. A subclass fills SendBuffer and Start
 * sends it. HandleBuffer is then called with incoming bytes and returns how many it consumed.
 * ReturnResult records the outcome and calls SetEventWait(false) on the transfer.
 */
namespace Jalrorix
{
    class BaseOperation
    {
        private Transfer AppTransfer;
        public byte[] SendBuffer = new byte[32];
        public byte[] Result;
        public int CurrentBufferLen;
        public int ResultLen;
        public Transfer.Err ErrCode;
        public string ErrMessage;
        public BaseOperation(Transfer transfer)
        {
            AppTransfer = transfer;
        }

        public void ReturnResult(Transfer.Err errCode,string errMessage)
        {
            ErrCode = errCode;
            ErrMessage = errMessage;
            AppTransfer.SetEventWait(false);
        }

        public virtual void Send(int len)
        {
            AppTransfer.SendRequset(SendBuffer, len);
        }

        public virtual void Send()
        {
            Send(SendBuffer.Length);
        }
        public virtual void Start()
        {

        }

        public virtual int HandleBuffer(byte[] buffer, int startPos)
        {
            return 0;
        }

        /// <summary>
        /// Copies len bytes starting at startPos and moves startPos past them, so callers can read
        /// fields one after another.
        /// </summary>
        public virtual byte[] GetBytesFromBuffer(byte[] buffer,ref int startPos,int len)
        {
            byte[] temp = Transfer.GetSubBytesfromBytes(buffer,startPos,len);
            startPos += len;
            return temp;
        }
    }
}
