using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jalrorix
{
    /// <summary>
    /// Entry of the new-band flow: a plugged band is not bound to the signed-in account; the
    /// user sets it up now (FormSetNewDevice) or later (FormMain).
    /// </summary>
    public class FormWelcome : Form
    {
        private AppContext Context;

        public FormWelcome(AppContext context)
        {
            Context = context;
            InitializeComponent();
            InitLang();
        }

        private void InitLang()
        {
            lab_Title.Text = AppContext.GetString("FormWelcomelab_Title");
            lab_Info.Text = AppContext.GetString("FormWelcomelab_Info");
            btn_SetUp.Text = AppContext.GetString("FormWelcomebtn_SetUp");
            btn_Later.Text = AppContext.GetString("FormWelcomebtn_Later");

            btn_SetUp.NormalImage = AppContext.GetImage("ButtonMid");
            btn_SetUp.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            btn_Later.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Later.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            btn_SetUp.ForeColor = Color.White;
            btn_Later.ForeColor = Color.White;
        }

        /// <summary>
        /// Shows the band's serial number each time the screen is shown.
        /// </summary>
        private void FormWelcome_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                lab_Device.Text = AppContext.GetString("FormWelcomelab_Device") + Context.mDeviceInfo.deviceId;
            }
        }

        private void btn_SetUp_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Debug("[Welcome][Click] " + ((Control)sender).Name);
            Context.ShowForm("FormSetNewDevice");
        }

        private void btn_Later_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Debug("[Welcome][Click] " + ((Control)sender).Name);
            Context.ShowForm("FormMain");
        }

        #region 生成代码

        private void InitializeComponent()
        {
            this.lab_Title = new System.Windows.Forms.Label();
            this.lab_Info = new System.Windows.Forms.Label();
            this.lab_Device = new System.Windows.Forms.Label();
            this.btn_SetUp = new Jalrorix.CButton();
            this.btn_Later = new Jalrorix.CButton();
            this.SuspendLayout();
            // 
            // lab_Title
            // 
            this.lab_Title.Font = new System.Drawing.Font("微软雅黑", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Title.Location = new System.Drawing.Point(12, 80);
            this.lab_Title.Name = "lab_Title";
            this.lab_Title.Size = new System.Drawing.Size(631, 40);
            this.lab_Title.TabIndex = 0;
            this.lab_Title.Text = "发现新手环";
            this.lab_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lab_Info
            // 
            this.lab_Info.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Info.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.lab_Info.Location = new System.Drawing.Point(60, 145);
            this.lab_Info.Name = "lab_Info";
            this.lab_Info.Size = new System.Drawing.Size(535, 60);
            this.lab_Info.TabIndex = 1;
            this.lab_Info.Text = "lab_Info";
            this.lab_Info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lab_Device
            // 
            this.lab_Device.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Device.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.lab_Device.Location = new System.Drawing.Point(60, 220);
            this.lab_Device.Name = "lab_Device";
            this.lab_Device.Size = new System.Drawing.Size(535, 30);
            this.lab_Device.TabIndex = 2;
            this.lab_Device.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_SetUp
            // 
            this.btn_SetUp.BackColor = System.Drawing.Color.Transparent;
            this.btn_SetUp.FlatAppearance.BorderSize = 0;
            this.btn_SetUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_SetUp.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_SetUp.Location = new System.Drawing.Point(391, 320);
            this.btn_SetUp.Name = "btn_SetUp";
            this.btn_SetUp.Size = new System.Drawing.Size(131, 54);
            this.btn_SetUp.TabIndex = 3;
            this.btn_SetUp.Text = "立即设置";
            this.btn_SetUp.UseVisualStyleBackColor = false;
            this.btn_SetUp.Click += new System.EventHandler(this.btn_SetUp_Click);
            // 
            // btn_Later
            // 
            this.btn_Later.BackColor = System.Drawing.Color.Transparent;
            this.btn_Later.FlatAppearance.BorderSize = 0;
            this.btn_Later.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Later.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Later.Location = new System.Drawing.Point(111, 320);
            this.btn_Later.Name = "btn_Later";
            this.btn_Later.Size = new System.Drawing.Size(131, 54);
            this.btn_Later.TabIndex = 4;
            this.btn_Later.Text = "以后再说";
            this.btn_Later.UseVisualStyleBackColor = false;
            this.btn_Later.Click += new System.EventHandler(this.btn_Later_Click);
            // 
            // FormWelcome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.btn_Later);
            this.Controls.Add(this.btn_SetUp);
            this.Controls.Add(this.lab_Device);
            this.Controls.Add(this.lab_Info);
            this.Controls.Add(this.lab_Title);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormWelcome";
            this.Text = "FormWelcome";
            this.VisibleChanged += new System.EventHandler(this.FormWelcome_VisibleChanged);
            this.ResumeLayout(false);
        }

        private Label lab_Title;
        private Label lab_Info;
        private Label lab_Device;
        private CButton btn_SetUp;
        private CButton btn_Later;

        #endregion
    }
}
