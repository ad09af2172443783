// Stand-in for the product's web server, which cannot be had here. It answers every "api/<name>"
// endpoint that WebMethod calls, on 127.0.0.1, with the fields WebMethod and AppContext read:
// {"result":{"status":"true", ...}} or {"result":{"status":"false","code":"...")}}. It keeps the
// accounts it was asked to register, checks their passwords, makes verification codes and new
// passwords, and stores user info, targets, contacts, display settings, bands and uploaded
// records (in a JSON file when it is given one). Mail and SMS it would send are put in Outbox
// and printed.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Jalrorix.Stubs
{
    public class Account
    {
        public string uid, email, telephone, nickname, password, activationCode;
        public bool active;
        public string birthday = "1983-06-15", gender = "0", height = "170", weight = "70";
        public string declaration = " ", realname = "", city = "";
        public int targetSteps = 15000;
        public long targetSleep = 8 * 3600000L;
        public string contactName, contactPhone;
        public string deviceType = "", deviceSerialNumber = "", osVersion = "", bleVersion = "";
        public Dictionary<string, string> settings = new Dictionary<string, string>();
        public Dictionary<string, string> client = new Dictionary<string, string>();
        public List<Dictionary<string, string>> records = new List<Dictionary<string, string>>();
        public List<Dictionary<string, string>> abnormalRecords = new List<Dictionary<string, string>>();
        public List<Dictionary<string, string>> versionUpdates = new List<Dictionary<string, string>>();
    }

    public class ServedFile
    {
        public string path, version;
    }

    public class WebServer
    {
        public Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public List<string> Outbox = new List<string>();
        public ServedFile Firmware, Pctool;
        public int Port;

        private string mDataPath;
        private HttpListener mListener;
        private Random mRandom = new Random();
        private object mLock = new object();

        public WebServer(int port, string dataPath)
        {
            Port = port;
            mDataPath = dataPath;
            if (dataPath != null && File.Exists(dataPath))
            {
                Accounts = JsonConvert.DeserializeObject<Dictionary<string, Account>>(File.ReadAllText(dataPath));
            }
        }

        public void Start()
        {
            mListener = new HttpListener();
            mListener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            mListener.Start();
            mListener.BeginGetContext(OnRequest, null);
        }

        public void Stop()
        {
            mListener.Close();
        }

        private void OnRequest(IAsyncResult ar)
        {
            HttpListenerContext context;
            try
            {
                context = mListener.EndGetContext(ar);
                mListener.BeginGetContext(OnRequest, null);
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                string name = context.Request.Url.AbsolutePath.TrimStart('/');
                if (name.StartsWith("api/files/"))
                {
                    ServeFile(context.Response, name.Substring("api/files/".Length));
                    return;
                }
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                NameValueCollection form = HttpUtility.ParseQueryString(body);
                NameValueCollection query = HttpUtility.ParseQueryString(context.Request.Url.Query);
                JObject result;
                lock (mLock)
                {
                    result = name == "api/activate" ? Activate(query) : Handle(name.StartsWith("api/") ? name.Substring(4) : name, form);
                    if (result != null && mDataPath != null)
                    {
                        File.WriteAllText(mDataPath, JsonConvert.SerializeObject(Accounts, Formatting.Indented));
                    }
                }
                if (result == null)
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    return;
                }
                byte[] data = Encoding.UTF8.GetBytes(new JObject(new JProperty("result", result)).ToString(Formatting.None));
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("[WebServer] " + e);
                context.Response.StatusCode = 500;
                context.Response.Close();
            }
        }

        private void ServeFile(HttpListenerResponse response, string name)
        {
            ServedFile file = new[] { Firmware, Pctool }.FirstOrDefault(f => f != null && Path.GetFileName(f.path) == name);
            if (file == null)
            {
                response.StatusCode = 404;
                response.Close();
                return;
            }
            byte[] data = File.ReadAllBytes(file.path);
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
            response.Close();
        }

        private static JObject Ok(params object[] fields)
        {
            JObject result = new JObject(new JProperty("status", "true"));
            for (int i = 0; i + 1 < fields.Length; i += 2)
            {
                result[(string)fields[i]] = fields[i + 1] as JToken ?? new JValue(fields[i + 1] == null ? "" : fields[i + 1].ToString());
            }
            return result;
        }

        private static JObject Fail(string code)
        {
            return new JObject(new JProperty("status", "false"), new JProperty("code", code));
        }

        private Account FindByName(string name)
        {
            name = (name ?? "").Trim();
            return Accounts.Values.FirstOrDefault(a => string.Equals(a.email, name, StringComparison.OrdinalIgnoreCase)
                || a.telephone == name || a.nickname == name);
        }

        private void Send(string to, string text)
        {
            string message = "to " + to + ": " + text;
            Outbox.Add(message);
            Console.WriteLine("[WebServer] " + message);
        }

        private string NewCode(int length, string chars)
        {
            StringBuilder code = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                code.Append(chars[mRandom.Next(chars.Length)]);
            }
            return code.ToString();
        }

        private string NewPassword()
        {
            return NewCode(8, "abcdefghjkmnpqrstuvwxyz23456789");
        }

        private void SendActivation(Account account)
        {
            account.activationCode = NewCode(16, "abcdef0123456789");
            Send(account.email, "http://127.0.0.1:" + Port + "/api/activate?email=" + HttpUtility.UrlEncode(account.email) + "&code=" + account.activationCode);
        }

        private JObject Activate(NameValueCollection query)
        {
            Account account = FindByName(query["email"]);
            if (account == null || account.activationCode == null || account.activationCode != query["code"])
            {
                return Fail("0110");
            }
            account.active = true;
            account.activationCode = null;
            return Ok();
        }

        private JObject Register(NameValueCollection form)
        {
            string name = (form["email"] ?? "").Trim();
            string nickname = (form["nickname"] ?? "").Trim();
            bool byPhone = name.Length > 0 && name.All(char.IsDigit);
            if (name.Length == 0 || FindByName(name) != null)
            {
                return Fail("0103");
            }
            if (Accounts.Values.Any(a => a.nickname == nickname))
            {
                return Fail("0132");
            }
            Account account = new Account();
            account.uid = (10001 + Accounts.Count).ToString();
            account.nickname = nickname;
            account.password = form["password"];
            if (form["gender"] != null)
            {
                account.gender = form["gender"];
            }
            if (!string.IsNullOrEmpty(form["birthday"]))
            {
                account.birthday = form["birthday"];
            }
            if (byPhone)
            {
                account.telephone = name;
                account.active = true;
            }
            else
            {
                account.email = name;
                SendActivation(account);
            }
            Accounts[account.uid] = account;
            return Ok("uid", account.uid);
        }

        private JObject Login(NameValueCollection form)
        {
            Account account = FindByName(form["email"]);
            if (account == null)
            {
                return Fail("0105");
            }
            if (account.password != form["password"])
            {
                return Fail("0106");
            }
            if (!account.active)
            {
                return Fail("0108");
            }
            return Ok("user", new JObject(new JProperty("uid", account.uid), new JProperty("nickname", account.nickname),
                new JProperty("deviceSerialNumber", account.deviceSerialNumber), new JProperty("deviceType", account.deviceType)));
        }

        private JObject Setting(Account account, string key, string value)
        {
            if (value != null)
            {
                account.settings[key] = value;
                return Ok();
            }
            string stored;
            if (!account.settings.TryGetValue(key, out stored))
            {
                return Fail("0150");
            }
            JToken datas;
            try
            {
                datas = JToken.Parse(stored);
            }
            catch (JsonException)
            {
                datas = new JValue(stored);
            }
            return Ok("datas", datas);
        }

        private static Dictionary<string, string> Fields(NameValueCollection form, params string[] names)
        {
            return names.ToDictionary(n => n, n => form[n] ?? "");
        }

        /// <summary>
        /// Answers one endpoint; null when there is no such endpoint.
        /// </summary>
        public JObject Handle(string name, NameValueCollection form)
        {
            switch (name)
            {
                case "register": return Register(form);
                case "login": return Login(form);
                case "getservertime":
                    return Ok("time", (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds);
                case "getverificationcode":
                    {
                        string telephone = (form["telephone"] ?? "").Trim();
                        if (FindByName(telephone) != null)
                        {
                            return Fail("0142");
                        }
                        string code = NewCode(6, "0123456789");
                        Send(telephone, "verification code " + code);
                        return Ok("verificationcode", code);
                    }
                case "getresetpassword":
                case "getpasswordbyphone":
                    {
                        Account account = FindByName(name == "getresetpassword" ? form["email"] : form["telephone"]);
                        if (account == null)
                        {
                            return Fail(name == "getresetpassword" ? "0110" : "0141");
                        }
                        account.password = NewPassword();
                        Send(name == "getresetpassword" ? account.email : account.telephone, "new password " + account.password);
                        return Ok();
                    }
                case "sendregvalidateemail":
                    {
                        Account account = FindByName(form["email"]);
                        if (account == null || account.email == null)
                        {
                            return Fail("0110");
                        }
                        if (!account.active)
                        {
                            SendActivation(account);
                        }
                        return Ok();
                    }
                case "getimageversion":
                case "getappversion":
                    {
                        ServedFile file = name == "getimageversion" ? Firmware : Pctool;
                        if (file == null)
                        {
                            return Fail("0160");
                        }
                        string md5 = BitConverter.ToString(MD5.Create().ComputeHash(File.ReadAllBytes(file.path))).Replace("-", "");
                        JObject info = new JObject(new JProperty("version", file.version), new JProperty("url", "files/" + Path.GetFileName(file.path)), new JProperty("md5", md5));
                        return name == "getimageversion" ? Ok("version", info["version"], "url", info["url"], "md5", info["md5"]) : Ok("pctool", info);
                    }
            }

            Account user;
            if (!Accounts.TryGetValue((form["uid"] ?? "").Trim(), out user))
            {
                return IsUserEndpoint(name) ? Fail("0110") : null;
            }
            switch (name)
            {
                case "getuserinfo":
                    return Ok("birthday", user.birthday, "declaration", user.declaration, "gender", user.gender, "height", user.height,
                        "weight", user.weight, "nickname", user.nickname, "sleepTime", user.targetSleep, "steps", user.targetSteps,
                        "telephone", user.telephone, "email", user.email, "realname", user.realname);
                case "updateuserinfo":
                    {
                        string nickname = form["nickname"];
                        if (!string.IsNullOrEmpty(nickname) && Accounts.Values.Any(a => a != user && a.nickname == nickname))
                        {
                            return Fail("0132");
                        }
                        user.nickname = string.IsNullOrEmpty(nickname) ? user.nickname : nickname;
                        user.weight = form["weight"] ?? user.weight;
                        user.height = form["height"] ?? user.height;
                        user.gender = form["gender"] ?? user.gender;
                        user.birthday = form["birthday"] ?? user.birthday;
                        user.declaration = form["declaration"] ?? user.declaration;
                        user.realname = form["realname"] ?? user.realname;
                        if (!string.IsNullOrEmpty(form["telephone"]))
                        {
                            user.telephone = form["telephone"];
                        }
                        return Ok();
                    }
                case "getdailytarget":
                    return Ok("targetSteps", user.targetSteps, "targetSleep", user.targetSleep);
                case "setdailytarget":
                    user.targetSteps = int.Parse(form["steps"]);
                    user.targetSleep = long.Parse(form["sleepTime"]);
                    return Ok();
                case "uploademergency":
                    user.contactName = form["name"];
                    user.contactPhone = form["phone"];
                    return Ok();
                case "getemergency":
                    return user.contactName == null ? Fail("0150") : Ok("name", user.contactName, "phone", user.contactPhone);
                case "uploadsporttype": return Setting(user, "sporttype", form["sporttype"]);
                case "getsporttype": return Setting(user, "sporttype", null);
                case "uploadsleeptype": return Setting(user, "sleeptype", form["sleeptype"]);
                case "getsleeptype": return Setting(user, "sleeptype", null);
                case "uploadshowtype": return Setting(user, "showtype", form["showtype"]);
                case "getshowtype": return Setting(user, "showtype", null);
                case "uploadscreenlight": return Setting(user, "screenlight", form["screenlight"]);
                case "getscreenlight": return Setting(user, "screenlight", null);
                case "uploadgesturetype": return Setting(user, "gesturetype", form["gesturetype"]);
                case "getgesturetype": return Setting(user, "gesturetype", null);
                case "uploadrollingshowtype": return Setting(user, "rollingshowtype", form["showtype"]);
                case "getrollingshowtype": return Setting(user, "rollingshowtype", null);
                case "uploadcity":
                    user.city = form["cityName"];
                    return Ok();
                case "uploadclientinfo":
                    user.client = Fields(form, "clientDeviceType", "clientDeviceName", "clientDeviceVersion", "appVersion");
                    return Ok();
                case "uploadversionupdate":
                    user.versionUpdates.Add(Fields(form, "date", "type", "version"));
                    return Ok();
                case "syncdatatoserver":
                    user.records.Add(Fields(form, "data", "timestamp", "deviceType"));
                    return Ok();
                case "syncabnormaldatatoserver":
                    user.abnormalRecords.Add(Fields(form, "data", "timestamp"));
                    return Ok();
                case "setacountdevice":
                    user.deviceType = form["deviceType"];
                    user.deviceSerialNumber = form["deviceSerialNumber"];
                    user.osVersion = form["osVersion"];
                    user.bleVersion = form["bleVersion"];
                    return Ok();
                case "removeacountdevice":
                    if (user.deviceSerialNumber == form["deviceSerialNumber"])
                    {
                        user.deviceType = user.deviceSerialNumber = user.osVersion = user.bleVersion = "";
                    }
                    return Ok();
            }
            return null;
        }

        private static bool IsUserEndpoint(string name)
        {
            return name.StartsWith("get") || name.StartsWith("set") || name.StartsWith("upload") || name.StartsWith("update")
                || name.StartsWith("sync") || name.StartsWith("remove");
        }

        /// <summary>
        /// WebServer PORT [--data FILE] [--firmware FILE VERSION] [--pctool FILE VERSION]
        /// </summary>
        public static void Main(string[] args)
        {
            WebServer server = new WebServer(int.Parse(args[0]), null);
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == "--data")
                {
                    server = new WebServer(server.Port, args[++i]) { Firmware = server.Firmware, Pctool = server.Pctool };
                }
                else if (args[i] == "--firmware")
                {
                    server.Firmware = new ServedFile { path = args[++i], version = args[++i] };
                }
                else if (args[i] == "--pctool")
                {
                    server.Pctool = new ServedFile { path = args[++i], version = args[++i] };
                }
            }
            server.Start();
            Console.WriteLine("[WebServer] listening on http://127.0.0.1:" + server.Port + "/");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
