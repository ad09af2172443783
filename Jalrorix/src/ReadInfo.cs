/*
 * Reads one fixed-length reply. Start sends a read flag and the send id, and HandleBuffer scans
 * incoming bytes for the receive id, stores ResultLen bytes in Result and reports the outcome
 * through ReturnResult. Each HandleBuffer call returns how many bytes it consumed, counted from
 * startPos.
 */
using log4net;
using System;

namespace Jalrorix
{
    /// <summary>
    /// Reads a fixed-length block identified by recvId, sending a 3-byte request whose third byte
    /// is whatever SendBuffer holds.
    /// </summary>
    class ReadInfo : BaseOperation
    {

        private Transfer.MessageId SendMessageId;
        private Transfer.MessageId RecvMessageId;
        public ReadInfo(Transfer transfer, Transfer.MessageId sendId, Transfer.MessageId recvId,int resultLen) : base(transfer)
        {
            CurrentBufferLen = 0x03;
            SendMessageId = sendId;
            RecvMessageId = recvId;
            ResultLen = resultLen;
        }

        public override void Start()
        {
            AppContext.AppLoger.log.Info("[Read Info] " + SendMessageId);
            SendBuffer[0] = (byte)Transfer.Flag.FLAG_READ;
            SendBuffer[1] = (byte)SendMessageId;
            Send(CurrentBufferLen);
        }
        public override int HandleBuffer(byte[] buffer, int startPos)
        {
            int index = startPos;
            byte type = buffer[index++];
            if ((byte)RecvMessageId != type)
            {
                // While IsUpdating is set, this debug line is not written.
                if(!AppContext.IsUpdating)
                {
                    AppContext.AppLoger.log.Debug("[Buffer Handler] Ignore 1 Byte");
                }
                // A byte that does not match consumes only itself, so the scan resumes at the next
                // byte.
                return 1;
            }
            // Too few bytes after the type byte ends the read with an error and discards the rest
            // of the buffer.
            if (ResultLen > (buffer.Length - index))
            {
                if (!AppContext.IsUpdating)
                {
                    AppContext.AppLoger.log.Debug("[Buffer Handler] Ignore" + (buffer.Length - index) + " Bytes");
                }
                ReturnResult(Transfer.Err.UNKNOW_RESULT,"Unknow Result");
                return (buffer.Length - index);
            }
            // If the copy throws, the read ends with an error and only the type byte counts as
            // consumed.
            try
            {
                Result = GetBytesFromBuffer(buffer, ref index, ResultLen);
            }
            catch
            {
                ReturnResult(Transfer.Err.UNKNOW_RESULT, "Unknow Result");
                return 1;
            }
            ReturnResult(Transfer.Err.HANDLE_SUCCESS,"");
            // The count is the type byte plus however far GetBytesFromBuffer moved index.
            return (index - startPos);
        }
    }
}
