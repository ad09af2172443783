using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jalrorix
{
    /// <summary>
    /// First screen when there is no automatic sign-in: leads to sign-in and to the sign-up
    /// screens, whose Back buttons return here.
    /// </summary>
    public class FormStart : Form
    {
        private AppContext Context;

        private System.ComponentModel.IContainer components = null;

        private Label lab_Title;

        private Label lab_Info;

        private CButton btn_Login;

        private CButton btn_Register;

        private LinkLabel linkLab_Register;

        public FormStart(AppContext context)
        {
            Context = context;
            InitializeComponent();
            // Pressing Enter opens sign-in.
            this.AcceptButton = this.btn_Login;
            InitLang();
        }

        /// <summary>
        /// Replaces the designer's fixed texts with the strings from AppContext and sets the button
        /// images.
        /// </summary>
        private void InitLang()
        {
            this.lab_Title.Text = AppContext.GetString("FormStartlab_Title");
            this.lab_Info.Text = AppContext.GetString("FormStartlab_Info");
            this.btn_Login.Text = AppContext.GetString("FormStartbtn_Login");
            this.btn_Register.Text = AppContext.GetString("FormStartbtn_Register");
            this.linkLab_Register.Text = AppContext.GetString("FormStartlinkLab_Register");
            this.btn_Login.NormalImage = AppContext.GetImage("ButtonMid");
            this.btn_Login.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            this.btn_Register.NormalImage = AppContext.GetImage("ButtonMid");
            this.btn_Register.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            // White text is set here rather than in the designer, together with the button images.
            this.btn_Login.ForeColor = Color.White;
            this.btn_Register.ForeColor = Color.White;
        }

        private void btn_Login_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Info("[Start][Click] " + ((Control)sender).Name);
            // Context shows FormLogin in place of this screen.
            Context.ShowForm("FormLogin");
        }

        /// <summary>
        /// Sign-up by phone; FormRegister1 links on to the e-mail sign-up.
        /// </summary>
        private void btn_Register_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Info("[Start][Click] " + ((Control)sender).Name);
            Context.ShowForm("FormRegister1");
        }

        /// <summary>
        /// Sign-up by e-mail with the profile filled in at once.
        /// </summary>
        private void linkLab_Register_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            AppContext.AppLoger.log.Info("[Start][Click] " + ((Control)sender).Name);
            Context.ShowForm("FormRegister");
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
            this.btn_Login = new CButton();
            this.btn_Register = new CButton();
            this.linkLab_Register = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // lab_Title
            // 
            this.lab_Title.Font = new System.Drawing.Font("微软雅黑", 27.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Title.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(106)))), ((int)(((byte)(60)))));
            this.lab_Title.Location = new System.Drawing.Point(3, 60);
            this.lab_Title.Name = "lab_Title";
            this.lab_Title.Size = new System.Drawing.Size(649, 47);
            this.lab_Title.TabIndex = 0;
            this.lab_Title.Text = "欢迎使用";
            this.lab_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lab_Info
            // 
            this.lab_Info.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Info.Location = new System.Drawing.Point(0, 140);
            this.lab_Info.Name = "lab_Info";
            this.lab_Info.Size = new System.Drawing.Size(654, 28);
            this.lab_Info.TabIndex = 1;
            this.lab_Info.Text = "请登录，或注册新帐号";
            this.lab_Info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_Login
            // 
            this.btn_Login.BackColor = System.Drawing.Color.Transparent;
            this.btn_Login.FlatAppearance.BorderSize = 0;
            this.btn_Login.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Login.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Login.HoverColor = System.Drawing.Color.Empty;
            this.btn_Login.HoverImage = null;
            this.btn_Login.Location = new System.Drawing.Point(144, 230);
            this.btn_Login.Name = "btn_Login";
            this.btn_Login.NormalColor = System.Drawing.Color.Empty;
            this.btn_Login.NormalImage = null;
            this.btn_Login.Size = new System.Drawing.Size(138, 54);
            this.btn_Login.TabIndex = 2;
            this.btn_Login.Text = "登录";
            this.btn_Login.UseVisualStyleBackColor = false;
            this.btn_Login.Click += new System.EventHandler(this.btn_Login_Click);
            // 
            // btn_Register
            // 
            this.btn_Register.BackColor = System.Drawing.Color.Transparent;
            this.btn_Register.FlatAppearance.BorderSize = 0;
            this.btn_Register.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Register.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Register.HoverColor = System.Drawing.Color.Empty;
            this.btn_Register.HoverImage = null;
            this.btn_Register.Location = new System.Drawing.Point(376, 230);
            this.btn_Register.Name = "btn_Register";
            this.btn_Register.NormalColor = System.Drawing.Color.Empty;
            this.btn_Register.NormalImage = null;
            this.btn_Register.Size = new System.Drawing.Size(138, 54);
            this.btn_Register.TabIndex = 3;
            this.btn_Register.Text = "注册";
            this.btn_Register.UseVisualStyleBackColor = false;
            this.btn_Register.Click += new System.EventHandler(this.btn_Register_Click);
            // 
            // linkLab_Register
            // 
            this.linkLab_Register.ActiveLinkColor = System.Drawing.Color.Blue;
            this.linkLab_Register.AutoSize = true;
            this.linkLab_Register.BackColor = System.Drawing.Color.Transparent;
            this.linkLab_Register.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.linkLab_Register.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.linkLab_Register.Location = new System.Drawing.Point(245, 320);
            this.linkLab_Register.Margin = new System.Windows.Forms.Padding(0);
            this.linkLab_Register.Name = "linkLab_Register";
            this.linkLab_Register.TabIndex = 4;
            this.linkLab_Register.TabStop = true;
            this.linkLab_Register.Text = "用邮箱注册并填写个人资料";
            this.linkLab_Register.UseCompatibleTextRendering = true;
            this.linkLab_Register.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.linkLab_Register.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLab_Register_LinkClicked);
            // 
            // FormStart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.linkLab_Register);
            this.Controls.Add(this.btn_Register);
            this.Controls.Add(this.btn_Login);
            this.Controls.Add(this.lab_Info);
            this.Controls.Add(this.lab_Title);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormStart";
            this.Text = "FormStart";
            this.ResumeLayout(false);

        }
    }
}
