/*
 * Second step of registration, where the user enters the code sent to the phone. Each time the
 * form is shown, its Tag text "phone|code" supplies the number shown in lbl_Info and the code
 * expected back. A one-second timer counts down on btn_Back, which re-requests a code on a worker
 * thread when pressed. btn_Enter checks the agreement box and then the typed code before moving on
 * to FormRegister3 with the phone number. The mailbox radio switches to FormRegister4 and
 * btn_ComeBack returns to FormRegister1.
 */
using System;
using System.Drawing;
using System.Media;
using System.Net.NetworkInformation;
using System.Windows.Forms;

using Jalrorix.WebHelper;

namespace Jalrorix
{
    public partial class FormRegister2 : Form
    {
        private AppContext Context;
        private LogHelper AppLog;
        public delegate void DelegateRegister();
        /// <summary>
        /// Code the input must match; set from the Tag on each show and replaced by
        /// GetVerificationCode after a resend.
        /// </summary>
        private string verificationCode = String.Empty;
        /// <summary>
        /// True after switching to the mailbox form, so that showing this form again keeps the
        /// running count instead of restarting it at 59.
        /// </summary>
        private bool isMail;
        /// <summary>
        /// Seconds still to wait before a resend is allowed; time_Tick displays it and then
        /// decrements it.
        /// </summary>
        private int count = 59;

        public FormRegister2(AppContext context)
        {
            try
            {
                Context = context;
                AppLog = Context.mLoger;
                InitializeComponent();
                // Makes the Enter key act as a click on btn_Enter.
                this.AcceptButton = this.btn_Enter;
                NetworkChange.NetworkAvailabilityChanged += NetworkChange_NetworkAvailabilityChanged;
            }
            catch (Exception e)
            {
                AppLog.log.Error("[Register] Telephone Page2 Init Exception : " + e.Message);
            }
        }

        /// <summary>
        /// NetworkChange events can come from a thread other than the UI thread, so the label is
        /// hidden through Invoke. Only the bad-network message is cleared when the connection
        /// returns; any other error stays.
        /// </summary>
        private void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            if (Visible && e.IsAvailable && lab_Error.Visible 
                && (lab_Error.Text == AppContext.GetString("FormRegisterBadNetWork")))
            {
                this.Invoke((EventHandler)delegate { lab_Error.Visible = false; });
            }
        }

        private void SetTextBoxsPlaceHolderText()
        {
            this.txb_ValidateCode.Text = String.Empty;
            this.txb_ValidateCode.PlaceholderText = AppContext.GetString("FormRegister1txb_ValidateCode");         
        }

        /// <summary>
        /// Any edit to the code clears the error shown from the last check.
        /// </summary>
        private void TextBoxTextChanged(object sender, EventArgs e)
        {
            this.SetErrorLab("", false);
        }

        /// <summary>
        /// Called from Load, which runs once, so each handler is attached only once.
        /// </summary>
        private void InitTextBoxEventHander()
        {
            this.txb_ValidateCode.TextChanged += new EventHandler(TextBoxTextChanged);
            this.txb_ValidateCode.KeyPress += new KeyPressEventHandler(TextBoxKeyPressNum);

        }

        private void TextBoxKeyPressNum(object sender, KeyPressEventArgs e)
        {
            // 48 to 57 are the characters '0' to '9' and 8 is backspace; every other key is
            // swallowed and beeps.
            if ((e.KeyChar < 48 || e.KeyChar > 57) && e.KeyChar != 8)//数字和删除键都能输入
            {
                e.Handled = true;
                System.Media.SystemSounds.Beep.Play();
            }
        }

        private void InitLang()
        {
            this.lab_Title.Text = AppContext.GetString("FormRegisterlab_Info");
            this.ckb_Agree.Text = AppContext.GetString("FormRegistercheckBox_Agree");
            this.linkLab_License.Text = AppContext.GetString("FormRegisterlinkLab_License");
            this.lab_Error.Text = String.Empty;
            // The phone number is not known until the form is shown, so the placeholder is filled
            // with an empty string here and again in VisibleChanged.
            lbl_Info.Text = String.Format(AppContext.GetString("FormRegister1lbl_Info"), String.Empty);
            lbl_RegTelephone.Text = AppContext.GetString("FormRegister1lbl_telephone");
            lbl_RegMailbox.Text = AppContext.GetString("FormRegister1lbl_mailbox");
            this.btn_Back.Text = AppContext.GetString("FormRegisterbtn_VerificationCode") + "（60）";
            this.btn_Back.NormalImage = AppContext.GetImage("ButtonForgetPwd");
            this.btn_Back.HoverImage = AppContext.GetImage("ButtonForgetPwd_MouseOver");

            this.btn_Enter.Text = AppContext.GetString("FormRegisterbtn_Confirm");
            this.btn_Enter.NormalImage = AppContext.GetImage("ButtonForgetPwd");
            this.btn_Enter.HoverImage = AppContext.GetImage("ButtonForgetPwd_MouseOver");

            this.btn_ComeBack.Text = AppContext.GetString("FormRegisterbtn_Back");
            this.btn_ComeBack.NormalImage = AppContext.GetImage("ButtonForgetPwd");
            this.btn_ComeBack.HoverImage = AppContext.GetImage("ButtonForgetPwd_MouseOver");

            this.btn_Enter.ForeColor = Color.White;
            this.btn_Back.ForeColor = Color.White;
            this.btn_ComeBack.ForeColor = Color.White;
        }

        private bool CheckLicense()
        {
            if (this.ckb_Agree.Checked)
                return true;
            SetErrorLab(AppContext.GetString("FormRegisterUnCheckLicense"), true);
            return false;
        }

        public delegate void DelegateSetErrorLab(string ErrMsg, bool Visable);

        /// <summary>
        /// Re-calls itself on the UI thread when reached from a worker thread, then sets text and
        /// visibility there.
        /// </summary>
        private void SetErrorLab(string ErrMsg, bool IsVisable)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DelegateSetErrorLab(SetErrorLab), new object[] { ErrMsg, IsVisable });
                return;
            }
            this.lab_Error.Text = ErrMsg;
            this.lab_Error.Visible = IsVisable;
        }

        private bool CheckCode()
        {
            if (String.IsNullOrEmpty(this.txb_ValidateCode.Text.Trim()))
            {
                SetErrorLab(AppContext.GetString("FormRegisterVerificationCodeEmpty"), true);
                return false;
            }
            // Both sides are trimmed input against the stored code, compared as exact strings.
            if (verificationCode != this.txb_ValidateCode.Text.Trim())
            {
                SetErrorLab(AppContext.GetString("FormRegisterVerificationCodeError"), true);
                return false;
            }
            return true;
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            // Starting at 60 gives 61 ticks: the button shows 60 down to 0, and after the tick
            // that shows 0 the count is -1, so the plain text returns and the button is enabled
            // again.
            count = 60;
            AppLog.log.Info("[Resgister] Get Verification Code Again");
            SetErrorLab("", false);
            // The request runs off the UI thread so the form stays responsive; the countdown
            // starts at once, whether or not the request succeeds.
            new System.Threading.Thread(GetVerificationCodeAgainThread).Start();
            this.time.Enabled = true;
            this.btn_Back.Enabled = false;
        }

        private void GetVerificationCodeAgainThread()
        {
            if (!GetVerificationCodeAgain())
            {
                this.Invoke((EventHandler)delegate { SetErrorLab(Context.ErrMessage, true); });
            }
        }
        /// <summary>
        /// Tag holds "phone|code"; only the phone part is sent, and the code returned through ref
        /// replaces verificationCode, so CheckCode then compares against the new one.
        /// </summary>
        private bool GetVerificationCodeAgain()
        {
            string phone = this.Tag.ToString().Split(new char[] { '|' })[0];
            AppLog.log.Debug("[Register] Get Verification Code Again : " + phone);
            return Context.GetVerificationCode(phone, ref verificationCode);
        }
        private void linkLab_License_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            linkLab_License.Focus();
            WebMethod.OpenWebBrowser(WebMethod.IpAddressHeadr + "/footer/protocolHelper_new");
        }

        /// <summary>
        /// The number is drawn before the decrement, so a count of N shows N, N-1, ... 0 over N+1
        /// ticks before the timer stops.
        /// </summary>
        private void time_Tick(object sender, EventArgs e)
        {
            this.btn_Back.Text = AppContext.GetString("FormRegisterbtn_VerificationCode") + "（" + count + "）";
            count--;
            if (count < 0)
            {
                this.btn_Back.Text = AppContext.GetString("FormRegisterbtn_VerificationCode");
                this.btn_Back.Enabled = true;
                this.time.Enabled = false;
            }
        }

        private void btn_Enter_Click(object sender, EventArgs e)
        {
            AppLog.log.Info("[Resgister] Telephone Page2 Check Verification Code Begin");
            SetErrorLab("", false);
            // The agreement is checked first, so with the box unticked the code is not compared
            // and only the licence error shows.
            if (!CheckLicense())
                return;
            if (!CheckCode()) 
                return;
            Context.ShowForm("FormRegister3", this.Tag.ToString().Split(new char[] { '|' })[0]);
        }

        private void FormRegister2_Load(object sender, EventArgs e)
        {
            try
            {
                InitLang();
                InitTextBoxEventHander();
                SetTextBoxsPlaceHolderText();
                this.ckb_Agree.Checked = true;
            }
            catch (Exception ex)
            {
                AppLog.log.Error("[Resgister] Telephone Page2 Load Exception : " + ex.Message);
            }
        }

        /// <summary>
        /// Runs on every show, not just the first: it clears the input, reloads phone and code from
        /// Tag and restarts the countdown. For a Tag of "X|Y", lbl_Info shows X and Y becomes the
        /// expected code. A Tag without '|' throws at the [1] index; the catch logs it and the
        /// button and timer lines below are skipped.
        /// </summary>
        private void FormRegister2_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.Visible)
                {
                    this.txb_ValidateCode.Focus();
                    this.txb_ValidateCode.Text = string.Empty;
                    lbl_Info.Text = String.Format(AppContext.GetString("FormRegister1lbl_Info"), this.Tag.ToString().Split(new char[] { '|' })[0]);
                    verificationCode = this.Tag.ToString().Split(new char[] { '|' })[1];
                    btn_Back.Enabled = false;
                    // When returning from the mailbox form the timer was never stopped, so the
                    // count keeps its current value.
                    if(!isMail)
                        count = 59;
                    this.time.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                AppLog.log.Error("[Register] Telephone Page2 VisibleChanged Exception : " + ex.Message);
            }
        }

        private void radioMailbox_Click(object sender, EventArgs e)
        {
            isMail = true;
            SetErrorLab("", false);
            Context.ShowForm("FormRegister4");
            // Sets the Tag of whatever Context.mCurrentForm is after the switch to "2".
            Context.mCurrentForm.Tag = "2";
        }

        private void btn_ComeBack_Click(object sender, EventArgs e)
        {
            isMail = false;
            // Stopping the timer and restoring the "(60)" text leaves the button as InitLang set
            // it; the next show restarts the count through VisibleChanged.
            time.Enabled = false;
            btn_Back.Text = AppContext.GetString("FormRegisterbtn_VerificationCode") + "（60）";
            SetErrorLab("", false);
            Context.ShowForm("FormRegister1");
        }
    }
}
