namespace Jalrorix.WebHelper
{
    // What the web server keeps for an account, as WebMethod sends and reads it.

    public class UserInfo
    {
        public string birthday;
        public string declaration;
        public string gender;
        public string height;
        public string weight;
        public string nickName;
        public string sleepTime;
        public string steps;
        public string telephone;
        public string mail;
        public string realname;
    }

    public class Target
    {
        public int steps;
        public int hour;
        public int min;
    }

    public class RegistInfo
    {
        public string email;
        public string password;
        public string nickName;
        public string gender;
        public string serialNumber;
        public string deviceType;
        public string birthday;
    }

    public class RegistMailInfo
    {
        public string email;
        public string nickName;
        public string password;
    }

    public class RegistTeleInfo
    {
        public string telephone;
        public string nickName;
        public string password;
    }

    public class UserDevInfo
    {
        public string userid;
        public string deviceSerialNumber;
        public string deviceType;
        public string osVersion;
        public string bleVersion;
    }

    public class ClientInfo
    {
        public string userid;
        public string appVersion;
        public string clientDeviceName;
        public string clientDeviceVersion;
        public string clientDeviceType;
    }

    public class ContactPerson
    {
        public string name;
        public string phone;
    }

    public class ImageInfo
    {
        public string ImgVer;
        public string ImgURL;
        public string ImgMd5;
    }

    public class SoftwareInfo
    {
        public string SftVer;
        public string SftURL;
        public string SftMd5;
    }

    public class SportType
    {
        public int distant;
        public int calorie;
        public int sporttime;
        public int chronograph;
        public int battery;
    }

    public class SleepType
    {
        public int distant;
        public int calorie;
        public int sporttime;
    }

    public class ShowType
    {
        public int pic;
        public int cht;
        public int chs;
    }

    public class LightType
    {
        public int high;
        public int middle;
    }

    public class ReLight
    {
        public int time;
        public int function;
    }

    public class RollingScreen
    {
        public int fastShow;
        public int graceShow;
    }
}
