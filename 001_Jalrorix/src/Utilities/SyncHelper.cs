namespace Jalrorix.Utilities
{
    public class SyncHelper
    {
        public static string ErrorDescript;
        public static string ErrorCodeSport = "sport";
        public static string ErrorCodeSleep = "sleep";
        public static string ErrorCodeHistorySport = "historysport";
        public static string ErrorCodeHistorySleep = "historysleep";

        public bool SyncData(string userid, Transfer transfer, string deviceType)
        {
            return false;
        }

        public static long GetMillisecondsFromHM(int hour, int min)
        {
            return (hour * 60L + min) * 60000L;
        }
    }
}
