/*
 * Final step of telephone registration: it takes a nickname and password, checks them on the UI
 * thread, then registers on a worker thread. btn_Enter_Click runs CheckNickName and then
 * CheckPassword, disables the button and starts DoRegisterThread. That thread calls DoRegister,
 * which pairs the form's Tag (as the telephone number) with the trimmed box texts and passes them
 * to Context.RegisterTelephone. Success clears both boxes and shows "FormRegisterSuccess"; failure
 * shows Context.ErrMessage; the button is re-enabled either way. lab_Error is shared by
 * validation, text changes and the network handler, all through SetErrorLab or Invoke.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Jalrorix
{
    public partial class FormRegister3 : Form
    {
        public delegate void DelegateRegister();
        /// <summary>
        /// Has the same signature as SetErrorLab, so the method can hand itself to Invoke and run
        /// again on the UI thread.
        /// </summary>
        public delegate void DelegateSetErrorLab(string ErrMsg, bool Visable);

        #region Var
        /// <summary>
        /// Context provides the logger, localized strings and images, form switching, the
        /// registration call and the ErrMessage shown after a failed registration.
        /// </summary>
        AppContext Context;
        LogHelper AppLog;
        #endregion
        void SetErrorLab(string ErrMsg, bool IsVisable)
        {
            //當函式為非UI Thread時使用此方式去讓該method在UI Thread上面執行，因為其他執行續無法對UI操作
            if (this.InvokeRequired)
            {
                this.Invoke(new DelegateSetErrorLab(this.SetErrorLab), new Object[] { ErrMsg, IsVisable });
                return;
            }
            // Text and visibility always change together; callers hide the label by passing "" or
            // " " with false.
            this.lab_Error.Text = ErrMsg;
            this.lab_Error.Visible = IsVisable;
        }
        public FormRegister3(AppContext context)
        {
            try
            {
                // Context and AppLog are set before InitializeComponent, so a failure later in the
                // constructor can still be logged.
                Context = context;
                AppLog = Context.mLoger;
                InitializeComponent();
                // Pressing Enter anywhere on the form clicks btn_Enter and runs the full
                // validation path.
                this.AcceptButton = this.btn_Enter;
                InitLang();
                // NetworkAvailabilityChanged is raised off the UI thread, which is why its handler
                // uses Invoke to touch the label.
                System.Net.NetworkInformation.NetworkChange.NetworkAvailabilityChanged += NetworkChange_NetworkAvailabilityChanged;
            }
            catch (Exception ex)
            {
                AppLog.log.Info("[Resgister] Telephone Page3 Register Exception : " + ex.Message);
            }
        }
        private void NetworkChange_NetworkAvailabilityChanged(object sender, System.Net.NetworkInformation.NetworkAvailabilityEventArgs e)
        {
            if (this.Visible == false)
                return;
            // The label is hidden only when it shows exactly the bad-network message, so a
            // validation or server error stays on screen when the network returns.
            if ((e.IsAvailable == true) && (lab_Error.Visible == true) && (lab_Error.Text == AppContext.GetString("FormRegisterBadNetWork")))
            {
                this.Invoke(new EventHandler(delegate
                {
                    lab_Error.Visible = false;
                }));
            }
        }
        private void DoRegisterThread()
        {
            // Runs on a worker thread, so every control access below and in DoRegister is
            // marshalled with Invoke. Context.ShowForm is called directly from this thread.
            if (DoRegister() == true)
            {
                this.Invoke(new EventHandler(delegate
                {
                    txb_Nickname.Text = String.Empty;
                    txb_Password.Text = String.Empty;
                }));
                
                Context.ShowForm("FormRegisterSuccess");
            }
            else
                this.Invoke(new EventHandler(delegate
                {
                    SetErrorLab(Context.ErrMessage, true);
                }));
            // Runs after both branches, undoing the Enabled = false in btn_Enter_Click so the user
            // can try again after a failure.
            this.Invoke(new EventHandler(delegate
            {
                this.btn_Enter.Enabled = true;
            }));
        }
        bool DoRegister()
        {
            WebHelper.RegistTeleInfo RegInfo = new WebHelper.RegistTeleInfo();
            // The telephone number comes from the form's Tag, converted with ToString.
            RegInfo.telephone = this.Tag.ToString();
            // The text boxes are read on the UI thread.
            this.Invoke(new EventHandler(delegate
            {
                RegInfo.nickName = txb_Nickname.Text.Trim();
                RegInfo.password = txb_Password.Text.Trim();
            }));

            // Only the telephone and nickname are logged; the password is left out.
            AppLog.log.Debug("[Register Telephone] " + RegInfo.telephone + ", " + RegInfo.nickName);
            return Context.RegisterTelephone(RegInfo);
        }
        /// <summary>
        /// Clearing Text while the TextChanged handler is attached also hides the error label; the
        /// designer's "&lt;Input&gt;" placeholder is replaced by localized text.
        /// </summary>
        void SetTextBoxsPlaceHolderText()
        {
            this.txb_Nickname.Text = String.Empty;
            this.txb_Nickname.PlaceholderText = AppContext.GetString("FormRegister1txb_Nickname");
            this.txb_Password.Text = String.Empty;
            this.txb_Password.PlaceholderText = AppContext.GetString("FormRegister1txb_Password");
        }
        /// <summary>
        /// 文字方塊的KeyPress Event中，若包含底下函式，會先跳到該函式執行，再執行KeyPress的事件，
        /// 使用時注意若要使用KeyPress中的函式執行後不會繼續跑到底下函式執行，就用If來判斷
        /// </summary>
        #region EventHander

        private void InitTextBoxEventHander()
        {
            // Only the password box gets the key filter; nickname edits just clear the error.
            this.txb_Nickname.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            this.txb_Password.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxKeyPressNum);

        }
        //文字方塊文字改變時呼叫
        private void TextBoxTextChanged(object sender, EventArgs e)
        {
            SetErrorLab("", false);
        }
        //要能輸入數字
        private void TextBoxKeyPressNum(object sender, KeyPressEventArgs e)
        {
            // Rejects characters below '0', those from ':' to '@', and those above 'z'. For
            // example, '@' (between '9' and 'A') is refused, while '_' and '^' fall inside
            // 'A'..'z' and are accepted. Control characters such as Ctrl+V's are below '0' and
            // refused too, except backspace.
            if (e.KeyChar < '0' || (e.KeyChar > '9' && e.KeyChar < 'A' || e.KeyChar > 'z'))
            {
                if ((e.KeyChar != '\b')) //允許輸入退格鍵
                {
                    e.Handled = true;
                    System.Media.SystemSounds.Beep.Play();
                }
            }
        }
        //禁用一個或多個按鍵 e.Handled值設為true
        private void TextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ' ')
            {
                e.Handled = true;
                System.Media.SystemSounds.Beep.Play();
            }
        }
        #endregion
        private void InitLang()
        {
            // Localized strings replace the designer text, and lab_Error is emptied while it is
            // still hidden.
            this.lab_Title.Text = AppContext.GetString("FormRegisterlab_Info");
            this.lab_Error.Text = String.Empty;
            this.lbl_Info.Text = AppContext.GetString("FormRegister1lbl_Info1");
            this.lbl_RegTelephone.Text = AppContext.GetString("FormRegister1lbl_telephone");
            this.lbl_RegMailbox.Text = AppContext.GetString("FormRegister1lbl_mailbox");
            this.lbl_Nickname.Text = AppContext.GetString("FormRegister1lbl_Nickname");
            this.lbl_Password.Text = AppContext.GetString("FormRegister1lbl_Password");
            this.btn_Back.Text = AppContext.GetString("FormRegisterbtn_Back");
            this.btn_Enter.Text = AppContext.GetString("FormRegisterbtn_Confirm");

            this.btn_Back.NormalImage = AppContext.GetImage("ButtonMid");
            this.btn_Back.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            this.btn_Enter.NormalImage = AppContext.GetImage("ButtonMid");
            this.btn_Enter.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");

            this.btn_Enter.ForeColor = Color.White;
            this.btn_Back.ForeColor = Color.White;
        }
        private void FormRegister3_Load(object sender, EventArgs e)
        {
            try
            {
                // Handlers are attached first, so clearing the boxes in the next call already
                // fires TextBoxTextChanged.
                InitTextBoxEventHander();
                SetTextBoxsPlaceHolderText();
            }
            catch (Exception ex)
            {
                AppLog.log.Info("[Resgister] Telephone Page3 Register Load Exception : " + ex.Message);
            }
        }
        bool CheckNickName()
        {
            // Checks run in order and stop at the first failure. An empty trimmed text is reported
            // before length, so "   " gives the empty-name message, not the too-short one.
            if (txb_Nickname.Text.Trim().Equals(""))
            {
                SetErrorLab(AppContext.GetString("FormRegisterEmptyNickNameError"), true);
                return false;
            }
            else if ((txb_Nickname.Text.Trim().Length < 2) || (txb_Nickname.Text.Trim().Length > 12))
            {
                SetErrorLab(AppContext.GetString("FormRegisterNickNameTooShortErro"), true);
                return false;
            }
            else if (!FormatCheck.ValidateNickName(txb_Nickname.Text))
            {
                SetErrorLab(AppContext.GetString("FormRegisterNickNameFormatError"), true);
                return false;
            }
            else if (FormatCheck.boolNum(txb_Nickname.Text))
            {
                if (!FormatCheck.ValidateTelePhoneNumber(txb_Nickname.Text.Trim()) && !FormatCheck.ValidateTelePhoneNumber2(txb_Nickname.Text.Trim()))
                {
                    SetErrorLab(AppContext.GetString("FormRegisterNickNameAllNumError"), true);
                    return false;
                }
                else
                {
                    SetErrorLab(" ", false);
                    return true;
                }
            }
            else
            {
                SetErrorLab(" ", false);
                return true;
            }
        }
        bool CheckPassword()
        {
            if (txb_Password.Text.Trim().Equals(""))
            {
                SetErrorLab(AppContext.GetString("FormRegisterPassEmptyError"), true);
                return false;
            }
            else if (!FormatCheck.ValidatePassword(txb_Password.Text))
            {
                SetErrorLab(AppContext.GetString("FormRegisterPassFormatError"), true);
                return false;
            }
            else if ((txb_Password.Text.Length < 6) || (txb_Password.Text.Length > 15))
            {
                SetErrorLab(AppContext.GetString("FormRegisterPassTooShortError"), true);
                return false;
            }
            else
            {
                // On success the label is left visible showing a single space.
                SetErrorLab(" ", true);
                return true;
            }
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            // Both boxes are cleared so the next visit to this form starts empty.
            txb_Nickname.Text = String.Empty;
            txb_Password.Text = String.Empty;
            Context.ShowForm("FormStart");
        }
        private void radioMailbox_Click(object sender, EventArgs e)
        {
            SetErrorLab("", false);
            Context.ShowForm("FormRegister4");
            // Tag "3" is set on Context.mCurrentForm after ShowForm has run.
            Context.mCurrentForm.Tag = "3";
        }
        private void btn_Enter_Click(object sender, EventArgs e)
        {
            SetErrorLab("", false);

            //檢查暱稱
            if (!CheckNickName())
                return;

            //檢查密碼
            if (!CheckPassword())
                return;

            // Disabling the button keeps a second click or Enter press from starting another
            // registration while one is running.
            btn_Enter.Enabled = false;
            AppLog.log.Info("[Resgister] Telephone Page3 Register Begin");
            // A plain Thread is a foreground thread by default, so the process does not exit until
            // DoRegisterThread finishes.
            new Thread(DoRegisterThread).Start();
        }
    }
}
