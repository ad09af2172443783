using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Jalrorix
{
    /// <summary>
    /// Sign-in screen. The sign-in runs on a worker thread through Context.LoginServer, which shows
    /// FormShowLogin while it talks to the server; a failure comes back here with its message.
    /// </summary>
    public class FormLogin : Form
    {
        private AppContext Context;

        private System.ComponentModel.IContainer components = null;

        private Label lab_Title;

        private Label lab_UserName;

        private CTextBox txb_UserName;

        private Label lab_Password;

        private CTextBox txb_Password;

        private CCheckBox ckb_AutoLogin;

        private LinkLabel linkLab_ForgetPassword;

        private Label lab_Error;

        private CButton btn_Login;

        private CButton btn_Back;

        public delegate void DelegateSetErrorLab(string ErrMsg, bool Visable);

        public FormLogin(AppContext context)
        {
            Context = context;
            InitializeComponent();
            // Enter signs in.
            this.AcceptButton = this.btn_Login;
            InitLang();
        }

        private void SetErrorLab(string ErrMsg, bool IsVisable)
        {
            // DoLogin calls this from its worker thread. Invoke runs it on the UI thread and waits
            // for it.
            if (this.InvokeRequired)
            {
                this.Invoke(new DelegateSetErrorLab(SetErrorLab), new object[] { ErrMsg, IsVisable });
                return;
            }
            this.lab_Error.Text = ErrMsg;
            this.lab_Error.Visible = IsVisable;
        }

        private void InitLang()
        {
            this.lab_Title.Text = AppContext.GetString("FormLoginlab_Title");
            this.lab_UserName.Text = AppContext.GetString("FormLoginlab_UserName");
            this.lab_Password.Text = AppContext.GetString("FormLoginlab_Password");
            this.txb_UserName.PlaceholderText = AppContext.GetString("FormLogintxb_UserName");
            this.txb_Password.PlaceholderText = AppContext.GetString("FormLogintxb_Password");
            this.ckb_AutoLogin.Text = AppContext.GetString("FormLoginckb_AutoLogin");
            this.linkLab_ForgetPassword.Text = AppContext.GetString("FormLoginlinkLab_ForgetPassword");
            this.btn_Login.Text = AppContext.GetString("FormLoginbtn_Login");
            this.btn_Back.Text = AppContext.GetString("FormLoginbtn_Back");
            this.lab_Error.Text = String.Empty;
            this.btn_Login.NormalImage = AppContext.GetImage("ButtonMid");
            this.btn_Login.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            this.btn_Back.NormalImage = AppContext.GetImage("ButtonMid");
            this.btn_Back.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            this.btn_Login.ForeColor = Color.White;
            this.btn_Back.ForeColor = Color.White;
        }

        private void btn_Login_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Info("[Login][Click] " + ((Control)sender).Name);
            SetErrorLab("", false);
            // Stays off until DoLogin ends, on success or failure, so only one sign-in runs at a
            // time.
            this.btn_Login.Enabled = false;
            // Read on the UI thread before the worker starts. Both values are trimmed, so spaces
            // around a password are dropped too.
            string userName = this.txb_UserName.Text.Trim();
            string passWord = this.txb_Password.Text.Trim();
            bool isAutoLogin = this.ckb_AutoLogin.Checked;
            new Thread(new ThreadStart(delegate
            {
                DoLogin(userName, passWord, isAutoLogin);
            })).Start();
        }

        private void DoLogin(string userName, string passWord, bool isAutoLogin)
        {
            // Runs on the worker started by btn_Login_Click.
            if (Context.LoginServer(userName, passWord))
            {
                // Config.ini changes only after a successful sign-in.
                WriteAutoLoginInfo(userName, passWord, isAutoLogin);
                Context.ShowForm("FormMain");
            }
            else
            {
                // A failed format check returns before FormShowLogin is shown.
                if (Context.mCurrentForm != this)
                {
                    Context.ShowForm("FormLogin");
                }
                // Set after ShowForm, because showing this form clears the error label in
                // FormLogin_VisibleChanged.
                SetErrorLab(Context.LoginErrMessage, true);
            }
            // Reached on both outcomes. The button is touched only through the UI thread.
            this.Invoke(new EventHandler(delegate
            {
                this.btn_Login.Enabled = true;
            }));
        }

        /// <summary>
        /// Writes what AppContext.ReadAutoLoginInfo reads at the next start.
        /// </summary>
        private void WriteAutoLoginInfo(string userName, string passWord, bool isAutoLogin)
        {
            // Config.ini sits beside the executable.
            IniHelper iniFile = new IniHelper(Application.StartupPath + "\\Config.ini");
            if (isAutoLogin)
            {
                iniFile.WriteIni("Login", "AutoLogin", "True");
                iniFile.WriteIni("Login", "UserName", userName);
                // The password is stored only in its DESEncrypt form.
                iniFile.WriteIni("Login", "Password", new DESEncrypt().Encrypt(passWord));
            }
            else
            {
                // Only the flag changes. A UserName and Password written by an earlier automatic
                // sign-in stay in the file.
                iniFile.WriteIni("Login", "AutoLogin", "False");
            }
        }

        private void linkLab_ForgetPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SetErrorLab("", false);
            FormForgetPassword formForgetPassword = Context.GetForm("FormForgetPassword") as FormForgetPassword;
            // Hands on the typed user name, so that screen starts with it.
            formForgetPassword.ResetFormText(this.txb_UserName.Text.Trim());
            Context.ShowForm("FormForgetPassword");
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            SetErrorLab("", false);
            Context.ShowForm("FormStart");
        }

        private void FormLogin_Load(object sender, EventArgs e)
        {
            // Checked when this start read an automatic sign-in from Config.ini.
            this.ckb_AutoLogin.Checked = Context.IsAutoLogin;
        }

        /// <summary>
        /// KeepLoginInfo (a failed sign-in, a sign-out, a failed automatic sign-in, a sign-up)
        /// fills in the account the context holds; KeepUserName (back from FormForgetPassword)
        /// keeps the typed user name; otherwise the screen starts empty.
        /// </summary>
        private void FormLogin_VisibleChanged(object sender, EventArgs e)
        {
            // Hiding changes nothing; the fields keep their text until the next show.
            if (!this.Visible)
            {
                return;
            }
            SetErrorLab("", false);
            if (Context.KeepLoginInfo)
            {
                this.txb_UserName.Text = Context.mUserName;
                this.txb_Password.Text = Context.mPassWord;
            }
            else if (Context.KeepUserName)
            {
                // The user name keeps whatever was typed before.
                this.txb_Password.Text = String.Empty;
            }
            else
            {
                this.txb_UserName.Text = String.Empty;
                this.txb_Password.Text = String.Empty;
            }
            // Both flags last for one show only. The next show starts empty unless a caller sets
            // one again.
            Context.KeepLoginInfo = false;
            Context.KeepUserName = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lab_Title = new System.Windows.Forms.Label();
            this.lab_UserName = new System.Windows.Forms.Label();
            this.txb_UserName = new CTextBox();
            this.lab_Password = new System.Windows.Forms.Label();
            this.txb_Password = new CTextBox();
            this.ckb_AutoLogin = new CCheckBox();
            this.linkLab_ForgetPassword = new System.Windows.Forms.LinkLabel();
            this.lab_Error = new System.Windows.Forms.Label();
            this.btn_Login = new CButton();
            this.btn_Back = new CButton();
            this.SuspendLayout();
            // 
            // lab_Title
            // 
            this.lab_Title.Font = new System.Drawing.Font("微软雅黑", 27.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Title.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(106)))), ((int)(((byte)(60)))));
            this.lab_Title.Location = new System.Drawing.Point(3, 18);
            this.lab_Title.Name = "lab_Title";
            this.lab_Title.Size = new System.Drawing.Size(649, 47);
            this.lab_Title.TabIndex = 0;
            this.lab_Title.Text = "登录";
            this.lab_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lab_UserName
            // 
            this.lab_UserName.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_UserName.Location = new System.Drawing.Point(94, 119);
            this.lab_UserName.Name = "lab_UserName";
            this.lab_UserName.Size = new System.Drawing.Size(150, 28);
            this.lab_UserName.TabIndex = 1;
            this.lab_UserName.Text = "帐号：";
            this.lab_UserName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txb_UserName
            // 
            this.txb_UserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txb_UserName.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txb_UserName.ForeColor = System.Drawing.Color.Black;
            this.txb_UserName.Location = new System.Drawing.Point(250, 119);
            this.txb_UserName.MaxLength = 30;
            this.txb_UserName.Name = "txb_UserName";
            this.txb_UserName.PlaceholderText = "<Input>";
            this.txb_UserName.Size = new System.Drawing.Size(246, 29);
            this.txb_UserName.TabIndex = 2;
            // 
            // lab_Password
            // 
            this.lab_Password.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Password.Location = new System.Drawing.Point(94, 167);
            this.lab_Password.Name = "lab_Password";
            this.lab_Password.Size = new System.Drawing.Size(150, 28);
            this.lab_Password.TabIndex = 3;
            this.lab_Password.Text = "密码：";
            this.lab_Password.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txb_Password
            // 
            this.txb_Password.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txb_Password.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txb_Password.ForeColor = System.Drawing.Color.Black;
            this.txb_Password.Location = new System.Drawing.Point(250, 167);
            this.txb_Password.MaxLength = 15;
            this.txb_Password.Name = "txb_Password";
            this.txb_Password.PlaceholderText = "<Input>";
            this.txb_Password.Size = new System.Drawing.Size(246, 29);
            this.txb_Password.TabIndex = 4;
            this.txb_Password.UseSystemPasswordChar = true;
            // 
            // ckb_AutoLogin
            // 
            this.ckb_AutoLogin.BackColor = System.Drawing.Color.Transparent;
            this.ckb_AutoLogin.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.ckb_AutoLogin.Location = new System.Drawing.Point(250, 212);
            this.ckb_AutoLogin.Margin = new System.Windows.Forms.Padding(0);
            this.ckb_AutoLogin.Name = "ckb_AutoLogin";
            this.ckb_AutoLogin.Size = new System.Drawing.Size(120, 25);
            this.ckb_AutoLogin.TabIndex = 5;
            this.ckb_AutoLogin.Text = "自动登录";
            this.ckb_AutoLogin.UseVisualStyleBackColor = false;
            // 
            // linkLab_ForgetPassword
            // 
            this.linkLab_ForgetPassword.ActiveLinkColor = System.Drawing.Color.Blue;
            this.linkLab_ForgetPassword.AutoSize = true;
            this.linkLab_ForgetPassword.BackColor = System.Drawing.Color.Transparent;
            this.linkLab_ForgetPassword.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.linkLab_ForgetPassword.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.linkLab_ForgetPassword.Location = new System.Drawing.Point(400, 212);
            this.linkLab_ForgetPassword.Margin = new System.Windows.Forms.Padding(0);
            this.linkLab_ForgetPassword.Name = "linkLab_ForgetPassword";
            this.linkLab_ForgetPassword.TabIndex = 6;
            this.linkLab_ForgetPassword.TabStop = true;
            this.linkLab_ForgetPassword.Text = "忘记密码？";
            this.linkLab_ForgetPassword.UseCompatibleTextRendering = true;
            this.linkLab_ForgetPassword.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.linkLab_ForgetPassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLab_ForgetPassword_LinkClicked);
            // 
            // lab_Error
            // 
            this.lab_Error.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lab_Error.ForeColor = System.Drawing.Color.Red;
            this.lab_Error.Location = new System.Drawing.Point(3, 270);
            this.lab_Error.Name = "lab_Error";
            this.lab_Error.Size = new System.Drawing.Size(649, 26);
            this.lab_Error.TabIndex = 7;
            this.lab_Error.Text = "Error";
            this.lab_Error.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lab_Error.Visible = false;
            // 
            // btn_Login
            // 
            this.btn_Login.BackColor = System.Drawing.Color.Transparent;
            this.btn_Login.FlatAppearance.BorderSize = 0;
            this.btn_Login.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Login.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Login.HoverColor = System.Drawing.Color.Empty;
            this.btn_Login.HoverImage = null;
            this.btn_Login.Location = new System.Drawing.Point(144, 353);
            this.btn_Login.Name = "btn_Login";
            this.btn_Login.NormalColor = System.Drawing.Color.Empty;
            this.btn_Login.NormalImage = null;
            this.btn_Login.Size = new System.Drawing.Size(138, 54);
            this.btn_Login.TabIndex = 8;
            this.btn_Login.Text = "登录";
            this.btn_Login.UseVisualStyleBackColor = false;
            this.btn_Login.Click += new System.EventHandler(this.btn_Login_Click);
            // 
            // btn_Back
            // 
            this.btn_Back.BackColor = System.Drawing.Color.Transparent;
            this.btn_Back.FlatAppearance.BorderSize = 0;
            this.btn_Back.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Back.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Back.HoverColor = System.Drawing.Color.Empty;
            this.btn_Back.HoverImage = null;
            this.btn_Back.Location = new System.Drawing.Point(376, 353);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.NormalColor = System.Drawing.Color.Empty;
            this.btn_Back.NormalImage = null;
            this.btn_Back.Size = new System.Drawing.Size(138, 54);
            this.btn_Back.TabIndex = 9;
            this.btn_Back.Text = "返回";
            this.btn_Back.UseVisualStyleBackColor = false;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // FormLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.btn_Back);
            this.Controls.Add(this.btn_Login);
            this.Controls.Add(this.lab_Error);
            this.Controls.Add(this.linkLab_ForgetPassword);
            this.Controls.Add(this.ckb_AutoLogin);
            this.Controls.Add(this.txb_Password);
            this.Controls.Add(this.lab_Password);
            this.Controls.Add(this.txb_UserName);
            this.Controls.Add(this.lab_UserName);
            this.Controls.Add(this.lab_Title);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormLogin";
            this.Text = "FormLogin";
            this.Load += new System.EventHandler(this.FormLogin_Load);
            this.VisibleChanged += new System.EventHandler(this.FormLogin_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
