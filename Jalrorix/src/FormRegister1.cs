/*
 * Runs the first page of phone-number registration. The constructor takes the shared AppContext
 * and its logger, builds the controls, replaces their text with localized strings and subscribes
 * to network availability changes. Clicking next checks the agreement box, then the phone number.
 * If both pass, it starts a worker thread that asks the context for a verification code and then
 * shows FormRegister2 with the phone and code, or shows the context's error message. The red error
 * label is the form's single feedback channel: validation sets it, and edits, ticking the box and
 * navigation clear it.
 */
using System;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;

namespace Jalrorix
{
    public partial class FormRegister1 : Form
    {
        public delegate void DelegateRegister();
        public delegate void DelegateSetErrorLab(string ErrMsg, bool Visable);
        AppContext Context;
        LogHelper AppLog;
        /// <summary>
        /// Filled by reference through GetVerificationCode and then passed on to the next form
        /// after the phone number.
        /// </summary>
        string verificationCode = "";

        public FormRegister1(AppContext context)
        {
            Context = context;
            AppLog = Context.mLoger;
            InitializeComponent();
            // Lets the Enter key run btn_Enter_Click just as a click does.
            this.AcceptButton = this.btn_Enter;
            InitLang();
            // This event can arrive off the UI thread, so the handler marshals its label change
            // through Invoke.
            NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);
        }

        private void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            if (this.Visible)
            {
                if (e.IsAvailable == true)
                //有网络
                {
                    // Hides the label only when it shows the bad-network message, so validation
                    // errors stay visible when the network returns.
                    if (this.lab_Error.Visible && this.lab_Error.Text == AppContext.GetString("FormRegisterBadNetWork"))
                        this.Invoke(new EventHandler(delegate { lab_Error.Visible = false; }));
                }
            }
        }

        #region 调用WebAPI接口

        /// <summary>
        /// 按手机号注册步骤二，发送验证码
        /// </summary>
        private void GetVerificationCodeThread()
        {
            // Runs on the worker thread, so the phone text is read through Invoke. For example,
            // phone "12345678901" and code "4321" are sent as "12345678901|4321".
            if (GetVerificationCode(ref this.verificationCode) == true)
            {
                string tele = (string)this.Invoke(new Func<string>(() => this.txb_EnterAccount.Text.Trim()));
                Context.ShowForm("FormRegister2", tele + "|" + verificationCode);
            }
            else
            {
                // On failure, shows whatever message the context left in ErrMessage.
                this.Invoke(new EventHandler(delegate { SetErrorLab(Context.ErrMessage, true); }));
            }
        }

        bool GetVerificationCode(ref string verificationCode)
        {
            // Runs on the worker thread, so the text box is read on the UI thread.
            string strPhoneNumber = (string)this.Invoke(new Func<string>(() => this.txb_EnterAccount.Text.Trim()));
            AppLog.log.Debug("[Get Verification Code] " + strPhoneNumber);
            return Context.GetVerificationCode(strPhoneNumber, ref verificationCode);
        }
        #endregion


        #region 设置触发事件

        /// <summary>
        /// When called from another thread, it re-enters itself on the UI thread and returns, so
        /// the label is only touched on its owning thread.
        /// </summary>
        private void SetErrorLab(string ErrMsg, bool IsVisable)
        {
            if (this.InvokeRequired == true)
            {
                this.Invoke(new DelegateSetErrorLab(SetErrorLab), ErrMsg, IsVisable);
                return;
            }
            this.lab_Error.Text = ErrMsg;
            this.lab_Error.Visible = IsVisable;
        }

        /// <summary>
        /// 设置输入框的PlaceHolder
        /// </summary>
        void SetTextBoxsPlaceHolderText()
        {
            // Clears the "<Input>" placeholder that the designer set, as well as any leftover
            // text.
            this.txb_EnterAccount.Text = string.Empty;
            this.txb_EnterAccount.PlaceholderText = string.Empty;
        }

        /// <summary>
        /// 添加各输入框的输入验证Event
        /// </summary>
        void InitTextBoxEventHander()
        {
            // Called from Load. Any edit clears the error, and key presses are filtered down to
            // digits.
            this.txb_EnterAccount.TextChanged += new EventHandler(TextBoxTextChanged);
            this.txb_EnterAccount.KeyPress += new KeyPressEventHandler(TextBoxKeyPressNum);
        }

        /// <summary>
        /// TextBox 系统输入检测
        /// </summary>
        private void TextBoxTextChanged(object sender, EventArgs e)
        {
            SetErrorLab("", false);
        }

        private void TextBoxKeyPressNum(object sender, KeyPressEventArgs e)
        {
            // Only '0' to '9' and backspace (char 8) pass. A key such as 'a' is swallowed and a
            // beep plays.
            if (e.KeyChar < '0' || e.KeyChar > '9')
                if (e.KeyChar != 8)
                {
                    e.Handled = true;
                    System.Media.SystemSounds.Beep.Play();
                }
        }

        private void TextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            // Swallows a space with a beep and lets every other key through.
            if (e.KeyChar == ' ')
            {
                e.Handled = true;
                System.Media.SystemSounds.Beep.Play();
            }
        }

        #endregion

        private void InitLang()
        {
            // Overrides the designer's fixed texts with localized strings. The button images come
            // from AppContext as well.
            this.lab_Title.Text = AppContext.GetString("FormRegisterlab_Info");
            this.ckb_Agree.Text = AppContext.GetString("FormRegistercheckBox_Agree");
            this.linkLab_License.Text = AppContext.GetString("FormRegisterlinkLab_License");
            this.lab_Error.Text = String.Empty;
            this.lbl_RegTelephone.Text = AppContext.GetString("FormRegister1lbl_telephone");
            this.lbl_RegMailbox.Text = AppContext.GetString("FormRegister1lbl_mailbox");
            this.lbl_EnterAccount.Text = AppContext.GetString("FormRegisterlbl_EnterAccount");
            this.btn_Back.Text = AppContext.GetString("FormRegisterbtn_Back");
            this.btn_Enter.Text = AppContext.GetString("FormRegisterbtn_NextStep");
            this.btn_Back.NormalImage = AppContext.GetImage("ButtonMid");
            this.btn_Back.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            this.btn_Enter.NormalImage = AppContext.GetImage("ButtonMid");
            this.btn_Enter.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            this.btn_Enter.ForeColor = Color.White;
            this.btn_Back.ForeColor = Color.White;
        }

        private bool CheckPhoneNumber()
        {
            // An empty value after trimming gets its own message. Otherwise the number is accepted
            // if either FormatCheck validator accepts it. The designer caps input at 11
            // characters.
            if (string.IsNullOrEmpty(this.txb_EnterAccount.Text.Trim()))
            {
                //手机号码不可为空
                SetErrorLab(AppContext.GetString("FormRegisterPhoneNumerEmpty"), true);
                return false;
            }
            else if (!(FormatCheck.ValidateTelePhoneNumber(this.txb_EnterAccount.Text.Trim()) || FormatCheck.ValidateTelePhoneNumber2(this.txb_EnterAccount.Text.Trim())))
            {
                SetErrorLab(AppContext.GetString("FormRegisterPhoneNumberError"), true);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查是否有勾选用户协议
        /// </summary>
        /// <returns></returns>
        bool CheckLicense()
        {
            // btn_Enter_Click calls this first, so an unticked box is reported before any
            // phone-number error.
            if (ckb_Agree.Checked)
                return true;
            else
            {
                SetErrorLab(AppContext.GetString("FormRegisterUnCheckLicense"), true);
                return false;
            }
        }

        #region 各种控件的应用
        private void btn_Back_Click(object sender, EventArgs e)
        {
            AppLog.log.Info("[Resgister][Click] " + ((Control)sender).Name);
            // Resets the error, the phone number and the agreement box, so the page starts clean
            // the next time it is shown.
            SetErrorLab("", false);
            this.txb_EnterAccount.Text = string.Empty;
            ckb_Agree.CheckState = CheckState.Checked;
            Context.ShowForm("FormStart");
        }

        private void linkLab_License_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            linkLab_License.Focus();
            // The address is the WebHelper base address plus a fixed path.
            WebHelper.WebMethod.OpenWebBrowser(WebHelper.WebMethod.IpAddressHeadr + "/footer/protocolHelper_new");
        }

        private void radioMailbox_Click(object sender, EventArgs e)
        {
            SetErrorLab("", false);
            Context.ShowForm("FormRegister4");
            // The tag is set after ShowForm, on whichever form Context.mCurrentForm refers to at
            // that moment.
            this.Context.mCurrentForm.Tag = "1";
        }

        private void btn_Enter_Click(object sender, EventArgs e)
        {
            AppLog.log.Info("[Resgister][Click] " + ((Control)sender).Name);
            SetErrorLab("", false);
            //检查是否有勾选用户协议
            if (!CheckLicense())
                return;
            //检查手机号码是否有效
            if (!CheckPhoneNumber())
                return;

            AppLog.log.Info("[Resgister] Telephone Page1 Get Verification Code Begin");
            //异步---获取手机验证码
            new Thread(GetVerificationCodeThread).Start();
        }

        private void ckb_Agree_CheckedChanged(object sender, EventArgs e)
        {
            // Only ticking the box clears the error. Unticking leaves the label as it is until the
            // next check.
            if (ckb_Agree.CheckState == CheckState.Checked)
                SetErrorLab("", false);
        }
        private void FormRegister1_Load(object sender, EventArgs e)
        {
            InitTextBoxEventHander();
            SetTextBoxsPlaceHolderText();
            // Load ticks the box again, matching the designer default and the reset in
            // btn_Back_Click.
            ckb_Agree.Checked = true;
        }

        private void FormRegister1_VisibleChanged(object sender, EventArgs e)
        {
            // Each time the form becomes visible, any phone number from an earlier visit is
            // cleared.
            if (this.Visible == true)
            {
                this.txb_EnterAccount.Text = string.Empty;
            }
        }

        #endregion
    }
}
