using System;
using System.Drawing;
using System.Windows.Forms;
using Jalrorix.WebHelper;

namespace Jalrorix
{
    /// <summary>
    /// Tells what setting up the new band does, and starts it (FormShowSetNewDevice).
    /// </summary>
    public class FormSetNewDevice : Form
    {
        private AppContext Context;

        public FormSetNewDevice(AppContext context)
        {
            Context = context;
            InitializeComponent();
            // InitLang must run after InitializeComponent, because the controls it fills must
            // exist first.
            InitLang();
        }

        private void InitLang()
        {
            lab_Title.Text = AppContext.GetString("FormSetNewDevicelab_Title");
            lab_Info.Text = AppContext.GetString("FormSetNewDevicelab_Info");
            btn_Start.Text = AppContext.GetString("FormSetNewDevicebtn_Start");
            btn_Back.Text = AppContext.GetString("FormSetNewDevicebtn_Back");

            btn_Start.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Start.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            btn_Back.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Back.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            btn_Start.ForeColor = Color.White;
            btn_Back.ForeColor = Color.White;
        }

        /// <summary>
        /// The panel is docked at the top and stays visible until the page is shown again.
        /// </summary>
        private void ShowErrorResult(string ErrorInfo)
        {
            lab_ErrorInfo.Text = ErrorInfo;
            panel_ErrorInfo.Visible = true;
        }

        private void FormSetNewDevice_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // Clears an error left over from an earlier attempt each time the page is shown.
                panel_ErrorInfo.Visible = false;
            }
        }

        private void btn_Start_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Debug("[Set New Device][Click] " + ((Control)sender).Name);
            // The device is checked before the network, and only the first failing check is
            // reported.
            if (!Context.IsDeviceOk)
            {
                ShowErrorResult(AppContext.GetString("FormSetTargetDevOffLine"));
                return;
            }
            if (!WebMethod.ISNetWorkConnected())
            {
                ShowErrorResult(AppContext.GetString("FormSetTargetBadNetwork"));
                return;
            }
            (Context.GetForm("FormShowSetNewDevice") as FormShowSetNewDevice).StartSetNewDevice();
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Debug("[Set New Device][Click] " + ((Control)sender).Name);
            Context.ShowForm("FormWelcome");
        }

        #region 生成代码

        private void InitializeComponent()
        {
            this.panel_ErrorInfo = new System.Windows.Forms.Panel();
            this.lab_ErrorInfo = new System.Windows.Forms.Label();
            this.lab_Title = new System.Windows.Forms.Label();
            this.lab_Info = new System.Windows.Forms.Label();
            this.btn_Start = new Jalrorix.CButton();
            this.btn_Back = new Jalrorix.CButton();
            this.panel_ErrorInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_ErrorInfo
            // 
            this.panel_ErrorInfo.BackColor = System.Drawing.Color.NavajoWhite;
            this.panel_ErrorInfo.Controls.Add(this.lab_ErrorInfo);
            this.panel_ErrorInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_ErrorInfo.Location = new System.Drawing.Point(0, 0);
            this.panel_ErrorInfo.Name = "panel_ErrorInfo";
            this.panel_ErrorInfo.Size = new System.Drawing.Size(655, 28);
            this.panel_ErrorInfo.TabIndex = 0;
            this.panel_ErrorInfo.Visible = false;
            // 
            // lab_ErrorInfo
            // 
            this.lab_ErrorInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lab_ErrorInfo.Name = "lab_ErrorInfo";
            this.lab_ErrorInfo.TabIndex = 0;
            this.lab_ErrorInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lab_Title
            // 
            this.lab_Title.Font = new System.Drawing.Font("微软雅黑", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Title.Location = new System.Drawing.Point(12, 80);
            this.lab_Title.Name = "lab_Title";
            this.lab_Title.Size = new System.Drawing.Size(631, 40);
            this.lab_Title.TabIndex = 1;
            this.lab_Title.Text = "设置新手环";
            this.lab_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lab_Info
            // 
            this.lab_Info.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Info.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.lab_Info.Location = new System.Drawing.Point(60, 145);
            this.lab_Info.Name = "lab_Info";
            this.lab_Info.Size = new System.Drawing.Size(535, 110);
            this.lab_Info.TabIndex = 2;
            this.lab_Info.Text = "lab_Info";
            this.lab_Info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_Start
            // 
            this.btn_Start.BackColor = System.Drawing.Color.Transparent;
            this.btn_Start.FlatAppearance.BorderSize = 0;
            this.btn_Start.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Start.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Start.Location = new System.Drawing.Point(391, 320);
            this.btn_Start.Name = "btn_Start";
            this.btn_Start.Size = new System.Drawing.Size(131, 54);
            this.btn_Start.TabIndex = 3;
            this.btn_Start.Text = "开始设置";
            this.btn_Start.UseVisualStyleBackColor = false;
            this.btn_Start.Click += new System.EventHandler(this.btn_Start_Click);
            // 
            // btn_Back
            // 
            this.btn_Back.BackColor = System.Drawing.Color.Transparent;
            this.btn_Back.FlatAppearance.BorderSize = 0;
            this.btn_Back.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Back.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Back.Location = new System.Drawing.Point(111, 320);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.Size = new System.Drawing.Size(131, 54);
            this.btn_Back.TabIndex = 4;
            this.btn_Back.Text = "返回";
            this.btn_Back.UseVisualStyleBackColor = false;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // FormSetNewDevice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.btn_Back);
            this.Controls.Add(this.btn_Start);
            this.Controls.Add(this.lab_Info);
            this.Controls.Add(this.lab_Title);
            this.Controls.Add(this.panel_ErrorInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormSetNewDevice";
            this.Text = "FormSetNewDevice";
            this.VisibleChanged += new System.EventHandler(this.FormSetNewDevice_VisibleChanged);
            this.panel_ErrorInfo.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Panel panel_ErrorInfo;
        private Label lab_ErrorInfo;
        private Label lab_Title;
        private Label lab_Info;
        private CButton btn_Start;
        private CButton btn_Back;

        #endregion
    }
}
