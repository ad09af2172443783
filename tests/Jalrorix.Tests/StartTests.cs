using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Jalrorix.Tests
{
    /// <summary>
    /// The shared "App" collection gives these tests one AppFixture and runs them one after
    /// another, so they never touch Config.ini at the same time.
    /// </summary>
    [Collection("App")]
    public class StartTests
    {
        private AppFixture App;

        public StartTests(AppFixture app)
        {
            App = app;
        }

        [Fact]
        public void ProgramOpensOnFormStartWithItsTexts()
        {
            Assert.Equal("FormStart", App.FirstForm);
            Assert.Equal("Jalrorix", App.OnUi(() => App.Parent.Text));
            foreach (Form form in new[] { App.Context.GetForm("FormStart"), App.Context.GetForm("FormRegister") })
            {
                // Control texts are gathered recursively, so a nested control showing this string
                // fails the test too.
                Assert.DoesNotContain("Tip Miss", App.OnUi(() => AllTexts(form)));
            }
        }

        [Fact]
        public void AccountChecksFollowTheFormatRules()
        {
            AppContext context = App.Context;
            Assert.Null(context.CheckEmail("someone@example.com"));
            Assert.Null(context.CheckEmail("13812345678"));
            Assert.Null(context.CheckEmail("0912345678"));
            Assert.Null(context.CheckEmail("小明abc"));
            Assert.Equal(AppContext.GetString("FormLoginNameEmptyError"), context.CheckEmail(""));
            Assert.Equal(AppContext.GetString("FormLoginNameFormatError"), context.CheckEmail("a b@c"));

            Assert.Null(context.CheckName("张三"));
            // Both one character and thirteen characters fail the length check.
            Assert.Equal(AppContext.GetString("FormSetContactPersonLength"), context.CheckName("张"));
            Assert.Equal(AppContext.GetString("FormSetContactPersonLength"), context.CheckName("abcdefghijklm"));
            Assert.Equal(AppContext.GetString("FormSetContactPersonNameFormatError"), context.CheckName("ab#c"));

            Assert.Null(context.CheckTelephone("13812345678"));
            Assert.Equal(AppContext.GetString("FormSetContactPersonTeleFormatError"), context.CheckTelephone("12345"));
            Assert.Equal(AppContext.GetString("FormSetContactPersonTeleEmpty"), context.CheckTelephone(""));
        }

        [Fact]
        public void SavedLoginIsReadBackAtTheNextStart()
        {
            string config = Application.StartupPath + "\\Config.ini";
            try
            {
                IniHelper ini = new IniHelper(config);
                ini.WriteIni("Login", "AutoLogin", "True");
                ini.WriteIni("Login", "UserName", "someone@example.com");
                // The password is stored encrypted and must come back as the plain text.
                ini.WriteIni("Login", "Password", new DESEncrypt().Encrypt("secret1"));

                // AppContext reads Config.ini when constructed, so a new instance is needed to see
                // each write.
                AppContext next = App.OnUi(() => new AppContext());
                Assert.True(next.IsAutoLogin);
                Assert.Equal("someone@example.com", next.mUserName);
                Assert.Equal("secret1", next.mPassWord);

                ini.WriteIni("Login", "AutoLogin", "False");
                Assert.False(App.OnUi(() => new AppContext()).IsAutoLogin);
            }
            finally
            {
                // Deleting the file keeps the saved auto-login from reaching later starts.
                File.Delete(config);
            }
        }

        private static string AllTexts(Control control)
        {
            string text = control.Text + "\n";
            foreach (Control child in control.Controls)
            {
                text += AllTexts(child);
            }
            return text;
        }
    }
}
