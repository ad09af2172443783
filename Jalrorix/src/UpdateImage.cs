/*
 * Sends a file to the device in small packets and reports progress. Start reads the whole file
 * into memory and sends its size. Each REC_START or REC_CHECKSUM reply from the device triggers
 * the next step, so the transfer moves forward only as replies arrive. A checksum reply is
 * compared with the sum of the bytes just sent: a match moves on to the next packet and a mismatch
 * resends the same one. After the last packet a finish message is sent, and REC_COMPLETE ends the
 * operation with success.
 */
using log4net;
using System;
using System.IO;

namespace Jalrorix
{
    class UpdateImage:BaseOperation
    {
        /// <summary>
        /// Each packet carries at most 16 file bytes after a three-byte header of flag, message id
        /// and packet type.
        /// </summary>
        private const int ONE_PACK_IMAGE_DATA_LEN = 16;
        private const Transfer.MessageId SendMessageId = Transfer.MessageId.SEND_UPDATE_IMG;
        private const Transfer.MessageId RecvMessageId = Transfer.MessageId.REC_UPDATE_IMG_INFO;
        private const int MAX_RESEND_TIME = 3;
        private string FilePath;
        private Transfer.CallBackFunc CallBackFunction;
        private byte[] FileBuffer;
        private int FileSeek;
        private int SendPrecent;
        private long FileLen;
        /// <summary>
        /// Number of mismatched checksums in a row for the current packet; reset to 0 on a match.
        /// </summary>
        private int CurrentReSendTime;
        private DateTime StartUpdateTime;
        enum DataType : byte
        {
            SEND_SIZE = 0x25,
            SEND_DATA = 0x26,
            RESEND_DATA = 0x27,
            SEND_FINISH = 0x28,
            SEND_BREAK = 0x29,
            REC_START = 0x30,
            REC_CHECKSUM = 0x31,
            REC_COMPLETE = 0x32
        };
        public UpdateImage(Transfer transfer,string filePath,Transfer.CallBackFunc cb) : base(transfer)
        {
            FilePath = filePath;
            CallBackFunction = cb;
        }
        public override void Start()
        {
            try
            {
                FileInfo fileInfo = new FileInfo(FilePath);
                FileLen = fileInfo.Length;
                FileStream fileStream = new FileStream(FilePath, FileMode.Open);
                FileBuffer = new byte[FileLen];
                fileStream.Read(FileBuffer, 0, (int)FileLen);
                fileStream.Close();
            }
            catch (Exception e)
            {
                AppContext.AppLoger.log.Error("[Read Image] " + e.Message);
                ReturnResult(Transfer.Err.OFILE_FAILED,e.Message);
                return;
            }
            StartSendUpdateImage();
        }

        private void StartSendUpdateImage()
        {
            AppContext.AppLoger.log.Info("[Send Update Image] File Path = " + FilePath + ", Length = " + FileLen);
            StartUpdateTime = DateTime.Now;
            SendPrecent = 0;
            FileSeek = 0;
            Array.Clear(SendBuffer, 0, SendBuffer.Length);
            SendBuffer[0] = (byte)Transfer.Flag.FlAG_WRITE;
            SendBuffer[1] = (byte)SendMessageId;
            SendBuffer[2] = (byte)DataType.SEND_SIZE;
            // The length goes out little-endian in bytes 3 to 6; for example a 70000-byte file
            // (0x00011170) gives 0x70, 0x11, 0x01, 0x00.
            SendBuffer[6] = (byte)((FileLen & 0xff000000) >> 24);
            SendBuffer[5] = (byte)((FileLen & 0x00ff0000) >> 16);
            SendBuffer[4] = (byte)((FileLen & 0x0000ff00) >> 8);
            SendBuffer[3] = (byte)((FileLen & 0x000000ff));
            Send(7);
        }

        private void SendOnePackImageData()
        {
            // Takes 16 bytes, or whatever remains; for a 40-byte file the packets carry 16, 16 and
            // then 8 bytes.
            int DataLen = ((int)FileLen - FileSeek > ONE_PACK_IMAGE_DATA_LEN) ? ONE_PACK_IMAGE_DATA_LEN : ((int)FileLen - FileSeek);
            try
            {
                Array.Copy(FileBuffer, FileSeek, SendBuffer, 3, DataLen);
            }
            catch(Exception e)
            {
                AppContext.AppLoger.log.Error("[Send Image] " + e.Message);
                ReturnResult(Transfer.Err.OFILE_FAILED, e.Message);
                return;
            }
            // CurrentBufferLen is the header plus the data, the length that the checksum and any
            // resend reuse.
            CurrentBufferLen = DataLen + 3;
            SendBuffer[2] = (byte)(DataType.SEND_DATA);
            Send(CurrentBufferLen);
        }

        private void ReSendOnePackImageData()
        {
            // A resend keeps the bytes and length of the last packet and changes only the type
            // byte.
            SendBuffer[2] = (byte)(DataType.RESEND_DATA);
            Send(CurrentBufferLen);
        }

        private void SenFinishFlag()
        {
            if(!AppContext.IsUpdating)
            {
                AppContext.AppLoger.log.Debug("[Send Update Image] Send Finish Indication");
            }
            SendBuffer[2] = (byte)(DataType.SEND_FINISH);
            CurrentBufferLen = 3;
            Send(3);
            double time_offset = (DateTime.Now - StartUpdateTime).TotalMilliseconds;
            AppContext.AppLoger.log.InfoFormat("[Send Update Image] Spend time : {0} ms",time_offset);
        }

        /// <summary>
        /// Adds every byte of the last packet, header included, as unsigned values; a full 16-byte
        /// data packet sums to at most 19 × 255 = 4845.
        /// </summary>
        private int GetCurrentBufferChecksum()
        {
            int sum = 0;
            for (int i = 0; i < CurrentBufferLen; i++)
            {
                sum += SendBuffer[i];
            }
            return sum;
        }

        private static string ByteArrayToString(byte[] src)
        {
            return ByteArrayToString(src,src.Length);
        }

        private static string ByteArrayToString(byte[] src,int len)
        {
            string res = "{";
            for (int i = 0; i < len; i++)
            {
                if (i == 0)
                {
                    res += "0x" + src[i].ToString("x2");
                }
                else
                {
                    res += ",0x" + src[i].ToString("x2");
                }
            }
            res += "}";
            return res;
        }
        public override int HandleBuffer(byte[] buffer, int startPos)
        {
            int index = startPos;
            byte type = buffer[index++];
            // Only REC_UPDATE_IMG_INFO replies are parsed; any other type byte is skipped on its
            // own.
            if ((byte)RecvMessageId != type)
            {
                return 1;
            }
            DataType flag = (DataType)GetBytesFromBuffer(buffer,ref index,1)[0];
            switch (flag)
            {
                case DataType.REC_START:
                    SendOnePackImageData();
                    break;
                case DataType.REC_CHECKSUM:
                    // The device's checksum is read with BitConverter, so as a signed 16-bit value
                    // in the machine's byte order.
                    int checksum = BitConverter.ToInt16(GetBytesFromBuffer(buffer, ref index, 2), 0);
                    int csum = GetCurrentBufferChecksum();
                    if (csum != checksum)
                    {
                        // Resends happen while the counter is 0 through 3, so a packet can go out
                        // up to five times in all before the operation fails.
                        if (CurrentReSendTime > MAX_RESEND_TIME)
                        {
                            ReturnResult(Transfer.Err.UNDEFINE_ERR,"Arrive To Max ReSend Time");
                        }
                        else
                        {
                            CurrentReSendTime++;
                            ReSendOnePackImageData();
                        }
                        break;
                    }
                    else
                    {
                        CurrentReSendTime = 0;
                        // Moves past the data bytes just confirmed; the three header bytes are not
                        // file data.
                        FileSeek += (CurrentBufferLen - 3);
                        // Example: 48 of 100 bytes sent gives 48; the 64-bit multiply keeps
                        // FileSeek * 100 from overflowing an int.
                        int percent = (int)(FileSeek * 100L / FileLen);
                        // The callback receives the percent as a 4-byte array from BitConverter,
                        // and only when the value has risen.
                        if (CallBackFunction != null && SendPrecent < percent)
                        {
                            CallBackFunction(BitConverter.GetBytes(percent));
                            SendPrecent = percent;
                        }
                    }
                    // Reached only on a checksum match: a resend or a max-resend failure waits
                    // above instead.
                    if (FileSeek < FileLen)
                    {
                        SendOnePackImageData();
                    }
                    else
                    {
                        SenFinishFlag();
                    }
                    break;
                case DataType.REC_COMPLETE:
                    if (!AppContext.IsUpdating)
                    {
                        AppContext.AppLoger.log.Debug("[Send Update Image] Recv Complete Flag");
                    }
                    ReturnResult(Transfer.Err.HANDLE_SUCCESS,"Complete");
                    break;
            }
            // Reports as consumed the type byte, the packet-type byte and, for checksum replies,
            // the two checksum bytes.
            return (index - startPos);
        }
    }
}
