/*
 * Runs a forgot-password screen: the user picks email or phone recovery, enters an address or
 * number, and asks the web API to send a new password. The isMail field holds the chosen mode. The
 * picture-box radio clicks and ResetFormText set it, and the Send handler copies it before
 * starting a worker thread. Input is checked on the UI thread, and the request and reply parsing
 * run on the worker. Every UI change after that goes back through Invoke. Success opens a
 * confirmation form through the shared AppContext, and failure shows a localized message in
 * lab_ErrorInfo.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Jalrorix.WebHelper;
using System.Threading;

namespace Jalrorix
{
    public partial class FormForgetPassword : Form
    {
        private AppContext Context;//记录 app.context 的引用，以供修改user 用
        /// <summary>
        /// Read only by btn_SendEmail_Click, which copies it into a local before the worker starts.
        /// </summary>
        private bool isMail;//表示用户 输入的注册信息是 邮箱还是 电话 true:邮箱 false:电话

        /// <summary>
        /// 重置FormForgetPassword的界面文本，并带入邮箱或电话
        /// </summary>
        /// <param name="email"></param>
        public void ResetFormText(string email)
        {
            // Invoke runs the block on the UI thread, so this method can be called from any
            // thread. It waits until the block has finished.
            this.Invoke(new EventHandler(delegate
            {
                //把最后打开的登录界面的邮箱捎带过来。
                textBox_Email.Text = email;
                // InitLang must run before the mode checks because it resets the radios and
                // lab_Info to email mode. Run after them, it would undo phone mode.
                InitLang();//也刷新下界面 啥的，确认对语言栏中的语言已经 修改好了 并生效了 ；
                if (FormatCheck.ValidateMail(email))//输入邮箱时 radioMail, box_text [forget password] 高亮显示; 
                {
                    //设置用户注册的方式 即 根据邮箱 找回密码；
                    lab_Info.Text = AppContext.GetString("FormForgetPasswordlab_Info");
                    radioMail.Image = AppContext.GetImage("RadioChecked");
                    radioTel.Image = AppContext.GetImage("RadioUnCheck");
                    textBox_Email.PlaceholderText = AppContext.GetString("FormForgetPasswordlab_Mail");
                    isMail = true;
                }
                else if (FormatCheck.ValidateTelePhoneNumber(email))//若非 邮箱格式[不高亮] 并检查是否是 电话格式[高亮]： 支持用户输入
                {
                    //根据 手机号码 找回密码 
                    lab_Info.Text = AppContext.GetString("FormForgetPasswordlab_Info2");
                    radioTel.Image = AppContext.GetImage("RadioChecked");
                    radioMail.Image = AppContext.GetImage("RadioUnCheck");
                    textBox_Email.PlaceholderText = AppContext.GetString("FormForgetPasswordlab_Tele");
                    isMail = false;
                }
                else
                {
                    // Text that is neither a valid email nor a valid phone number falls back to
                    // email mode. InitLang has already set the radio images and lab_Info for that
                    // mode.
                    textBox_Email.PlaceholderText = AppContext.GetString("FormForgetPasswordlab_Mail");
                    isMail = true;
                }

                // Hides any error left from the last time this form was shown.
                lab_ErrorInfo.Visible = false;
            }));
        }

        public FormForgetPassword(AppContext context)
        {
            this.Context = context;
            InitializeComponent();

            // Pressing Enter anywhere on the form fires the Send handler.
            this.AcceptButton = btn_SendEmail;
        }

        //发送密码到邮箱中
        private void btn_SendEmail_Click(object sender, EventArgs e)
        {
            
            lab_ErrorInfo.Visible = false;
        

            // Trimmed here, so surrounding spaces never reach the web service. The worker thread
            // sends this value and the mode as they were when Send was pressed.
            bool isMail = this.isMail;
            string email = textBox_Email.Text.Trim();
            string errMessage = null; ;
            // Checks run in a fixed order: empty input, then connectivity, then format. An empty
            // field is reported as empty even when the network is down, and the error text follows
            // the mode, email or phone.
            if (email.Equals("") &&isMail)
            {
                errMessage = AppContext.GetString("FormForgetPasswordEmptyEmailError");
            }

            else if(email.Equals("")&&!isMail)
            {
                errMessage = AppContext.GetString("FormForgetPasswordEmptyTeleError");
            }
            else if (!WebHelper.WebMethod.ISNetWorkConnected())
            {
                errMessage = AppContext.GetString("FormForgetPasswordBadNetWork");
            }

            else if (isMail && !FormatCheck.ValidateMail(email))
            {
                errMessage = AppContext.GetString("FormForgetPasswordEmailFromatError");
            }

            else if (!isMail && !FormatCheck.ValidateTelePhoneNumber(email))
            {
                errMessage = AppContext.GetString("FormForgetPasswordTeleFromatError");
            }

            //errMessage！=null 时显示错误并返回；
            if (errMessage != null)
            {
             
                // Failed checks stop here, before any button is disabled or any thread is started.
                lab_ErrorInfo.Text = errMessage;
                lab_ErrorInfo.Visible = true;
                return;
            }

            // Both buttons are disabled before the worker starts and stay so until the reply is
            // handled, so Send cannot start a second request and Back cannot leave while one runs.
            btn_SendEmail.Enabled = false;
            btn_Back.Enabled = false;
            // Every exit from the worker reaches the Invoke at its end, which restores this cursor
            // and the buttons.
            this.Cursor = Cursors.WaitCursor;

            //使用新线程 运行
            new Thread(new ThreadStart(delegate()
            {
                // The request runs on a worker thread, so UI changes go through Invoke.

                WebHelper.WebMethod webApi = Context.mWebApi;
                // webApi.GetJsonData gives a token on success and null on failure. After a
                // failure, GetErrCode supplies the reason.
                WebHelper.HttpResult httpResult;
                // isMail picks the endpoint. The success screen and error texts below follow the
                // same value.
                if(isMail) 
                    httpResult = webApi.RequestSendPassword(email);
                else
                    httpResult = webApi.RequestSendPasswordbyTele(email);
                Context.mLoger.log.Debug("[Requset Send Password] " + httpResult.Html);

                // The outcome is chosen from the token alone. The HTML was only logged above.
                Newtonsoft.Json.Linq.JToken token = webApi.GetJsonData(httpResult);
                //对 token的结果进行不同的处理：
                if(token !=null && isMail )
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        Context.ShowForm("FormSendPassSuccess");
                    }));
                }
                else if(token != null && !isMail)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        Context.ShowForm("FormSendPassSuccessTele");
                    }));
                }
                else if (token == null)
                {
                    //根据错误信息 修改errMessage ；
                    string errorCode = webApi.GetErrCode();
                    // The compared codes include their surrounding quote characters, so the error
                    // code is matched as quoted text. Each code is accepted only in its own mode.
                    // Anything else gets the generic failure text.
                    if (errorCode != null && errorCode.Equals(WebHelper.WebMethod.ERR_NOCONNECTION))
                    {
                        errMessage = AppContext.GetString("FormForgetPasswordBadNetWork");//网络状态出现异常
                  
                    } 
                    else if ( isMail && errorCode != null && errorCode.Equals("\"0110\""))
                    {
                        errMessage = AppContext.GetString("FormForgetPasswordUnRegisterEmail");//输入的邮箱没有被注册
                    }
                    else if (!isMail && errorCode != null && errorCode.Equals("\"0141\""))
                    {
                        errMessage = AppContext.GetString("FormForgetPasswordUnRegisterTele");//输入的手机号码 没有被注册
                    }
                    else
                    {
                        errMessage = AppContext.GetString("FormForgetPasswordSendPasswordFail");//密码发送失败，请稍后再试
                    }
                }
                //若errMessage 不为null 则输出 errMessage；
                this.Invoke(new EventHandler(delegate
                {
                    // errMessage is shared with the closure. It is still null on success, because
                    // failed checks returned earlier, so this block then only re-enables the
                    // controls. Invoke waits for each block, so on success ShowForm has already
                    // run by this point.
                    btn_SendEmail.Enabled = true;
                    btn_Back.Enabled = true;
                    this.Cursor = Cursors.Arrow;
                    if (errMessage != null)
                    {
                        lab_ErrorInfo.Text = errMessage;
                        lab_ErrorInfo.Visible = true;
                    }

                }));



            })).Start();
        }

        /// <summary>
        /// Loads the localized texts and images, and puts the radio pictures in email-checked
        /// state. It does not change isMail itself, so callers must set the mode afterwards.
        /// </summary>
        private void InitLang()
        {
            lab_Title.Text = AppContext.GetString("FormForgetPasswordlab_Title");
            btn_SendEmail.Text = AppContext.GetString("FormForgetPasswordbtn_SendEmail");
            btn_Back.Text = AppContext.GetString("FormForgetPasswordbtn_Back");
            lab_Info.Text = AppContext.GetString("FormForgetPasswordlab_Info");
            lbl_GePwdByTel.Text = AppContext.GetString("FormForgetPasswordlab_GetPwdByTel");
            lbl_GetPwdByMail.Text = AppContext.GetString("FormForgetPasswordlab_GetPwdByMail");
            radioMail.Image = AppContext.GetImage("RadioChecked");
            radioTel.Image = AppContext.GetImage("RadioUnCheck");
            // Both buttons use the same normal and hover images and differ only in text.
            btn_SendEmail.NormalImage = AppContext.GetImage("ButtonForgetPwd");
            btn_SendEmail.HoverImage = AppContext.GetImage("ButtonForgetPwd_MouseOver");
            btn_Back.NormalImage = AppContext.GetImage("ButtonForgetPwd");
            btn_Back.HoverImage = AppContext.GetImage("ButtonForgetPwd_MouseOver");
            btn_SendEmail.ForeColor = Color.White;
            btn_Back.ForeColor = Color.White;

 
        }

        private void FormForgetPassword_Load(object sender, EventArgs e)
        {
            // The TextChanged handler is attached on Load rather than in the designer code.
            textBox_Email.TextChanged += new EventHandler(this.OnTextBox_EmailTextChange);
        }

        /// <summary>
        /// Hides the error as soon as the text is edited. This also fires when a radio click clears
        /// a non-empty box.
        /// </summary>
        private void OnTextBox_EmailTextChange(object sender, EventArgs e)
        {
            lab_ErrorInfo.Visible = false;
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            // Set before ShowForm so the login form gets the flag when it is shown.
            Context.KeepUserName = true;
            Context.ShowForm("FormLogin");

        }
        //切换找回方式 + 高亮模式需要的相应事件：
        private void radioMail_Click(object sender, EventArgs e)
        {
            lab_Info.Text = AppContext.GetString("FormForgetPasswordlab_Info");
            radioMail.Image = AppContext.GetImage("RadioChecked");
            radioTel.Image = AppContext.GetImage("RadioUnCheck");
            textBox_Email.PlaceholderText = AppContext.GetString("FormForgetPasswordlab_Mail");
            // Clearing the box keeps an entry made in one mode from being sent in the other.
            textBox_Email.Text = string.Empty;
            textBox_Email.Focus();
            // The mode changes only here, in radioTel_Click and in ResetFormText. The Send handler
            // reads it at click time.
            isMail = true;
        }

        private void radioTel_Click(object sender, EventArgs e)
        {
            lab_Info.Text = AppContext.GetString("FormForgetPasswordlab_Info2");
            radioTel.Image = AppContext.GetImage("RadioChecked");
            radioMail.Image = AppContext.GetImage("RadioUnCheck");
            textBox_Email.PlaceholderText = AppContext.GetString("FormForgetPasswordlab_Tele");
            textBox_Email.Text = string.Empty;
            textBox_Email.Focus();
            isMail = false;
        }
    }
}
