using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Jalrorix.WebHelper;
using Xunit;

namespace Jalrorix.Tests
{
    /// <summary>
    /// Account jobs clicked through the screens against the web-server stand-in.
    /// </summary>
    [Collection("App")]
    public class AccountTests : IDisposable
    {
        private static readonly Random Rnd = new Random();
        private AppFixture App;
        /// <summary>
        /// AutoLogin is kept in this file; tests that sign in delete it afterwards so the setting
        /// does not reach the next test.
        /// </summary>
        private string Config = Application.StartupPath + "\\Config.ini";

        /// <summary>
        /// Waits until a first screen exists, then starts every test from FormStart, whatever the
        /// test before it left showing.
        /// </summary>
        public AccountTests(AppFixture app)
        {
            App = app;
            Assert.True(App.WaitFor(() => App.Context.mCurrentForm != null));
            App.OnUi(() => App.Context.ShowForm("FormStart"));
        }

        /// <summary>
        /// Each test signs out; the program is left on FormStart, where it opens.
        /// </summary>
        public void Dispose()
        {
            App.OnUi(() => App.Context.ShowForm("FormStart"));
        }

        [Fact]
        public void SignInShowsEachErrorThenOpensFormMain()
        {
            string phone = NewPhone();
            App.Context.mWebApi.RegisterTelephone(new RegistTeleInfo { telephone = phone, nickName = NewName(), password = "pass123" });
            Click("FormStart", "btn_Login");

            SignInFails("", "pass123", "FormLoginNameEmptyError");
            SignInFails("a b#", "pass123", "FormLoginNameFormatError");
            SignInFails(phone, "wrong123", "FormWrongPassWord");
            SignInFails("nobody" + phone + "@example.com", "pass123", "FormLoginNoneExistName");
            try
            {
                SignIn(phone, "pass123", false);
                // Signing in with the box unchecked still writes the AutoLogin key, as "False".
                Assert.Equal("False", new IniHelper(Config).ReadIni("Login", "AutoLogin"));
            }
            finally
            {
                SignOut();
                File.Delete(Config);
            }
        }

        [Fact]
        public void AutoSignInLogsInAtTheNextStart()
        {
            string phone = NewPhone();
            App.Context.mWebApi.RegisterTelephone(new RegistTeleInfo { telephone = phone, nickName = NewName(), password = "auto123" });
            Click("FormStart", "btn_Login");
            try
            {
                SignIn(phone, "auto123", true);
                SignOut();
                // Clearing the remembered name and password means the sign-in below can only come
                // from Config.ini.
                App.Context.mUserName = App.Context.mPassWord = null;

                // The next start: AppContext reads Config.ini, FormParent signs in by itself.
                Call(App.Context, "ReadAutoLoginInfo");
                Assert.True(App.Context.IsAutoLogin);
                Call(App.Parent, "ShowLoginFormThread", " ");
                Assert.Equal("FormMain", App.Context.mCurrentForm.Name);
                Assert.Equal(phone, App.Context.mUserInfo.telephone);
            }
            finally
            {
                SignOut();
                File.Delete(Config);
                // With Config.ini gone, reading it again must turn auto sign-in off; the check
                // after finally runs only when the body passed.
                Call(App.Context, "ReadAutoLoginInfo");
            }
            Assert.False(App.Context.IsAutoLogin);
        }

        [Fact]
        public void PhoneSignUpThenSignIn()
        {
            string phone = NewPhone();
            Click("FormStart", "btn_Register");
            Assert.True(App.WaitFor(() => App.Context.mCurrentForm.Name == "FormRegister1"));
            SetText("txb_EnterAccount", phone);
            Click("FormRegister1", "btn_Enter");
            Assert.True(App.WaitFor(() => App.Context.mCurrentForm.Name == "FormRegister2"));
            // The latest message to this number is taken, and the code is its last space-separated
            // word.
            string sms = App.Server.Outbox.Last(m => m.StartsWith("to " + phone + ": verification code "));
            SetText("txb_ValidateCode", sms.Split(' ').Last());
            Click("FormRegister2", "btn_Enter");
            Assert.True(App.WaitFor(() => App.Context.mCurrentForm.Name == "FormRegister3"));
            SetText("txb_Nickname", NewName());
            SetText("txb_Password", "tele123");
            Click("FormRegister3", "btn_Enter");
            Assert.True(App.WaitFor(() => App.Context.mCurrentForm.Name == "FormRegisterSuccess"));
            Click("FormRegisterSuccess", "btn_GoToLogin");
            Assert.True(App.WaitFor(() => App.Context.mCurrentForm.Name == "FormLogin"));
            try
            {
                SignIn(phone, "tele123", false);
            }
            finally
            {
                SignOut();
                File.Delete(Config);
            }
        }

        [Fact]
        public void MailSignUpIsActivatedThroughTheMail()
        {
            // A '+' in the address reaches the server as it is.
            string mail = NewName() + "+band@example.com";
            Click("FormStart", "btn_Register");
            Assert.True(App.WaitFor(() => App.Context.mCurrentForm.Name == "FormRegister1"));
            Click("FormRegister1", "radioMailbox");
            Assert.Equal("FormRegister4", App.Context.mCurrentForm.Name);
            SetText("txb_EnterAccount", mail);
            SetText("txb_Nickname", NewName());
            SetText("txb_Password", "mail123");
            Click("FormRegister4", "btn_Enter");
            Assert.True(App.WaitFor(() => App.Context.mCurrentForm.Name == "FormActivateAccount"));
            Assert.Contains(mail, Text("lab_Info"));

            // Links are counted before Resend, so the check below proves exactly one new mail was
            // sent.
            int sent = App.Server.Outbox.Count(m => m.StartsWith("to " + mail + ": http"));
            Click("FormActivateAccount", "btn_Resend");
            Assert.True(App.WaitFor(() => Text("lab_Result") == AppContext.GetString("FormActivateAccountResendSuccess")));
            string link = App.Server.Outbox.Last(m => m.StartsWith("to " + mail + ": http"));
            Assert.Equal(sent + 1, App.Server.Outbox.Count(m => m.StartsWith("to " + mail + ": http")));
            // The message is "to <mail>: <link>", so the link starts at the first "http"; this
            // holds only while the address contains no "http". Opening the link activates the
            // account, without which the sign-in below fails as not activated.
            new WebClient().DownloadString(link.Substring(link.IndexOf("http")));

            Click("FormActivateAccount", "btn_GoToLogin");
            Assert.Equal("FormLogin", App.Context.mCurrentForm.Name);
            try
            {
                SignIn(mail, "mail123", false);
            }
            finally
            {
                SignOut();
                File.Delete(Config);
            }
        }

        [Fact]
        public void MailSignUpWithProfileSetsUserInfoOnTheServer()
        {
            string mail = NewName() + "@example.com";
            string phone = NewPhone();
            Click("FormStart", "linkLab_Register");
            Assert.Equal("FormRegister", App.Context.mCurrentForm.Name);
            // The days offered are those of the month shown, June.
            Assert.Equal("06", Text("comboBox_Month"));
            // June has 30 days.
            Assert.Equal(30, App.OnUi(() => Find<ComboBox>("comboBox_Day").Items.Count));
            SetText("textBox_Email", mail);
            SetText("textBox_NickName", NewName());
            SetText("textBox_Password", "prof123");
            SetText("textBox_PassConfirm", "prof123");
            SetText("textBox_PhoneNumber", phone);
            Click("FormRegister", "btn_Register");
            Assert.True(App.WaitFor(() => App.Context.mCurrentForm.Name == "FormActivateAccount"));
            Assert.Contains(mail, Text("lab_Info"));

            // Single also fails when more than one account has this address.
            Stubs.Account account = App.Server.Accounts.Values.Single(a => a.email == mail);
            Assert.Equal(phone, account.telephone);

            // RegisterAccount keeps the new account for the sign-in screen.
            Click("FormActivateAccount", "btn_GoToLogin");
            Assert.Equal(mail, Text("txb_UserName"));
            Assert.Equal("prof123", Text("txb_Password"));
        }

        [Fact]
        public void ForgottenPasswordIsSentByMailAndByPhone()
        {
            string phone = NewPhone();
            string mail = NewName() + "@example.com";
            App.Context.mWebApi.RegisterTelephone(new RegistTeleInfo { telephone = phone, nickName = NewName(), password = "old1234" });
            App.Context.mWebApi.RegisterMailbox(new RegistMailInfo { email = mail, nickName = NewName(), password = "old1234" });
            Click("FormStart", "btn_Login");

            // Mail goes first, then phone; each round ends back on FormLogin for the next.
            foreach (string name in new[] { mail, phone })
            {
                SetText("txb_UserName", name);
                Click("FormLogin", "linkLab_ForgetPassword");
                Assert.Equal("FormForgetPassword", App.Context.mCurrentForm.Name);
                Click("FormForgetPassword", "btn_SendEmail");
                string done = name == mail ? "FormSendPassSuccess" : "FormSendPassSuccessTele";
                Assert.True(App.WaitFor(() => App.Context.mCurrentForm.Name == done));
                // The password is read after the reset, so it is the new one that was sent.
                Stubs.Account account = App.Server.Accounts.Values.Single(a => a.email == name || a.telephone == name);
                Assert.Contains("to " + name + ": new password " + account.password, App.Server.Outbox);
                Assert.NotEqual("old1234", account.password);
                Click(done, "btn_GoToLogin");
                Assert.Equal("FormLogin", App.Context.mCurrentForm.Name);
            }

            // An address never registered.
            SetText("txb_UserName", "nobody" + phone + "@example.com");
            Click("FormLogin", "linkLab_ForgetPassword");
            Click("FormForgetPassword", "btn_SendEmail");
            Assert.True(App.WaitFor(() => Text("lab_ErrorInfo") == AppContext.GetString("FormForgetPasswordUnRegisterEmail") && Visible("lab_ErrorInfo")));
            // Back keeps the user name on the sign-in screen.
            Click("FormForgetPassword", "btn_Back");
            Assert.Equal("nobody" + phone + "@example.com", Text("txb_UserName"));
        }

        [Fact]
        public void GetJsonDataGivesTheServerCodeOrItsOwn()
        {
            WebMethod web = new WebMethod();
            // A result with no status code counts as no connection.
            Assert.Null(web.GetJsonData(new HttpResult { StatusDescription = "refused" }));
            Assert.Equal(WebMethod.ERR_NOCONNECTION, web.GetErrCode());
            // Text that is not JSON, and JSON without "result", both count as unexpected data.
            Assert.Null(web.GetJsonData(new HttpResult { StatusCode = HttpStatusCode.OK, Html = "<html>" }));
            Assert.Equal(WebMethod.ERR_UNEXCPECTDATA, web.GetErrCode());
            Assert.Null(web.GetJsonData(new HttpResult { StatusCode = HttpStatusCode.OK, Html = "{}" }));
            Assert.Equal(WebMethod.ERR_UNEXCPECTDATA, web.GetErrCode());
            Assert.Null(web.GetJsonData(new HttpResult { StatusCode = HttpStatusCode.OK, Html = "{\"result\":{\"status\":\"false\",\"code\":\"0110\"}}" }));
            // The server's code comes back as JSON text, quotes included.
            Assert.Equal("\"0110\"", web.GetErrCode());
            Assert.Equal("7", (string)web.GetJsonData(new HttpResult { StatusCode = HttpStatusCode.OK, Html = "{\"result\":{\"status\":\"true\",\"uid\":\"7\"}}" })["uid"]);
            // A success clears the code left by the failure before it.
            Assert.Null(web.GetErrCode());
        }

        [Fact]
        public void LoginServerNamesEachFailure()
        {
            string mail = NewName() + "@example.com";
            AppContext context = App.Context;
            context.mWebApi.RegisterMailbox(new RegistMailInfo { email = mail, nickName = NewName(), password = "wait123" });
            // IpPathHeader is static and shared by every test, so it is put back in finally.
            string ipPathHeader = WebMethod.IpPathHeader;
            try
            {
                // Password checks come before the server is asked: empty, too short, bad
                // characters, then a valid one on a mail account that was never activated.
                Assert.False(context.LoginServer(mail, ""));
                Assert.Equal(AppContext.GetString("FormLoginPassEmptyError"), context.LoginErrMessage);
                Assert.False(context.LoginServer(mail, "abc"));
                Assert.Equal(AppContext.GetString("FormLoginPassLengthError"), context.LoginErrMessage);
                Assert.False(context.LoginServer(mail, "abc#123"));
                Assert.Equal(AppContext.GetString("FormLoginPassFormatError"), context.LoginErrMessage);
                Assert.False(context.LoginServer(mail, "wait123"));
                Assert.Equal(AppContext.GetString("FormLoginNotActivate"), context.LoginErrMessage);

                // Port 0 gets a free port from the system; stopping the listener leaves nothing
                // there, so the request fails and gives the timeout message.
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                WebMethod.IpPathHeader = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/api/";
                free.Stop();
                Assert.False(context.LoginServer(mail, "wait123"));
                Assert.Equal(AppContext.GetString("FormLoginTimeout"), context.LoginErrMessage);
            }
            finally
            {
                WebMethod.IpPathHeader = ipPathHeader;
                context.KeepLoginInfo = false;
            }
        }

        private void SignIn(string name, string password, bool autoLogin)
        {
            SetText("txb_UserName", name);
            SetText("txb_Password", password);
            // Check boxes are set on the UI thread, like every control here.
            App.OnUi(() => Find<CheckBox>("ckb_AutoLogin").Checked = autoLogin);
            Click("FormLogin", "btn_Login");
            Assert.True(App.WaitFor(() => App.Context.mCurrentForm.Name == "FormMain"));
        }

        private void SignInFails(string name, string password, string message)
        {
            SetText("txb_UserName", name);
            SetText("txb_Password", password);
            Click("FormLogin", "btn_Login");
            // The button must be enabled again before the next attempt is typed in; the message
            // name is passed so a timeout says which error was missed.
            Assert.True(App.WaitFor(() => App.Context.mCurrentForm.Name == "FormLogin" && Visible("lab_Error")
                && Text("lab_Error") == AppContext.GetString(message) && Find<Button>("btn_Login").Enabled), message);
        }

        /// <summary>
        /// Signs out as FormMain does.
        /// </summary>
        private void SignOut()
        {
            App.Context.LogoutServer();
        }

        private static string NewPhone()
        {
            // "139" and eight digits make eleven, e.g. 13912345678; Next excludes its upper bound,
            // so the suffix always has eight digits.
            return "139" + Rnd.Next(10000000, 99999999);
        }

        private static string NewName()
        {
            // For example acct123456; the six digits keep the length fixed.
            return "acct" + Rnd.Next(100000, 999999);
        }

        /// <summary>
        /// Clicks a control of the named screen on the UI thread: a button through PerformClick,
        /// a picture or link through its handler.
        /// </summary>
        private void Click(string form, string control)
        {
            App.OnUi(() =>
            {
                // The screen is checked first, so a click meant for another screen fails at once.
                Assert.Equal(form, App.Context.mCurrentForm.Name);
                Control target = Find<Control>(control);
                if (target is Button)
                {
                    ((Button)target).PerformClick();
                    return;
                }
                // The form must have a private instance handler named by the control plus
                // "_LinkClicked" or "_Click"; otherwise the lookup gives null and the invoke
                // throws.
                string handler = control + (target is LinkLabel ? "_LinkClicked" : "_Click");
                MethodInfo method = target.FindForm().GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
                // The event carries no link.
                object args = target is LinkLabel ? new LinkLabelLinkClickedEventArgs(null) : EventArgs.Empty;
                method.Invoke(target.FindForm(), new object[] { target, args });
            });
        }

        private void SetText(string control, string text)
        {
            App.OnUi(() => Find<Control>(control).Text = text);
        }

        private string Text(string control)
        {
            return App.OnUi(() => Find<Control>(control).Text);
        }

        private bool Visible(string control)
        {
            return App.OnUi(() => Find<Control>(control).Visible);
        }

        /// <summary>
        /// A control of the current screen by its field name.
        /// </summary>
        private T Find<T>(string name) where T : Control
        {
            Form form = App.Context.mCurrentForm;
            // Only private instance fields of the current screen's own type are found; any other
            // name makes GetValue throw on null.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Call(object target, string method, params object[] args)
        {
            // Only non-public instance methods are looked up, so the name must match one exactly.
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }
    }
}
