using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;
using Jalrorix.Stubs;
using Jalrorix.Utilities;
using Jalrorix.WebHelper;
using Xunit;

namespace Jalrorix.Tests
{
    /// <summary>
    /// The jobs FormMain starts, each through its button as a click does, with a signed-in user
    /// on the web-server stand-in and FakeBand as the band.
    /// </summary>
    [Collection("App")]
    public class MainJobTests : IDisposable
    {
        private const string Phone = "13987650001", Password = "abc12345";
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        private static bool registered;

        private AppFixture App;
        private Account User;
        private FormMain Main;
        private IniHelper Ini = new IniHelper(Application.StartupPath + "\\Config.ini");

        public MainJobTests(AppFixture app)
        {
            App = app;
            if (!registered)
            {
                string code = null;
                Assert.True(App.Context.GetVerificationCode(Phone, ref code), App.Context.ErrMessage);
                Assert.True(App.Context.RegisterTelephone(new RegistTeleInfo { telephone = Phone, nickName = "mainjobs", password = Password }), App.Context.ErrMessage);
                registered = true;
            }
            Assert.True(App.Context.LoginServer(Phone, Password), App.Context.LoginErrMessage);
            App.Context.ShowForm("FormMain");
            User = App.Server.Accounts.Values.First(a => a.telephone == Phone);
            Main = (FormMain)App.Context.GetForm("FormMain");
            User.records.Clear();
            User.abnormalRecords.Clear();
            Ini.WriteIni("LastRecordTime-" + User.uid, "sport", "");
            Ini.WriteIni("LastRecordTime-" + User.uid, "sleep", "");
            Ini.WriteIni("OSImage-" + User.uid, "version", "");
        }

        public void Dispose()
        {
            App.Context.IsDeviceOk = false;
            App.Context.IsDoingReset = false;
            // Under Mono the tool update leaves its download overlay open after its job; what a
            // failed test left open is closed as well.
            App.OnUi(() => Application.OpenForms.OfType<FormMessageBox>().Where(f => f.Visible).ToList().ForEach(f => f.Close()));
            App.OnUi(() => Application.OpenForms.OfType<FormMessageBoxEx>().Where(f => f.Visible).ToList().ForEach(f => f.DialogResult = DialogResult.Cancel));
            App.Context.LogoutServer();
            App.Context.ShowForm("FormStart");
        }

        [Fact]
        public void SyncButtonUploadsTheBandsRecordsAndShowsSuccess()
        {
            DateTime now = DateTime.Now;
            FakeBand band = SyncBand(new[] { Motion(now, 55, 1234, 900) }, new[] { Sleep(now.AddDays(-1), 1, 2) });

            Click("btn_Sync");
            Assert.True(App.WaitFor(() => App.Context.mCurrentForm.Name == "FormShowSyncSuccess"));
            Assert.Equal(new[] { "{\"sleep\":[{\"time\":\"" + Stamp(now.AddDays(-1)) + "\",\"state\":1,\"flag\":2}]}",
                "{\"sport\":[{\"time\":\"" + Stamp(now) + "\",\"calories\":55,\"steps\":1234,\"distance\":900}]}" },
                User.records.Select(r => r["data"]).OrderBy(d => d));
            Assert.All(User.records, r => Assert.Equal("001", r["deviceType"]));
            Assert.Contains(band.Written, w => w.SequenceEqual(new byte[] { 1, 0x06, 1, 0, 0, 0 }));
            Assert.Contains(band.Written, w => w.SequenceEqual(new byte[] { 1, 0x07, 1, 0, 0, 0 }));
            Assert.EndsWith(AppContext.GetString("FormLastSyncTimeRightNow"), Text(Main, "lab_LastSync"));

            Click("btn_Back", App.Context.mCurrentForm);
            Assert.True(App.WaitFor(() => App.Context.mCurrentForm == Main));
        }

        [Fact]
        public void SyncDecodesRecordsAndStartsWhereTheLastSyncEnded()
        {
            DateTime day = new DateTime(2015, 3, 4, 21, 7, 0);
            byte[] badDate = Motion(day, 1, 2, 3);
            badDate[1] = 13;
            byte[] badState = Sleep(day, 3, 0);
            FakeBand band = SyncBand(new[] { Motion(day, 0x12345, 0x5a0b06, 0x7fffffff), badDate, Motion(day.AddMinutes(-30), 0, 0, 0) },
                new[] { Sleep(day.AddHours(2), 0, 1), badState });

            Assert.True(new SyncHelper().SyncData(User.uid, App.Context.mTransfer, "002"));
            Assert.Null(SyncHelper.ErrorDescript);
            Assert.Contains("{\"time\":\"201503042107\",\"calories\":74565,\"steps\":5901062,\"distance\":2147483647}", User.records[0]["data"]);
            Assert.Contains("{\"time\":\"201503042307\",\"state\":0,\"flag\":1}", User.records[1]["data"]);
            Assert.Equal(new[] { "{\"sport\":[\"" + Hex(badDate) + "\"]}", "{\"sleep\":[\"" + Hex(badState) + "\"]}" },
                User.abnormalRecords.Select(r => r["data"]));
            Assert.Contains(band.Written, w => w.SequenceEqual(new byte[] { 0, 0x06, 0, 0, 0, 0, 0 }));
            Assert.Contains(band.Written, w => w.SequenceEqual(new byte[] { 1, 0x06, 3, 0, 0, 0 }));
            Assert.Contains(band.Written, w => w.SequenceEqual(new byte[] { 1, 0x07, 2, 0, 0, 0 }));

            band.Written.Clear();
            Assert.True(new SyncHelper().SyncData(User.uid, App.Context.mTransfer, "002"));
            Assert.Contains(band.Written, w => w.SequenceEqual(new byte[] { 0, 0x06, 15, 3, 4, 21, 7 }));
            Assert.Contains(band.Written, w => w.SequenceEqual(new byte[] { 0, 0x07, 15, 3, 4, 23, 7 }));
        }

        [Fact]
        public void SyncNamesThePartThatFailedAndFailsWithoutTheBand()
        {
            App.Server.Accounts.Remove(User.uid);
            try
            {
                SyncBand(new[] { Motion(DateTime.Now.AddDays(-2), 1, 2, 3) }, new byte[0][]);
                App.Context.ShowForm("FormShowSyncData");
                Assert.True(App.WaitFor(() => App.Context.mCurrentForm.Name == "FormShowSyncSuccessException"));
                Assert.Equal(SyncHelper.ErrorCodeHistorySport, SyncHelper.ErrorDescript);
                Assert.Equal(AppContext.GetString("FormSyncDatalbl_ErrorInfo"), Text(App.Context.mCurrentForm, "lab_Info"));
                Assert.Equal("", Ini.ReadIni("LastRecordTime-" + User.uid, "sport"));

                SyncBand(new byte[0][], new[] { Sleep(DateTime.Now, 1, 0) });
                Assert.True(new SyncHelper().SyncData(User.uid, App.Context.mTransfer, "001"));
                Assert.Equal(SyncHelper.ErrorCodeSleep, SyncHelper.ErrorDescript);
            }
            finally
            {
                App.Server.Accounts[User.uid] = User;
            }

            FakeBand.Attach(App.Context);
            App.Context.ShowForm("FormShowSyncData");
            Assert.True(App.WaitFor(() => App.Context.mCurrentForm.Name == "FormSyncFail"));
        }

        [Fact]
        public void SwitchModeButtonWritesTheOtherModeAndShowsIt()
        {
            FakeBand band = FakeBand.Attach(App.Context);
            band.Reply = request => request[1] == 0x20 ? new byte[] { 0x5a, 0x30, 1 } : null;
            App.Context.mCurrentMode = 0;

            Click("btn_SwitchMode");
            Assert.True(App.WaitFor(() => Text(Main, "lab_Mode") == AppContext.GetString("FormMainModeSleep")));
            Assert.Equal(new byte[] { 1, 0x20, 1 }, band.Written.Last());
            Assert.Equal(1, App.Context.mCurrentMode);

            band.Reply = request => new byte[] { 0x5a, 0x30, 0 };
            Click("btn_SwitchMode");
            Assert.True(App.WaitFor(() => Text(Main, "lab_ErrorInfo") == AppContext.GetString("FormMainSwitchModeFail")));
            Assert.Equal(1, App.Context.mCurrentMode);
        }

        [Fact]
        public void FirmwareButtonDownloadsTheImageAndSendsItToTheBand()
        {
            string image = Path.Combine(Path.GetTempPath(), "mainjobs-image.bin");
            byte[] data = Enumerable.Range(0, 40).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(image, data);
            // The parts of a version are numbers: 1.0.0.10 is newer than 1.0.0.9.
            App.Server.Firmware = new ServedFile { path = image, version = "1.0.0.10" };
            FakeBand band = FakeBand.Attach(App.Context, version: "1.0.0.9");
            band.Reply = ImageReply(0);

            Click("btn_UpdateFirmware");
            Answer(AppContext.GetString("FormMainFindNewFirmwareVer1") + " 1.0.0.10 " + AppContext.GetString("FormMainFindNewFirmwareVer2"));
            Answer(AppContext.GetString("FormMainUpdateSuccess"), 30000);

            Assert.Equal(data, band.Written.Where(w => w[1] == 0x0c && w[2] == 0x26).SelectMany(w => w.Skip(3)));
            Assert.Equal("RESET", System.Text.Encoding.ASCII.GetString(band.Written.Last()));
            Assert.Equal("1.0.0.10", App.Context.mDeviceInfo.version);
            Assert.Contains(User.versionUpdates, u => u["type"] == "4" && u["version"] == "1.0.0.10");
            File.Delete(Application.StartupPath + "\\mainjobs-image.bin");
        }

        [Fact]
        public void PctoolButtonDownloadsTheUpdateAndExtractsTheInstaller()
        {
            string zip = Path.Combine(Path.GetTempPath(), "Update.zip");
            byte[] installer = Enumerable.Range(0, 200000).Select(i => (byte)(i % 251)).ToArray();
            using (ZipFile file = new ZipFile())
            {
                file.AddEntry("readme.txt", "install");
                file.AddEntry("Installer.exe", installer);
                file.AddEntry("Uninstall.exe", new byte[] { 1, 2, 3 });
                file.Save(zip);
            }
            App.Server.Pctool = new ServedFile { path = zip, version = "9.9.9" };

            Click("btn_UpdatePctool");
            Answer(AppContext.GetString("FormMainFindNewSortVer1") + " 9.9.9 " + AppContext.GetString("FormMainFindNewSoftVer2"));
            Answer(AppContext.GetString("FormMainCloseConfirm"), 30000, false);

            Assert.Equal(installer, File.ReadAllBytes(Application.StartupPath + "\\Installer.exe"));
            FormPanel panel = (FormPanel)typeof(AppContext).GetField("mFormController", Any).GetValue(App.Context);
            Assert.Equal(100, panel.fmDownloading.BarPercent);
            File.Delete(Application.StartupPath + "\\Installer.exe");
            File.Delete(Application.StartupPath + "\\Update_Install.zip");
        }

        [Fact]
        public void FactoryResetButtonUnbindsTheBandAndResetsIt()
        {
            FakeBand band = FakeBand.Attach(App.Context);
            User.deviceSerialNumber = "QT0000000001";

            Click("btn_FactoryReset");
            Answer(AppContext.GetString("FormMainFactoryResetConfirm"));
            Answer(AppContext.GetString("FormMainResetComplete"), 20000);

            Assert.Equal("", User.deviceSerialNumber);
            Assert.Equal(new byte[] { 1, 0x0a, 1 }, band.Written[0]);
            Assert.Equal("RESET", System.Text.Encoding.ASCII.GetString(band.Written.Last()));
        }

        [Fact]
        public void LogoutButtonSignsOutToFormLogin()
        {
            Click("btn_Logout");
            Assert.True(App.WaitFor(() => App.Context.mCurrentForm.Name == "FormLogin"));
            Assert.Null(App.Context.mUserDevInfo);
        }

        [Fact]
        public void PullingOutTheBandShowsItOfflineOnFormMain()
        {
            FakeBand.Attach(App.Context);
            Main.SetModeLabel(1);

            typeof(FormParent).GetMethod("DoPlugThread", Any).Invoke(App.Parent, new object[] { null });
            Assert.False(App.Context.IsDeviceOk);
            Assert.Equal(AppContext.GetString("FormMainDevOffLine"), Text(Main, "lab_Device"));
            Assert.Equal("", Text(Main, "lab_Mode"));
        }

        [Fact]
        public void RecordsThatArriveWhileOneIsHandledAreKept()
        {
            DateTime day = new DateTime(2015, 3, 4, 21, 7, 0);
            FakeBand band = FakeBand.Attach(App.Context);
            band.Reply = request => request[1] == 0x06 ? new byte[] { 0x5a, 0x06 }.Concat(Motion(day, 1, 1, 1)).ToArray() : null;
            List<byte[]> records = new List<byte[]>();
            int result = -1;
            Thread read = new Thread(() => result = App.Context.mTransfer.ReadMotionRecord(new byte[5], record =>
            {
                records.Add(record);
                if (records.Count == 1)
                {
                    // The band goes on while the first record is still being handled.
                    new Thread(() => band.Send(new byte[] { 0x5a, 0x06 }.Concat(Motion(day, 2, 2, 2)).Concat(new byte[] { 0x5a, 0x0b }).ToArray())).Start();
                    Thread.Sleep(500);
                }
                return 0;
            }));
            read.Start();
            Assert.True(read.Join(10000), "the read did not end");
            Assert.Equal(0, result);
            Assert.Equal(new[] { Motion(day, 1, 1, 1), Motion(day, 2, 2, 2) }, records);
        }

        [Fact]
        public void PlugEventsQueuedTogetherRunOneAfterTheOther()
        {
            int running = 0, most = 0, done = 0;
            AppContext.MyEvent plug = () =>
            {
                most = Math.Max(most, Interlocked.Increment(ref running));
                Thread.Sleep(300);
                Interlocked.Decrement(ref running);
                Interlocked.Increment(ref done);
            };
            AppContext.AwakeEventLoop(plug);
            AppContext.AwakeEventLoop(plug);
            Assert.True(App.WaitFor(() => done == 2, 5000));
            Assert.Equal(1, most);
        }

        [Fact]
        public void ImageUploadResendsAPacketOnABadChecksumAndGivesUpAfterFourResends()
        {
            string image = Path.Combine(Path.GetTempPath(), "mainjobs-image.bin");
            byte[] data = Enumerable.Range(0, 40).Select(i => (byte)(i * 3)).ToArray();
            File.WriteAllBytes(image, data);
            FakeBand band = FakeBand.Attach(App.Context);
            band.Reply = ImageReply(1);
            List<int> progress = new List<int>();

            Assert.Equal(0, App.Context.mTransfer.SendUpdateImage(image, arg => { progress.Add(arg[0]); return 0; }));
            Assert.Equal(new byte[] { 0x25, 0x26, 0x27, 0x26, 0x26, 0x28 }, band.Written.Select(w => w[2]));
            Assert.Equal(new byte[] { 1, 0x0c, 0x25, 40, 0, 0, 0 }, band.Written[0]);
            Assert.Equal(band.Written[1].Skip(3), band.Written[2].Skip(3));
            Assert.Equal(new[] { 40, 80, 100 }, progress);

            band.Written.Clear();
            band.Reply = ImageReply(int.MaxValue);
            Assert.Equal((int)Transfer.Err.UNDEFINE_ERR, App.Context.mTransfer.SendUpdateImage(image, null));
            Thread.Sleep(1000);
            Assert.Equal(new byte[] { 0x25, 0x26, 0x27, 0x27, 0x27, 0x27 }, band.Written.Select(w => w[2]));
        }

        /// <summary>
        /// The band's side of an image upload: it starts, echoes each packet's checksum (the first
        /// wrongCount of them off by one) and completes after the finish flag.
        /// </summary>
        private static Func<byte[], byte[]> ImageReply(int wrongCount)
        {
            return request =>
            {
                if (request[1] != 0x0c)
                {
                    return null;
                }
                if (request[2] == 0x25 || request[2] == 0x28)
                {
                    return new byte[] { 0x5a, 0x1c, (byte)(request[2] == 0x25 ? 0x30 : 0x32) };
                }
                int sum = request.Sum(b => b) + (wrongCount-- > 0 ? 1 : 0);
                return new byte[] { 0x5a, 0x1c, 0x31, (byte)sum, (byte)(sum >> 8) };
            };
        }

        /// <summary>
        /// A band holding these records: it sets its clock, counts, streams and confirms them.
        /// </summary>
        private FakeBand SyncBand(byte[][] motion, byte[][] sleep)
        {
            FakeBand band = FakeBand.Attach(App.Context);
            band.Reply = request =>
            {
                byte[][] records = request[1] == 0x06 || request[1] == 0x16 ? motion : sleep;
                switch (request[0] << 8 | request[1])
                {
                    case 0x0016:
                    case 0x0017:
                        return new byte[] { 0x5a, (byte)(request[1] + 0x10) }.Concat(BitConverter.GetBytes(records.Length)).ToArray();
                    case 0x0006:
                    case 0x0007:
                        return records.SelectMany(r => new byte[] { 0x5a, request[1] }.Concat(r)).Concat(new byte[] { 0x5a, 0x0b }).ToArray();
                    case 0x0106:
                    case 0x0107:
                    case 0x0108:
                        return new byte[] { 0x5a, (byte)(request[1] + 0x10), 1 };
                }
                return null;
            };
            return band;
        }

        private static byte[] Motion(DateTime time, int calories, int steps, int distance)
        {
            return TimeStamp(time).Concat(BitConverter.GetBytes(calories)).Concat(BitConverter.GetBytes(steps))
                .Concat(BitConverter.GetBytes(distance)).ToArray();
        }

        private static byte[] Sleep(DateTime time, byte state, byte flag)
        {
            return TimeStamp(time).Concat(new byte[] { state, flag, 0, 0, 0 }).ToArray();
        }

        private static byte[] TimeStamp(DateTime time)
        {
            return new byte[] { (byte)(time.Year - 2000), (byte)time.Month, (byte)time.Day, (byte)time.Hour, (byte)time.Minute };
        }

        private static string Stamp(DateTime time)
        {
            return time.ToString("yyyyMMddHHmm");
        }

        private static string Hex(byte[] data)
        {
            return BitConverter.ToString(data).Replace("-", "");
        }

        private string Text(Form form, string name)
        {
            return App.OnUi(() => form.Controls.Find(name, true)[0].Text);
        }

        private void Click(string name, Form form = null)
        {
            App.OnUi(() => ((Button)(form ?? Main).Controls.Find(name, true)[0]).PerformClick());
        }

        /// <summary>
        /// Answers the message box showing text once it stays on screen, with its yes button or by
        /// closing it.
        /// </summary>
        private void Answer(string text, int ms = 20000, bool yes = true)
        {
            FormMessageBox box = null;
            Func<bool> shown = () => (box = Application.OpenForms.OfType<FormMessageBox>()
                .FirstOrDefault(f => f.Visible && f.Controls.Find("lab_Info", false)[0].Text == text)) != null;
            do
            {
                Assert.True(App.WaitFor(shown, ms), "no message " + text);
                Thread.Sleep(700);
            }
            while (!App.OnUi(() => !box.IsDisposed && box.Visible));
            App.OnUi(() =>
            {
                if (yes)
                {
                    ((Button)box.Controls.Find("btn_Yes", false)[0]).PerformClick();
                }
                else
                {
                    box.Close();
                }
            });
        }
    }
}
