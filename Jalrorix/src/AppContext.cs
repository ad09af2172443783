/*
 * Holds the desktop client's shared state and ties the on-screen forms, the web API and the
 * USB-connected device together. Static members, built on first use, supply the logger, one web
 * client, and string and image tables loaded for the current UI language. The instance keeps
 * login, profile, goal and device data fetched from the server or read from the device. Device
 * calls go through mTransfer and are gated on IsDeviceOk, which needs a successful device-info
 * read in ConnectDevice plus a live connection; server calls go through mWebApi. Forms are created
 * in the constructor, hosted in the panel given to RegisterFormController and switched by name,
 * while toasts and progress forms appear from worker threads. Config.ini in the program folder
 * keeps auto-login data, each user's last sync time and version-report markers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json;

using Jalrorix.WebHelper;
using Jalrorix.LangType;
using Jalrorix.Utilities;
using System.Reflection;
using System.Resources;
using System.Drawing;
using System.Threading;
using System.Net;
using System.IO;
using System.Diagnostics;
using Ionic.Zip;
using Newtonsoft.Json.Linq;
using SleepSetting = Jalrorix.Transfer.SleepSetting;
using CallBackFunc = Jalrorix.Transfer.CallBackFunc;
using Err = Jalrorix.Transfer.Err;
using System.Text;


namespace Jalrorix
{
    public partial class AppContext
    {
        private static LogHelper _appLoger = null;

        /// <summary>
        /// Fetched from LogHelper.LogInstance on first read and reused afterwards; the constructor
        /// copies it into mLoger, so the static and instance loggers are the same object.
        /// </summary>
        public static LogHelper AppLoger
        {
            get
            {
                if (_appLoger == null)
                {
                    _appLoger = LogHelper.LogInstance;
                }
                return _appLoger;
            }
        }

        private static Image[] _processImages = null;

        /// <summary>
        /// Builds the six animation frames on first read from the picture resources dot1 to dot6,
        /// in that order, so index 0 holds dot1. A name missing from the resources leaves a null
        /// entry, because GetImage returns null for it.
        /// </summary>
        public static Image[] ProcessImages
        {
            get
            {
                if (_processImages == null)
                {
                    _processImages = new Image[6];

                    _processImages[0] = GetImage("dot1");
                    _processImages[1] = GetImage("dot2");
                    _processImages[2] = GetImage("dot3");
                    _processImages[3] = GetImage("dot4");
                    _processImages[4] = GetImage("dot5");
                    _processImages[5] = GetImage("dot6");
                }
                return _processImages;
            }
        }

        private static WebMethod _appWebApi = null;

        /// <summary>
        /// One WebMethod is created on first read; the constructor assigns it to mWebApi, so static
        /// and instance code share a single web client, including the error code later read through
        /// GetErrCode.
        /// </summary>
        public static WebMethod AppWebApi
        {
            get
            {
                if (_appWebApi == null)
                {
                    _appWebApi = new WebMethod();
                }
                return _appWebApi;
            }
        }

        private static Dictionary<string, string> _stringRes = null;

        /// <summary>
        /// Loads every string of the Jalrorix.Lang.String resources once, for the language from
        /// LangguageHelper.GetLang or zh-CHS when that is null, and copies them into a plain
        /// dictionary. Reading it also sets the calling thread's CurrentUICulture to that language.
        /// </summary>
        public static Dictionary<string, string> AppStringResManager
        {
            get
            {
                if (_stringRes == null)
                {
                    AppLoger.log.Info("[] Load String Resource");

                    string lang = LangguageHelper.GetLang();
                    if (lang == null)
                    {
                        lang = "zh-CHS";
                    }

                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lang);
                    ResourceManager rm = new ResourceManager("Jalrorix.Lang.String", typeof(AppContext).Assembly);
                    // tryParents is false, so only the resource set of this exact culture is read,
                    // with no fallback to a neutral or invariant set; createIfNotExists lets the
                    // manager load it from the assembly.
                    ResourceSet rs = rm.GetResourceSet(Thread.CurrentThread.CurrentUICulture, true, false);
                    System.Collections.IDictionaryEnumerator enu = rs.GetEnumerator();
                    _stringRes = new Dictionary<string, string>();
                    while (enu.MoveNext())
                    {
                        _stringRes.Add((string)enu.Key, (string)enu.Value);
                    }

                    // The set and manager are released once copied; later lookups touch only the
                    // dictionary.
                    rs.Close();
                    rm.ReleaseAllResources();
                }
                return _stringRes;
            }
        }

        /// <summary>
        /// Returns the localized text for a key; a missing key is logged and yields the fixed
        /// placeholder Tip Miss ... instead of throwing, so a wrong key shows up on screen rather
        /// than crashing the caller.
        /// </summary>
        public static string GetString(string name)
        {
            if (!AppStringResManager.ContainsKey(name))
            {
                AppLoger.log.Error("[Get String] Miss string " + name);
                return "Tip Miss ...";
            }
            return AppStringResManager[name];
        }

        private static Dictionary<string, System.Drawing.Image> _picRes = null;

        /// <summary>
        /// Same loading scheme as AppStringResManager, but for Jalrorix.PicResource with each value
        /// cast to Image; it picks the language again by itself and also sets the thread's UI
        /// culture.
        /// </summary>
        public static Dictionary<string, System.Drawing.Image> AppPicResManager
        {
            get
            {
                if (_picRes == null)
                {
                    AppLoger.log.Info("[] Load Image Resource");

                    string lang = LangguageHelper.GetLang();
                    if (lang == null)
                    {
                        lang = "zh-CHS";
                    }

                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lang);
                    ResourceManager rm = new ResourceManager("Jalrorix.PicResource", typeof(AppContext).Assembly);
                    ResourceSet rs = rm.GetResourceSet(Thread.CurrentThread.CurrentUICulture, true, false);
                    System.Collections.IDictionaryEnumerator enu = rs.GetEnumerator();
                    _picRes = new Dictionary<string, System.Drawing.Image>();
                    while (enu.MoveNext())
                    {
                        _picRes.Add((string)enu.Key, (Image)enu.Value);
                    }

                    rs.Close();
                    rm.ReleaseAllResources();
                }
                return _picRes;
            }
        }

        /// <summary>
        /// Returns null, after logging, when no image has that name, so callers that draw the
        /// result must handle null.
        /// </summary>
        public static Image GetImage(string name)
        {
            if (!AppPicResManager.ContainsKey(name))
            {
                AppLoger.log.Error("[Get Image] Miss image " + name);
                return null;
            }
            return AppPicResManager[name];
        }

        private bool _isDeviceOk = false;
        /// <summary>
        /// Reads true only when the flag set by ConnectDevice is on, mTransfer exists and it still
        /// reports a connection, so a device unplugged after a good connect reads as not OK without
        /// the flag being cleared. The setter changes only the flag.
        /// </summary>
        public bool IsDeviceOk
        {
            get
            {
                return _isDeviceOk && this.mTransfer != null && this.mTransfer.mIsConnected;
            }

            set
            {
                _isDeviceOk = value;
            }
        }

        /// <summary>
        /// Cached sleep windows keyed by the device's day byte minus 11, so day byte 11 is key 0
        /// and 12 is key 1; the read callback and WriteSleepSetting use the same key.
        /// </summary>
        public Dictionary<int, Transfer.SleepSetting> mSleepSetting = new Dictionary<int, SleepSetting>();
        /// <summary>
        /// Device mode last read or written; -1 until ReadMode or SwitchMode succeeds. SwitchMode
        /// logs 1 as Sleep and any other value as Motion.
        /// </summary>
        public int mCurrentMode = -1;

        /// <summary>
        /// Set to true by ResetDevice and FactoryReset just before the reset command goes out.
        /// </summary>
        public bool IsDoingReset = false;


        /// <summary>
        /// Filled with a localized message when a verification-code or registration call fails, for
        /// the message screen to read.
        /// </summary>
        public string ErrMessage = ""; //错误信息 用于读取Message界面信息
        /// <summary>
        /// Set by LoginServer: a localized reason when login fails, empty after a successful login.
        /// </summary>
        public string LoginErrMessage = ""; //错误信息 用于读取Message界面信息

        // .net 与 服务器交互 API.
        public WebMethod mWebApi;
        /// <summary>
        /// Server-side user and device record; LoginServer builds it with userid, serial number and
        /// type, and most server calls read userid from it, so they need a completed login first.
        /// </summary>
        public UserDevInfo mUserDevInfo = null;
        /// <summary>
        /// Profile from the server; ConnectDevice pushes it to the device while logged in, and
        /// LogoutServer sets it to null.
        /// </summary>
        public UserInfo mUserInfo = null;
        public Target mTarget;
        public SoftwareInfo mNewSoftwareInfo;
        public ImageInfo mNewFirmwareInfo;
        public ContactPerson mContactPerson;
        public ShowType mShowType;
        public SportType mSportType;
        public SleepType mSleepType;
        public LightType mLightType;
        public ReLight mReLight;
        public RollingScreen mRollingScreen;

        // .net 与 Pedometer 交互 API
        public Transfer.DeviceInfo mDeviceInfo;
        /// <summary>
        /// Device link; ConnectDevice creates it on first use and reuses it on later reconnects.
        /// </summary>
        public Transfer mTransfer;
        /// <summary>
        /// UID read from or written to the device; after a failed read GetDeviceUidFromDevice
        /// stores ulong.MaxValue, which thus marks an unknown UID.
        /// </summary>
        public ulong mUserId;

        /// <summary>
        /// Set from Config.ini by ReadAutoLoginInfo; true only when the Login section's AutoLogin
        /// value is exactly True.
        /// </summary>
        public bool IsAutoLogin = false;
        public bool KeepLoginInfo = false;
        public bool KeepUserName = false;
        /// <summary>
        /// Credentials used by the parameterless LoginServer; filled from Config.ini, by
        /// LoginServer(username, password), or by a successful registration so the new account can
        /// log in next.
        /// </summary>
        public string mUserName;
        public string mPassWord;

        //Log
        public LogHelper mLoger = null;

        /// <summary>
        /// Set to this in the constructor; methods reach shared members through it, so Context.x
        /// and this.x name the same field.
        /// </summary>
        private AppContext Context;

        public Jalrorix.Utilities.SyncHelper mSyncHelper;

        /// <summary>
        /// Time of the last successful sync; 1 January 1970 stands for no recorded sync, which
        /// GetLastSyncTimeString turns into an empty label.
        /// </summary>
        public DateTime mLastSyncTime;

        /// <summary>
        /// Top-level window; StartInstallProcess closes it through Invoke.
        /// </summary>
        public FormParent mFormParent = null;

        /// <summary>
        /// Panel that hosts every form, toast and progress window; it stays null until
        /// RegisterFormController runs, and the show, toast, message and progress methods all
        /// dereference it.
        /// </summary>
        private FormPanel mFormController = null;
        /// <summary>
        /// Screens keyed by Form.Name, filled by InitALLForms; ShowForm and GetForm look forms up
        /// here.
        /// </summary>
        private Dictionary<string, Form> mAllForms = new Dictionary<string, Form>();
        /// <summary>
        /// Form now on screen; passed to the controller as the one being replaced or overlaid.
        /// </summary>
        public Form mCurrentForm = null;

        /// <summary>
        /// Set by a successful LoginServer and cleared by LogoutServer; ConnectDevice pushes the
        /// profile to the device only while it is set.
        /// </summary>
        private bool IsLogined = false;

        /// <summary>
        /// Order matters here: Context must already be this when InitALLForms runs, since each form
        /// is constructed with Context, and mWebApi is assigned before any form or login code can
        /// use it. Auto-login data is only read at the end; no login happens in the constructor.
        /// </summary>
        public AppContext()
        {
            this.mLoger = AppContext.AppLoger;
            this.Context = this;

            this.mLoger.log.Info("[]    Host name : " + MiscUtils.GetHostMachineName());
            this.mLoger.log.Info("[]   OS version : " + MiscUtils.GetWindowsVersion());
            this.mLoger.log.Info("[] Tool Version : " + MiscUtils.GetCurrentVersion());
            this.mLoger.log.Info("[]    Server IP : " + WebMethod.IpAddressHeadr);

            this.Context.mWebApi = AppWebApi;

            //创建所有Form
            this.InitALLForms();

            //读取自动登录信息
            this.ReadAutoLoginInfo();
        }

        /// <summary>
        /// Parameterless callback queued for the background event loop.
        /// </summary>
        public delegate void MyEvent();

        /// <summary>
        /// Pending events; AwakeEventLoop adds to it under its lock and the loop thread drains it.
        /// </summary>
        public static Queue<MyEvent> EventQueue = new Queue<MyEvent>();
        /// <summary>
        /// True while a loop thread is running, so further calls only queue their event.
        /// </summary>
        private static bool eventLocked = false;

        /// <summary>
        /// Queues an event and starts a worker thread to run queued events when none is running.
        /// After each event the loop waits 100 ms; if more than one event is waiting by then, all
        /// of them are dropped and the loop ends. Example: A runs while B and C arrive, so after
        /// the pause the count is 2 and both are discarded; had only B arrived, B would run next.
        /// </summary>
        public static void AwakeEventLoop(MyEvent myEvent)
        {
            // The flag is taken here, under the queue's lock, so a second call made before the
            // loop thread runs does not start a second loop.
            lock (EventQueue)
            {
                EventQueue.Enqueue(myEvent);
                AppLoger.log.Info("[Event Handler] Add Events, Event : " + EventQueue.Count);
                if (eventLocked == true)
                {
                    return;
                }
                eventLocked = true;
            }

            Thread thread = new Thread(() =>
            {
                AppLoger.log.Info("[Event Handler] Start Event Loop, Event : " + EventQueue.Count);
                // Runs until the queue is empty or a burst is dropped; clearing the flag
                // afterwards lets the next AwakeEventLoop call start a fresh thread.
                while (EventQueue.Count != 0)
                {
                    EventQueue.Dequeue().Invoke();
                    Thread.Sleep(100);
                    if (EventQueue.Count > 1)
                    {
                        AppLoger.log.Error("[Event Handler] Ignore Events : " + EventQueue.Count);
                        EventQueue.Clear();
                        break;
                    }
                }
                eventLocked = false;
            });
            thread.Start();
        }

        /// <summary>
        /// Callback passed to mTransfer.ReadSleepSetting, called with one record per day: byte 0 is
        /// the day, byte 1 the on value, bytes 2 to 5 start hour, start minute, end hour and end
        /// minute. Records shorter than 8 bytes get 7 back instead of success, and only the first
        /// six bytes are read.
        /// </summary>
        private int _handleSleepSettingFunc(byte[] data)
        {
            if (data.Length < 8)
            {
                return 7;
            }
            // Key is the day byte minus 11, matching WriteSleepSetting, so day byte 13 is stored
            // under key 2.
            int day = data[0] - 11;
            Transfer.SleepSetting sleepSetting = new SleepSetting();
            sleepSetting.day = data[0];
            sleepSetting.on = data[1];
            sleepSetting.startHour = data[2];
            sleepSetting.startMinu = data[3];
            sleepSetting.endHour = data[4];
            sleepSetting.endMinu = data[5];
            // Remove then Add replaces the entry for a day already cached, since Dictionary.Add
            // throws on a duplicate key.
            if (mSleepSetting.ContainsKey(day))
            {
                mSleepSetting.Remove(day);
            }
            mSleepSetting.Add(day, sleepSetting);

            AppLoger.log.Info("[] day : " + day + ", starttime : " + data[2] + ":" + data[3] + ", endtime : " + data[4] + ":" + data[5] + ", on : " + data[1]);

            return (int)Err.HANDLE_SUCCESS;
        }

        /// <summary>
        /// Returns true only when serverVersion is strictly newer than deviceVersion; equal
        /// versions, a null argument or any parse error give false.
        /// </summary>
        public bool VersionCompare(string serverVersion, string deviceVersion)
        {

            int iResult = 0;
            Context.mLoger.log.Info("[Version Compare] serverVersion = " + serverVersion + ", deviceVersion = " + deviceVersion);

            if (serverVersion == null || deviceVersion == null)
            {
                return false;
            }


            try
            {
                string[] server = serverVersion.Split('.');
                string[] device = deviceVersion.Split('.');
                // Versions of the same form are compared part by part as numbers, so 1.0.10 is
                // newer than 1.0.9.
                if (server.Length == device.Length)
                {
                    // The first part that differs decides; when every part matches the versions
                    // are equal and the result is false.
                    for (int i = 0; i < server.Length; i++)
                    {
                        if (int.Parse(server[i]) != int.Parse(device[i]))
                        {
                            return int.Parse(server[i]) > int.Parse(device[i]);
                        }
                    }
                    return false;
                }
                // When the part counts differ, the dots are removed and the digit strings compared
                // as text, and only a CompareTo result of exactly 1 counts as newer. Example:
                // 1.2.3 against 1.23 both become 123, giving false; 2.0 against 1.9.9 compares 20
                // with 199 as text, where the leading 2 sorts after 1.
                string serverDigits = serverVersion.Replace(".", "");
                string deviceDigits = deviceVersion.Replace(".", "");
                iResult = serverDigits.CompareTo(deviceDigits);

                if (iResult == 1)
                {
                    return true;
                }
            }
            catch (Exception exp)
            {
                // int.Parse throws on a part that is not a number, such as 0b, and that lands here
                // as false.
                Context.mLoger.log.Error("[Version Compare] " + exp.Message);
                return false;
            }

            return false;
        }

        /// <summary>
        /// Runs one sync when the device is OK: sets the device clock, picks a type code from the
        /// serial number and hands the transfer to a new SyncHelper. Success stores the time in
        /// Config.ini and on FormMain and shows one of two success screens; a failed sync,
        /// including one skipped because the device was not OK, shows the sync-fail screen.
        /// </summary>
        public void SyncData()
        {
            bool flag = false;

            if (Context.IsDeviceOk)
            {
                // A new SyncHelper for each run; the error-code fields compared after the sync are
                // static members of that class.
                this.mSyncHelper = new Jalrorix.Utilities.SyncHelper();
                Context.mLoger.log.Info("[Sync Data] Begin");

                // A failed clock write is only logged; the sync still goes ahead.
                if (Context.ResetRTC() != (int)Err.HANDLE_SUCCESS)
                {
                    Context.mLoger.log.Error("[Sync Data] Write RTC Fail, but go on ~ !");
                }


                // Checked again because ResetRTC has just talked to the device and the connection
                // may have dropped since the first check.
                if (Context.IsDeviceOk)
                {
                    // Type code from the first two characters of the serial: XE gives 000, JS
                    // gives 002, QT or any other prefix gives 001. A serial shorter than two
                    // characters makes Substring throw.
                    string deviceType = "001";
                    if (mDeviceInfo.deviceId.Substring(0, 2) == "XE")
                    {
                        deviceType = "000";
                    }
                    else if (mDeviceInfo.deviceId.Substring(0, 2) == "QT")
                    {
                        deviceType = "001";
                    }
                    else if (mDeviceInfo.deviceId.Substring(0, 2) == "JS")
                    {
                        deviceType = "002";
                    }

                    Context.mLoger.log.Info("[Sync Data] SN : " + Context.mDeviceInfo.deviceId + " , devictType : " + deviceType);
                    flag = this.mSyncHelper.SyncData(Context.mUserDevInfo.userid, Context.mTransfer, deviceType);
                }
                else
                {
                    Context.mLoger.log.Error("[Sync Data] Device is not Connected");
                }
            }

            if (flag)
            {
                try
                {
                    Context.mLoger.log.Info("[Sync Data] Successed to Sync");
                    // Per-user key, so each account on this machine keeps its own last sync time;
                    // GetLastSyncTime reads the same key.
                    string item = "LastSyncTime-" + Context.mUserDevInfo.userid;
                    string ConfigPath = Application.StartupPath + "\\Config.ini";
                    IniHelper iniHelper = new IniHelper(ConfigPath);
                    iniHelper.WriteIni(item, "value", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                    mLastSyncTime = DateTime.Now;
                    FormMain formMain = Context.GetForm(FormName.STR_FormMain) as FormMain;
                    formMain.SetLastSyncTimeLabel(GetLastSyncTimeString(mLastSyncTime));

                    // If any of the four static error codes equals ErrorDescript, the sync counts
                    // as partly failed and the exception screen is shown with a localized note
                    // passed as its Tag.
                    if (Jalrorix.Utilities.SyncHelper.ErrorCodeSleep == Jalrorix.Utilities.SyncHelper.ErrorDescript ||
                        Jalrorix.Utilities.SyncHelper.ErrorCodeSport == Jalrorix.Utilities.SyncHelper.ErrorDescript ||
                        Jalrorix.Utilities.SyncHelper.ErrorCodeHistorySport == Jalrorix.Utilities.SyncHelper.ErrorDescript ||
                        Jalrorix.Utilities.SyncHelper.ErrorCodeHistorySleep == Jalrorix.Utilities.SyncHelper.ErrorDescript)
                    {
                        Context.ShowForm(FormName.STR_FormShowSyncSuccessException, GetString("FormSyncDatalbl_ErrorInfo"));
                    }
                    else
                    {
                        Context.ShowForm(FormName.STR_FormShowSyncSuccess);
                    }
                }
                catch (Exception exp)
                {
                    // An exception while saving the time or updating screens is only logged; the
                    // fail screen is not shown, since the sync itself succeeded.
                    Context.mLoger.log.Error("[Sync Data][Set Last Sync Time] Failed: " + exp.Message);
                }
            }
            else
            {
                Context.mLoger.log.Error("[Sync Data] Failed to Sync");
                Context.ShowForm(FormName.STR_FormSyncFail);
            }
        }

        /// <summary>
        /// Looks up the city, tries once more if the first result is the unknown marker, and
        /// uploads it with the user ID and the current time in Unix milliseconds; when both lookups
        /// fail nothing is sent. Example: 1 January 2000 00:00 UTC gives 946684800000.
        /// </summary>
        public void UploadCityInfo()
        {
            HttpResult httpResult;
            Context.mLoger.log.Info("[Upload City Information] Begin");

            long millsTime = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;

            string cityInfo = GetCityInfo();
            if (cityInfo == LangType.IntErrInfo.unknow)
            {
                cityInfo = GetCityInfo();
            }

            Context.mLoger.log.Info("[Upload City Information] uid : " + Context.mUserDevInfo.userid + ", city : " + cityInfo);
            if (cityInfo != LangType.IntErrInfo.unknow)
            {
                httpResult = Context.mWebApi.UploadCityInfo(Context.mUserDevInfo.userid, millsTime.ToString(), cityInfo);
            }
            else
            {
                return;
            }

            if (httpResult.StatusCode != HttpStatusCode.OK)
            {
                Context.mLoger.log.Error("[Upload City Information] Failed: " + httpResult.StatusCode.ToString() + " " + httpResult.StatusDescription);
                return;
            }
            Context.mLoger.log.Info("[Upload City Information] Success");
        }

        /// <summary>
        /// Pushes a profile to the server first and then to the device, stopping at the first
        /// failure, so a server success followed by a device failure leaves the two differing.
        /// Needs an OK device and a network connection.
        /// </summary>
        public bool SetPersonalInfo(UserInfo userInfo, bool isNewuser)
        {
            Context.mLoger.log.Info("[Set Personal Info] Updated to Server");
            bool ret = Context.IsDeviceOk;
            if (!ret)
            {
                Context.mLoger.log.Error("[Set Personal Info] Device Is not OK");
                return ret;
            }

            if (!WebMethod.ISNetWorkConnected())
            {
                Context.mLoger.log.Error(GetString("FormSetTargetBadNetwork"));
                return false;
            }

            ret = Context.mWebApi.SetUserInfoToServer(Context.mUserDevInfo.userid, userInfo, 0);
            if (!ret)
            {
                Context.mLoger.log.Error("[Set Personal Info] Failed in Updating to Server");
                return ret;
            }
            Context.mLoger.log.Info("[Set Personal Info] Updated to Server Successed");

            //Update personal to Device
            DateTime dt = DateTime.Now;
            // Age is the difference of calendar years only, from the first part of a birthday such
            // as 1990-06-30; in 2024 that gives 34 whether or not the birthday has passed yet.
            string[] nyr = userInfo.birthday.Split('-');
            int age = dt.Year - int.Parse(nyr[0]);

            Transfer.UserInfo userInfoJalroRix;
            userInfoJalroRix.age = (short)age;
            // Server height and weight are whole numbers that the device stores in tenths, so 170
            // becomes 1700; text that is not a number makes int.Parse throw, and values above 3276
            // overflow Int16 in Convert.ToInt16.
            userInfoJalroRix.height = Convert.ToInt16(int.Parse(userInfo.height) * 10); //in device  1 == 0.1 in server
            userInfoJalroRix.weight = Convert.ToInt16(int.Parse(userInfo.weight) * 10); //in device  1 == 0.1 in server
            userInfoJalroRix.sex = short.Parse(userInfo.gender);
            userInfoJalroRix.timeZone = 20;
            
            // For a new user the pairing flag is written first, then six seconds pass before the
            // profile write.
            if (isNewuser)
            {
                Context.mTransfer.WritePairSuccessFlag();
                MiscUtils.Delay(6000);
            }
            mTransfer.SetTimeout(5000);
            int iRet = Context.mTransfer.WriteUserInfo(userInfoJalroRix);
            if (iRet != (int)Transfer.Err.HANDLE_SUCCESS)
            {
                Context.mLoger.log.Error("[Set Personal Info] Failed in updating to device, " + Transfer.GetErrString((Transfer.Err)iRet));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the contact name and then the telephone to the device with a 5-second timeout,
        /// stopping at the first failure; nothing goes to the server here.
        /// </summary>
        public bool SetContactPersonInfo(string name, string telephone)
        {
            Context.mLoger.log.Info("[Set Contact Person Info] Start");
            Context.mLoger.log.Info("[Set Contact Person Info] Name : " + name + ", Telephone : " + telephone);

            bool ret = Context.IsDeviceOk;
            if (!ret)
            {
                Context.mLoger.log.Error("[Set Contact Person Info] Device Is not OK");
                return ret;
            }
            Context.mTransfer.SetTimeout(5000);

            Context.mLoger.log.Info("[Set Contact Person Info] Write Name");
            int iRet = Context.mTransfer.WriteContactPersonInfoName(name);
            if (iRet != (int)Transfer.Err.HANDLE_SUCCESS)
            {
                Context.mLoger.log.Error("[Set Contact Person Info] Failed in updating to device, " + Transfer.GetErrString((Transfer.Err)iRet));
                return false;
            }
            Context.mLoger.log.Info("[Set Contact Person Info] Write Name Successed");


            Context.mLoger.log.Info("[Set Contact Person Info] Write Telephone");
            // The telephone goes out as a length byte followed by its bytes in the system's
            // default ANSI encoding: 12345 becomes 5 and then the five digit bytes. The length is
            // cast to byte, so it wraps for text longer than 255 bytes.
            byte[] teleBytes = System.Text.Encoding.Default.GetBytes(telephone);
            byte[] teleBytesEx = new byte[teleBytes.Length + 1];
            teleBytesEx[0] = (byte)teleBytes.Length;
            teleBytes.CopyTo(teleBytesEx, 1);
            iRet = Context.mTransfer.WriteContactPersonInfoTele(teleBytesEx);
            if (iRet != (int)Transfer.Err.HANDLE_SUCCESS)
            {
                Context.mLoger.log.Error("[Set Contact Person Info] Failed in updating to device, " + Transfer.GetErrString((Transfer.Err)iRet));
                return false;
            }
            Context.mLoger.log.Info("[Set Contact Person Info] Write Telephone Successed");

            return true;
        }

        /// <summary>
        /// Writes the step goal to the device first and then the goal with its time of day to the
        /// server; a device failure stops before the server call, while a server failure leaves the
        /// device already updated.
        /// </summary>
        public bool SetPersonalTarget(Target target)
        {
            Context.mLoger.log.Info("[Set Daily Target] Begin");
            bool ret = Context.IsDeviceOk;
            if (!ret)
            {
                Context.mLoger.log.Error("[Set Daily Tartget] Device Is not OK");
                return ret;
            }

            //Write to Device
            Context.mTransfer.SetTimeout(5000);
            Int32 iRet = Context.mTransfer.WriteDaylyTarget(target.steps);
            if (iRet != (int)Transfer.Err.HANDLE_SUCCESS)
            {
                Context.mLoger.log.Error("[Set Daily Tartget] Failed in updating to device, " + Transfer.GetErrString((Transfer.Err)iRet) + ", steps=" + target.steps);
                return false;
            }

            //Write to Server
            ret = Context.mWebApi.SetDailyTarget(Context.mUserDevInfo.userid, Jalrorix.Utilities.SyncHelper.GetMillisecondsFromHM(target.hour, target.min).ToString(), target.steps.ToString());
            if (ret == false)
            {
                Context.mLoger.log.Error("[Set Daily Tartget] Failed in updating to server");
                return ret;
            }

            Context.mLoger.log.Info("[Set Daily Target] Successed");
            return true;

        }

        /// <summary>
        /// Rebuilds the device link: any open connection is closed and IsDeviceOk cleared, then it
        /// connects only when a USB port is found. After a good device-info read it marks the
        /// device OK and, behind a toast, reads the mode, the UID, pushes the profile when logged
        /// in and reads sleep settings, with 100 ms gaps between commands. A failed info read
        /// disconnects again, so IsDeviceOk stays false.
        /// </summary>
        public void ConnectDevice()
        {
            Context.mLoger.log.Info("[Connect Device]");

            if (Context.mTransfer == null)
            {
                Context.mTransfer = new Transfer();
            }

            if (Context.mTransfer.mIsConnected)
                Context.mTransfer.Disconnect();

            Context.IsDeviceOk = false;

            if (Context.mTransfer.mUsbClass != null && mTransfer.mUsbClass.GetDevicePort() != null)
            {
                //connect to usb device
                Context.mTransfer.Connect();
                if (Context.mTransfer.mIsConnected)
                {
                    // 2-second timeout for the start-up reads, including the device-info read that
                    // decides whether the device counts as OK.
                    Context.mTransfer.SetTimeout(2000);
                    //read device info
                    if ((int)Transfer.Err.HANDLE_SUCCESS == Context.mTransfer.ReadDeviceInfo(ref Context.mDeviceInfo))
                    {
                        // Set before the follow-up reads, because ReadMode,
                        // GetDeviceUidFromDevice, SetPersonalInfo and ReadSleepSetting each return
                        // early while IsDeviceOk is false.
                        Context.IsDeviceOk = true;
                        Context.mLoger.log.Info("[Connect Device] Success");

                        this.ShowToast(AppContext.GetString("FormToastReadFromDevice"));

                        Thread.Sleep(100);
                        Context.ReadMode();

                        Thread.Sleep(100);
                        this.GetDeviceUidFromDevice();
                        if (Context.IsLogined)
                        {
                            this.SetPersonalInfo(this.mUserInfo, false);
                        }

                        Thread.Sleep(100);
                        Context.ReadSleepSetting();

                        this.CloseToast();
                    }
                    else
                    {
                        Context.mLoger.log.Error("[Connect Device] Read Info Fail！Disconnect it");
                        Context.mTransfer.Disconnect();
                    }
                }
                else
                {
                    Context.mLoger.log.Error("[Connect Device] Connect Fail");
                }
            }
            else
            {
                Context.mLoger.log.Debug("[Connect Device] Device Not Pluged");
            }
        }

        /// <summary>
        /// Clears the flag before closing, so IsDeviceOk reads false throughout; mTransfer must
        /// already exist.
        /// </summary>
        public void DisConnectDevice()
        {
            Context.mLoger.log.Info("[Disconnect Device]");
            Context.IsDeviceOk = false;
            Context.mTransfer.Disconnect();
        }

        /// <summary>
        /// Reads the UID only when the device is OK; a read error sets mUserId to ulong.MaxValue,
        /// and when the device is not OK mUserId keeps its old value.
        /// </summary>
        public void GetDeviceUidFromDevice()
        {
            Context.mLoger.log.Info("[Get UID]");

            if (Context.IsDeviceOk)
            {
                ulong uid = 0;

                if ((int)Transfer.Err.HANDLE_SUCCESS != Context.mTransfer.ReadUid(ref uid))
                {
                    Context.mUserId = ulong.MaxValue;
                    Context.mLoger.log.Error("[Get UID] Faild");
                    return;
                }

                Context.mUserId = uid;

                Context.mLoger.log.Debug("[Get UID] Success, UID : " + uid);
            }
        }

        /// <summary>
        /// Writes the UID with a 3-second timeout and updates mUserId only after the device accepts
        /// it.
        /// </summary>
        public bool WriteDeviceUidToDevice(ulong uid)
        {
            if (!Context.IsDeviceOk)
                return false;

            Context.mLoger.log.Debug("[Write UID] Begin UID : " + uid);

            mTransfer.SetTimeout(3000);

            if ((int)Transfer.Err.HANDLE_SUCCESS != Context.mTransfer.WriteUid(uid))
            {
                Context.mLoger.log.Error("[Write UID] Faild");
                return false;
            }

            Context.mLoger.log.Debug("[Write UID] Success");

            Context.mUserId = uid;

            return true;
        }

        /// <summary>
        /// Sends the five ASCII bytes RESET to reboot the device, connecting first if needed;
        /// unlike most device calls it checks only for a connection, not IsDeviceOk, and returns
        /// quietly when connecting fails.
        /// </summary>
        public void ResetDevice()
        {

            if (!Context.mTransfer.mIsConnected)
            {
                Context.mTransfer.Connect();
                if (!Context.mTransfer.mIsConnected)
                {
                    return;
                }
            }

            Context.mLoger.log.Info("[Reset Device] Try Reboot Device");
            Context.IsDoingReset = true;

            Context.mTransfer.SendBytes(System.Text.Encoding.ASCII.GetBytes("RESET"), 5);

            return;
        }

        /// <summary>
        /// Unbinds the device on the server, writes the pairing flag, waits five seconds under a
        /// toast, then sends the RESET command. Only an OK device and a network connection are
        /// required; the unbind result is not read, and true is returned once the command is sent.
        /// </summary>
        public bool FactoryReset()
        {
            if (!Context.IsDeviceOk)
                return false;

            if (!WebMethod.ISNetWorkConnected())
                return false;

            Context.mLoger.log.Info("[Factory Reset Device] Try Factory Reset Device");
            Context.IsDoingReset = true;

            Context.ShowToast(GetString("FormMainFReseting"));

            //Unbind device
            Context.mWebApi.UnBindingDevice(Context.mUserDevInfo.userid, Context.mDeviceInfo.deviceId);

            Context.mTransfer.WritePairSuccessFlag();
            MiscUtils.Delay(5000);

            this.mFormController.CloseToast();

            //Reset Device
            Context.mTransfer.SendBytes(System.Text.Encoding.ASCII.GetBytes("RESET"), 5);

            return true;
        }

        /// <summary>
        /// Sets the device clock and returns the WriteRTC result, or -1 when the device is not OK.
        /// The five bytes are year minus 2000, month, day, hour and minute, so 2024-03-05 14:07
        /// becomes 24, 3, 5, 14, 7.
        /// </summary>
        public int ResetRTC()
        {
            if (!Context.IsDeviceOk){
                return -1; //-1 is undefine
            }

            long serverTime = 0;
            byte[] myData = new byte[5];

            Context.mLoger.log.Info("[Reset RTC] Begin");

            serverTime = Context.mWebApi.GetTimeFromServer();
            // A server time of 0 means the request failed, so the PC's local clock is used
            // instead.
            if (serverTime == 0)
            {
                DateTime dt = DateTime.Now;
                myData[0] = (byte)(dt.Year - 2000);
                myData[1] = (byte)(dt.Month);
                myData[2] = (byte)(dt.Day);
                myData[3] = (byte)(dt.Hour);
                myData[4] = (byte)(dt.Minute);


                Context.mLoger.log.Error("[Reset RTC] Failed To get server time, use local time!");
            }
            else
            {
                // Server milliseconds are added to 1970-01-01 08:00, so each field reads eight
                // hours ahead of a plain Unix-epoch conversion; Convert.ToByte here throws on a
                // value above 255, where the casts in the local-time branch would wrap.
                DateTime dtBase = new DateTime(1970, 1, 1, 8, 0, 0);
                DateTime dt = dtBase.AddMilliseconds(serverTime);
                myData[0] = Convert.ToByte(dt.Year - 2000);
                myData[1] = Convert.ToByte(dt.Month);
                myData[2] = Convert.ToByte(dt.Day);
                myData[3] = Convert.ToByte(dt.Hour);
                myData[4] = Convert.ToByte(dt.Minute);

                Context.mLoger.log.Info("[Reset RTC] Successed To get server time");
            }

            Context.mLoger.log.Info("[Reset RTC] Reset： " + (myData[0] + 2000).ToString() + "-" + ((int)myData[1]).ToString() + "-" + ((int)myData[2]).ToString() + " " + ((int)myData[3]).ToString() + ":" + ((int)myData[4]).ToString());
            int iRet = Context.mTransfer.WriteRTC(myData);
            if (iRet != (int)Transfer.Err.HANDLE_SUCCESS)
            {
                Context.mLoger.log.Error("[Reset RTC] Write Failed , " + Transfer.GetErrString((Transfer.Err)iRet));
            }
            else
            {
                Context.mLoger.log.Info("[Reset RTC] Write Successed");
            }


            Context.mLoger.log.Info("[Reset RTC] End");
            return iRet;
        }

        /// <summary>
        /// Uploads an image file with a 10-second timeout, then restores 2 seconds and waits 3
        /// seconds before judging the result. The static IsUpdating flag is true only while
        /// SendUpdateImage runs, and callback receives the progress reports.
        /// </summary>
        public bool UpdateFirmware(string file, Transfer.CallBackFunc callback)
        {
            if (!Context.IsDeviceOk)
                return false;

            Context.mLoger.log.Info("[Update Firmware] Begin");
            IsUpdating = true;
            Context.mTransfer.SetTimeout(10000);
            int iRet = Context.mTransfer.SendUpdateImage(file, callback);
            Context.mTransfer.SetTimeout(2000);
            IsUpdating = false;
            MiscUtils.Delay(3000);

            if (iRet != (int)Transfer.Err.HANDLE_SUCCESS)
            {
                Context.mLoger.log.Error("[Update Firmwave] Failed to Transfer : " + Transfer.GetErrString((Transfer.Err)iRet));
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Reads the mode byte; on success stores it in mCurrentMode and updates FormMain's label,
        /// so FormMain must be in mAllForms.
        /// </summary>
        public bool ReadMode()
        {
            if (!Context.IsDeviceOk)
                return false;

            Context.mLoger.log.Info("[Read Mode]");

            Byte data = 0;
            bool ret = ((int)Transfer.Err.HANDLE_SUCCESS == Context.mTransfer.ReadMode(ref data));

            if (ret)
            {
                Context.mCurrentMode = data;
                FormMain form = Context.GetForm(FormName.STR_FormMain) as FormMain;
                form.SetModeLabel(Context.mCurrentMode);
            }

            return ret;
        }

        /// <summary>
        /// Writes a mode byte, casting mode to byte; the cache and FormMain's label change only
        /// when the write succeeds.
        /// </summary>
        public bool SwitchMode(int mode)
        {
            if (!Context.IsDeviceOk)
                return false;

            Context.mLoger.log.Info("[Switch Mode] To " + (mode == 1 ? "Sleep" : "Motion"));
            bool ret = ((int)Transfer.Err.HANDLE_SUCCESS == Context.mTransfer.WriteMode((Byte)mode));

            if (ret)
            {
                Context.mCurrentMode = mode;
                FormMain form = Context.GetForm(FormName.STR_FormMain) as FormMain;
                form.SetModeLabel(Context.mCurrentMode);
            }

            return ret;
        }

        /// <summary>
        /// Clears the cache and asks the device for its sleep settings; each record comes back
        /// through _handleSleepSettingFunc, which refills mSleepSetting.
        /// </summary>
        public void ReadSleepSetting()
        {
            if (!Context.IsDeviceOk)
                return;

            Context.mSleepSetting.Clear();

            CallBackFunc callback = new CallBackFunc(_handleSleepSettingFunc);
            GC.KeepAlive(callback);

            mTransfer.ReadSleepSetting(callback);
        }

        /// <summary>
        /// Sends one day's window and, only on success, caches it under day minus 11 so it matches
        /// records read back later. Hours and minutes are cast to byte, so 300 would be sent as 44.
        /// </summary>
        public bool WriteSleepSetting(byte day, int firstHour, int firstMinu, int secondHour, int secondMinu, byte on)
        {
            if (!Context.IsDeviceOk)
                return false;

            byte[] bBegin = new byte[] { (byte)firstHour, (byte)firstMinu };
            byte[] bEnd = new byte[] { (byte)secondHour, (byte)secondMinu };

            int iRet = mTransfer.WriteSleepSetting(day, bBegin, bEnd, on);
            if (iRet == (int)Err.HANDLE_SUCCESS)
            {
                int iDay = day - 11;
                Transfer.SleepSetting sleepSetting;
                sleepSetting.day = day;
                sleepSetting.on = on;
                sleepSetting.startHour = bBegin[0];
                sleepSetting.startMinu = bBegin[1];
                sleepSetting.endHour = bEnd[0];
                sleepSetting.endMinu = bEnd[1];
                if (Context.mSleepSetting.ContainsKey(iDay))
                {
                    Context.mSleepSetting.Remove(iDay);
                }
                Context.mSleepSetting.Add(iDay, sleepSetting);

                AppLoger.log.InfoFormat("[Sleep Setting][Write Sleep Setting] Day {0} Successed", day.ToString());
                return true;
            }
            else
            {
                AppLoger.log.InfoFormat("[Sleep Setting][Write Sleep Setting] Day {0} Failed: {1}", day.ToString(), Transfer.GetErrString((Transfer.Err)iRet));
                return false;
            }
        }

        /*
         * 界面相关
         */
        private void ReadAutoLoginInfo()
        {
            // Reads Config.ini beside the executable. IsAutoLogin is reset to false first and
            // becomes true only when the file exists and Login/AutoLogin is exactly True, in which
            // case the stored user name and the DES-decrypted password are loaded for LoginServer.
            string ConfigPath = Application.StartupPath + "\\Config.ini";
            IniHelper iniFile = new IniHelper(ConfigPath);
            Context.IsAutoLogin = false;

            if (System.IO.File.Exists(ConfigPath))
            {
                string IsAutoLogin = iniFile.ReadIni("Login", "AutoLogin");
                if (IsAutoLogin.Equals("True"))
                {
                    Context.IsAutoLogin = true;
                    DESEncrypt DES = new DESEncrypt();
                    mUserName = iniFile.ReadIni("Login", "UserName");
                    mPassWord = DES.Decrypt(iniFile.ReadIni("Login", "Password"));
                }

                Context.mLoger.log.Debug("[Read Auto Login Info] " + Context.IsAutoLogin);
            }
        }

        /// <summary>
        /// Logs in with mUserName and mPassWord: checks name and password format, checks the
        /// network, shows the login screen, calls the server, parses the JSON and maps a refused
        /// login to a localized LoginErrMessage. On success it loads the profile, builds
        /// mUserDevInfo, reports client details and city, updates FormMain, marks the session
        /// logged in, reads the last sync time and reports the tool version.
        /// </summary>
        public bool LoginServer()
        {
            string UserName = mUserName;
            string PassWord = mPassWord;

            Context.mLoger.log.Info("[Login Server] Login Begin: " + UserName);

            //1. Checkf String.Empty
            Context.LoginErrMessage = this.CheckEmail(UserName);
            // CheckEmail returns null for a valid name, so IsNullOrEmpty lets both null and empty
            // through.
            if (!String.IsNullOrEmpty(Context.LoginErrMessage))
            {
                return false;
            }

            //2. Check Password
            Context.LoginErrMessage = this.CheckPassword(PassWord);
            if (!String.IsNullOrEmpty(Context.LoginErrMessage))
            {
                return false;
            }

            if (!WebMethod.ISNetWorkConnected())
            {
                Context.LoginErrMessage = GetString("FormLoginBadNetWork");
                return false;
            }

            Context.ShowForm(FormName.STR_FormShowLogin);
            Context.KeepLoginInfo = true;

            // Short pause after switching to the login screen, before the blocking request.
            System.Threading.Thread.Sleep(300);
            //3. Login
            HttpResult httpResult = Context.mWebApi.Login(UserName, PassWord);
            if (httpResult.StatusCode != HttpStatusCode.OK)
            {
                Context.mLoger.log.Error("[Login Server] Login Failed: " + httpResult.StatusCode.ToString() + " " + httpResult.StatusDescription);
                Context.LoginErrMessage = AppContext.GetString("FormLoginTimeout");
                return false;
            }

            //4. Parse data
            JObject JObj = null;
            try
            {
                JObj = JObject.Parse(httpResult.Html);
            }
            catch
            {
                AppLoger.log.Error("[Login Server] Login Response Error : " + httpResult.Html);
                Context.LoginErrMessage = AppContext.GetString("FormLoginUnKnowError");
                return false;
            }

            JToken resultJtoken = JObj["result"];
            if (resultJtoken == null)
            {
                Context.LoginErrMessage = AppContext.GetString("FormLoginUnKnowError");
                return false;
            }

            // ToString(Formatting.None) keeps JSON quotes, so only the JSON string "true" matches
            // here; a bare boolean true reads as true without quotes and takes the failure path.
            if (!((JObject)resultJtoken)["status"].ToString(Formatting.None).Equals("\"true\""))
            {
                Context.mLoger.log.Error("[Login Server] Login Failed with code: " + ((JObject)resultJtoken)["code"]);

                // Server codes are compared in the same quoted form; each listed code maps to its
                // own resource message and any other code to the unknown-error text.
                if (((JObject)resultJtoken)["code"].ToString(Formatting.None).Equals("\"0105\"") || ((JObject)resultJtoken)["code"].ToString(Formatting.None).Equals("\"0110\""))
                {
                    Context.LoginErrMessage = AppContext.GetString("FormLoginNoneExistName");
                }
                else if (((JObject)resultJtoken)["code"].ToString(Formatting.None).Equals("\"0106\""))
                {
                    Context.LoginErrMessage = AppContext.GetString("FormWrongPassWord");
                }
                else if (((JObject)resultJtoken)["code"].ToString(Formatting.None).Equals("\"0108\""))
                {
                    Context.LoginErrMessage = AppContext.GetString("FormLoginNotActivate");
                }
                else if (((JObject)resultJtoken)["code"].ToString(Formatting.None).Equals("\"0109\""))
                {
                    Context.LoginErrMessage = AppContext.GetString("FormLoginNotActivateEx");
                }
                else if(((JObject)resultJtoken)["code"].ToString(Formatting.None).Equals("\"0137\""))
                {
                    Context.LoginErrMessage = AppContext.GetString("FormLoginNickNameRepeat");
                }
                else
                {
                    Context.LoginErrMessage = AppContext.GetString("FormLoginUnKnowError");
                }
                return false;
            }

            // uid comes from the user object; quotes are stripped before it becomes
            // mUserDevInfo.userid.
            string uid = ((JObject)resultJtoken["user"]).SelectToken("uid").ToString();

            Context.mLoger.log.Info("[Login Server] Get user info Begin");
            // The profile must load for login to count; a null profile fails the login even though
            // the server accepted the credentials.
            Context.mUserInfo = Context.mWebApi.GetUserInfoFromServer(uid);
            if(Context.mUserInfo == null)
            {
                Context.mLoger.log.Error("[Login Server] user info is null");
                Context.mLoger.log.Error("[Login Server] Get user info Failed");
                Context.LoginErrMessage = AppContext.GetString("FormLoginUnKnowError");
                return false;
            }

            Context.LoginErrMessage = "";
            Context.mUserDevInfo = new UserDevInfo();
            Context.mUserDevInfo.userid = uid.Replace("\"", "");
            Context.mUserDevInfo.deviceSerialNumber = ((JObject)resultJtoken["user"]).SelectToken("deviceSerialNumber").ToString().Replace("\"", "");
            Context.mUserDevInfo.deviceType = ((JObject)resultJtoken["user"]).SelectToken("deviceType").ToString().Replace("\"", "");
            Context.mLoger.log.Info("[Login Server] Get user info Successed");


            ClientInfo clientInfo = new ClientInfo();
            clientInfo.userid = uid;
            clientInfo.appVersion = MiscUtils.GetCurrentVersion();
            clientInfo.clientDeviceName = MiscUtils.GetHostMachineName();
            clientInfo.clientDeviceVersion = MiscUtils.GetWindowsVersion();
            clientInfo.clientDeviceType = "3";

            Context.mLoger.log.Info("[Upload Client Info] begin");

            // A failed client-info upload is only logged; login carries on.
            bool isSucceed = Context.mWebApi.UploadClientInfo(clientInfo);

            if (isSucceed)
            {
                Context.mLoger.log.Info("[Upload Client Info] Successed");
            }
            else
            {
                Context.mLoger.log.Info("[Upload Client Info] Failed");
            }

            // City lookup and upload run inline, so their network calls add to the time login
            // takes.
            this.UploadCityInfo();

            Context.mLoger.log.Info("[Login Server] SUCCESS");

            // The closing steps read mUserDevInfo.userid, so they come after it is built; type 3
            // reports the tool's own version.
            FormMain formMain = Context.GetForm(FormName.STR_FormMain) as FormMain;
            formMain.SetNickNameLabel(Context.mUserInfo.nickName);
            formMain.DoDevicePlugEvent(Context.IsDeviceOk);
            this.IsLogined = true;
            this.GetLastSyncTime();
            this.TrySendUpdateDateToServer(3);
            return true;
        }

        /// <summary>
        /// Fetches an IP-lookup page and cuts the city out of its HTML: the text from the showbig
        /// div up to the myForm marker is split on the font tags and element 5 is returned. A
        /// change in the page layout makes Substring or the index throw, which is caught and turned
        /// into the unknown marker.
        /// </summary>
        public static string GetCityInfo()
        {
            try
            {
                WebRequest request = WebRequest.Create("http://dir.twseo.org/ip-check.php");
                WebResponse response = request.GetResponse();
                Stream stream = response.GetResponseStream();
                StreamReader reader = new StreamReader(stream, Encoding.Default);
                string html = reader.ReadToEnd();
                response.Close();

                string whereisMyIp2 = html.Substring(html.IndexOf("<div class=\"showbig\">"), html.Length - html.IndexOf("<div class=\"showbig\">"));
                string whereisMyIp3 = whereisMyIp2.Substring(0, whereisMyIp2.IndexOf("form id=\"myForm\""));
                string[] whereisMyIp4 = whereisMyIp3.Split(new string[] { "<font color=#ff6600>", "</font>" }, StringSplitOptions.None);
                return whereisMyIp4[5];
            }
            catch (Exception e)
            {
                // Errors here go to the console, not to the log file.
                Console.WriteLine("[Get City Info] Fail : " + e.Message);
                return LangType.IntErrInfo.unknow;
            }
        }

        /// <summary>
        /// Stores the credentials so the parameterless overload and later calls use them, then logs
        /// in.
        /// </summary>
        public bool LoginServer(string username, string password)
        {
            mUserName = username;
            mPassWord = password;

            return LoginServer();
        }

        /// <summary>
        /// Returns to the login screen and drops the user and device records; KeepLoginInfo is set
        /// to true and the device connection is left as it is.
        /// </summary>
        public bool LogoutServer()
        {
            Context.KeepLoginInfo = true;
            Context.ShowForm(FormName.STR_FormLogin);
            Context.mUserDevInfo = null;
            Context.mUserInfo = null;
            this.IsLogined = false;
            return true;
        }

        /// <summary>
        /// Checks a login name: empty text gives one message, text matching none of the mail,
        /// nickname or two phone formats gives another, and null means valid.
        /// </summary>
        public string CheckEmail(string email)
        {
            if (email.Equals(""))
            {
                return AppContext.GetString("FormLoginNameEmptyError");
            }

            if (!FormatCheck.ValidateMail(email) && !FormatCheck.ValidateNickName(email) && !FormatCheck.ValidateTelePhoneNumber(email) && !FormatCheck.ValidateTelePhoneNumber2(email))
            {
                return AppContext.GetString("FormLoginNameFormatError");
            }

            return null;
        }

        /// <summary>
        /// Same pattern for a contact phone: either phone format is accepted, and null means valid.
        /// </summary>
        public string CheckTelephone(string tele)
        {
            if (tele.Equals(""))
            {
                return AppContext.GetString("FormSetContactPersonTeleEmpty");
            }

            if (!FormatCheck.ValidateTelePhoneNumber(tele) && !FormatCheck.ValidateTelePhoneNumber2(tele))
            {
                return AppContext.GetString("FormSetContactPersonTeleFormatError");
            }

            return null;
        }

        /// <summary>
        /// Checks emptiness, then a minimum of 6 characters, then the format rule; the first
        /// failing check picks the message, so a 3-character password reports the length error
        /// whatever its characters.
        /// </summary>
        private string CheckPassword(string pwd)
        {
            if (pwd.Equals(""))
            {
                return AppContext.GetString("FormLoginPassEmptyError");
            }

            if (pwd.Length < 6)
            {
                return AppContext.GetString("FormLoginPassLengthError");

            }

            if (!FormatCheck.ValidatePassword(pwd))
            {
                return AppContext.GetString("FormLoginPassFormatError");
            }

            return null;
        }

        /// <summary>
        /// Contact names must be 2 to 12 characters inclusive and pass the nickname rule; null
        /// means valid.
        /// </summary>
        public string CheckName(string name)
        {
            if (name.Equals(""))
            {
                return AppContext.GetString("FormSetContactPersonEmptyName");
            }

            if (name.Length > 12 || name.Length < 2)
            {
                return AppContext.GetString("FormSetContactPersonLength");
            }

            if (!FormatCheck.ValidateNickName(name))
            {
                return AppContext.GetString("FormSetContactPersonNameFormatError");
            }

            return null;
        }

        /// <summary>
        /// Reports a version to the server once per user: type 3 is the tool's own version, type 4
        /// the device firmware, and any other type does nothing. It sends when Config.ini is
        /// missing or the version stored under item-userid differs. Example: stored 1.0.2 with
        /// current 1.0.3 sends and records 1.0.3, and a second call then sends nothing.
        /// </summary>
        private void TrySendUpdateDateToServer(int type)
        {
            string item = "";
            string version = "";

            if (type == 3)
            {
                item = "PCTool";
                version = MiscUtils.GetCurrentVersion();
            }
            else if (type == 4)
            {
                item = "OSImage";
                // An empty firmware version is not reported.
                version = Context.mDeviceInfo.version.Replace("\"", "");
                if (String.IsNullOrEmpty(version))
                {
                    return;
                }
            }
            else
            {
                return;
            }

            item = item + "-" + Context.mUserDevInfo.userid;

            string ConfigPath = Application.StartupPath + "\\Config.ini";
            IniHelper iniFile = new IniHelper(ConfigPath);
            bool need2send = false;
            if (!System.IO.File.Exists(ConfigPath))
            {
                need2send = true;
            }
            else
            {
                // Quotes are stripped from the stored value before comparing.
                string remoteVersion = iniFile.ReadIni(item, "version").Replace("\"", "");
                if (String.IsNullOrEmpty(remoteVersion) || !remoteVersion.Equals(version))
                {

                    need2send = true;
                }
            }

            if (need2send)
            {
                Context.mLoger.log.Info("[Update version update date] " + item + ", " + DateTime.Now.ToString());
                // Unix milliseconds, computed the same way as in UploadCityInfo.
                long millsTime = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
                // Recorded only once the server has it, so a failed send is tried again next time.
                if (Context.mWebApi.SendVersionUpdateDate(Context.mUserDevInfo.userid, millsTime, type, version))
                {
                    iniFile.WriteIni(item, "version", version);
                    iniFile.WriteIni(item, "date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
            }
        }

        /// <summary>
        /// Turns a past time into a relative label using the largest whole unit: 2 days 5 hours
        /// gives 2 plus the days text, 3 hours 20 minutes gives 3 plus the hours text, under a
        /// minute gives the just-now text. It returns an empty string when mLastSyncTime holds the
        /// 1970 no-sync value or bench lies in the future.
        /// </summary>
        public string GetLastSyncTimeString(DateTime bench)
        {
            if (mLastSyncTime == new DateTime(1970, 1, 1))
            {
                return "";
            }

            DateTime today = DateTime.Now;                   //today
            if (bench > today)
            {
                return "";
            }

            TimeSpan duration = today - bench;
            if (duration.Days > 0)
            {
                return duration.Days + AppContext.GetString("FormLastSyncTimeDays"); //" days ago";
            }
            else if (duration.Hours > 0)
            {
                return duration.Hours + AppContext.GetString("FormLastSyncTimeHours"); //" hours ago";
            }
            else if (duration.Minutes > 0)
            {
                return duration.Minutes + AppContext.GetString("FormLastSyncTimeMius"); //" minutes ago";
            }
            else
            {
                return AppContext.GetString("FormLastSyncTimeRightNow");// "just now";
            }
        }

        /// <summary>
        /// Reads this user's last sync time from Config.ini and shows it on FormMain; text that is
        /// missing or does not parse resets mLastSyncTime to 1970 and leaves the label empty.
        /// </summary>
        private void GetLastSyncTime()
        {
            string item = "LastSyncTime-" + Context.mUserDevInfo.userid;

            string ConfigPath = Application.StartupPath + "\\Config.ini";
            if (!System.IO.File.Exists(ConfigPath))
            {
                mLastSyncTime = new DateTime(1970, 1, 1);
            }
            IniHelper iniHelper = new IniHelper(ConfigPath);
            String lastTimeStr = iniHelper.ReadIni(item, "value");
            String lastSyncText = "";
            try
            {
                mLastSyncTime = DateTime.Parse(lastTimeStr);
                lastSyncText = GetLastSyncTimeString(mLastSyncTime);
            }
            catch
            {
                mLastSyncTime = new DateTime(1970, 1, 1);
            }

            FormMain formMain = Context.GetForm(FormName.STR_FormMain) as FormMain;
            formMain.SetLastSyncTimeLabel(lastSyncText);

        }

        /// <summary>
        /// Wraps the request below in a toast; on failure ErrMessage holds the reason.
        /// </summary>
        public bool GetVerificationCode(string telephone, ref string verificationCode)
        {
            this.ShowToast(AppContext.GetString("FormToastGetVerificationCode"));
            bool ret = this.GetVerificationCode(telephone, ref verificationCode, true);
            this.CloseToast();
            return ret;
        }

        /// <summary>
        /// Requests a verification code for the number and returns it through verificationCode with
        /// quotes stripped. When GetJsonData yields null, the web client's last error code picks
        /// the message: no connection, code 0142, or any other code as unknown.
        /// </summary>
        public bool GetVerificationCode(string telephone, ref string verificationCode, bool b)
        {
            if (!WebMethod.ISNetWorkConnected())
            {
                Context.ErrMessage = AppContext.GetString("FormRegisterBadNetWork");
                return false;
            }

            Context.mLoger.log.Info("[Get Verification Code]");

            HttpResult httpResult = Context.mWebApi.GetVerificationCode(telephone);
            JToken outToken = this.mWebApi.GetJsonData(httpResult);
            if (outToken == null)
            {
                string errorCodeRes = this.mWebApi.GetErrCode();
                if (errorCodeRes.Equals(WebMethod.ERR_NOCONNECTION))
                {
                    Context.ErrMessage = AppContext.GetString("FormGetVerificationCodeBadNetWork");
                    return false;
                }
                else if (errorCodeRes.Equals("\"0142\""))
                {
                    Context.ErrMessage = AppContext.GetString("FormRegisterExistedTelephone");
                    return false;
                }
                else
                {
                    Context.ErrMessage = AppContext.GetString("FormRegisterUnknowError");
                    return false;
                }
            }

            verificationCode = outToken["verificationcode"].ToString().Replace("\"","");

            return true;
        }

        /// <summary>
        /// Toast wrapper around the e-mail registration below.
        /// </summary>
        public bool RegisterMailbox(RegistMailInfo regisInfo)
        {
            this.ShowToast(AppContext.GetString("FormToastRegister"));
            bool ret = this.RegisterMailbox(regisInfo, true);
            this.CloseToast();
            return ret;
        }
        /// <summary>
        /// Registers by e-mail; on success the e-mail and password become the credentials for the
        /// next LoginServer call. On failure the web client's error code selects the message, with
        /// unmatched codes shown as unknown.
        /// </summary>
        private bool RegisterMailbox(RegistMailInfo regisInfo, bool b)
        {
            if (!WebMethod.ISNetWorkConnected())
            {
                Context.ErrMessage = AppContext.GetString("FormRegisterBadNetWork");
                return false;
            }

            Context.mLoger.log.Info("[Register Account]");

            HttpResult httpResult = Context.mWebApi.RegisterMailbox(regisInfo);
            JToken outToken = this.mWebApi.GetJsonData(httpResult);
            if (outToken == null)
            {
                String errCode = this.mWebApi.GetErrCode();
                if (errCode.Equals(WebMethod.ERR_NOCONNECTION))
                {
                    Context.ErrMessage = AppContext.GetString("FormRegisterBadNetWork");
                }
                else if (errCode.Equals("\"0103\""))
                {
                    Context.ErrMessage = AppContext.GetString("FormRegisterExistedEmail");
                }
                else if (errCode.Equals("\"0132\""))
                {
                    Context.ErrMessage = AppContext.GetString("FormRegisterExistedNickname");
                }
                else
                {
                    Context.ErrMessage = AppContext.GetString("FormRegisterUnknowError");
                }

                return false;
            }

            mUserName = regisInfo.email;
            mPassWord = regisInfo.password;

            return true;
        }

        /// <summary>
        /// Toast wrapper around the telephone registration below.
        /// </summary>
        public bool RegisterTelephone(RegistTeleInfo registInfo)
        {
            this.ShowToast(AppContext.GetString("FormToastRegister"));
            bool ret = this.RegisterTelephone(registInfo, true);
            this.CloseToast();
            return ret;
        }

        /// <summary>
        /// Registers by telephone; on success the number and password become the login credentials.
        /// Code 0103 maps to a different message here than in the e-mail paths.
        /// </summary>
        private bool RegisterTelephone(RegistTeleInfo registInfo, bool b)
        {
            if (!WebMethod.ISNetWorkConnected())
            {
                Context.ErrMessage = AppContext.GetString("FormRegisterBadNetWork");
                return false;
            }

            Context.mLoger.log.Info("[Register Telephone]");

            HttpResult httpResult = Context.mWebApi.RegisterTelephone(registInfo);
            JToken outToken = this.mWebApi.GetJsonData(httpResult);
            if (outToken == null)
            {
                String errCode = this.mWebApi.GetErrCode();
                if (errCode.Equals(WebMethod.ERR_NOCONNECTION))
                {
                    Context.ErrMessage = AppContext.GetString("FormRegisterBadNetWork");
                }
                else if (errCode.Equals("\"0132\""))
                {
                    Context.ErrMessage = AppContext.GetString("FormRegisterExistedNickname");
                }
                else if (errCode.Equals("\"0103\""))
                {
                    Context.ErrMessage = AppContext.GetString("FormRegisterAccountedTelephone");
                }
                else
                {
                    Context.ErrMessage = AppContext.GetString("FormRegisterUnknowError");
                }

                return false;
            }

            mUserName = registInfo.telephone;
            mPassWord = registInfo.password;

            return true;
        }

        /// <summary>
        /// Toast wrapper around the full registration below.
        /// </summary>
        public bool RegisterAccount(RegistInfo registInfo, UserInfo userInfo)
        {
            this.ShowToast(AppContext.GetString("FormToastRegister"));
            bool ret = this.RegisterAccount(registInfo, userInfo, true);
            this.CloseToast();
            return ret;
        }

        /// <summary>
        /// Registers, then sets the new account's profile with flag 1 and a default goal of 15000
        /// steps at 8:00; if either follow-up call fails the result is the unknown-error message.
        /// Success stores the e-mail and password as credentials and sets KeepLoginInfo.
        /// </summary>
        public bool RegisterAccount(RegistInfo registInfo, UserInfo userInfo, bool b)
        {
            if(!WebMethod.ISNetWorkConnected())
            {
                Context.ErrMessage = AppContext.GetString("FormRegisterBadNetWork");
                return false;
            }

            Context.mLoger.log.Info("[Register Account]");

            HttpResult httpResult = Context.mWebApi.Register(registInfo);
            JToken outToken = this.mWebApi.GetJsonData(httpResult);
            if (outToken == null)
            {
                String errCode = this.mWebApi.GetErrCode();
                if (errCode.Equals(WebMethod.ERR_NOCONNECTION))
                {
                    Context.ErrMessage = AppContext.GetString("FormRegisterBadNetWork");
                }
                else if (errCode.Equals("\"0103\""))
                {
                    Context.ErrMessage = AppContext.GetString("FormRegisterExistedEmail");
                }
                else if (errCode.Equals("\"0132\""))
                {
                    Context.ErrMessage = AppContext.GetString("FormRegisterExistedNickname");
                }
                else
                {
                    Context.ErrMessage = AppContext.GetString("FormRegisterUnknowError");
                }

                return false;
            }

            string uid = outToken["uid"].ToString().Replace("\"", "");

            if (!(Context.mWebApi.SetUserInfoToServer(uid, userInfo, 1))
                  || !(Context.mWebApi.SetDailyTarget(uid, Jalrorix.Utilities.SyncHelper.GetMillisecondsFromHM(8, 0).ToString(), "15000")))
            {
                Context.ErrMessage = AppContext.GetString("FormRegisterUnknowError");
                return false;
            }

            mUserName = registInfo.email;
            mPassWord = registInfo.password;
            KeepLoginInfo = true;

            return true;
        }

        /// <summary>
        /// Fetches profile and daily goal for the logged-in user under one toast; both must arrive
        /// before either is cached, so a partial result changes nothing.
        /// </summary>
        public bool CheckCanSetNewDevice()
        {
            this.ShowToast(AppContext.GetString("FormToastReadFromServer"));
            UserInfo userInfo = Context.mWebApi.GetUserInfoFromServer(Context.mUserDevInfo.userid);
            Target target = Context.mWebApi.GetDailyTarget(Context.mUserDevInfo.userid);
            this.CloseToast();

            if (userInfo == null || target == null)
            {
                return false;
            }

            Context.mTarget = target;
            Context.mUserInfo = userInfo;

            return true;
        }

        /// <summary>
        /// Builds a fresh device record from the device's BLE version, serial and firmware version
        /// with type 0 and sends it to the server; mUserDevInfo is replaced only when the server
        /// accepts it.
        /// </summary>
        public bool UpdateUserDeviceInfo()
        {
            Context.mLoger.log.Error("[Update User Device Info] Begin");
            UserDevInfo userDeviceInfo = new UserDevInfo();
            string ble_ver = "";
            Context.mTransfer.ReadBleVersion(ref ble_ver);

            userDeviceInfo.userid = Context.mUserDevInfo.userid;
            userDeviceInfo.bleVersion = ble_ver;
            userDeviceInfo.deviceSerialNumber = Context.mDeviceInfo.deviceId;
            userDeviceInfo.osVersion = Context.mDeviceInfo.version;
            userDeviceInfo.deviceType = "0";

            bool ret = Context.mWebApi.SetUserDevInfo(userDeviceInfo);
            if (!ret)
            {
                Context.mLoger.log.Error("[Update User Device Info] Failed");
            }
            else
            {
                Context.mLoger.log.Error("[Update User Device Info] Successed");
                Context.mUserDevInfo = userDeviceInfo;
            }


            return ret;
        }

        /// <summary>
        /// Refreshes mUserInfo from the server; on failure the old profile is kept.
        /// </summary>
        public bool GetUserInfoFromServer()
        {
            this.ShowToast(AppContext.GetString("FormToastReadFromServer"));
            UserInfo userInfo = Context.mWebApi.GetUserInfoFromServer(Context.mUserDevInfo.userid);
            this.CloseToast();

            if (userInfo == null)
            {
                Context.mLoger.log.Error("[Get User Info From Server] Failed");
                return false;
            }

            Context.mUserInfo = userInfo;
            return true;
        }

        /// <summary>
        /// Refreshes mTarget from the server; on failure the old goal is kept.
        /// </summary>
        public bool GetPersonalTargetFromSever()
        {
            this.ShowToast(AppContext.GetString("FormToastReadFromServer"));
            Target target = Context.mWebApi.GetDailyTarget(Context.mUserDevInfo.userid);
            this.CloseToast();

            if (target == null)
            {
                Context.mLoger.log.Error("[Get Personal Target From Server] Failed");
                return false;
            }

            Context.mTarget = target;
            return true;
        }

        /// <summary>
        /// Unlike the two methods above, the result is stored even when null, so mContactPerson
        /// becomes null after a failed read and readers must check it.
        /// </summary>
        public void GetContactPersonFromServer()
        {
            this.ShowToast(AppContext.GetString("FormToastReadFromServer"));
            ContactPerson contactPerson = Context.mWebApi.GetContactPerson(Context.mUserDevInfo.userid);
            if (contactPerson == null)
            {
                Context.mLoger.log.Error("[Get ContactPerson Info From Server] Failed : Info is null");
            }
            Context.mContactPerson = contactPerson;
            this.CloseToast();
        }

        /// <summary>
        /// Same null-storing pattern for the light type, without a toast.
        /// </summary>
        public void GetShowDesignLightFromServer() {
            LightType lightType = Context.mWebApi.GetLightType(Context.mUserDevInfo.userid);
            if (lightType == null)
            {
                Context.mLoger.log.Error("[Get ShowDesign's lightType Info From Server] Failed : Info is null");
            }
            Context.mLightType = lightType;
        }

        /// <summary>
        /// Same null-storing pattern for the relight setting, without a toast.
        /// </summary>
        public void GetShowDesignReLightFromServer() {
            ReLight reLight = Context.mWebApi.GetReLightType(Context.mUserDevInfo.userid);
            if (reLight == null)
            {
                Context.mLoger.log.Error("[Get ShowDesign's reLight Info From Server] Failed : Info is null");
            }
            Context.mReLight = reLight;
        }

        /// <summary>
        /// Same null-storing pattern for the rolling-screen setting, without a toast.
        /// </summary>
        public void GetShowDesignRollingFromServer() {
            RollingScreen rollingScreen = Context.mWebApi.GetRollingScreen(Context.mUserDevInfo.userid);
            if (rollingScreen == null)
            {
                Context.mLoger.log.Error("[Get ShowDesign's rollingScreen Info From Server] Failed : Info is null");
            }
            Context.mRollingScreen = rollingScreen;
        }

        /// <summary>
        /// Fetches sport and sleep types under one toast and stores both, null included.
        /// </summary>
        public void GetShowDesignFromServer()
        {
            this.ShowToast(AppContext.GetString("FormToastReadFromServer"));
            SportType sportType = Context.mWebApi.GetSportType(Context.mUserDevInfo.userid);
            SleepType sleepType = Context.mWebApi.GetSleepType(Context.mUserDevInfo.userid);

            if (sportType == null)
            {
                Context.mLoger.log.Error("[Get ShowDesign's sportType Info From Server] Failed : Info is null");
            }
            if (sleepType == null)
            {
                Context.mLoger.log.Error("[Get ShowDesign's sleepType Info From Server] Failed : Info is null");
            }
            Context.mSportType = sportType;
            Context.mSleepType = sleepType;
            this.CloseToast();
        }

        //check new firmware
        public string CheckNewFirmwareVersion(string deviceType)
        {
            // Returns the server firmware version when VersionCompare finds it newer than the
            // device's, otherwise the device's own version, or null after a message when the query
            // fails. mNewFirmwareInfo is replaced on each call and is what DownloadNewFirmware
            // uses later.
            mNewFirmwareInfo = new ImageInfo();
            string newFirmwareVer = null;

            this.ShowToast(AppContext.GetString("FormToastReadVersion"));

            Context.mLoger.log.Info("[Get Server Firmware Version] Device Type："+ deviceType);
            bool ret = Context.mWebApi.GetFirmwareVersion(deviceType, ref mNewFirmwareInfo);

            this.CloseToast();

            if (ret)
            {
                if (VersionCompare(mNewFirmwareInfo.ImgVer.Replace("\"", ""), mDeviceInfo.version))
                {
                    newFirmwareVer = mNewFirmwareInfo.ImgVer.Replace("\"", "");
                }
                else
                {
                    newFirmwareVer = mDeviceInfo.version;
                }
            }
            else
            {
                Context.mLoger.log.Error("[Get Server Firmware Version] Failed to get new version");
                this.ShowMessage(AppContext.GetString("FormMessageReadVersionFailed"), MessageBoxButtons.OK);
            }

            return newFirmwareVer;
        }

        //update new firmware
        public void DownloadNewFirmware()
        {

            // Downloads the image named by mNewFirmwareInfo, checks its MD5, uploads it with a
            // progress bar, then reboots the device and reports the new version on success.
            // Whatever happens, a result box is attached and the update form is closed.
            Context.mLoger.log.Info("[Download Firmware] Begin");
            ImageInfo imageInfo = mNewFirmwareInfo;
            // The URL is the server path prefix plus ImgURL without quotes, and the file name is
            // the text after the last slash, saved in the program folder. A slash only at position
            // 0, or none, skips the download and reports the default Unknow Error text.
            String fileUrl = WebMethod.IpPathHeader + imageInfo.ImgURL.Replace("\"", "");

            int posStart = fileUrl.LastIndexOf("/");
            String fileName = null;
            bool updateRet = false;
            String msg = "Unknow Error";

            // The sync state is cleared before the progress form is shown on its thread and
            // checked after.
            Context.UnSetUpdateFormState();
            Context.ShowUpdateForm();
            Context.CheckUpdateFormState();

            if (posStart > 0)
            {
                fileName = fileUrl.Substring(posStart + 1, (fileUrl.Length - (posStart + 1)));
                String fullPath = Application.StartupPath + "\\" + fileName;

                msg = AppContext.GetString("FormMainDownloadFail");

                Context.mLoger.log.Error("[Download Firmware] Url = " + fileUrl);

                /* download image file */
                if (!Context.mWebApi.DownloadFile(fileUrl, fullPath, null))
                {
                    Context.mLoger.log.Error("[Download Firmware] Faild to get firmware form server");
                }
                else if (!Context.mWebApi.CheckMD5(imageInfo.ImgMd5.Replace("\"", ""), fullPath))
                {
                    Context.mLoger.log.Error("[Download Firmware] MD5 ERROR");
                }
                else
                {
                    /* 升级固件 */
                    CallBackFunc callback = new CallBackFunc(UpdateFirmwareCallback);
                    GC.KeepAlive(callback);

                    // Reached only after both the download and the MD5 check pass, so a file with
                    // a wrong checksum is never sent to the device.
                    updateRet = Context.UpdateFirmware(fullPath, callback);
                    if (!updateRet)
                    {
                        msg = AppContext.GetString("FormMainUpdateFail");
                    }
                    else
                    {
                        /* Restart Device */
                        Context.ResetDevice();
                        msg = AppContext.GetString("FormMainUpdateSuccess");

                        // The cached device version becomes the new one so the type-4 report sends
                        // it.
                        mDeviceInfo.version = mNewFirmwareInfo.ImgVer.Replace("\"", "");
                        this.TrySendUpdateDateToServer(4);
                    }
                }
            }

            // The result box goes onto the controller's current message box, if there is one.
            this.AddMessageBoxMessageBoxEx(new FormMessageBox(msg, MessageBoxButtons.OK, "", AppContext.GetString("FormMainStringYes")));
            Context.ExitUpdateForm();
        }

        /// <summary>
        /// Progress callback: the first byte of each report is passed to the update form's progress
        /// bar.
        /// </summary>
        private int UpdateFirmwareCallback(Byte[] arg)
        {
            Context.SetUpdateFormProgressBar(arg[0]);
            return (int)Err.HANDLE_SUCCESS;
        }

        //check new pctool
        public string CheckNewPctoolVersion()
        {
            // Same scheme as the firmware check but against the running tool's version, and it
            // returns null at once when there is no network connection.
            if (!WebMethod.ISNetWorkConnected())
            {
                Context.mLoger.log.Error("[Check Server Pctool Version] NewWork is not Connected");
                return null;
            }

            mNewSoftwareInfo = new SoftwareInfo();
            string newPctoolVer = null;

            this.ShowToast(AppContext.GetString("FormToastReadVersion"));
            bool ret = Context.mWebApi.GetSoftwareVersion(ref mNewSoftwareInfo);
            this.CloseToast();

            if (ret)
            {
                if (VersionCompare(mNewSoftwareInfo.SftVer.Replace("\"", ""), MiscUtils.GetCurrentVersion()))
                {
                    newPctoolVer = mNewSoftwareInfo.SftVer.Replace("\"", "");
                }
                else
                {
                    newPctoolVer = MiscUtils.GetCurrentVersion();
                }
                Context.mLoger.log.Error("[Check Server Pctool Version] Successed to get new version : " + newPctoolVer);
            }
            else
            {
                Context.mLoger.log.Error("[Check Server Pctool Version] Failed to get new version");
                this.ShowMessage(AppContext.GetString("FormMessageReadVersionFailed"), true, MessageBoxButtons.OK);
            }

            return newPctoolVer;
        }

        public void DownloadNewPctoolAndInstall()
        {
            // Downloads the new tool as Update_Install.zip with a progress bar, checks its MD5,
            // extracts the installer and tells the user the result. On success that box is
            // replaced by a close confirmation, and a Yes answer starts a worker thread that
            // launches the installer and closes the application.
            Context.mLoger.log.Info("[Download Pctool] Begin");
            String fileUrl = WebMethod.IpPathHeader + mNewSoftwareInfo.SftURL.Replace("\"", "");
            String SaveFileName = Application.StartupPath + "\\" + "Update_Install.zip";

            Context.mLoger.log.Debug("[Download Pctool ZipFile] Url = " + fileUrl);
            Context.mLoger.log.Debug("[Download Pctool ZipFile] File Name = " + SaveFileName);

            /* download image file */
            DownloadCallBackFunc downloadCallback = new DownloadCallBackFunc(SetDownloadFormProgressBar);
            GC.KeepAlive(downloadCallback);

            Context.UnSetUpdateFormState();
            Context.ShowDownloadForm();
            Context.CheckUpdateFormState();
            bool ret = Context.mWebApi.DownloadFile(fileUrl, SaveFileName, downloadCallback);
            Context.mLoger.log.Debug("[Download Pctool ZipFile] " + (ret ? "Success" : "fail"));
            // The && skips the MD5 check when the download already failed.
            ret = ret && Context.mWebApi.CheckMD5(mNewSoftwareInfo.SftMd5.Replace("\"", ""), SaveFileName);
            if (ret)
            {
                ret = this.EtxtractPctoolZipFile(SaveFileName);
            }

            FormMessageBox formMessageBox;

            if (ret == false)
            {
                Context.mLoger.log.Info("[Download Pctool ZipFile] Failed");
                formMessageBox = new FormMessageBox(AppContext.GetString("FormMainDownloadFail"), MessageBoxButtons.OK, "", AppContext.GetString("FormMainStringYes"));
                this.AddMessageBoxMessageBoxEx(formMessageBox);
            }
            else
            {
                Context.mLoger.log.Info("[Download Pctoo ZipFile] Success");
                formMessageBox = new FormMessageBox(AppContext.GetString("FormMainCloseConfirm"), MessageBoxButtons.OK, "", AppContext.GetString("FormMainClose"));
                this.AddMessageBoxMessageBoxEx(formMessageBox);
            }

            this.ExitDownloadForm();

            if (ret)
            {
                // The success box added above is closed before the blocking confirmation appears.
                ExitForm(formMessageBox);
                DialogResult result = Context.ShowMessage(AppContext.GetString("FormMainCloseConfirm"), MessageBoxButtons.OK, "", AppContext.GetString("FormMainClose"));
                if (result.Equals(DialogResult.Yes))
                {
                    Thread thread = new Thread(StartInstallProcess);
                    thread.Name = "StartInstallProcess";
                    thread.Start();
                   
                }
               
            }

        }

        /// <summary>
        /// Writes the first entry whose name ends in .exe, in any case, to Installer.exe in the
        /// program folder; that file is created before the archive is opened and closed in finally.
        /// ret becomes true once the archive is read without an exception.
        /// </summary>
        public bool EtxtractPctoolZipFile(string ZipFilePath)
        {

            bool ret = false;
            StreamWriter fileWriter = new StreamWriter(Application.StartupPath + "\\" + "Installer.exe");

            try
            {
                using (ZipFile zip = ZipFile.Read(ZipFilePath))
                {
                    foreach (ZipEntry e in zip)
                    {
                        // The first program in the archive is the installer; only it is written.
                        if (e.FileName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                        {
                            e.Extract(fileWriter.BaseStream);
                            break;
                        }
                    }
                }

                ret = true;
            }
            catch (Exception exp)
            {
                Context.mLoger.log.Error("[Extrace Pctool ZipFile] Exception : " + exp.Message);
                ret = false;
            }
            finally
            {
                fileWriter.Close();
            }

            return ret;
        }

        /// <summary>
        /// Runs on a worker thread: launches Installer.exe if it exists, waits for its main window,
        /// then closes the parent form. Invoke is needed because that form belongs to the UI
        /// thread; with no installer file nothing happens.
        /// </summary>
        private void StartInstallProcess()
        {            
            string FilePath = Application.StartupPath + "\\Installer.exe";
            if (File.Exists(FilePath))
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = FilePath;
                Process installer = Process.Start(startInfo);
                // Refresh updates MainWindowHandle; the loop spins without sleeping until the
                // window appears.
                while(installer.MainWindowHandle == IntPtr.Zero)
                {
                    installer.Refresh();
                }
                // The client closes once the installer is on screen, as the confirmation says.
                mFormParent.Invoke(new EventHandler(delegate { mFormParent.Close(); }));
            }
        }

        /// <summary>
        /// Hosts every form from mAllForms in the panel; call it after InitALLForms and before any
        /// show, toast or message method, since those use mFormController.
        /// </summary>
        public void RegisterFormController(FormPanel controller)
        {
            this.mFormController = controller;

            foreach (Form form in this.mAllForms.Values)
            {
                this.mFormController.Controls.Add(form);
            }
        }

        /// <summary>
        /// Creates each screen with Context, marks it non-top-level so it can sit inside the panel,
        /// and stores it under its Name. Dictionary.Add throws on a repeated name, so each form
        /// needs a distinct Name.
        /// </summary>
        public void InitALLForms()
        {
            this.mAllForms.Clear();

            FormStart formStart = new FormStart(Context);
            formStart.TopLevel = false;
            mAllForms.Add(formStart.Name, formStart);

            FormRegister formRegister = new FormRegister(Context);
            formRegister.TopLevel = false;
            mAllForms.Add(formRegister.Name, formRegister);

            FormActivateAccount formActivateAccount = new FormActivateAccount(Context);
            formActivateAccount.TopLevel = false;
            mAllForms.Add(formActivateAccount.Name, formActivateAccount);

            FormLogin formLogin = new FormLogin(Context);
            formLogin.TopLevel = false;
            mAllForms.Add(formLogin.Name, formLogin);

            FormForgetPassword formForgetPassword = new FormForgetPassword(Context);
            formForgetPassword.TopLevel = false;
            mAllForms.Add(formForgetPassword.Name, formForgetPassword);

            FormSendPassSuccess formSendPassSuccess = new FormSendPassSuccess(Context);
            formSendPassSuccess.TopLevel = false;
            mAllForms.Add(formSendPassSuccess.Name, formSendPassSuccess);

            FormMain formMain = new FormMain(Context);
            formMain.TopLevel = false;
            mAllForms.Add(formMain.Name, formMain);

            FormShowSyncData formShowSyncData = new FormShowSyncData(Context);
            formShowSyncData.TopLevel = false;
            mAllForms.Add(formShowSyncData.Name, formShowSyncData);


            FormShowSyncSuccess formShowSyncSuccess = new FormShowSyncSuccess(Context);
            formShowSyncSuccess.TopLevel = false;
            mAllForms.Add(formShowSyncSuccess.Name, formShowSyncSuccess);

            FormSyncFail formSyncFail = new FormSyncFail(Context);
            formSyncFail.TopLevel = false;
            mAllForms.Add(formSyncFail.Name, formSyncFail);

            FormShowLogin formShowLogin = new FormShowLogin(Context);
            formShowLogin.TopLevel = false;
            mAllForms.Add(formShowLogin.Name, formShowLogin);

            FormSetNewDevice formSetNewDevice = new FormSetNewDevice(Context);
            formSetNewDevice.TopLevel = false;
            mAllForms.Add(formSetNewDevice.Name, formSetNewDevice);


            FormSetNewDeviceFinish formSetNewDeviceFinish = new FormSetNewDeviceFinish(Context);
            formSetNewDeviceFinish.TopLevel = false;
            mAllForms.Add(formSetNewDeviceFinish.Name, formSetNewDeviceFinish);

            FormSetPersonalInfo formSetPersonalInfo = new FormSetPersonalInfo(Context);
            formSetPersonalInfo.TopLevel = false;
            mAllForms.Add(formSetPersonalInfo.Name, formSetPersonalInfo);

            FormSetTarget formSetTarget = new FormSetTarget(Context);
            formSetTarget.TopLevel = false;
            mAllForms.Add(formSetTarget.Name, formSetTarget);

            FormSetNewDeviceFail formSetNewDeviceFail = new FormSetNewDeviceFail(Context);
            formSetNewDeviceFail.TopLevel = false;
            mAllForms.Add(formSetNewDeviceFail.Name, formSetNewDeviceFail);

            FormShowSetNewDevice formShowSetNewDevice = new FormShowSetNewDevice(Context);
            formShowSetNewDevice.TopLevel = false;
            mAllForms.Add(formShowSetNewDevice.Name, formShowSetNewDevice);

            FormWelcome formWelcome = new FormWelcome(Context);
            formWelcome.TopLevel = false;
            mAllForms.Add(formWelcome.Name, formWelcome);

            FormSleepSetting formSleepSetting = new FormSleepSetting(Context);
            formSleepSetting.TopLevel = false;
            mAllForms.Add(formSleepSetting.Name, formSleepSetting);

            FormRegister1 formRegister1 = new FormRegister1(Context);
            formRegister1.TopLevel = false;
            mAllForms.Add(formRegister1.Name, formRegister1);

            FormSetContactPerson formSetContactPerson = new FormSetContactPerson(Context);
            formSetContactPerson.TopLevel = false;
            mAllForms.Add(formSetContactPerson.Name, formSetContactPerson);

            FormShowDesign formShowDesign = new FormShowDesign(Context);
            formShowDesign.TopLevel = false;
            mAllForms.Add(formShowDesign.Name, formShowDesign);

            FormSendPassSuccessTele formSendPassSuccessTele = new FormSendPassSuccessTele(Context);
            formSendPassSuccessTele.TopLevel = false;
            mAllForms.Add(formSendPassSuccessTele.Name, formSendPassSuccessTele);

            FormRegister2 formRegister2 = new FormRegister2(Context);
            formRegister2.TopLevel = false;
            mAllForms.Add(formRegister2.Name, formRegister2);

            FormRegister3 formRegister3 = new FormRegister3(Context);
            formRegister3.TopLevel = false;
            mAllForms.Add(formRegister3.Name, formRegister3);

            FormRegister4 formRegister4 = new FormRegister4(Context);
            formRegister4.TopLevel = false;
            mAllForms.Add(formRegister4.Name, formRegister4);

            FormRegisterSuccess formRegisterSuccess = new FormRegisterSuccess(Context);
            formRegisterSuccess.TopLevel = false;
            mAllForms.Add(formRegisterSuccess.Name, formRegisterSuccess);

            FormShowSyncSuccessException formShowSyncSuccessException = new FormShowSyncSuccessException(Context);
            formShowSyncSuccessException.TopLevel = false;
            mAllForms.Add(formShowSyncSuccessException.Name, formShowSyncSuccessException);
        }

        private void ShowDownloadFormThread()
        {
            this.mFormController.ShowDownloadForm(this.mCurrentForm);
        }

        /// <summary>
        /// Shows the download progress form over the current form from a separate thread.
        /// </summary>
        public void ShowDownloadForm()
        {
            Thread thread = new Thread(new ThreadStart(this.ShowDownloadFormThread));
            thread.Name = "ShowDownloadProcessThread";
            thread.Start();
        }


        private void ShowUpdateFormThread()
        {
            this.mFormController.ShowUpdateForm(this.mCurrentForm);
        }
        /// <summary>
        /// Shows the update progress form over the current form from a separate thread.
        /// </summary>
        public void ShowUpdateForm()
        {
            Thread thread = new Thread(new ThreadStart(this.ShowUpdateFormThread));
            thread.Name = "ShowUpdateProcessThread";
            thread.Start();
        }


        private static ThreadStart t = null;
        /// <summary>
        /// The pending toast thread, kept so CloseToast can stop it.
        /// </summary>
        Thread toastShowThread = null;

        /// <summary>
        /// Waits 100 ms and shows the toast only if it was not closed meanwhile, so work that
        /// finishes within that delay never flashes a toast.
        /// </summary>
        private void ShowToastThread(Object data)
        {
            string tip = data as string;
            Thread.Sleep(100);

            if (mFormController.IsToastClosed)
            {
                return;
            }
            this.mFormController.ShowToast(tip, this.mCurrentForm);
        }
        /// <summary>
        /// Disposes any previous toast, builds a new one sized to the panel, marks it open and
        /// starts the delayed display thread with the message.
        /// </summary>
        public void ShowToast(string msg)
        {
            if (this.mFormController.mToast != null && !this.mFormController.mToast.IsDisposed)
            {
                this.mFormController.mToast.Dispose();
                this.mFormController.mToast = null;
            }

            this.mFormController.mToast = new FormMessageBoxEx(msg);
            this.mFormController.mToast.Size = new Size(this.mFormController.Width, this.mFormController.Height);
            mFormController.IsToastClosed = false;
            toastShowThread = new Thread(ShowToastThread);
            toastShowThread.Name = "ShowToastThread";
            toastShowThread.Start(msg);
        }

        /// <summary>
        /// Aborts the display thread if it is still waiting, then has the controller close the
        /// toast.
        /// </summary>
        public void CloseToast()
        {
            if (toastShowThread != null && toastShowThread.IsAlive)
            {
                toastShowThread.Abort();
            }
            toastShowThread = null;

            this.mFormController.CloseToast();
        }

        /// <summary>
        /// Attaches a message box to the open toast; nothing happens when there is no toast.
        /// </summary>
        public void AddMessageBoxToToast(FormMessageBox form)
        {
            if (this.mFormController.mToast != null)
            {
                this.mFormController.mToast.ExtForm = form;
            }
        }

        /// <summary>
        /// Attaches a box to the controller's current message box; when there is none the box is
        /// not shown.
        /// </summary>
        public void AddMessageBoxMessageBoxEx(FormMessageBox form)
        {
            if (this.mFormController.CurrentMessageBox != null)
            {
                this.mFormController.CurrentMessageBox.ExtForm = form;
            }
        }

        /// <summary>
        /// Result of the current message box, or None when there is none.
        /// </summary>
        public DialogResult GetMessageBoxExResult()
        {
            if (this.mFormController.CurrentMessageBox != null)
            {
                return this.mFormController.CurrentMessageBox.DialogResult;
            }
            return DialogResult.None;
        }

        /// <summary>
        /// Switching to FormMain goes to FormWelcome instead when FormMain.TakeNewDeviceOffer()
        /// returns true. An unknown name gives null from GetForm and leaves the screen unchanged;
        /// otherwise the controller swaps the forms and mCurrentForm follows.
        /// </summary>
        public void ShowForm(string name)
        {
            if (name == FormName.STR_FormMain && (this.GetForm(name) as FormMain).TakeNewDeviceOffer())
            {
                name = "FormWelcome";
            }
            Form newForm = this.GetForm(name);

            if (newForm != null)
            {
                this.mFormController.ShowForm(newForm, this.mCurrentForm);
                this.mCurrentForm = newForm;
            }

            return;
        }

        /// <summary>
        /// Same switch without the FormMain redirect, storing tag in the form's Tag first so the
        /// screen can read it, as SyncData does with its error note.
        /// </summary>
        public void ShowForm(string name, string tag)
        {
            Form newForm = this.GetForm(name);

            if (newForm != null)
            {
                newForm.Tag = tag;
                this.mFormController.ShowForm(newForm, this.mCurrentForm);
                this.mCurrentForm = newForm;
            }

            return;
        }

        /// <summary>
        /// The message overloads forward to the controller and return its result; the bool form
        /// calls ShowMessage1.
        /// </summary>
        public DialogResult ShowMessage(string msg, MessageBoxButtons btn)
        {
            return this.mFormController.ShowMessage(msg, btn);
        }
        public DialogResult ShowMessage(string msg, string linkmsg, MessageBoxButtons btn)
        {
            return this.mFormController.ShowMessage(msg, linkmsg, btn);
        }
        public DialogResult ShowMessage(string msg, bool b, MessageBoxButtons btn)
        {
            return this.mFormController.ShowMessage1(msg, b, btn);
        }

        public DialogResult ShowMessage(string Msg, MessageBoxButtons btn, string str_Cancel, string str_Yes)
        {
            return this.mFormController.ShowMessage(Msg, btn, str_Cancel, str_Yes);
        }

        /// <summary>
        /// Looks a form up by name; a missing key throws KeyNotFoundException, which is logged and
        /// turned into null.
        /// </summary>
        public Form GetForm(string name)
        {
            Form ret = null;
            try
            {
                ret = Context.mAllForms[name];
            }
            catch (Exception exp)
            {
                Context.mLoger.log.Error("[Get Form] name = " + name + ", " + exp.Message);
            }
            return ret;
        }

        /// <summary>
        /// Progress and exit methods act on the controller's fmUpdating and fmDownloading forms.
        /// </summary>
        public void SetUpdateFormProgressBar(int value)
        {
            this.mFormController.fmUpdating.SetProgressBar(value);
        }

        public void ExitUpdateForm()
        {
            Context.ExitForm(this.mFormController.fmUpdating);
        }

        /// <summary>
        /// State calls on UpdateFormSync; the download and update paths call UnSet, show the form,
        /// then Check.
        /// </summary>
        public bool CheckUpdateFormState()
        {
            return this.mFormController.UpdateFormSync.GetState();
        }
        public void SetUpdateFormState()
        {
            this.mFormController.UpdateFormSync.SetState();
        }
        public void UnSetUpdateFormState()
        {
            this.mFormController.UpdateFormSync.UnSetState();
        }

        public void ExitDownloadForm()
        {
            Context.ExitForm(this.mFormController.fmDownloading);
        }

        /// <summary>
        /// Closes a form through the controller and ignores null.
        /// </summary>
        private void ExitForm(Form form)
        {
            if (form != null)
            {
                this.mFormController.CloseForm(form);
            }
        }

        public void SetDownloadFormProgressBar(int value)
        {
            this.mFormController.fmDownloading.SetProgressBar(value);
        }

        /* 升级 */
        public static bool IsUpdating = false;

    }

}
