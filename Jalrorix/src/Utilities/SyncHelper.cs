using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Jalrorix.Utilities
{
    /// <summary>
    /// Reads the band's motion and sleep records from where the user's last sync ended, tells the
    /// band how many arrived, and uploads them: today's records as the current data, those of
    /// earlier days as the history, and records that cannot be right (a date that does not exist,
    /// an unknown sleep state or flag) as exception data. The data is JSON, which holds none of
    /// the characters the unencoded form body cannot carry ('&amp;', '=', '+', '%').
    /// </summary>
    public class SyncHelper
    {
        /// <summary>
        /// Set when a part of the data failed to upload while the sync went on: the current or
        /// the historical sport or sleep data.
        /// </summary>
        public static string ErrorDescript;
        public static string ErrorCodeSport = "sport";
        public static string ErrorCodeSleep = "sleep";
        public static string ErrorCodeHistorySport = "historysport";
        public static string ErrorCodeHistorySleep = "historysleep";

        private const string TIME_FORMAT = "yyyy-MM-dd HH:mm";

        /// <summary>
        /// False when the band did not give or confirm its records; upload failures only set
        /// ErrorDescript.
        /// </summary>
        public bool SyncData(string userid, Transfer transfer, string deviceType)
        {
            ErrorDescript = null;
            return SyncRecords(userid, transfer, deviceType, true) && SyncRecords(userid, transfer, deviceType, false);
        }

        private bool SyncRecords(string userid, Transfer transfer, string deviceType, bool isMotion)
        {
            string kind = isMotion ? "sport" : "sleep";
            int count = 0;
            int ret = isMotion ? transfer.ReadMotionRecordCount(ref count) : transfer.ReadSleepRecordCount(ref count);
            if (ret != (int)Transfer.Err.HANDLE_SUCCESS)
            {
                return false;
            }
            if (count == 0)
            {
                return true;
            }

            // Where the last sync of this user ended; from the start when there is none.
            IniHelper iniHelper = new IniHelper(Application.StartupPath + "\\Config.ini");
            string section = "LastRecordTime-" + userid;
            byte[] startTime = new byte[5];
            DateTime lastTime;
            if (DateTime.TryParseExact(iniHelper.ReadIni(section, kind), TIME_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out lastTime))
            {
                startTime = GetTimeStamp(lastTime);
            }

            List<byte[]> records = new List<byte[]>();
            Transfer.CallBackFunc callback = delegate (byte[] record)
            {
                records.Add(record);
                return 0;
            };
            ret = isMotion ? transfer.ReadMotionRecord(startTime, callback) : transfer.ReadSleepRecord(startTime, callback);
            if (ret != (int)Transfer.Err.HANDLE_SUCCESS)
            {
                return false;
            }
            ret = isMotion ? transfer.VerifyMotionRecordCount(records.Count) : transfer.VerifySleepRecordCount(records.Count);
            if (ret != (int)Transfer.Err.HANDLE_SUCCESS)
            {
                return false;
            }

            JArray current = new JArray(), history = new JArray(), abnormal = new JArray();
            DateTime endTime = DateTime.MinValue;
            foreach (byte[] record in records)
            {
                DateTime time;
                JObject item = isMotion ? DecodeMotionRecord(record, out time) : DecodeSleepRecord(record, out time);
                if (item == null)
                {
                    abnormal.Add(BitConverter.ToString(record).Replace("-", ""));
                    continue;
                }
                (time.Date == DateTime.Today ? current : history).Add(item);
                if (time > endTime)
                {
                    endTime = time;
                }
            }

            string timestamp = ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds).ToString();
            bool uploaded = true;
            if (history.Count > 0 && !AppContext.AppWebApi.UploadData(userid, GetData(kind, history), timestamp, deviceType))
            {
                ErrorDescript = isMotion ? ErrorCodeHistorySport : ErrorCodeHistorySleep;
                uploaded = false;
            }
            if (current.Count > 0 && !AppContext.AppWebApi.UploadData(userid, GetData(kind, current), timestamp, deviceType))
            {
                ErrorDescript = isMotion ? ErrorCodeSport : ErrorCodeSleep;
                uploaded = false;
            }
            if (abnormal.Count > 0 && !AppContext.AppWebApi.UploadExceptionData(userid, GetData(kind, abnormal), timestamp))
            {
                AppContext.AppLoger.log.Error("[Sync Data] Failed to upload " + abnormal.Count + " abnormal " + kind + " records");
            }
            // The next sync starts after the last record only when every part of it was uploaded.
            if (uploaded && endTime != DateTime.MinValue)
            {
                iniHelper.WriteIni(section, kind, endTime.ToString(TIME_FORMAT, CultureInfo.InvariantCulture));
            }
            AppContext.AppLoger.log.InfoFormat("[Sync Data] {0}: {1} current, {2} history, {3} abnormal", kind, current.Count, history.Count, abnormal.Count);
            return true;
        }

        /// <summary>
        /// 17 bytes: the 5-byte time stamp, then calories, steps and distance as 4-byte
        /// little-endian ints; null when the record cannot be right.
        /// </summary>
        public static JObject DecodeMotionRecord(byte[] data, out DateTime time)
        {
            Transfer.MotionRecord record = new Transfer.MotionRecord();
            record.timeStamp = Transfer.GetSubBytesfromBytes(data, 0, 5);
            record.calories = BitConverter.ToInt32(data, 5);
            record.steps = BitConverter.ToInt32(data, 9);
            record.distance = BitConverter.ToInt32(data, 13);
            if (!GetTime(record.timeStamp, out time))
            {
                return null;
            }
            return new JObject(new JProperty("time", time.ToString("yyyyMMddHHmm")), new JProperty("calories", record.calories),
                new JProperty("steps", record.steps), new JProperty("distance", record.distance));
        }

        /// <summary>
        /// 10 bytes: the 5-byte time stamp, the sleep state, the sleep flag, and three bytes that
        /// nothing reads; null when the record cannot be right.
        /// </summary>
        public static JObject DecodeSleepRecord(byte[] data, out DateTime time)
        {
            Transfer.SleepRecord record = new Transfer.SleepRecord();
            record.timeStamp = Transfer.GetSubBytesfromBytes(data, 0, 5);
            record.sleepState = data[5];
            record.sleepFlag = data[6];
            if (!GetTime(record.timeStamp, out time) || !Enum.IsDefined(typeof(Transfer.SleepState), record.sleepState)
                || !Enum.IsDefined(typeof(Transfer.SleepFlag), record.sleepFlag))
            {
                return null;
            }
            return new JObject(new JProperty("time", time.ToString("yyyyMMddHHmm")), new JProperty("state", record.sleepState),
                new JProperty("flag", record.sleepFlag));
        }

        /// <summary>
        /// The band's time stamp: year - 2000, month, day, hour, minute.
        /// </summary>
        private static bool GetTime(byte[] timeStamp, out DateTime time)
        {
            time = DateTime.MinValue;
            if (timeStamp[1] < 1 || timeStamp[1] > 12 || timeStamp[2] < 1 || timeStamp[2] > DateTime.DaysInMonth(timeStamp[0] + 2000, timeStamp[1])
                || timeStamp[3] > 23 || timeStamp[4] > 59)
            {
                return false;
            }
            time = new DateTime(timeStamp[0] + 2000, timeStamp[1], timeStamp[2], timeStamp[3], timeStamp[4], 0);
            return true;
        }

        private static byte[] GetTimeStamp(DateTime time)
        {
            return new byte[] { (byte)(time.Year - 2000), (byte)time.Month, (byte)time.Day, (byte)time.Hour, (byte)time.Minute };
        }

        private static string GetData(string kind, JArray records)
        {
            return new JObject(new JProperty(kind, records)).ToString(Formatting.None);
        }

        public static long GetMillisecondsFromHM(int hour, int min)
        {
            return (hour * 60L + min) * 60000L;
        }
    }
}
