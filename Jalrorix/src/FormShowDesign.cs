using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Jalrorix.WebHelper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Jalrorix
{
    /// <summary>
    /// Screen for the band's display: the screens it shows in turn in the sport and the sleep
    /// mode, the backlight, the wrist-raise light, the rolling style and how notifications are
    /// shown. The save writes each to the band, then uploads it, on a background thread.
    /// </summary>
    public class FormShowDesign : Form
    {
        private AppContext Context;
        private Boolean IsDoSetting = false;
        private IContainer components;

        #region 自定义委托
        delegate void DelegateShowErrorResult(string ErrorInfo);
        delegate void DelegateDoDevicePlugEvent();

        public void ShowErrorResult(string ErrorInfo)
        {
            // This can be called from a worker thread, so the call is moved onto the UI thread
            // before the banner is changed.
            if (this.InvokeRequired)
            {
                this.Invoke(new DelegateShowErrorResult(ShowErrorResult), new object[] { ErrorInfo });
            }
            else
            {
                panel_ErrorInfo.Visible = true;
                lab_ErrorInfo.Text = ErrorInfo;
            }
        }

        /// <summary>
        /// Same thread rule as ShowErrorResult.
        /// </summary>
        public void DoDevicePlugEvent()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DelegateDoDevicePlugEvent(DoDevicePlugEvent));
            }
            else
            {
                // A plug event hides any error shown, such as the offline message.
                panel_ErrorInfo.Visible = false;
            }
        }
        #endregion

        #region 生成代码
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
            this.panelMain = new System.Windows.Forms.Panel();
            this.lab_Title = new System.Windows.Forms.Label();
            this.labInfo_Sport = new System.Windows.Forms.Label();
            this.checkBox_SportDistant = new System.Windows.Forms.CheckBox();
            this.checkBox_SportCalorie = new System.Windows.Forms.CheckBox();
            this.checkBox_SportTime = new System.Windows.Forms.CheckBox();
            this.checkBox_Chronograph = new System.Windows.Forms.CheckBox();
            this.labInfo_Sleep = new System.Windows.Forms.Label();
            this.checkBox_SleepDistant = new System.Windows.Forms.CheckBox();
            this.checkBox_SleepCalorie = new System.Windows.Forms.CheckBox();
            this.checkBox_SleepTime = new System.Windows.Forms.CheckBox();
            this.labInfo_Light = new System.Windows.Forms.Label();
            this.panel_Light = new System.Windows.Forms.Panel();
            this.radioButton_High = new System.Windows.Forms.RadioButton();
            this.radioButton_Middle = new System.Windows.Forms.RadioButton();
            this.labInfo_ReLight = new System.Windows.Forms.Label();
            this.checkBox_ReLight = new System.Windows.Forms.CheckBox();
            this.numericUpDown_ReLightTime = new System.Windows.Forms.NumericUpDown();
            this.lab_Second = new System.Windows.Forms.Label();
            this.labInfo_Rolling = new System.Windows.Forms.Label();
            this.panel_Rolling = new System.Windows.Forms.Panel();
            this.radioButton_Fast = new System.Windows.Forms.RadioButton();
            this.radioButton_Grace = new System.Windows.Forms.RadioButton();
            this.labInfo_ShowType = new System.Windows.Forms.Label();
            this.panel_ShowType = new System.Windows.Forms.Panel();
            this.radioButton_Pic = new System.Windows.Forms.RadioButton();
            this.radioButton_Cht = new System.Windows.Forms.RadioButton();
            this.radioButton_Chs = new System.Windows.Forms.RadioButton();
            this.panel_ErrorInfo = new System.Windows.Forms.Panel();
            this.lab_ErrorInfo = new System.Windows.Forms.Label();
            this.btn_Save = new CButton();
            this.btn_Back = new CButton();
            this.panelMain.SuspendLayout();
            this.panel_Light.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ReLightTime)).BeginInit();
            this.panel_Rolling.SuspendLayout();
            this.panel_ShowType.SuspendLayout();
            this.panel_ErrorInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.lab_Title);
            this.panelMain.Controls.Add(this.labInfo_Sport);
            this.panelMain.Controls.Add(this.checkBox_SportDistant);
            this.panelMain.Controls.Add(this.checkBox_SportCalorie);
            this.panelMain.Controls.Add(this.checkBox_SportTime);
            this.panelMain.Controls.Add(this.checkBox_Chronograph);
            this.panelMain.Controls.Add(this.labInfo_Sleep);
            this.panelMain.Controls.Add(this.checkBox_SleepDistant);
            this.panelMain.Controls.Add(this.checkBox_SleepCalorie);
            this.panelMain.Controls.Add(this.checkBox_SleepTime);
            this.panelMain.Controls.Add(this.labInfo_Light);
            this.panelMain.Controls.Add(this.panel_Light);
            this.panelMain.Controls.Add(this.labInfo_ReLight);
            this.panelMain.Controls.Add(this.checkBox_ReLight);
            this.panelMain.Controls.Add(this.numericUpDown_ReLightTime);
            this.panelMain.Controls.Add(this.lab_Second);
            this.panelMain.Controls.Add(this.labInfo_Rolling);
            this.panelMain.Controls.Add(this.panel_Rolling);
            this.panelMain.Controls.Add(this.labInfo_ShowType);
            this.panelMain.Controls.Add(this.panel_ShowType);
            this.panelMain.Controls.Add(this.panel_ErrorInfo);
            this.panelMain.Controls.Add(this.btn_Save);
            this.panelMain.Controls.Add(this.btn_Back);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(655, 446);
            this.panelMain.TabIndex = 0;
            // 
            // lab_Title
            // 
            this.lab_Title.Font = new System.Drawing.Font("微软雅黑", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Title.ForeColor = System.Drawing.Color.FromArgb(255, 106, 60);
            this.lab_Title.Location = new System.Drawing.Point(1, 30);
            this.lab_Title.Name = "lab_Title";
            this.lab_Title.Size = new System.Drawing.Size(651, 40);
            this.lab_Title.TabIndex = 20;
            this.lab_Title.Text = "显示设置";
            this.lab_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labInfo_Sport
            // 
            this.labInfo_Sport.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labInfo_Sport.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.labInfo_Sport.Location = new System.Drawing.Point(40, 84);
            this.labInfo_Sport.Name = "labInfo_Sport";
            this.labInfo_Sport.Size = new System.Drawing.Size(140, 26);
            this.labInfo_Sport.TabIndex = 21;
            this.labInfo_Sport.Text = "运动模式显示";
            this.labInfo_Sport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // checkBox_SportDistant
            // 
            this.checkBox_SportDistant.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.checkBox_SportDistant.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.checkBox_SportDistant.Location = new System.Drawing.Point(200, 84);
            this.checkBox_SportDistant.Name = "checkBox_SportDistant";
            this.checkBox_SportDistant.Size = new System.Drawing.Size(100, 26);
            this.checkBox_SportDistant.TabIndex = 1;
            this.checkBox_SportDistant.Text = "距离";
            // 
            // checkBox_SportCalorie
            // 
            this.checkBox_SportCalorie.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.checkBox_SportCalorie.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.checkBox_SportCalorie.Location = new System.Drawing.Point(300, 84);
            this.checkBox_SportCalorie.Name = "checkBox_SportCalorie";
            this.checkBox_SportCalorie.Size = new System.Drawing.Size(100, 26);
            this.checkBox_SportCalorie.TabIndex = 2;
            this.checkBox_SportCalorie.Text = "卡路里";
            // 
            // checkBox_SportTime
            // 
            this.checkBox_SportTime.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.checkBox_SportTime.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.checkBox_SportTime.Location = new System.Drawing.Point(400, 84);
            this.checkBox_SportTime.Name = "checkBox_SportTime";
            this.checkBox_SportTime.Size = new System.Drawing.Size(100, 26);
            this.checkBox_SportTime.TabIndex = 3;
            this.checkBox_SportTime.Text = "运动时间";
            // 
            // checkBox_Chronograph
            // 
            this.checkBox_Chronograph.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.checkBox_Chronograph.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.checkBox_Chronograph.Location = new System.Drawing.Point(500, 84);
            this.checkBox_Chronograph.Name = "checkBox_Chronograph";
            this.checkBox_Chronograph.Size = new System.Drawing.Size(100, 26);
            this.checkBox_Chronograph.TabIndex = 4;
            this.checkBox_Chronograph.Text = "秒表";
            // 
            // labInfo_Sleep
            // 
            this.labInfo_Sleep.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labInfo_Sleep.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.labInfo_Sleep.Location = new System.Drawing.Point(40, 124);
            this.labInfo_Sleep.Name = "labInfo_Sleep";
            this.labInfo_Sleep.Size = new System.Drawing.Size(140, 26);
            this.labInfo_Sleep.TabIndex = 22;
            this.labInfo_Sleep.Text = "睡眠模式显示";
            this.labInfo_Sleep.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // checkBox_SleepDistant
            // 
            this.checkBox_SleepDistant.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.checkBox_SleepDistant.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.checkBox_SleepDistant.Location = new System.Drawing.Point(200, 124);
            this.checkBox_SleepDistant.Name = "checkBox_SleepDistant";
            this.checkBox_SleepDistant.Size = new System.Drawing.Size(100, 26);
            this.checkBox_SleepDistant.TabIndex = 5;
            this.checkBox_SleepDistant.Text = "距离";
            // 
            // checkBox_SleepCalorie
            // 
            this.checkBox_SleepCalorie.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.checkBox_SleepCalorie.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.checkBox_SleepCalorie.Location = new System.Drawing.Point(300, 124);
            this.checkBox_SleepCalorie.Name = "checkBox_SleepCalorie";
            this.checkBox_SleepCalorie.Size = new System.Drawing.Size(100, 26);
            this.checkBox_SleepCalorie.TabIndex = 6;
            this.checkBox_SleepCalorie.Text = "卡路里";
            // 
            // checkBox_SleepTime
            // 
            this.checkBox_SleepTime.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.checkBox_SleepTime.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.checkBox_SleepTime.Location = new System.Drawing.Point(400, 124);
            this.checkBox_SleepTime.Name = "checkBox_SleepTime";
            this.checkBox_SleepTime.Size = new System.Drawing.Size(100, 26);
            this.checkBox_SleepTime.TabIndex = 7;
            this.checkBox_SleepTime.Text = "运动时间";
            // 
            // labInfo_Light
            // 
            this.labInfo_Light.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labInfo_Light.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.labInfo_Light.Location = new System.Drawing.Point(40, 164);
            this.labInfo_Light.Name = "labInfo_Light";
            this.labInfo_Light.Size = new System.Drawing.Size(140, 26);
            this.labInfo_Light.TabIndex = 23;
            this.labInfo_Light.Text = "背光亮度";
            this.labInfo_Light.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel_Light
            // 
            this.panel_Light.Controls.Add(this.radioButton_High);
            this.panel_Light.Controls.Add(this.radioButton_Middle);
            this.panel_Light.Location = new System.Drawing.Point(200, 164);
            this.panel_Light.Name = "panel_Light";
            this.panel_Light.Size = new System.Drawing.Size(400, 26);
            this.panel_Light.TabIndex = 8;
            // 
            // radioButton_High
            // 
            this.radioButton_High.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.radioButton_High.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.radioButton_High.Location = new System.Drawing.Point(0, 0);
            this.radioButton_High.Name = "radioButton_High";
            this.radioButton_High.Size = new System.Drawing.Size(100, 26);
            this.radioButton_High.TabIndex = 0;
            this.radioButton_High.Text = "高";
            // 
            // radioButton_Middle
            // 
            this.radioButton_Middle.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.radioButton_Middle.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.radioButton_Middle.Location = new System.Drawing.Point(100, 0);
            this.radioButton_Middle.Name = "radioButton_Middle";
            this.radioButton_Middle.Size = new System.Drawing.Size(100, 26);
            this.radioButton_Middle.TabIndex = 1;
            this.radioButton_Middle.Text = "中";
            // 
            // labInfo_ReLight
            // 
            this.labInfo_ReLight.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labInfo_ReLight.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.labInfo_ReLight.Location = new System.Drawing.Point(40, 204);
            this.labInfo_ReLight.Name = "labInfo_ReLight";
            this.labInfo_ReLight.Size = new System.Drawing.Size(140, 26);
            this.labInfo_ReLight.TabIndex = 24;
            this.labInfo_ReLight.Text = "抬腕亮屏";
            this.labInfo_ReLight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // checkBox_ReLight
            // 
            this.checkBox_ReLight.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.checkBox_ReLight.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.checkBox_ReLight.Location = new System.Drawing.Point(200, 204);
            this.checkBox_ReLight.Name = "checkBox_ReLight";
            this.checkBox_ReLight.Size = new System.Drawing.Size(100, 26);
            this.checkBox_ReLight.TabIndex = 9;
            this.checkBox_ReLight.Text = "开启";
            // 
            // numericUpDown_ReLightTime
            // 
            this.numericUpDown_ReLightTime.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.numericUpDown_ReLightTime.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.numericUpDown_ReLightTime.Location = new System.Drawing.Point(300, 202);
            this.numericUpDown_ReLightTime.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numericUpDown_ReLightTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_ReLightTime.Name = "numericUpDown_ReLightTime";
            this.numericUpDown_ReLightTime.Size = new System.Drawing.Size(60, 29);
            this.numericUpDown_ReLightTime.TabIndex = 10;
            this.numericUpDown_ReLightTime.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // lab_Second
            // 
            this.lab_Second.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lab_Second.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.lab_Second.Location = new System.Drawing.Point(365, 204);
            this.lab_Second.Name = "lab_Second";
            this.lab_Second.Size = new System.Drawing.Size(60, 26);
            this.lab_Second.TabIndex = 25;
            this.lab_Second.Text = "秒";
            this.lab_Second.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labInfo_Rolling
            // 
            this.labInfo_Rolling.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labInfo_Rolling.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.labInfo_Rolling.Location = new System.Drawing.Point(40, 244);
            this.labInfo_Rolling.Name = "labInfo_Rolling";
            this.labInfo_Rolling.Size = new System.Drawing.Size(140, 26);
            this.labInfo_Rolling.TabIndex = 26;
            this.labInfo_Rolling.Text = "滚动方式";
            this.labInfo_Rolling.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel_Rolling
            // 
            this.panel_Rolling.Controls.Add(this.radioButton_Fast);
            this.panel_Rolling.Controls.Add(this.radioButton_Grace);
            this.panel_Rolling.Location = new System.Drawing.Point(200, 244);
            this.panel_Rolling.Name = "panel_Rolling";
            this.panel_Rolling.Size = new System.Drawing.Size(400, 26);
            this.panel_Rolling.TabIndex = 11;
            // 
            // radioButton_Fast
            // 
            this.radioButton_Fast.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.radioButton_Fast.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.radioButton_Fast.Location = new System.Drawing.Point(0, 0);
            this.radioButton_Fast.Name = "radioButton_Fast";
            this.radioButton_Fast.Size = new System.Drawing.Size(100, 26);
            this.radioButton_Fast.TabIndex = 0;
            this.radioButton_Fast.Text = "快速";
            // 
            // radioButton_Grace
            // 
            this.radioButton_Grace.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.radioButton_Grace.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.radioButton_Grace.Location = new System.Drawing.Point(100, 0);
            this.radioButton_Grace.Name = "radioButton_Grace";
            this.radioButton_Grace.Size = new System.Drawing.Size(100, 26);
            this.radioButton_Grace.TabIndex = 1;
            this.radioButton_Grace.Text = "平滑";
            // 
            // labInfo_ShowType
            // 
            this.labInfo_ShowType.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labInfo_ShowType.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.labInfo_ShowType.Location = new System.Drawing.Point(40, 284);
            this.labInfo_ShowType.Name = "labInfo_ShowType";
            this.labInfo_ShowType.Size = new System.Drawing.Size(140, 26);
            this.labInfo_ShowType.TabIndex = 27;
            this.labInfo_ShowType.Text = "通知显示";
            this.labInfo_ShowType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel_ShowType
            // 
            this.panel_ShowType.Controls.Add(this.radioButton_Pic);
            this.panel_ShowType.Controls.Add(this.radioButton_Cht);
            this.panel_ShowType.Controls.Add(this.radioButton_Chs);
            this.panel_ShowType.Location = new System.Drawing.Point(200, 284);
            this.panel_ShowType.Name = "panel_ShowType";
            this.panel_ShowType.Size = new System.Drawing.Size(400, 26);
            this.panel_ShowType.TabIndex = 12;
            // 
            // radioButton_Pic
            // 
            this.radioButton_Pic.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.radioButton_Pic.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.radioButton_Pic.Location = new System.Drawing.Point(0, 0);
            this.radioButton_Pic.Name = "radioButton_Pic";
            this.radioButton_Pic.Size = new System.Drawing.Size(100, 26);
            this.radioButton_Pic.TabIndex = 0;
            this.radioButton_Pic.Text = "图片";
            // 
            // radioButton_Cht
            // 
            this.radioButton_Cht.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.radioButton_Cht.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.radioButton_Cht.Location = new System.Drawing.Point(100, 0);
            this.radioButton_Cht.Name = "radioButton_Cht";
            this.radioButton_Cht.Size = new System.Drawing.Size(100, 26);
            this.radioButton_Cht.TabIndex = 1;
            this.radioButton_Cht.Text = "繁体";
            // 
            // radioButton_Chs
            // 
            this.radioButton_Chs.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.radioButton_Chs.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.radioButton_Chs.Location = new System.Drawing.Point(200, 0);
            this.radioButton_Chs.Name = "radioButton_Chs";
            this.radioButton_Chs.Size = new System.Drawing.Size(100, 26);
            this.radioButton_Chs.TabIndex = 2;
            this.radioButton_Chs.Text = "简体";
            // 
            // panel_ErrorInfo
            // 
            this.panel_ErrorInfo.BackColor = System.Drawing.Color.NavajoWhite;
            this.panel_ErrorInfo.Controls.Add(this.lab_ErrorInfo);
            this.panel_ErrorInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_ErrorInfo.Location = new System.Drawing.Point(0, 0);
            this.panel_ErrorInfo.Name = "panel_ErrorInfo";
            this.panel_ErrorInfo.Size = new System.Drawing.Size(655, 28);
            this.panel_ErrorInfo.TabIndex = 13;
            this.panel_ErrorInfo.Visible = false;
            // 
            // lab_ErrorInfo
            // 
            this.lab_ErrorInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lab_ErrorInfo.Location = new System.Drawing.Point(0, 0);
            this.lab_ErrorInfo.Name = "lab_ErrorInfo";
            this.lab_ErrorInfo.Size = new System.Drawing.Size(655, 28);
            this.lab_ErrorInfo.TabIndex = 0;
            this.lab_ErrorInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_Save
            // 
            this.btn_Save.BackColor = System.Drawing.Color.Transparent;
            this.btn_Save.FlatAppearance.BorderSize = 0;
            this.btn_Save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Save.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Save.Location = new System.Drawing.Point(384, 356);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(131, 54);
            this.btn_Save.TabIndex = 14;
            this.btn_Save.Text = "保存";
            this.btn_Save.UseVisualStyleBackColor = false;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // btn_Back
            // 
            this.btn_Back.BackColor = System.Drawing.Color.Transparent;
            this.btn_Back.FlatAppearance.BorderSize = 0;
            this.btn_Back.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Back.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Back.Location = new System.Drawing.Point(116, 356);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.Size = new System.Drawing.Size(131, 54);
            this.btn_Back.TabIndex = 15;
            this.btn_Back.Text = "返回";
            this.btn_Back.UseVisualStyleBackColor = false;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // FormShowDesign
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormShowDesign";
            this.Text = "FormShowDesign";
            this.VisibleChanged += new System.EventHandler(this.FormShowDesign_VisibleChanged);
            this.panelMain.ResumeLayout(false);
            this.panel_Light.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ReLightTime)).EndInit();
            this.panel_Rolling.ResumeLayout(false);
            this.panel_ShowType.ResumeLayout(false);
            this.panel_ErrorInfo.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Panel panelMain;
        private Label lab_Title;
        private Label labInfo_Sport;
        private CheckBox checkBox_SportDistant;
        private CheckBox checkBox_SportCalorie;
        private CheckBox checkBox_SportTime;
        private CheckBox checkBox_Chronograph;
        private Label labInfo_Sleep;
        private CheckBox checkBox_SleepDistant;
        private CheckBox checkBox_SleepCalorie;
        private CheckBox checkBox_SleepTime;
        private Label labInfo_Light;
        private Panel panel_Light;
        private RadioButton radioButton_High;
        private RadioButton radioButton_Middle;
        private Label labInfo_ReLight;
        private CheckBox checkBox_ReLight;
        private NumericUpDown numericUpDown_ReLightTime;
        private Label lab_Second;
        private Label labInfo_Rolling;
        private Panel panel_Rolling;
        private RadioButton radioButton_Fast;
        private RadioButton radioButton_Grace;
        private Label labInfo_ShowType;
        private Panel panel_ShowType;
        private RadioButton radioButton_Pic;
        private RadioButton radioButton_Cht;
        private RadioButton radioButton_Chs;
        private Panel panel_ErrorInfo;
        private Label lab_ErrorInfo;
        private CButton btn_Save;
        private CButton btn_Back;
        #endregion

        public FormShowDesign(AppContext context)
        {
            Context = context;
            InitializeComponent();
            // The white text is set after InitializeComponent, which leaves it unset.
            btn_Back.ForeColor = Color.White;
            btn_Save.ForeColor = Color.White;
            // Enter triggers the save through PerformClick, so the sender passed to btn_Save_Click
            // is still the button.
            AcceptButton = btn_Save;
            // Replaces the designer texts with the strings for the current language and sets the
            // button images.
            InitLang();
        }

        /// <summary>
        /// Shows the settings the server gave; one it has not got is shown as: every screen
        /// shown, high light, wrist-raise light on for 5 s, fast rolling, Simplified Chinese.
        /// </summary>
        private void InitData()
        {
            // A missing model falls back to these defaults. The defaults only fill the screen;
            // Context is not changed until a save succeeds.
            SportType sport = Context.mSportType ?? new SportType { distant = 1, calorie = 1, sporttime = 1, chronograph = 1, battery = 1 };
            SleepType sleep = Context.mSleepType ?? new SleepType { distant = 1, calorie = 1, sporttime = 1 };
            LightType light = Context.mLightType ?? new LightType { high = 1 };
            ReLight reLight = Context.mReLight ?? new ReLight { time = 5, function = 1 };
            RollingScreen rolling = Context.mRollingScreen ?? new RollingScreen { fastShow = 1 };
            ShowType show = Context.mShowType ?? new ShowType { chs = 1 };

            checkBox_SportDistant.Checked = sport.distant != 0;
            checkBox_SportCalorie.Checked = sport.calorie != 0;
            checkBox_SportTime.Checked = sport.sporttime != 0;
            checkBox_Chronograph.Checked = sport.chronograph != 0;
            checkBox_SleepDistant.Checked = sleep.distant != 0;
            checkBox_SleepCalorie.Checked = sleep.calorie != 0;
            checkBox_SleepTime.Checked = sleep.sporttime != 0;
            // The two light buttons share panel_Light. High is checked whenever middle is 0, so a
            // model with both flags at 0 shows High.
            radioButton_Middle.Checked = light.middle != 0;
            radioButton_High.Checked = !radioButton_Middle.Checked;
            checkBox_ReLight.Checked = reLight.function != 0;
            // NumericUpDown.Value throws when set outside Minimum..Maximum, so the stored time is
            // clamped into 1..60 first. For example, 0 shows as 1 and 90 shows as 60, and a later
            // save writes the clamped value.
            numericUpDown_ReLightTime.Value = Math.Max(numericUpDown_ReLightTime.Minimum, Math.Min(numericUpDown_ReLightTime.Maximum, reLight.time));
            radioButton_Grace.Checked = rolling.graceShow != 0;
            radioButton_Fast.Checked = !radioButton_Grace.Checked;
            // Pic takes precedence over cht, and cht over chs. When all three are 0, Simplified is
            // checked, so exactly one button is always on.
            radioButton_Pic.Checked = show.pic != 0;
            radioButton_Cht.Checked = !radioButton_Pic.Checked && show.cht != 0;
            radioButton_Chs.Checked = !radioButton_Pic.Checked && !radioButton_Cht.Checked;
        }

        /// <summary>
        /// Models hold flags as ints: 1 for on, 0 for off.
        /// </summary>
        private static int Flag(bool on)
        {
            return on ? 1 : 0;
        }

        /// <summary>
        /// A band payload: the values in the order of the model's fields, a byte each.
        /// </summary>
        private static byte[] Bytes(params int[] values)
        {
            byte[] bytes = new byte[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                // The cast keeps only the low byte. Flag gives 0 or 1 and the time is limited to
                // 1..60 by the control, so every value here fits.
                bytes[i] = (byte)values[i];
            }
            return bytes;
        }

        /// <summary>
        /// A server value as the Get* methods of WebMethod parse it: {"data0":..,"data1":..}.
        /// </summary>
        private static string Data(params int[] values)
        {
            JObject data = new JObject();
            for (int i = 0; i < values.Length; i++)
            {
                // The keys follow the argument order, e.g. Data(1, 0) gives {"data0":1,"data1":0}.
                // Reordering arguments changes which field the server stores each value in.
                data["data" + i] = values[i];
            }
            return data.ToString(Formatting.None);
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            // Handles pending window messages before the IsDoSetting check runs.
            Application.DoEvents();
            AppContext.AppLoger.log.Debug("[Show Design][Click] " + ((Control)sender).Name);
            // A click during a running save is ignored; the flag is cleared only at the end of
            // SetShowDesignThread.
            if (IsDoSetting)
            {
                return;
            }
            // The device is checked before the network, so when both are down the offline message
            // is the one shown.
            if (!Context.IsDeviceOk)
            {
                ShowErrorResult(AppContext.GetString("FormSetPersonalInfoDevOffLine"));
                return;
            }
            if (!WebMethod.ISNetWorkConnected())
            {
                ShowErrorResult(AppContext.GetString("FormSetPersonalInfoBadNetwork"));
                return;
            }

            // The battery screen is always shown: the server keeps no value for it.
            object[] design = new object[]
            {
                new SportType { distant = Flag(checkBox_SportDistant.Checked), calorie = Flag(checkBox_SportCalorie.Checked),
                    sporttime = Flag(checkBox_SportTime.Checked), chronograph = Flag(checkBox_Chronograph.Checked), battery = 1 },
                new SleepType { distant = Flag(checkBox_SleepDistant.Checked), calorie = Flag(checkBox_SleepCalorie.Checked),
                    sporttime = Flag(checkBox_SleepTime.Checked) },
                new LightType { high = Flag(radioButton_High.Checked), middle = Flag(radioButton_Middle.Checked) },
                new ReLight { time = (int)numericUpDown_ReLightTime.Value, function = Flag(checkBox_ReLight.Checked) },
                new RollingScreen { fastShow = Flag(radioButton_Fast.Checked), graceShow = Flag(radioButton_Grace.Checked) },
                new ShowType { pic = Flag(radioButton_Pic.Checked), cht = Flag(radioButton_Cht.Checked), chs = Flag(radioButton_Chs.Checked) },
            };

            // The flag and the disabled button are set before the thread starts, so a second click
            // or Enter cannot start a second save.
            IsDoSetting = true;
            btn_Save.Enabled = false;
            Thread thrDesignSet = new Thread(new ParameterizedThreadStart(SetShowDesignThread));
            thrDesignSet.Start(design);
        }

        /// <summary>
        /// Writes every setting to the band, stopping at the first it does not take.
        /// </summary>
        private bool WriteToDevice(SportType sport, SleepType sleep, LightType light, ReLight reLight, RollingScreen rolling, ShowType show)
        {
            // Uses the shared transfer from Context; the timeout set here stays on it after this
            // method returns.
            Transfer transfer = Context.mTransfer;
            transfer.SetTimeout(5000);
            int ok = (int)Transfer.Err.HANDLE_SUCCESS;
            // && stops at the first write the band does not accept. Writes that already succeeded
            // stay on the band, and the ones after the failure are not sent.
            bool ret = transfer.WriteScreenShowNum(Bytes(sport.distant, sport.calorie, sport.sporttime, sport.chronograph, sport.battery,
                    sleep.distant, sleep.calorie, sleep.sporttime)) == ok
                && transfer.WriteLightType(Bytes(light.high, light.middle)) == ok
                && transfer.WriteReLight(Bytes(reLight.time, reLight.function)) == ok
                && transfer.WriteRollingScreen(Bytes(rolling.fastShow, rolling.graceShow)) == ok
                && transfer.WriteChiOrPic(Bytes(show.pic, show.cht, show.chs)) == ok;
            if (!ret)
            {
                AppContext.AppLoger.log.Error("[Show Design] Failed in updating to device");
            }
            return ret;
        }

        private bool UploadToServer(SportType sport, SleepType sleep, LightType light, ReLight reLight, RollingScreen rolling, ShowType show)
        {
            WebMethod web = Context.mWebApi;
            string uid = Context.mUserDevInfo.userid;
            // Battery is not sent. Like the band writes, the uploads stop at the first failure,
            // and uploads that already succeeded are kept.
            bool ret = web.UploadSportType(uid, Data(sport.distant, sport.calorie, sport.sporttime, sport.chronograph))
                && web.UploadSleepType(uid, Data(sleep.distant, sleep.calorie, sleep.sporttime))
                && web.UploadLightType(uid, Data(light.high, light.middle))
                && web.UploadReLightType(uid, Data(reLight.time, reLight.function))
                && web.UploadRollingScreen(uid, Data(rolling.fastShow, rolling.graceShow))
                && web.UploadShowType(uid, Data(show.pic, show.cht, show.chs));
            if (!ret)
            {
                AppContext.AppLoger.log.Error("[Show Design] Failed in updating to server");
            }
            return ret;
        }

        /// <summary>
        /// Runs on a worker thread; the server is updated only after the band took everything,
        /// and the screen shows the saved settings next time.
        /// </summary>
        private void SetShowDesignThread(object settings)
        {
            // The indices must match the order in which btn_Save_Click builds the array; a
            // mismatch throws InvalidCastException here.
            object[] design = (object[])settings;
            SportType sport = (SportType)design[0];
            SleepType sleep = (SleepType)design[1];
            LightType light = (LightType)design[2];
            ReLight reLight = (ReLight)design[3];
            RollingScreen rolling = (RollingScreen)design[4];
            ShowType show = (ShowType)design[5];

            // The toast stays up over both the band writes and the upload, and is closed before
            // the result message.
            Context.ShowToast(AppContext.GetString("FormToastSetting"));
            // Short-circuit: the server is contacted only if every band write succeeded.
            Boolean ret = WriteToDevice(sport, sleep, light, reLight, rolling, show)
                && UploadToServer(sport, sleep, light, reLight, rolling, show);
            Context.CloseToast();
            if (ret)
            {
                // Context is updated only after both steps succeed. After a failure, the next
                // InitData shows the previous values, even if some were already written.
                Context.mSportType = sport;
                Context.mSleepType = sleep;
                Context.mLightType = light;
                Context.mReLight = reLight;
                Context.mRollingScreen = rolling;
                Context.mShowType = show;
                Context.ShowMessage(AppContext.GetString("FormSetPersonalInfoSetSuccess"), MessageBoxButtons.OK, "", AppContext.GetString("FormSleepSettingOK"));
            }
            else
            {
                Context.ShowMessage(AppContext.GetString("FormSetPersonalInfoSetFail"), MessageBoxButtons.OK, "", AppContext.GetString("FormSleepSettingOK"));
            }
            // Controls may only be touched on the UI thread. Invoke waits until the button is
            // re-enabled and the banner is hidden.
            this.Invoke(new EventHandler(delegate
            {
                panel_ErrorInfo.Visible = false;
                btn_Save.Enabled = true;
            }));
            Context.ShowForm("FormMain");
            // The flag is cleared last, after the switch to the main screen, so no new save can
            // begin while this one is finishing.
            IsDoSetting = false;
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Debug("[Show Design][Click] " + ((Control)sender).Name);
            panel_ErrorInfo.Visible = false;
            Context.ShowForm("FormMain");
        }

        void InitLang()
        {
            lab_Title.Text = AppContext.GetString("FormShowDesignlab_Title");
            labInfo_Sport.Text = AppContext.GetString("FormShowDesignlabInfo_Sport");
            labInfo_Sleep.Text = AppContext.GetString("FormShowDesignlabInfo_Sleep");
            checkBox_SportDistant.Text = AppContext.GetString("FormShowDesigncheckBox_Distant");
            checkBox_SleepDistant.Text = AppContext.GetString("FormShowDesigncheckBox_Distant");
            checkBox_SportCalorie.Text = AppContext.GetString("FormShowDesigncheckBox_Calorie");
            checkBox_SleepCalorie.Text = AppContext.GetString("FormShowDesigncheckBox_Calorie");
            checkBox_SportTime.Text = AppContext.GetString("FormShowDesigncheckBox_SportTime");
            checkBox_SleepTime.Text = AppContext.GetString("FormShowDesigncheckBox_SportTime");
            checkBox_Chronograph.Text = AppContext.GetString("FormShowDesigncheckBox_Chronograph");
            labInfo_Light.Text = AppContext.GetString("FormShowDesignlabInfo_Light");
            radioButton_High.Text = AppContext.GetString("FormShowDesignradioButton_High");
            radioButton_Middle.Text = AppContext.GetString("FormShowDesignradioButton_Middle");
            labInfo_ReLight.Text = AppContext.GetString("FormShowDesignlabInfo_ReLight");
            checkBox_ReLight.Text = AppContext.GetString("FormShowDesigncheckBox_ReLight");
            lab_Second.Text = AppContext.GetString("FormShowDesignlab_Second");
            labInfo_Rolling.Text = AppContext.GetString("FormShowDesignlabInfo_Rolling");
            radioButton_Fast.Text = AppContext.GetString("FormShowDesignradioButton_Fast");
            radioButton_Grace.Text = AppContext.GetString("FormShowDesignradioButton_Grace");
            labInfo_ShowType.Text = AppContext.GetString("FormShowDesignlabInfo_ShowType");
            radioButton_Pic.Text = AppContext.GetString("FormShowDesignradioButton_Pic");
            radioButton_Cht.Text = AppContext.GetString("FormShowDesignradioButton_Cht");
            radioButton_Chs.Text = AppContext.GetString("FormShowDesignradioButton_Chs");
            btn_Back.Text = AppContext.GetString("FormSetPersonalInfobtn_Back");
            btn_Save.Text = AppContext.GetString("FormSetPersonalInfobtn_Save");

            btn_Save.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Save.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            btn_Back.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Back.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
        }

        /// <summary>
        /// Shows the settings loaded for this visit each time the screen is shown, dropping
        /// unsaved edits.
        /// </summary>
        private void FormShowDesign_VisibleChanged(object sender, EventArgs e)
        {
            // VisibleChanged also fires when the form is hidden; reloading only on show keeps
            // edits made while the screen is open.
            if (this.Visible)
            {
                // Reloading throws away unsaved edits and also clears an error shown on an earlier
                // visit.
                InitData();
                panel_ErrorInfo.Visible = false;
            }
        }
    }
}
