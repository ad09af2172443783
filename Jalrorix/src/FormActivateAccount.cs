using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Jalrorix
{
    /// <summary>
    /// Shown after an e-mail sign-up: the account must be activated through the mail the server
    /// sent to the address the sign-up left in Context.mUserName. The mail can be sent again.
    /// </summary>
    public class FormActivateAccount : Form
    {
        private AppContext Context;

        private System.ComponentModel.IContainer components = null;

        private Label lab_Title;

        private Label lab_Info;

        private Label lab_Result;

        private CButton btn_Resend;

        private CButton btn_GoToLogin;

        private string mEmail;

        public FormActivateAccount(AppContext context)
        {
            Context = context;
            InitializeComponent();
            // Enter goes to the sign-in screen rather than sending another mail.
            this.AcceptButton = this.btn_GoToLogin;
            InitLang();
        }

        private void InitLang()
        {
            this.lab_Title.Text = AppContext.GetString("FormActivateAccountlab_Title");
            this.btn_Resend.Text = AppContext.GetString("FormActivateAccountbtn_Resend");
            this.btn_GoToLogin.Text = AppContext.GetString("FormActivateAccountbtn_GoToLogin");
            this.lab_Result.Text = String.Empty;
            this.btn_Resend.NormalImage = AppContext.GetImage("ButtonMid");
            this.btn_Resend.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            this.btn_GoToLogin.NormalImage = AppContext.GetImage("ButtonMid");
            this.btn_GoToLogin.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            this.btn_Resend.ForeColor = Color.White;
            this.btn_GoToLogin.ForeColor = Color.White;
        }

        private void btn_Resend_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Info("[Activate Account] Resend activation mail to " + mEmail);
            this.lab_Result.Visible = false;
            // One resend at a time: the button stays off until the worker's reply is handled in
            // the Invoke below.
            this.btn_Resend.Enabled = false;
            // The worker sends to the address taken at the click, even if a later show replaces
            // mEmail.
            string email = mEmail;
            new Thread(new ThreadStart(delegate
            {
                bool ret = Context.mWebApi.SendActivationMail(email);
                AppContext.AppLoger.log.Info("[Activate Account] Resend activation mail " + (ret ? "Success" : "Failed"));
                // Invoke blocks the worker until the UI thread has updated the label and the
                // button.
                this.Invoke(new EventHandler(delegate
                {
                    this.lab_Result.Text = AppContext.GetString(ret ? "FormActivateAccountResendSuccess" : "FormActivateAccountResendFail");
                    this.lab_Result.Visible = true;
                    this.btn_Resend.Enabled = true;
                }));
            })).Start();
        }

        private void btn_GoToLogin_Click(object sender, EventArgs e)
        {
            Context.ShowForm("FormLogin");
        }

        private void FormActivateAccount_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // Read on every show, so the address follows the latest sign-up. The localized
                // lab_Info text places it at {0}.
                mEmail = Context.mUserName;
                this.lab_Info.Text = String.Format(AppContext.GetString("FormActivateAccountlab_Info"), mEmail);
                // A result line from an earlier visit is hidden.
                this.lab_Result.Visible = false;
            }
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
            this.lab_Info = new System.Windows.Forms.Label();
            this.lab_Result = new System.Windows.Forms.Label();
            this.btn_Resend = new CButton();
            this.btn_GoToLogin = new CButton();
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
            this.lab_Title.Text = "激活帐号";
            this.lab_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lab_Info
            // 
            this.lab_Info.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Info.Location = new System.Drawing.Point(40, 110);
            this.lab_Info.Name = "lab_Info";
            this.lab_Info.Size = new System.Drawing.Size(575, 120);
            this.lab_Info.TabIndex = 1;
            this.lab_Info.Text = "激活邮件已发送至 {0}";
            this.lab_Info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lab_Result
            // 
            this.lab_Result.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lab_Result.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(106)))), ((int)(((byte)(60)))));
            this.lab_Result.Location = new System.Drawing.Point(3, 270);
            this.lab_Result.Name = "lab_Result";
            this.lab_Result.Size = new System.Drawing.Size(649, 26);
            this.lab_Result.TabIndex = 2;
            this.lab_Result.Text = "Result";
            this.lab_Result.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lab_Result.Visible = false;
            // 
            // btn_Resend
            // 
            this.btn_Resend.BackColor = System.Drawing.Color.Transparent;
            this.btn_Resend.FlatAppearance.BorderSize = 0;
            this.btn_Resend.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Resend.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Resend.HoverColor = System.Drawing.Color.Empty;
            this.btn_Resend.HoverImage = null;
            this.btn_Resend.Location = new System.Drawing.Point(144, 353);
            this.btn_Resend.Name = "btn_Resend";
            this.btn_Resend.NormalColor = System.Drawing.Color.Empty;
            this.btn_Resend.NormalImage = null;
            this.btn_Resend.Size = new System.Drawing.Size(138, 54);
            this.btn_Resend.TabIndex = 3;
            this.btn_Resend.Text = "重发邮件";
            this.btn_Resend.UseVisualStyleBackColor = false;
            this.btn_Resend.Click += new System.EventHandler(this.btn_Resend_Click);
            // 
            // btn_GoToLogin
            // 
            this.btn_GoToLogin.BackColor = System.Drawing.Color.Transparent;
            this.btn_GoToLogin.FlatAppearance.BorderSize = 0;
            this.btn_GoToLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_GoToLogin.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_GoToLogin.HoverColor = System.Drawing.Color.Empty;
            this.btn_GoToLogin.HoverImage = null;
            this.btn_GoToLogin.Location = new System.Drawing.Point(376, 353);
            this.btn_GoToLogin.Name = "btn_GoToLogin";
            this.btn_GoToLogin.NormalColor = System.Drawing.Color.Empty;
            this.btn_GoToLogin.NormalImage = null;
            this.btn_GoToLogin.Size = new System.Drawing.Size(138, 54);
            this.btn_GoToLogin.TabIndex = 4;
            this.btn_GoToLogin.Text = "前往登录";
            this.btn_GoToLogin.UseVisualStyleBackColor = false;
            this.btn_GoToLogin.Click += new System.EventHandler(this.btn_GoToLogin_Click);
            // 
            // FormActivateAccount
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.btn_GoToLogin);
            this.Controls.Add(this.btn_Resend);
            this.Controls.Add(this.lab_Result);
            this.Controls.Add(this.lab_Info);
            this.Controls.Add(this.lab_Title);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormActivateAccount";
            this.Text = "FormActivateAccount";
            this.VisibleChanged += new System.EventHandler(this.FormActivateAccount_VisibleChanged);
            this.ResumeLayout(false);

        }
    }
}
