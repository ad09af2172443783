/*
 * Lets the user enter a name and phone number, check them, and save them on a background thread
 * that writes them to the device and uploads them to the server. btn_Save_Click checks, in order,
 * the busy flag, the device, the network and the field formats. It then sets IsDoSetting, disables
 * Save and starts ContactSaveThread, which restores both when it finishes. panel_Error is the
 * shared error banner: ShowErrorResult shows it, while edits, device plug events, network recovery
 * and Back hide it. Each time the form becomes visible, the fields reload from
 * Context.mContactPerson.
 */
#define debug
#define logsave

using System;
using System.Data;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Web;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;

using Jalrorix.WebHelper;

namespace Jalrorix
{
    public partial class FormSetContactPerson : Form
    {

        /// <summary>
        /// Supplies the localized strings and images, the validation checks, the device write, the
        /// web upload and the form switching used here.
        /// </summary>
        private AppContext Context;
        /// <summary>
        /// Set on the UI thread just before a save thread starts and cleared by that thread when it
        /// ends. While it is set, further Save clicks return at once.
        /// </summary>
        private bool IsDoSetting;

        /// <summary>
        /// When called from the save thread, this re-enters itself on the UI thread through Invoke
        /// and returns, so the control updates only run there.
        /// </summary>
        private void ShowErrorResult(string ErrorInfo)
        {
            if (InvokeRequired)
            {
                Invoke(new DelegateShowErrorResult(ShowErrorResult), ErrorInfo);
                return;
            }
            panel_Error.Visible = true;
            lab_ErrorInfo.Text = ErrorInfo;
        }

        private delegate void DelegateShowErrorResult(string ErrorInfo);

        /// <summary>
        /// Entry point for device plug notifications; it marshals to the UI thread first, then
        /// hides the banner.
        /// </summary>
        public void DoDevcePlugEvent()
        {
            if (InvokeRequired)
            {
                Invoke(new DelegateDoDevicePlugEvent(DoDevcePlugEvent));
                return;
            }
            ResetErrorPanel();
        }

        private delegate void DelegateDoDevicePlugEvent();

        public void ResetErrorPanel()
        {
            // This always marshals through Invoke, even on the UI thread, because
            // ContactSaveThread calls it from its worker thread.
            Invoke(new EventHandler(delegate
            {
                panel_Error.Visible = false;
            }));
        }
        /// <summary>
        /// InitializeComponent must run before InitLang and InitTextBoxHandle, because both touch
        /// the controls it creates.
        /// </summary>
        public FormSetContactPerson(AppContext context)
        {

            this.Context = context;
            this.InitializeComponent();
            // Pressing Enter anywhere on the form clicks Save and goes through the same checks.
            this.AcceptButton = this.btn_Save;
            btn_Back.ForeColor = Color.White;
            btn_Save.ForeColor = Color.White;
            InitLang();
            InitTextBoxHandle();

            // The borders are removed here and set back to FixedSingle in
            // FormSetContactPerson_VisibleChanged each time the form is shown.
            this.textBox_Name.BorderStyle = BorderStyle.None;
            this.textBox_Tele.BorderStyle = BorderStyle.None;

        }

        /// <summary>
        /// Each Context check returns null or empty for valid input and a message otherwise. The
        /// first failure is shown, so a bad name stops the check before the phone is tested.
        /// </summary>
        private bool DoFormatCheck()
        {
            string Msg = this.Context.CheckName(textBox_Name.Text.Trim());
            if (!string.IsNullOrEmpty(Msg))
            {
                this.ShowErrorResult(Msg);
                return false;
            }
            Msg = this.Context.CheckTelephone(textBox_Tele.Text.Trim());
            if (!string.IsNullOrEmpty(Msg))
            {
                this.ShowErrorResult(Msg);
                return false;
            }
            return true;
        }

        private void ContactSaveThread(object contact)
        {
            // The network is tested again on the worker because it can drop between the click and
            // the thread start. The early return re-enables Save and clears the flag so the user
            // can retry.
            if (!WebMethod.ISNetWorkConnected())
            {
                ShowErrorResult(AppContext.GetString("FormSetPersonalNetworkNoConnected"));
                Invoke(new EventHandler(delegate
                {
                    btn_Save.Enabled = true;
                }));
                IsDoSetting = false;
                return;
            }
            Context.ShowToast(AppContext.GetString("FormToastSetting"));
            ContactPerson person = (ContactPerson)contact;
            // Only the device write decides which message is shown. The upload result is just
            // logged, so a failed upload still reports success.
            if (Context.SetContactPersonInfo(person.name, person.phone))
            {
                bool res = Context.mWebApi.UploadContactPerson(Context.mUserDevInfo.userid, person.name, person.phone);

                if (res == false)
                {
                    Context.mLoger.log.Error("[Upload Contact Person] Failed in Update to Server");
                }
                else
                {
                    Context.mLoger.log.Info("[Upload Contact Person] Successed in Update to Server");
                }
                Context.ShowMessage(AppContext.GetString("FormSetPersonalInfoSetSuccess"), MessageBoxButtons.OK, "", AppContext.GetString("FormSleepSettingOK"));

            }
            else
            {
                Context.ShowMessage(AppContext.GetString("FormSetPersonalInfoSetFail"), MessageBoxButtons.OK, "", AppContext.GetString("FormSleepSettingOK"));
            }
            // These cleanup steps run after both success and failure. The flag is cleared last,
            // after the switch back to FormMain.
            Context.CloseToast();
            ResetErrorPanel();
            Invoke(new EventHandler(delegate
            {
                btn_Save.Enabled = true;
            }));
            Context.ShowForm("FormMain");
            IsDoSetting = false;
        }
        /// <summary>
        /// Stores both values under the ContactPerson section of Config.ini in the startup folder.
        /// Failures are logged and not rethrown.
        /// </summary>
        private void WriteContactPersonInfo(string username, string telephone)
        {
            try
            {
                string iniPath = Application.StartupPath + "\\Config.ini";
                IniHelper iniHelper = new IniHelper(iniPath);
                iniHelper.WriteIni("ContactPerson", "Name", username);
                iniHelper.WriteIni("ContactPerson", "Telephone", telephone);
            }
            catch (Exception ex)
            {
                Context.mLoger.log.Info("[Set Contact Person Info] Failed Write Info to ini :" + ex.Message);
            }
        }
        /// <summary>
        /// If the file is missing or reading throws, the ref arguments keep whatever values the
        /// caller passed in.
        /// </summary>
        private void ReadContactPersonInfo(ref string name, ref string telephone)
        {
            try
            {
                string iniPath = Application.StartupPath + "\\Config.ini";
                IniHelper iniHelper = new IniHelper(iniPath);
                if (System.IO.File.Exists(iniPath))
                {
                    name = iniHelper.ReadIni("ContactPerson", "Name");
                    telephone = iniHelper.ReadIni("ContactPerson", "Telephone");

                    Context.mLoger.log.Debug("[Read Contact Person Info] Successed");

                }
            }
            catch (Exception ex)
            {
                Context.mLoger.log.Debug("[Read Contact Person Info] Failed : " + ex.Message);
            }
        }


        /// <summary>
        /// Each failing check shows its banner text and returns without starting a thread.
        /// </summary>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Application.DoEvents();
            AppContext.AppLoger.log.Debug("[Set ContactPerson][Click] " + ((Control)sender).Name);

            if (IsDoSetting)
            {
                return;
            }

            if (!Context.IsDeviceOk)
            {
                ShowErrorResult(AppContext.GetString("FormSetPersonalInfoDevOffLine"));
                return;
            }


            if (!WebMethod.ISNetWorkConnected())
            {

                ShowErrorResult(AppContext.GetString("FormSetTargetBadNetwork"));
                return;
            }
            if (!DoFormatCheck())
            {
                return;
            }

            // The checks ran on trimmed text, and the trimmed text is what gets written and
            // uploaded.
            ContactPerson contact = new ContactPerson();
            contact.name = textBox_Name.Text.Trim();
            contact.phone = textBox_Tele.Text.Trim();

            // The flag and the disabled button are set before the thread starts, so a quick second
            // click is rejected.
            IsDoSetting = true;
            this.btn_Save.Enabled = false;

            // The contact travels as the thread's object argument and is cast back in
            // ContactSaveThread.
            Thread thrContactSet = new Thread(new ParameterizedThreadStart(ContactSaveThread));
            thrContactSet.Start(contact);

        }

        /// <summary>
        /// The banner is hidden so a stale error does not show on the next visit; nothing is saved.
        /// </summary>
        private void btn_Back_Click(object sender, EventArgs e)
        {
            panel_Error.Visible = false;
            Context.ShowForm("FormMain");
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
        }


        private void FormSetContactPerson_Load(object sender, EventArgs e)
        {
            // NetworkAvailabilityChanged is a static event that can be raised off the UI thread,
            // which is why the handler uses Invoke.
            NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);
        }
        private void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            // The banner is hidden only if it still shows that exact translated text, so other
            // error messages stay visible when the network returns.
            if (this.Visible == true && e.IsAvailable && lab_ErrorInfo.Visible && lab_ErrorInfo.Text == AppContext.GetString("FormSetTargetBadNetwork"))
            {
                this.Invoke(new EventHandler(delegate
                {
                    panel_Error.Visible = false;
                }));
            }
        }

        /// <summary>
        /// 设置界面的语言
        /// </summary>
        private void InitLang()
        {
            lab_Title.Text = AppContext.GetString("FormSetContactPersonlab_Title");
            labInfo_Name.Text = AppContext.GetString("FormSetContactPersonlabInfo_Name");
            labInfo_Tele.Text = AppContext.GetString("FormSetContactPersonlabInfo_Tele");
            labInfo_Info.Text = AppContext.GetString("FormSetContactPersonlabInfo_Info");
            textBox_Name.PlaceholderText = AppContext.GetString("FormSetContactPersonTxb_Name");
            // The phone box's placeholder is cleared rather than localized, which replaces the
            // designer's "<Input>".
            textBox_Tele.PlaceholderText = "";
            btn_Back.Text = AppContext.GetString("FormSetPersonalInfobtn_Back");
            btn_Save.Text = AppContext.GetString("FormSetPersonalInfobtn_Save");
            btn_Save.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Save.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            btn_Back.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Back.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");



        }


        /// <summary>
        /// Any edit in either box hides the banner. The name box also gets TextBoxKeyPressNum
        /// alongside the designer-wired textBox_Name_KeyPress, so both run on every key.
        /// </summary>
        private void InitTextBoxHandle()
        {
            this.textBox_Name.TextChanged += new EventHandler(TextBoxTextChanged);
            this.textBox_Tele.TextChanged += new EventHandler(TextBoxTextChanged);

            this.textBox_Name.KeyPress += new KeyPressEventHandler(TextBoxKeyPressNum);
        }

        private void TextBoxTextChanged(object sender, EventArgs e)
        {
            this.ResetErrorPanel();
        }

        /// <summary>
        /// Rejects, with a beep, the ASCII punctuation ranges 33–47, 58–64, 91–96 and 123–126, but
        /// lets backspace (8) and '.' (46) through first. For example, '@' (64) is blocked, while
        /// letters, digits and non-ASCII characters pass.
        /// </summary>
        private void TextBoxKeyPressNum(object sender, KeyPressEventArgs e)
        {
            int keyChar = e.KeyChar;
            if (e.KeyChar == (char)8)
            {
                e.Handled = false;
                return;
            }
            if (e.KeyChar == (char)46)
            {
                e.Handled = false;
                return;
            }
            else if ((keyChar >= 33 && keyChar <= 47) || (keyChar >= 58 && keyChar <= 64) || (keyChar >= 123 && keyChar <= 126) || (keyChar >= 91 && keyChar <= 96))
            {
                e.Handled = true;
                System.Media.SystemSounds.Beep.Play();
            }
        }

        private void textBox_Name_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Space (32) falls outside every range in TextBoxKeyPressNum, so that handler leaves
            // Handled as set here and the space stays blocked.
            if (e.KeyChar == (char)32)
            {
                e.Handled = true;
                System.Media.SystemSounds.Beep.Play();
            }

        }

        /// <summary>
        /// Writing the text raises TextChanged, which also hides any leftover banner.
        /// </summary>
        private void FormSetContactPerson_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                if (Context.mContactPerson != null)
                {
                    textBox_Name.Text = Context.mContactPerson.name;
                    textBox_Tele.Text = Context.mContactPerson.phone;
                }
                else
                {
                    // Without this, unsaved text from an earlier visit would stay in the boxes.
                    textBox_Name.Text = string.Empty;
                    textBox_Tele.Text = string.Empty;
                }

                this.textBox_Name.BorderStyle = BorderStyle.FixedSingle;
                this.textBox_Tele.BorderStyle = BorderStyle.FixedSingle;
            }
        }
    }
}
