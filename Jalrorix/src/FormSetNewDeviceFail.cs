using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jalrorix
{
    /// <summary>
    /// Binding the band failed: try again (FormShowSetNewDevice) or back to FormMain.
    /// </summary>
    public class FormSetNewDeviceFail : Form
    {
        private AppContext Context;

        public FormSetNewDeviceFail(AppContext context)
        {
            Context = context;
            // InitLang must run after InitializeComponent, because the controls it fills must
            // exist first.
            InitializeComponent();
            InitLang();
        }

        private void InitLang()
        {
            lab_Info.Text = AppContext.GetString("FormSetNewDeviceFaillab_Info");
            btn_Back.Text = AppContext.GetString("FormSetNewDeviceFailbtn_Back");
            btn_Back.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Back.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            btn_Back.ForeColor = Color.White;
            btn_Retry.Text = AppContext.GetString("FormSetNewDeviceFailbtn_Retry");
            btn_Retry.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Retry.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            btn_Retry.ForeColor = Color.White;
        }

        /// <summary>
        /// Back leads to FormMain, not to the start page.
        /// </summary>
        private void btn_Back_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Debug("[Set New Device Fail][Click] " + ((Control)sender).Name);
            Context.ShowForm("FormMain");
        }

        /// <summary>
        /// Restarts through the shared FormShowSetNewDevice from GetForm. No device or network
        /// check is made here, unlike the start page.
        /// </summary>
        private void btn_Retry_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Debug("[Set New Device Fail][Click] " + ((Control)sender).Name);
            (Context.GetForm("FormShowSetNewDevice") as FormShowSetNewDevice).StartSetNewDevice();
        }

        #region 生成代码

        private void InitializeComponent()
        {
            this.lab_Info = new System.Windows.Forms.Label();
            this.btn_Back = new Jalrorix.CButton();
            this.btn_Retry = new Jalrorix.CButton();
            this.SuspendLayout();
            // 
            // lab_Info
            // 
            this.lab_Info.Font = new System.Drawing.Font("微软雅黑", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Info.Location = new System.Drawing.Point(12, 127);
            this.lab_Info.Name = "lab_Info";
            this.lab_Info.Size = new System.Drawing.Size(631, 70);
            this.lab_Info.TabIndex = 0;
            this.lab_Info.Text = "新手环设置失败";
            this.lab_Info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_Back
            // 
            this.btn_Back.BackColor = System.Drawing.Color.Transparent;
            this.btn_Back.FlatAppearance.BorderSize = 0;
            this.btn_Back.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Back.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Back.Location = new System.Drawing.Point(111, 260);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.Size = new System.Drawing.Size(131, 54);
            this.btn_Back.TabIndex = 1;
            this.btn_Back.Text = "返回";
            this.btn_Back.UseVisualStyleBackColor = false;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // btn_Retry
            // 
            this.btn_Retry.BackColor = System.Drawing.Color.Transparent;
            this.btn_Retry.FlatAppearance.BorderSize = 0;
            this.btn_Retry.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Retry.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Retry.Location = new System.Drawing.Point(391, 260);
            this.btn_Retry.Name = "btn_Retry";
            this.btn_Retry.Size = new System.Drawing.Size(131, 54);
            this.btn_Retry.TabIndex = 2;
            this.btn_Retry.Text = "重试";
            this.btn_Retry.UseVisualStyleBackColor = false;
            this.btn_Retry.Click += new System.EventHandler(this.btn_Retry_Click);
            // 
            // FormSetNewDeviceFail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.btn_Retry);
            this.Controls.Add(this.btn_Back);
            this.Controls.Add(this.lab_Info);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormSetNewDeviceFail";
            this.Text = "FormSetNewDeviceFail";
            this.ResumeLayout(false);
        }

        private Label lab_Info;
        private CButton btn_Back;
        private CButton btn_Retry;

        #endregion
    }
}
