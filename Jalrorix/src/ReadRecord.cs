/*
 * Requests stored motion or sleep records from the device and hands each fixed-length record to a
 * callback until a completion marker arrives. The request holds a read flag, the message id and
 * five time bytes from the caller. Each HandleBuffer call parses one record from the replies.
 */
using System;

namespace Jalrorix
{
    class ReadRecord:BaseOperation
    {
        private Transfer.MessageId SendMessageId;
        private Transfer.MessageId RecvMessageId;
        private Transfer.CallBackFunc CallBackFunction;
        public int RecordCount;
        public ReadRecord(Transfer transfer, Transfer.CallBackFunc cb, bool isMotion, byte[] time) : base (transfer)
        {
            CallBackFunction = cb;
            if (isMotion)
            {
                ResultLen = (int)Transfer.ResultLen.RECORD_MOTION_LEN;
                SendMessageId = Transfer.MessageId.READ_RECORD_MOTION;
                RecvMessageId = Transfer.MessageId.READ_RECORD_MOTION;
            }
            else
            {
                ResultLen = (int)Transfer.ResultLen.RECORD_SLEEP_LEN;
                SendMessageId = Transfer.MessageId.READ_RECORD_SLEEP;
                RecvMessageId = Transfer.MessageId.READ_RECORD_SLEEP;
            }
            // Copies exactly five bytes into positions 2 to 6; a time array shorter than five
            // bytes makes Array.Copy throw here.
            Array.Copy(time, 0, SendBuffer, 2, 5);
            CurrentBufferLen = 7;
        }
        public override void Start()
        {
            RecordCount = 0;
            SendBuffer[0] = (byte)Transfer.Flag.FLAG_READ;
            SendBuffer[1] = (byte)SendMessageId;
            Send(CurrentBufferLen);
        }
        public override int HandleBuffer(byte[] buffer, int startPos)
        {
            int index = startPos;
            byte type = buffer[index++];
            if ((byte)Transfer.MessageId.REC_COMPLETE_FLAG == type)
            {
                ReturnResult(Transfer.Err.HANDLE_SUCCESS, "");
                return 1;
            }
            else if ((byte)RecvMessageId != type)
            {
                // An unexpected type byte is skipped alone, so the caller moves on by one byte.
                return 1;
            }
            // If fewer bytes remain than one record needs, the operation ends with UNKNOW_RESULT
            // and the remaining bytes are reported as consumed.
            if (ResultLen > (buffer.Length - index))
            {
                ReturnResult(Transfer.Err.UNKNOW_RESULT,"Unknow Result");
                return (buffer.Length - index);
            }
            byte[] recvRecord = GetBytesFromBuffer(buffer, ref index, ResultLen);
            if (CallBackFunction != null)
            {
                // RecordCount counts only records that were passed to a callback.
                RecordCount++;
                CallBackFunction(recvRecord);
            }
            return (index - startPos);
        }
    }
}
