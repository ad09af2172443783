using System;
using System.Linq;
using System.Windows.Forms;
using Jalrorix.WebHelper;
using Xunit;

namespace Jalrorix.Tests
{
    [Collection("App")]
    public class NewDeviceTests
    {
        private const string Tele = "13700000701";
        private const string Password = "newband1";
        private const ulong OtherUid = 77;
        private static string Uid;

        private AppFixture App;

        public NewDeviceTests(AppFixture app)
        {
            App = app;
        }

        [Fact]
        public void PluggedBandOfAnotherAccountIsBoundThroughTheNewBandScreens()
        {
            SignIn();
            FakeBand band = Plug(OtherUid);
            try
            {
                // TryConnectDevice tells FormMain once the band is connected.
                FormMain main = (FormMain)App.Context.GetForm("FormMain");
                App.OnUi(() => main.DoDevicePlugEvent(true));
                Assert.Equal("FormWelcome", Current());
                Click("FormWelcome", "btn_SetUp");
                Assert.Equal("FormSetNewDevice", Current());
                Click("FormSetNewDevice", "btn_Start");
                Assert.True(App.WaitFor(() => Current() == "FormSetNewDeviceFinish", 40000), "binding ended on " + Current());

                byte[] writeUid = new byte[] { 0x01, 0x0E }.Concat(BitConverter.GetBytes(ulong.Parse(Uid))).ToArray();
                lock (band.Written)
                {
                    Assert.Contains(band.Written, w => w.SequenceEqual(writeUid));
                    Assert.Contains(band.Written, w => w.SequenceEqual(new byte[] { 0x01, 0x0A, 0x01 }));
                }
                Assert.Equal(ulong.Parse(Uid), App.Context.mUserId);
                Stubs.Account account = App.Server.Accounts[Uid];
                Assert.Equal("QT0000000001", account.deviceSerialNumber);
                Assert.Equal("B102", account.bleVersion);

                Click("FormSetNewDeviceFinish", "btn_Finish");
                Assert.Equal("FormMain", Current());
            }
            finally
            {
                SignOut();
            }
        }

        [Fact]
        public void BindingIsOfferedAfterSignInOnlyForABandOfAnotherAccount()
        {
            Register();
            Plug(ulong.Parse(Uid));
            try
            {
                SignIn();
                Assert.Equal("FormMain", Current());
                SignOut();

                Plug(OtherUid);
                SignIn();
                Assert.Equal("FormWelcome", Current());
                Click("FormWelcome", "btn_Later");
                Assert.Equal("FormMain", Current());
            }
            finally
            {
                SignOut();
            }
        }

        private void Register()
        {
            AppContext context = App.Context;
            if (Uid == null)
            {
                string code = "";
                Assert.True(context.GetVerificationCode(Tele, ref code, true), context.ErrMessage);
                Assert.True(context.RegisterTelephone(new RegistTeleInfo { telephone = Tele, nickName = "newband", password = Password }), context.ErrMessage);
                Uid = App.Server.Accounts.Values.First(a => a.telephone == Tele).uid;
            }
        }

        /// <summary>
        /// Signs in and shows FormMain, as the login screens do.
        /// </summary>
        private void SignIn()
        {
            Register();
            Assert.True(App.Context.LoginServer(Tele, Password), App.Context.LoginErrMessage);
            App.Context.ShowForm("FormMain");
        }

        /// <summary>
        /// Signs out and unplugs the band, back on the screen the program starts on.
        /// </summary>
        private void SignOut()
        {
            App.Context.LogoutServer();
            App.Context.IsDeviceOk = false;
            App.Context.ShowForm("FormStart");
        }

        /// <summary>
        /// Connects a band that holds uid, reading it as ConnectDevice does.
        /// </summary>
        private FakeBand Plug(ulong uid)
        {
            FakeBand band = FakeBand.Attach(App.Context);
            band.Reply = request =>
            {
                switch (request[0] << 8 | request[1])
                {
                    case 0x000E: return new byte[] { 0x5A, 0x0E }.Concat(BitConverter.GetBytes(uid)).ToArray();
                    case 0x000F: return new byte[] { 0x5A, 0x1F, (byte)'B', (byte)'1', (byte)'0', (byte)'2' };
                    case 0x010E: return new byte[] { 0x5A, 0x1E, 0x01 };
                    case 0x0102: return new byte[] { 0x5A, 0x12, 0x01 };
                    case 0x0109: return new byte[] { 0x5A, 0x19, 0x01 };
                }
                return null;
            };
            App.Context.GetDeviceUidFromDevice();
            Assert.Equal(uid, App.Context.mUserId);
            return band;
        }

        private string Current()
        {
            return App.OnUi(() => App.Context.mCurrentForm.Name);
        }

        private void Click(string form, string button)
        {
            Button control = (Button)App.Context.GetForm(form).Controls.Find(button, true)[0];
            App.OnUi(() => control.PerformClick());
        }
    }
}
