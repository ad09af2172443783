/*
 * Sends a two-byte read request, waits for the sleep-setting reply and passes its fixed-length
 * payload to a callback; a completion marker ends the operation.
 */
using log4net;

namespace Jalrorix
{
    class ReadSleepSetting:BaseOperation
    {
        private const Transfer.MessageId SendMessageId = Transfer.MessageId.READ_ALARM;
        private const Transfer.MessageId RecvMessageId = Transfer.MessageId.READ_SLEEP_SETTING;
        private Transfer.CallBackFunc CallBackFunction;

        public ReadSleepSetting(Transfer transfer,Transfer.CallBackFunc cb) : base(transfer)
        {
            CallBackFunction = cb;
        }
        public override void Start()
        {
            SendBuffer[0] = (byte)Transfer.Flag.FLAG_READ;
            SendBuffer[1] = (byte)SendMessageId;
            Send(2);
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
            else if (0x03 == type)
            {
                // A reply of type 0x03 is stepped over as nine bytes: its type byte plus eight
                // following bytes.
                return 8 + 1;
            }
            else if ((byte)RecvMessageId != type)
            {
                // Any other type byte is skipped one at a time.
                return 1;
            }
            // A payload shorter than SLEEP_SETTING_LEN ends the operation with UNKNOW_RESULT and
            // reports the remaining bytes as consumed.
            if ((int)Transfer.ResultLen.SLEEP_SETTING_LEN > (buffer.Length - index))
            {
                ReturnResult(Transfer.Err.UNKNOW_RESULT, "Unknow Result");
                return (buffer.Length - index);
            }
            byte[] recvConfig = GetBytesFromBuffer(buffer, ref index, (int)Transfer.ResultLen.SLEEP_SETTING_LEN);
            if (CallBackFunction != null)
            {
                CallBackFunction(recvConfig);
            }
            // Returns the type byte plus the payload length.
            return (index - startPos);
        }
    }
}
