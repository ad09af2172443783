/*
 * Writes a caller-supplied payload to the device under a given message id and treats the first
 * matching reply as success, keeping its single result byte.
 */
using log4net;
using System;

namespace Jalrorix
{
    class WriteInfo : BaseOperation
    {
        private Transfer.MessageId SendMessageId;
        private Transfer.MessageId RecvMessageId;
        public WriteInfo(Transfer transfer,Transfer.MessageId sendId,Transfer.MessageId recvId,byte[] data) : base(transfer)
        {
            try
            {
                // The payload starts at offset 2, so at most 30 bytes fit the 32-byte SendBuffer;
                // a longer one makes Array.Copy throw, and the error is logged.
                Array.Copy(data, 0, SendBuffer, 2, data.Length);
            }
            catch(Exception e)
            {
                AppContext.AppLoger.log.Error("[Write Info] " + sendId + ", " + e.Message);
            }
            CurrentBufferLen = data.Length + 2;
            SendMessageId = sendId;
            RecvMessageId = recvId;
        }
        public override void Start()
        {
            AppContext.AppLoger.log.Info("[Write Info] " + SendMessageId);
            SendBuffer[0] = (byte)Transfer.Flag.FlAG_WRITE;
            SendBuffer[1] = (byte)SendMessageId;
            Send(CurrentBufferLen);
        }
        public override int HandleBuffer(byte[] buffer, int startPos)
        {
            int index = startPos;
            byte type = buffer[index++];
            if ((byte)RecvMessageId != type)
            {
                return 1;
            }
            // Consumes the type byte and one result byte, so the caller moves two bytes forward
            // for each matching reply.
            Result = GetBytesFromBuffer(buffer, ref index, 1);
            AppContext.AppLoger.log.Info("[Result] is " + ((Result == null) ? "null" : "not null"));
            ReturnResult(Transfer.Err.HANDLE_SUCCESS,"");
            return (index -startPos);
        }
    }
}
