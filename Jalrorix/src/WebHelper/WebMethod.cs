/*
 * Wraps a web service's form-POST API for a desktop client. Each public method builds an HttpItem
 * whose URL is IpPathHeader plus an endpoint name, sends it through HttpHelper.GetHtml, and then
 * either returns the raw HttpResult or passes it through GetJsonData. GetJsonData is the shared
 * gate: it accepts a reply only when the HTTP status is OK and the JSON body holds a result object
 * whose status is the string "true", and it records the reason for any failure in the per-instance
 * mErrCode, which GetErrCode reads back. Getter methods copy fields of that result object into
 * small data classes and return null when any field is missing or unparsable. The base server
 * address comes from an environment variable or from the UI language and the app minor version;
 * the file also hashes downloaded files with MD5, opens the default browser and asks wininet
 * whether the machine is online.
 */
using System;
using System.Text;


namespace Jalrorix.WebHelper
{
    /// <summary>
    /// Instances hold only mErrCode, so a caller that wants the reason for a failed call must call
    /// GetErrCode on the same instance before that instance makes another request.
    /// </summary>
    public class WebMethod
    {

        private static string[] IPARRAY = new string[]
        {
            "http://203.0.113.1",// 300M/1Mbps 	中文版本访问简体媒体库域名
            "http://203.0.113.2",// 2 GB/2Mbps 	繁體/韩文 及台湾客户访问媒体库域名
            "http://203.0.113.3",// 100M/1Mbps 	英文版 访问简体媒体库域名
            "http://203.0.113.4",// 2 GB/2Mbps 	日文 德语 意大利及海外地区访问媒体库域名
            "http://203.0.113.5" // 400G/50M  	上海本地用户访问图片资源
        };

        /// <summary>
        /// Base URLs for every language except zh-CHT, indexed by MiscUtils.APPMinorVersion in
        /// IpAddressHeadr. With six entries the valid indexes are 0 to 5, and some hosts appear at
        /// two different indexes.
        /// </summary>
        private static string[] DOMNAMES = new string[]
		{
            "http://www.portal-cn.example",//	简体中文域名
			"http://hant-cn.example",//	繁体中文域名
            "http://intl-cn.example",//	国际版域名（有服务器延时）后续根据客户端版本统—
            "http://global-cn.example",//	国际版域名（站在美国访问速度快）后续根据客户端版本统—

            "http://www.portal-cn.example",//	简体中文域名 <para>//手机账号注册 行事宝 </para>	
			"http://intl-cn.example"//	国际版域名（有服务器延时）后续根据客户端版本统—		

		};
        /// <summary>
        /// Base URLs used when LangguageHelper reports zh-CHT, indexed the same way as DOMNAMES.
        /// With eight entries the valid indexes are 0 to 7, so indexes 6 and 7 exist only in this
        /// table.
        /// </summary>
        private static string[] DOMNAMET = new string[]
		{			
            "http://www.portal-tw.example",//	简体中文域名
			"http://hant-tw.example",//	繁体中文域名
			"http://intl-tw.example",//	国际版域名（有服务器延时）后续根据客户端版本统—
			"http://global-tw.example",//	国际版域名（站在美国访问速度快）后续根据客户端版本统—

            "http://www.portal-tw.example",//	简体中文域名 <para>//手机账号注册 行事宝 </para>	
			"http://intl-tw.example", //	国际版域名（有服务器延时）后续根据客户端版本统—		

            "http://mobile-tw.example", //	//手机账号注册 TOCT		
            "http://10.162.54.199:8080"  //arm服务器
		};

        /// <summary>
        /// Recomputed on every read. A non-empty environment variable wins outright; otherwise the
        /// language picks the table and the app minor version picks the entry. Example: language
        /// zh-CHT with minor version 1 gives the second entry of DOMNAMET, while the same version
        /// under any other language gives the second entry of DOMNAMES. An index past the end of
        /// the chosen table throws IndexOutOfRangeException.
        /// </summary>
        public static string IpAddressHeadr
        {
            get
            {
                // The JALRORIX_SERVER setting points the tool at another server, such as the stand-in.
                string server = Environment.GetEnvironmentVariable("JALRORIX_SERVER");
                // IsNullOrEmpty means a variable that is set but empty is ignored, and the
                // language lookup runs as if it were unset.
                if (!string.IsNullOrEmpty(server))
                {
                    return server;
                }
                string lang = LangguageHelper.GetLang();
                // Only the exact, case-sensitive text zh-CHT selects DOMNAMET; any other value,
                // including a null language, falls back to DOMNAMES.
                string[] domName = "zh-CHT".Equals(lang) ? DOMNAMET : DOMNAMES;
                return domName[MiscUtils.APPMinorVersion];
            }
        }

        /// <summary>
        /// Evaluated once by the static initializer when the class is first used. Later changes to
        /// the environment variable or the language therefore reach IpAddressHeadr but not this
        /// prefix, which every API method uses. Static initializers run in textual order, so this
        /// line must stay below DOMNAMES and DOMNAMET, or it would read them while they are still
        /// null.
        /// </summary>
        public static string IpPathHeader = IpAddressHeadr + "/api/";
        
        /// <summary>
        /// Values GetJsonData stores in mErrCode: ERR_UNEXCPECTDATA when the body is not a JSON
        /// object or lacks result, and ERR_NOCONNECTION when the HTTP status is not OK. Error codes
        /// from the server are stored as raw JSON text instead.
        /// </summary>
        public static string ERR_UNEXCPECTDATA = "UNEXPECTEDDATA";
        public static string ERR_NOCONNECTION = "NOCONNECTION";

        public  WebMethod()
        {
        }


        /// <summary>
        /// Imported Windows call that reports whether the machine has an internet connection.
        /// ISNetWorkConnected is its caller here and ignores the flags written to
        /// connectionDescription.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int connectionDescription, int reservedValue);


        /// <summary>
        /// Shared response check behind every bool method and every getter. It returns the result
        /// token only on full success and then sets mErrCode to null. Every other path returns null
        /// and leaves a reason in mErrCode, so null versus non-null is exactly what the bool
        /// methods report.
        /// </summary>
        public Newtonsoft.Json.Linq.JToken GetJsonData(HttpResult result)
        {
                // The status is compared by its text, so only a code whose ToString is exactly OK
                // passes. Any other code, including other 2xx codes, falls through to the
                // ERR_NOCONNECTION branch.
                if (result.StatusCode.ToString().Trim().Equals("OK"))
            {
                Newtonsoft.Json.Linq.JObject jResponse = null;
                try
                {
                    // JObject.Parse rather than a general token parse, so a body that is valid
                    // JSON but is an array or a bare value also lands in the catch and is logged
                    // as unexpected data.
                    jResponse = Newtonsoft.Json.Linq.JObject.Parse(result.Html);
                }
                catch (Exception)
                {
                    mErrCode = ERR_UNEXCPECTDATA;
                    AppContext.AppLoger.log.Error("[Response] Error : " + result.Html);
                    return null;
                }
                Newtonsoft.Json.Linq.JToken serverResult = jResponse["result"];
                if (serverResult == null)
                {
                    mErrCode = ERR_UNEXCPECTDATA;
                    return null;
                }
                // ToString with Formatting.None yields JSON text, so a string value "true" prints
                // with its quotes and matches. A JSON boolean true prints without quotes and
                // counts as failure, as does "TRUE".
                if (serverResult["status"].ToString(Newtonsoft.Json.Formatting.None).Equals("\"true\""))
                {
                    mErrCode = null;
                    return serverResult;
                }

                try
                {
                    // Also stored as JSON text: a code sent as the string 1001 becomes "1001" with
                    // quotes, while a numeric 1001 has none. If code is absent, the exception is
                    // ignored and mErrCode keeps the value it already held.
                    mErrCode = serverResult["code"].ToString(Newtonsoft.Json.Formatting.None);
                }
                catch { }
                return null;
            }
            // Reached for every non-OK status. The log line carries the numeric status and its
            // description, so different connection problems can be told apart in the log even
            // though mErrCode only says NOCONNECTION.
            AppContext.AppLoger.log.Error("[Response] StatusCode : " + result.StatusCode.ToString() + ", Description : " + result.StatusDescription);
            mErrCode = ERR_NOCONNECTION;

            return null;
        }

        /// <summary>
        /// Last outcome of GetJsonData on this instance: null after success, or one of the ERR_
        /// constants or a server code after failure. Methods that return HttpResult without calling
        /// GetJsonData leave it unchanged.
        /// </summary>
        private string mErrCode;
        public string GetErrCode()
        {
            return mErrCode;
        }

        /// <summary>
        /// Escapes a value for placement inside a single-quoted JavaScript string literal in
        /// GetDashboardLink. Backslashes are doubled before quotes are escaped; in the reverse
        /// order the backslash added for each quote would be doubled too. Example: a'b\ becomes
        /// a\'b\\. Null is returned as null.
        /// </summary>
        private static string EscapeScriptValue(string value)
        {
            if (value == null) return value;
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Produces a javascript: URL rather than making a request. When a browser runs it, the
        /// script builds a form with email, password, isAuto=true and from=false fields and posts
        /// it to loginDo on the base address. It uses IpAddressHeadr directly rather than
        /// IpPathHeader, so the target has no /api/ segment and reflects the environment and
        /// language at call time.
        /// </summary>
        public string GetDashboardLink(string username, string password, string dashBoardPath)
        {

            string ipAddress = IpAddressHeadr + "/loginDo";
            System.Text.StringBuilder str = new System.Text.StringBuilder("javascript:");
            str.Append("var pf = document.createElement('form');");
            str.Append("pf.action = '" + ipAddress + "';");
            str.Append("pf.method = 'post';");
            str.Append("var e = document.createElement('input');");
            str.Append("e.setAttribute('name', 'email');");
            // Both user-supplied values go through EscapeScriptValue because they sit inside
            // quoted script text; an unescaped quote in the password would end the string literal
            // early.
            str.Append("e.setAttribute('value', '" + EscapeScriptValue(username) + "');");
            str.Append("pf.appendChild(e);");
            str.Append("var p = document.createElement('input');");
            str.Append("p.setAttribute('name', 'password');");
            str.Append("p.setAttribute('value', '" + EscapeScriptValue(password) + "');");
            str.Append("pf.appendChild(p);");
            str.Append("var a = document.createElement('input');");
            str.Append("a.setAttribute('name', 'isAuto');");
            str.Append("a.setAttribute('value', 'true');");
            str.Append("pf.appendChild(a);");

            str.Append("var f = document.createElement('input');");
            str.Append("f.setAttribute('name', 'from');");
            str.Append("f.setAttribute('value', 'false');");
            str.Append("pf.appendChild(f);");

            str.Append("pf.submit();");

            return str.ToString();
        }

        /**
         * @method SendActivationMail
         * @abstract 发送注册验证邮件
         * 行事宝--- sendregvalidateemail
         */
        public bool SendActivationMail(string Email)
        {
            // Returns true only when GetJsonData accepts the reply; the reason for a false result
            // is then available from GetErrCode. The email is percent-encoded, so characters such
            // as + or & reach the server unchanged.
            HttpHelper http = new HttpHelper();
            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "sendregvalidateemail",
                Method = "post",
                Postdata = "email=" + Uri.EscapeDataString(Email),
                PostEncoding = Encoding.UTF8
            };
            item.ContentType = "application/x-www-form-urlencoded";
            Newtonsoft.Json.Linq.JToken response = GetJsonData(http.GetHtml(item));
            return response == null ? false : true;
        }

        /**
         * @method SendVersionUpdateDate
         * @abstract 发送升级日志
         * 行事宝--- uploadversionupdate
         */
        public bool SendVersionUpdateDate(string uid, Int64 date, int type, string ver)
        {
            // Same flow as SendActivationMail, but every value is concatenated without encoding
            // and appType is fixed at -1. The date is a 64-bit integer written out in decimal
            // digits.
            HttpHelper http = new HttpHelper();
            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "uploadversionupdate",
                Method = "post",
                Postdata = "uid=" + uid + "&date=" + date + "&type=" + type + "&version=" + ver + "&appType=-1",
                PostEncoding = Encoding.UTF8
            };
            item.ContentType = "application/x-www-form-urlencoded";
            Newtonsoft.Json.Linq.JToken response = GetJsonData(http.GetHtml(item));
            return response == null ? false : true;
        }



        /**
         * @method Login
         * @abstract 点击登录按钮，login 协议
         */
        public HttpResult Login(string email, string password)
        {
            // Returns the raw HttpResult without running GetJsonData, so the caller must inspect
            // the reply itself, and mErrCode is not updated by a login. The form always carries
            // sfrom=7.
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "login",
                Method = "post",
                // Form-encoded, so a '+', '&', '=' or '%' in the account or password arrives as typed.
                Postdata = "email=" + Uri.EscapeDataString(email) + "&password=" + Uri.EscapeDataString(password) +"&sfrom=7"
            };
            item.ContentType = "application/x-www-form-urlencoded";

            return http.GetHtml(item);
        }
        //行事宝—— uploadcity
        public HttpResult UploadCityInfo(string uid, string date, string city)
        {
            // GetJsonData is called only for its side effects on mErrCode and the error log. The
            // raw result is returned whatever it says, so success has to be checked through
            // GetErrCode or on the result itself.
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "uploadcity",
                Method = "post",
                Postdata = "uid=" + uid + "&cityName=" + city,
                PostEncoding = Encoding.UTF8
            };
            item.ContentType = "application/x-www-form-urlencoded";
            HttpResult result = http.GetHtml(item);
            GetJsonData(result);
            return result;
        }
        /**
         * @method GetDailyTarget
         * @abstract 获取每日目标
         */
        public Target GetDailyTarget(String Uid)
        {
            // Uid has its double quotes removed, so a uid held as JSON text such as "42" with
            // quotes is sent as 42. A null Uid throws NullReferenceException before any request is
            // made; the other uid-based methods below follow the same pattern.
            HttpHelper http = new HttpHelper();
            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "getdailytarget",
                Method = "post",
                Postdata = "uid=" + Uid.Replace("\"", "")
            };
            item.ContentType = "application/x-www-form-urlencoded";

            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData(result);
    
            if (jsonData != null)
            {
                Target info = new Target();
                 
                try
                {
                    // A missing key, or a value that is not an integer within int range, throws
                    // here. The catch then turns the whole call into null, even if steps had
                    // already parsed.
                    info.steps = int.Parse(jsonData["targetSteps"].ToString().Replace("\"", ""));
                    // targetSleep is in milliseconds and is split into whole hours plus leftover
                    // minutes, with seconds dropped. Example: 27000000 / 3600000 gives 7 hours,
                    // and 27000000 % 3600000 = 1800000, which / 60000 gives 30 minutes.
                    info.hour = int.Parse(jsonData["targetSleep"].ToString().Replace("\"", "")) / 3600000;
                    info.min = int.Parse(jsonData["targetSleep"].ToString().Replace("\"", "")) % 3600000 / 60000;
                }
                catch
                {
                    return null;
                }
                return info;
            }
                return null;
        }

        /**
         * @method SetDailyTarget
         * @abstract 设置每日目标
         */
        public bool SetDailyTarget(String Uid, String SleepTimeinMillsec, String Steps)
        {
            // The sleep and step strings are passed through unchanged. True means GetJsonData
            // accepted the reply; false leaves the reason in mErrCode.
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "setdailytarget",
                Method = "post",
                Postdata = "uid=" + Uid.Replace("\"", "") + "&sleepTime=" + SleepTimeinMillsec + "&steps=" + Steps
            };
            item.ContentType = "application/x-www-form-urlencoded";

            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData(result);
            if (jsonData != null)
            {
                return true;
            }
            return false;
        }

        /**
         * @method UploadSportType
         * @abstract 上传运动类型
         */
        public bool UploadSportType(String Uid, String sporttype)
        {
            // Posts the sport type string as given; true or false comes straight from
            // GetJsonData's verdict on the reply.
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "uploadsporttype",
                Method = "post",
                Postdata = "uid=" + Uid.Replace("\"", "") + "&sporttype=" + sporttype
            };
            item.ContentType = "application/x-www-form-urlencoded";

            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData(result);
            if (jsonData != null)
            {
                return true;
            }
            return false;
        }

        /**
         * @method GetSportType
         * @abstract 获取运动类型
         */
        public SportType GetSportType(String Uid)
        {
            HttpHelper http = new HttpHelper();
            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "getsporttype",
                Method = "post",
                Postdata = "uid=" + Uid.Replace("\"", "")
            };
            item.ContentType = "application/x-www-form-urlencoded";

            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData(result);

            if (jsonData != null)
            {
                SportType info = new SportType();

                try
                {
                    // datas is turned into text and parsed again, which accepts both a nested JSON
                    // object and a string that contains JSON. The four values are then read by the
                    // position keys data0 to data3.
                    Newtonsoft.Json.Linq.JObject datas = Newtonsoft.Json.Linq.JObject.Parse(jsonData["datas"].ToString());
                    info.distant = int.Parse(datas["data0"].ToString().Replace("\"", ""));
                    info.calorie = int.Parse(datas["data1"].ToString().Replace("\"", ""));
                    info.sporttime = int.Parse(datas["data2"].ToString().Replace("\"", ""));
                    info.chronograph = int.Parse(datas["data3"].ToString().Replace("\"", ""));
                    // battery is not read from the reply; this method sets it to 1 on every
                    // successful parse.
                    info.battery = 1;
                }
                catch
                {
                    return null;
                }

                return info;
            }
            return null;
        }

        /**
         * @method UploadSleepType
         * @abstract 上传睡眠类型
         */
        public bool UploadSleepType(String Uid, String sleeptype)
        {
            // Same shape as UploadSportType, posting the value under sleeptype to uploadsleeptype.
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "uploadsleeptype",
                Method = "post",
                Postdata = "uid=" + Uid.Replace("\"", "") + "&sleeptype=" + sleeptype
            };
            item.ContentType = "application/x-www-form-urlencoded";

            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData(result);
            if (jsonData != null)
            {
                return true;
            }
            return false;
        }

        /**
         * @method GetSleepType
         * @abstract 获取睡眠类型
         */
        public SleepType GetSleepType(String Uid)
        {
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "getsleeptype",
                Method = "post",
                Postdata = "uid=" + Uid.Replace("\"", "")
            };
            item.ContentType = "application/x-www-form-urlencoded";

            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData(result);

            if (jsonData != null)
            {
                try
                {
                    SleepType info = new SleepType();
                    // Reuses the distant, calorie and sporttime fields of SleepType for data0 to
                    // data2 of the sleep reply. Any missing or non-integer value makes the method
                    // return null.
                    Newtonsoft.Json.Linq.JObject datas = Newtonsoft.Json.Linq.JObject.Parse(jsonData["datas"].ToString());
                    info.distant = int.Parse(datas["data0"].ToString().Replace("\"", ""));
                    info.calorie = int.Parse(datas["data1"].ToString().Replace("\"", ""));
                    info.sporttime = int.Parse(datas["data2"].ToString().Replace("\"", ""));
                    return info;
                }
                catch 
                {
                    return null;
                }
            }
            return null;
        }

        /**
         * @method UploadShowType
         * @abstract 上传屏幕显示方向
         */
        public bool UploadShowType(String Uid, String showtype)
        {
            // Posts showtype to uploadshowtype; the result reflects only whether GetJsonData
            // accepted the reply.
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "uploadshowtype",
                Method = "post",
                Postdata = "uid=" + Uid.Replace("\"", "") + "&showtype=" + showtype
            };
            item.ContentType = "application/x-www-form-urlencoded";

            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData(result);
            if (jsonData != null)
            {
                return true;
            }
            return false;
        }

        /**
         * @method GetShowType
         * @abstract 获取屏幕显示方向
         */
        public ShowType GetShowType(String Uid)
        {
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "getshowtype",
                Method = "post",
                Postdata = "uid=" + Uid.Replace("\"", "")
            };
            item.ContentType = "application/x-www-form-urlencoded";


            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData(result);

            if (jsonData != null)
            {
                try
                {
                    ShowType info = new ShowType();
                    // data0 to data2 map to pic, cht and chs in that order; one bad value discards
                    // the whole ShowType.
                    Newtonsoft.Json.Linq.JObject datas = Newtonsoft.Json.Linq.JObject.Parse(jsonData["datas"].ToString());
                    info.pic = int.Parse(datas["data0"].ToString().Replace("\"", ""));
                    info.cht = int.Parse(datas["data1"].ToString().Replace("\"", ""));
                    info.chs = int.Parse(datas["data2"].ToString().Replace("\"", ""));
                    return info;
                }
                catch 
                {
                    return null;
                }
            }
            return null;
        }

        //行事宝—— uploadscreenlight
        public bool UploadLightType(String Uid, String lighttype)
        {
            // Sends the value under the screenlight field to uploadscreenlight; true means the
            // server reported success.
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            { 
                URL = IpPathHeader + "uploadscreenlight",
                Method = "post", 
                Postdata = "uid=" + Uid.Replace("\"", "") + "&screenlight=" + lighttype
            };
            item.ContentType = "application/x-www-form-urlencoded";


            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData(result);
            if (jsonData != null)
            {
                return true;
            }
            return false;
        }


        //行事宝—— getscreenlight
        public LightType GetLightType(String Uid)
        {
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "getscreenlight",
                Method = "post",
                Postdata = "uid=" + Uid.Replace("\"", "")
            };
            item.ContentType = "application/x-www-form-urlencoded";


            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData(result);

            if (jsonData != null)
            {
                try
                {
                    LightType info = new LightType();
                    // data0 becomes high and data1 becomes middle; any other keys in datas are
                    // ignored.
                    Newtonsoft.Json.Linq.JObject datas = Newtonsoft.Json.Linq.JObject.Parse(jsonData["datas"].ToString());
                    info.high = int.Parse(datas["data0"].ToString().Replace("\"", ""));
                    info.middle = int.Parse(datas["data1"].ToString().Replace("\"", ""));
                    return info;
                }
                catch 
                {
                    return null;
                }
            }
            return null;
        }

        //行事宝—— 获取翻腕点亮
        public ReLight GetReLightType(String Uid)
        {
            // Reads the gesture setting from getgesturetype, pairing with UploadReLightType, which
            // writes to uploadgesturetype.
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "getgesturetype",
                Method = "post",
                Postdata = "uid=" + Uid.Replace("\"", "")
            };
            item.ContentType = "application/x-www-form-urlencoded";


            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData(result);

            if (jsonData != null)
            {
                try
                {
                    ReLight info = new ReLight();
                    // data0 maps to time and data1 to function; a parse failure on either returns
                    // null.
                    Newtonsoft.Json.Linq.JObject datas = Newtonsoft.Json.Linq.JObject.Parse(jsonData["datas"].ToString());
                    info.time = int.Parse(datas["data0"].ToString().Replace("\"", ""));
                    info.function = int.Parse(datas["data1"].ToString().Replace("\"", ""));
                    return info;
                }
                catch 
                {
                    return null;
                }
            }
            return null;
        }

        //行事宝—— uploadgesturetype
        public bool UploadReLightType(String Uid, String relighttype)
        {
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "uploadgesturetype",
                Method = "post", 
                Postdata = "uid=" + Uid.Replace("\"", "") + "&gesturetype=" + relighttype
            };
            item.ContentType = "application/x-www-form-urlencoded";


            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData(result);
            if (jsonData != null)
            {
                return true;
            }
            return false;
        }

        public RollingScreen GetRollingScreen(String Uid)
        {
            HttpHelper http = new HttpHelper();

            // Reads from getrollingshowtype; data0 becomes fastShow and data1 becomes graceShow,
            // and any failure yields null.
            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "getrollingshowtype",
                Method = "post",
                Postdata = "uid=" + Uid.Replace("\"", "")
            };
            item.ContentType = "application/x-www-form-urlencoded";


            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData(result);

            if (jsonData != null)
            {
                try
                {
                    RollingScreen info = new RollingScreen();
                    Newtonsoft.Json.Linq.JObject datas = Newtonsoft.Json.Linq.JObject.Parse(jsonData["datas"].ToString());
                    info.fastShow = int.Parse(datas["data0"].ToString().Replace("\"", ""));
                    info.graceShow = int.Parse(datas["data1"].ToString().Replace("\"", ""));
                    return info;
                }
                catch 
                {
                    return null;
                }
            }
            return null;
        }

        public bool UploadRollingScreen(String Uid, String showtype)
        {
            HttpHelper http = new HttpHelper();

            // Uses the same showtype field name as UploadShowType; only the endpoint,
            // uploadrollingshowtype, tells the two settings apart.
            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "uploadrollingshowtype",
                Method = "post",
                Postdata = "uid=" + Uid.Replace("\"", "") + "&showtype=" + showtype
            };
            item.ContentType = "application/x-www-form-urlencoded";


            HttpResult result = http.GetHtml(item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData(result);
            if (jsonData != null)
            {
                return true;
            }
            return false;
        }

        public bool UploadContactPerson(string uid, string name, string phone)
        {
            HttpHelper http = new HttpHelper();

            // Sends name and phone as given together with the quote-stripped uid; the result is
            // GetJsonData's verdict.
            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "uploademergency",
                Method = "post",
                Postdata = "uid=" + uid.Replace("\"", "") + "&name=" + name + "&phone=" + phone
            };
            item.ContentType = "application/x-www-form-urlencoded";

            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData( result);
            if (jsonData != null)
            {
                return true;
            }
            return false;
        }

        public ContactPerson GetContactPerson(String uid)
        {
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "getemergency",
                Method = "post",
                Postdata = "uid=" + uid.Replace("\"", "")
            };
            item.ContentType = "application/x-www-form-urlencoded";

            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData( result);

            if (jsonData != null)
            {
                try
                {
                    ContactPerson info = new ContactPerson();
                    // Replace removes every double quote, including any inside the stored name or
                    // phone, not only surrounding ones.
                    info.name = jsonData["name"].ToString().Replace("\"", "");
                    info.phone = jsonData["phone"].ToString().Replace("\"", "");
                    return info;
                }
                catch 
                {
                    return null;
                }
            }
            return null;
        }


        public bool UploadClientInfo(ClientInfo info)
        {
            HttpHelper http = new HttpHelper();
            // info.userid must be non-null because it is quote-stripped. The concatenation of -1
            // yields the text -1, so appType is sent as -1 on every call.
            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "uploadclientinfo",
                Method = "post",
                Postdata = "uid=" + info.userid.Replace("\"", "")
                + "&clientDeviceType=" + info.clientDeviceType + "&clientDeviceName=" + info.clientDeviceName
                + "&clientDeviceVersion=" + info.clientDeviceVersion + "&appVersion=" + info.appVersion + "&appType=" + -1
            };
            item.ContentType = "application/x-www-form-urlencoded";

            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData( result);
            if (jsonData != null)
            {
                return true;
            }
            return false;
        }
        public UserInfo GetUserInfoFromServer(String Uid)
        {
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "getuserinfo",
                Method = "post",
                Postdata = "uid=" + Uid.Replace("\"", "")
            };
            item.ContentType = "application/x-www-form-urlencoded";


            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData(result);

            if (jsonData != null)
            {
                try
                {
                    UserInfo info = new UserInfo();
                    // Every field is read as text with its quotes removed; one missing key ends in
                    // the catch and the whole UserInfo is discarded. The server keys nickname and
                    // email fill nickName and mail.
                    info.birthday = jsonData["birthday"].ToString().Replace("\"", "");
                    info.declaration = jsonData["declaration"].ToString().Replace("\"", "");
                    info.gender = jsonData["gender"].ToString().Replace("\"", "");
                    info.height = jsonData["height"].ToString().Replace("\"", "");
                    info.weight = jsonData["weight"].ToString().Replace("\"", "");
                    info.nickName = jsonData["nickname"].ToString().Replace("\"", "");
                    info.sleepTime = jsonData["sleepTime"].ToString().Replace("\"", "");
                    info.steps = jsonData["steps"].ToString().Replace("\"", "");
                    info.telephone = jsonData["telephone"].ToString().Replace("\"", "");
                    info.mail = jsonData["email"].ToString().Replace("\"", "");
                    info.realname = jsonData["realname"].ToString().Replace("\"", "");

                    return info;
                }
                catch 
                {
                    return null;
                }
            }
            return null;
        }

        public bool SetUserInfoToServer(String uid, UserInfo user,int isRegister)
        {
            // Checks connectivity through wininet first, so no request is attempted while offline;
            // false is then returned without touching mErrCode.
            if (!ISNetWorkConnected()) return false;
            HttpHelper http = new HttpHelper();
            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "updateuserinfo",
                Method = "post",
                Postdata = "uid=" + uid.Replace("\"", "") + "&nickname=" + user.nickName
                + "&weight=" + user.weight + "&height=" + user.height + "&gender=" + user.gender
                + "&birthday=" + user.birthday + "&declaration=" + Uri.EscapeDataString(user.declaration) //乱码问题
                + "&telephone=" + user.telephone + "&isRegister=" + isRegister + "&realname=" + user.realname
                ,  PostEncoding = Encoding.UTF8
            };
            item.ContentType = "application/x-www-form-urlencoded";

            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData(result);
            if (jsonData != null)
            {
                return true;
            }
            return false;
        }


        /**
         * @method GetTimeFromServer
         * @abstract getservertime
         */
        public long GetTimeFromServer()
        {
            // Zero is the result both on request failure and when the reply lacks a parsable time.
            // A rejected reply leaves a reason in mErrCode, while a parse failure after an
            // accepted reply leaves mErrCode null.
            long time = 0;
            HttpHelper http = new HttpHelper();
            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "getservertime",
                Method = "post",
            };
            item.ContentType = "application/x-www-form-urlencoded";

            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData(result);
            if (jsonData != null)
            {
                try
                {
                    string timeString = jsonData["time"].ToString();
                    // Base-10 conversion after quote removal; a value with a decimal point, or one
                    // outside long range, throws inside the swallowed catch and leaves 0.
                    time = Convert.ToInt64(timeString.Replace("\"", ""), 10);
                }
                catch { }
            }
            return time;
        }

        /**
         * @method Register
         * @abstract 点击注册按钮，register 协议
         */
        public HttpResult Register(RegistInfo reginfo)
        {
            // Email and password are percent-encoded, while the other fields are sent as given.
            // The raw HttpResult is returned for the caller to check, and mErrCode is not updated.
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "register",
                Method = "post",
                Postdata = "email=" + Uri.EscapeDataString(reginfo.email) + "&password=" + Uri.EscapeDataString(reginfo.password) + 
                "&nickname=" + reginfo.nickName + "&gender=" + reginfo.gender + 
                "&deviceSerialNumber=" + reginfo.serialNumber + "&deviceType=" + 
                reginfo.deviceType + "&birthday=" + reginfo.birthday,
                PostEncoding = Encoding.UTF8
            };
            item.ContentType = "application/x-www-form-urlencoded";

            return http.GetHtml( item);

        }

        public HttpResult RegisterMailbox(RegistMailInfo regInfo)
        {
            // Posts to the same register endpoint as Register, but sends only email, nickname and
            // password plus sfrom=7.
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "register",
                Method = "post",
                Postdata = "email=" + Uri.EscapeDataString(regInfo.email) + "&nickname=" + regInfo.nickName + "&password=" + Uri.EscapeDataString(regInfo.password) +"&sfrom=7"
            };
            item.ContentType = "application/x-www-form-urlencoded";

            return http.GetHtml( item);
        }

        public HttpResult RegisterTelephone(RegistTeleInfo regInfo)
        {
            // Also posts to register, putting the telephone number into the email field, so the
            // server receives the number under that name.
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "register",
                Method = "post",
                Postdata = "email=" + regInfo.telephone + "&nickname=" + regInfo.nickName + "&password=" + Uri.EscapeDataString(regInfo.password) +"&sfrom=7"
            };
            item.ContentType = "application/x-www-form-urlencoded";

            return http.GetHtml( item);
        }

        /**
         * @method GetVerificationCode
         * @abstract 点击获取验证码按钮，getverificationcode协议
         */
        public HttpResult GetVerificationCode(string telephone)
        {
            // Raw HttpResult is returned; the caller decides whether the code was sent.
            HttpHelper http = new HttpHelper();
            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "getverificationcode",
                Method = "post",
                Postdata = "telephone=" + telephone
            };
            item.ContentType = "application/x-www-form-urlencoded";

            return http.GetHtml( item);
        }

        /**
       * @method CheckVerificationCode
       * @abstract 校验验证码
       */
        public HttpResult CheckVerificationCode(string verfCode, string telephone)
        {
            // Sends both values unencoded and returns the raw HttpResult, leaving mErrCode
            // unchanged.
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "checkverificationcode",
                Method = "post",
                Postdata = "telephone=" + telephone + "&verificationcode=" + verfCode
            };
            item.ContentType = "application/x-www-form-urlencoded";

            return http.GetHtml( item);
        }

        /**
         * @method UploadData
         * @abstract data不能为null, syncdatatoserver
         */
        public bool UploadData(string Uid, string mData, string timestamp, string deviceType)
        {
            // The start and end log lines bracket the request. The end line is written whether or
            // not the upload succeeded, and the outcome is decided afterwards by GetJsonData. The
            // field from=3 is sent with every upload.
            AppContext.AppLoger.log.Info("[Sync Data][Upload Data to Server] Start Uid=" + Uid  + "; timestamp=" + timestamp + "; deviceType=" + deviceType);

            HttpHelper http = new HttpHelper();
            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "syncdatatoserver",
                Method = "post",
                Postdata = "uid=" + Uid.Replace("\"", "") + "&data=" + mData + "&from=3&deviceType=" + deviceType + "&timestamp=" + timestamp
            };
            item.ContentType = "application/x-www-form-urlencoded";

            HttpResult result = http.GetHtml( item);
            AppContext.AppLoger.log.Info("[Sync Data][Upload Data to Server] End");
            return GetJsonData(result) == null ? false : true;
        }

        public bool UploadExceptionData(string Uid, string mData, string timestamp)
        {

            // Same flow as UploadData, but it targets syncabnormaldatatoserver and sends no
            // deviceType.
            AppContext.AppLoger.log.Info("[Sync Data][Upload Exception Data to Server] Start");
            HttpHelper http = new HttpHelper();
            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "syncabnormaldatatoserver",
                Method = "post",
                Postdata = "uid=" + Uid.Replace("\"", "") + "&data=" + mData + "&from=3&timestamp=" + timestamp
            };
            item.ContentType = "application/x-www-form-urlencoded";

            HttpResult result = http.GetHtml( item);
            AppContext.AppLoger.log.Info("[Sync Data][Upload Exception Data to Server] End");
            return GetJsonData(result) == null ? false : true;
        }

        public HttpResult GetData(string Uid, string Date)
        {
            // Returns the raw HttpResult for the requested date; the caller parses it, and
            // mErrCode is not touched.
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "getsleepandsportdata",
                Method = "post",
                Postdata = "uid=" + Uid.Replace("\"", "") + "&date=" + Date
            };
            item.ContentType = "application/x-www-form-urlencoded";

            return http.GetHtml(item);
        }

        /**
     * @method RequestSendPassword
     * @abstract 发送邮箱，getresetpassword 协议
     */
        public HttpResult RequestSendPassword(String email)
        {
            // The email is percent-encoded; the raw result is returned without a GetJsonData
            // check.
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "getresetpassword",
                Method = "post",
                Postdata = "email=" + Uri.EscapeDataString(email)
            };
            item.ContentType = "application/x-www-form-urlencoded";

            return http.GetHtml( item);
        }

        public HttpResult RequestSendPasswordbyTele(String telephone)
        {
            // The telephone number is sent as given, and the raw result is returned.
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "getpasswordbyphone",
                Method = "post",
                Postdata = "telephone=" + telephone
            };
            item.ContentType = "application/x-www-form-urlencoded";

            return http.GetHtml( item);
        }

        //@method GetFirmwareVersion  getimageversion 
        //@descripe: 根据设备类型（Q2 || XE）获取固件版本信息

        private static System.Collections.Generic.Dictionary<string, string> DEVICETYPE = new System.Collections.Generic.Dictionary<string, string>()
        { {"Q2","1"}, {"XE","0"}};   // <para> XE固件type=0 </para> <para> Q2固件type=1 </para>

        /// <summary>
        /// A device type missing from DEVICETYPE sends the request with no form body at all. The
        /// lookup is case-sensitive, so q2 counts as unknown, and a null deviceType makes
        /// ContainsKey throw ArgumentNullException. Info is written field by field, so if md5 is
        /// missing, ImgVer and ImgURL are already updated when false is returned.
        /// </summary>
        public bool GetFirmwareVersion(string deviceType, ref ImageInfo info)
        {
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "getimageversion",
                Method = "post"
            };

            if (DEVICETYPE.ContainsKey(deviceType))
            {
                item.Postdata = "type=" + DEVICETYPE[deviceType];
            }
            item.ResultType = ResultType.Byte;
            item.ContentType = "application/x-www-form-urlencoded";

            HttpResult result = http.GetHtml(item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData(result);
            if (jsonData != null)
            {
                try
                {
                    info.ImgVer = jsonData["version"].ToString();
                    info.ImgURL = jsonData["url"].ToString();
                    info.ImgMd5 = jsonData["md5"].ToString();
                }
                catch
                {
                    return false;
                }
                return true;
            }
            return false;
        } 


        //@method GetSoftwareVersion  getappversion 
        //@descripe: 销售工具固件版本信息  PC工具 安卓APK/exe 

        public bool GetSoftwareVersion(ref SoftwareInfo Info)
        {
            // Unlike most methods here, the request and the parsing share one try, so any
            // exception from GetHtml or from reading the reply becomes false. Values come from the
            // pctool object inside the result, and Info is updated field by field, so a failure
            // partway leaves the earlier fields set.
            bool result = false;
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "getappversion",
                Method = "post",
                Postdata = "type=0"
            };
            item.ContentType = "application/x-www-form-urlencoded";

            HttpResult httpReult;
            Newtonsoft.Json.Linq.JToken jsonData;

            try
            {
                httpReult = http.GetHtml( item);
                jsonData = GetJsonData(httpReult);
                if (jsonData != null)
                {
                    Info.SftVer = jsonData["pctool"].SelectToken("version").ToString().Replace("\"", "");
                    Info.SftURL = jsonData["pctool"].SelectToken("url").ToString().Replace("\"", "");
                    Info.SftMd5 = jsonData["pctool"].SelectToken("md5").ToString().Replace("\"", "");
                    result = true;
                }
            }
            catch { }
            return result;
        }

        public bool UnBindingDevice(String Uid, String SerNo)
        {
            // The deviceType is fixed at 0 and the serial number is sent as given; true means the
            // server accepted the removal.
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "removeacountdevice",
                Method = "post",
                Postdata = "uid=" + Uid.Replace("\"", "") + "&deviceType=0&deviceSerialNumber=" + SerNo
            };
            item.ResultType = ResultType.Byte;
            item.ContentType = "application/x-www-form-urlencoded";

            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData(result);
            return jsonData == null ? false : true;
        }

        public bool SetUserDevInfo( UserDevInfo info)
        {
            // Sends the device details from info, with its userid quote-stripped; true means
            // GetJsonData accepted the reply.
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = IpPathHeader + "setacountdevice",
                Method = "post",
                Postdata = "uid=" + info.userid.Replace("\"", "") + "&deviceType=" + info.deviceType + "&deviceSerialNumber=" + info.deviceSerialNumber
                + "&osVersion=" + info.osVersion + "&bleVersion=" + info.bleVersion
            };
            item.ResultType = ResultType.Byte;
            item.ContentType = "application/x-www-form-urlencoded";
            HttpResult result = http.GetHtml( item);
            Newtonsoft.Json.Linq.JToken jsonData = GetJsonData(result);
            return jsonData == null ? false : true;
        }


        public bool DownloadFile(string url, string Path, DownloadCallBackFunc callback)
        {
            // Delegates the whole transfer to HttpHelper.GetByte with the target path and
            // callback, following redirects. The returned bool is whatever GetByte reports.
            HttpHelper http = new HttpHelper();

            HttpItem item = new HttpItem()
            {
                URL = url
            };
            item.ResultType = ResultType.Byte;
            item.Allowautoredirect = true;
            item.ContentType = "application/x-www-form-urlencoded";


            return http.GetByte( item, Path, callback);
        }

        public bool CheckMD5( string Md5, string FilePath)
        {
            // A missing file fails before hashing, which also keeps the null that HashData returns
            // for such a file out of the comparison.
            if (!System.IO.File.Exists(FilePath))
            {
                AppContext.AppLoger.log.Debug("[Check MD5] FilePath is not exist");
                return false;
            }
            string LocalMD5 = HashData(FilePath);
            // The comparison ignores case, so a lowercase hash from the server matches the
            // uppercase hex that HashData produces.
            if (LocalMD5.Equals(Md5, StringComparison.OrdinalIgnoreCase))
            {
                AppContext.AppLoger.log.Debug("[Check MD5] Match MD5:" + Md5);
                return true;
            }
            AppContext.AppLoger.log.Debug("[Check MD5] Not Match LocalMD5:" + LocalMD5 + "; ServerMD5:" + Md5);
            return false;
        }

        /// <summary>
        /// Reads the whole file through MD5 and returns 32 uppercase hex characters; a missing file
        /// gives null.
        /// </summary>
        public static string HashData(string filePath)
        {
            if (!System.IO.File.Exists(filePath))//判断文件是否存在
            {
                return null;
            }

            System.Security.Cryptography.HashAlgorithm algorithm = System.Security.Cryptography.MD5.Create();
            byte[] hash;
            System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            hash = algorithm.ComputeHash(fs);
            fs.Close();
            return ByteArrayToHexString(hash);
        }

        /// <summary>
        /// Each byte becomes two uppercase hex digits. Example: {0x0A, 0xFF} gives 0AFF. An empty
        /// array gives an empty string, and null gives null.
        /// </summary>
        public static string ByteArrayToHexString(byte[] buf)
        {
            string returnStr = "";
            if (buf == null)
                return null;
            for (int i = 0; i < buf.Length; i++)
            {
                returnStr += buf[i].ToString("X2");
            }
            return returnStr;
        }

        public static void OpenWebBrowser(string url)
        {
            // Hands the URL to the shell, so the system's handler for its scheme opens it; no
            // process handle is returned.
            System.Diagnostics.Process.Start(url); //跳转到默认游览器
        }

        public static System.Diagnostics.Process OpenWebBrowser(string url, bool ret)
        {
            try
            {
                // The browser path comes from the default value of
                // HKEY_CLASSES_ROOT\http\shell\open\command. A missing key or value throws, and
                // the catch logs the exception and returns null.
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command\");
                string fullName = key.GetValue("").ToString();
                // LastIndexOf finds where .exe starts, and adding 5 keeps .exe plus one more
                // character, which is the closing quote when the path is quoted. Example:
                // "C:\Apps\b.exe" "%1" with quotes is cut to "C:\Apps\b.exe" with its quotes.
                fullName = fullName.Substring(0, fullName.LastIndexOf(".exe") + 5); //取出默认游览器的路径
                System.Console.WriteLine(" " + fullName + " " + url);
                // Starts that executable with the URL as its only argument and returns the Process
                // so the caller can track it.
                return System.Diagnostics.Process.Start(fullName, url); //跳转到默认游览器
            }
            catch (Exception e)
            {
                AppContext.AppLoger.log.Error("[Open WebBrower] " + e.Message);
                return null;
            }
        }

                /// <summary>
                /// Reports only the local connection state that wininet sees, not whether the API
                /// server answers, so a true result still allows requests to fail with
                /// ERR_NOCONNECTION.
                /// </summary>
                public static bool ISNetWorkConnected()
        {
            int ConnectionDescription = 0;
                return InternetGetConnectedState(out ConnectionDescription, 0);
           
        }
 }
}
