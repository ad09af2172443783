using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SleepSetting = Jalrorix.Transfer.SleepSetting;

namespace Jalrorix
{
    /// <summary>
    /// Screen for the band's sleep times: one row per day the band keeps (Context.mSleepSetting,
    /// read from the band at connect, keyed by the day code less 11: 0 Monday .. 6 Sunday), with
    /// its start, end and on/off; the changed days are written to the band on a background
    /// thread.
    /// </summary>
    public class FormSleepSetting : Form
    {
        /// <summary>
        /// Set for the whole background save and cleared only at its end, so a second Save click in
        /// between does nothing.
        /// </summary>
        private AppContext Context;
        private Boolean IsDoSetting = false;
        private IContainer components;
        /// <summary>
        /// Holds one row for each key 0 to 6, in key order, whether or not the band keeps that day.
        /// </summary>
        private List<DayRow> mRows = new List<DayRow>();

        /// <summary>
        /// The controls of one day; Key is the day's key in Context.mSleepSetting.
        /// </summary>
        private class DayRow
        {
            public int Key;
            public Panel Row;
            public Label Day;
            public NumericUpDown StartHour, StartMinu, EndHour, EndMinu;
            public CheckBox On;
        }

        #region 自定义委托
        delegate void DelegateShowErrorResult(string ErrorInfo);
        delegate void DelegateDoDevicePlugEvent();

        public void ShowErrorResult(string ErrorInfo)
        {
            if (this.InvokeRequired)
            {
                // Invoke runs this on the UI thread and blocks the caller until it returns.
                this.Invoke(new DelegateShowErrorResult(ShowErrorResult), new object[] { ErrorInfo });
            }
            else
            {
                panel_ErrorInfo.Visible = true;
                lab_ErrorInfo.Text = ErrorInfo;
            }
        }

        /// <summary>
        /// The band's sleep times were read again at connect, so a shown screen shows them.
        /// </summary>
        public void DoDevcePlugEvent()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DelegateDoDevicePlugEvent(DoDevcePlugEvent));
            }
            else
            {
                panel_ErrorInfo.Visible = false;
                // A hidden screen is not refreshed here, because VisibleChanged reloads it when it
                // is next shown.
                if (this.Visible)
                {
                    InitData();
                }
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
            this.labInfo_Start = new System.Windows.Forms.Label();
            this.labInfo_End = new System.Windows.Forms.Label();
            this.labInfo_On = new System.Windows.Forms.Label();
            this.panel_Days = new System.Windows.Forms.Panel();
            this.panel_ErrorInfo = new System.Windows.Forms.Panel();
            this.lab_ErrorInfo = new System.Windows.Forms.Label();
            this.btn_Save = new CButton();
            this.btn_Back = new CButton();
            this.panelMain.SuspendLayout();
            this.panel_ErrorInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.lab_Title);
            this.panelMain.Controls.Add(this.labInfo_Start);
            this.panelMain.Controls.Add(this.labInfo_End);
            this.panelMain.Controls.Add(this.labInfo_On);
            this.panelMain.Controls.Add(this.panel_Days);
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
            this.lab_Title.Text = "睡眠设置";
            this.lab_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labInfo_Start
            // 
            this.labInfo_Start.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labInfo_Start.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.labInfo_Start.Location = new System.Drawing.Point(190, 72);
            this.labInfo_Start.Name = "labInfo_Start";
            this.labInfo_Start.Size = new System.Drawing.Size(130, 24);
            this.labInfo_Start.TabIndex = 21;
            this.labInfo_Start.Text = "开始时间";
            this.labInfo_Start.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labInfo_End
            // 
            this.labInfo_End.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labInfo_End.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.labInfo_End.Location = new System.Drawing.Point(350, 72);
            this.labInfo_End.Name = "labInfo_End";
            this.labInfo_End.Size = new System.Drawing.Size(130, 24);
            this.labInfo_End.TabIndex = 22;
            this.labInfo_End.Text = "结束时间";
            this.labInfo_End.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labInfo_On
            // 
            this.labInfo_On.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labInfo_On.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.labInfo_On.Location = new System.Drawing.Point(490, 72);
            this.labInfo_On.Name = "labInfo_On";
            this.labInfo_On.Size = new System.Drawing.Size(70, 24);
            this.labInfo_On.TabIndex = 23;
            this.labInfo_On.Text = "开启";
            this.labInfo_On.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel_Days
            // 
            this.panel_Days.Location = new System.Drawing.Point(0, 98);
            this.panel_Days.Name = "panel_Days";
            this.panel_Days.Size = new System.Drawing.Size(655, 252);
            this.panel_Days.TabIndex = 1;
            for (int key = 0; key < 7; key++)
            {
                AddDayRow(key);
            }
            // 
            // panel_ErrorInfo
            // 
            this.panel_ErrorInfo.BackColor = System.Drawing.Color.NavajoWhite;
            this.panel_ErrorInfo.Controls.Add(this.lab_ErrorInfo);
            this.panel_ErrorInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_ErrorInfo.Location = new System.Drawing.Point(0, 0);
            this.panel_ErrorInfo.Name = "panel_ErrorInfo";
            this.panel_ErrorInfo.Size = new System.Drawing.Size(655, 28);
            this.panel_ErrorInfo.TabIndex = 10;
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
            this.btn_Save.Location = new System.Drawing.Point(384, 364);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(131, 54);
            this.btn_Save.TabIndex = 8;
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
            this.btn_Back.Location = new System.Drawing.Point(116, 364);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.Size = new System.Drawing.Size(131, 54);
            this.btn_Back.TabIndex = 9;
            this.btn_Back.Text = "返回";
            this.btn_Back.UseVisualStyleBackColor = false;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // FormSleepSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormSleepSetting";
            this.Text = "FormSleepSetting";
            this.VisibleChanged += new System.EventHandler(this.FormSleepSetting_VisibleChanged);
            this.panelMain.ResumeLayout(false);
            this.panel_ErrorInfo.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private NumericUpDown NewNumber(Panel row, string name, int x, int max)
        {
            NumericUpDown number = new NumericUpDown();
            number.Font = new System.Drawing.Font("微软雅黑", 12F);
            number.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            number.Location = new System.Drawing.Point(x, 0);
            number.Maximum = max;
            number.Name = name;
            number.Size = new System.Drawing.Size(55, 29);
            row.Controls.Add(number);
            return number;
        }

        private Label NewLabel(Panel row, string name, string text, int x, int width)
        {
            Label label = new Label();
            label.Font = new System.Drawing.Font("微软雅黑", 12F);
            label.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            label.Location = new System.Drawing.Point(x, 0);
            label.Name = name;
            label.Size = new System.Drawing.Size(width, 29);
            label.Text = text;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            row.Controls.Add(label);
            return label;
        }

        /// <summary>
        /// The row of one day, shown only when the band keeps that day.
        /// </summary>
        private void AddDayRow(int key)
        {
            DayRow row = new DayRow();
            row.Key = key;
            row.Row = new Panel();
            // Rows are 36 px apart and 34 px high, so the seven rows end at 6 * 36 + 34 = 250,
            // inside the 252 px panel.
            row.Row.Location = new System.Drawing.Point(0, key * 36);
            row.Row.Name = "panel_Day" + key;
            row.Row.Size = new System.Drawing.Size(655, 34);
            // Stays hidden until InitData finds the day in Context.mSleepSetting.
            row.Row.Visible = false;
            row.Day = NewLabel(row.Row, "lab_Day" + key, "", 60, 120);
            // Hours run from 0 to 23 and minutes from 0 to 59. The NumericUpDown minimum stays at
            // its default of 0.
            row.StartHour = NewNumber(row.Row, "numericUpDown_StartHour" + key, 190, 23);
            NewLabel(row.Row, "lab_StartColon" + key, ":", 245, 20);
            row.StartMinu = NewNumber(row.Row, "numericUpDown_StartMinu" + key, 265, 59);
            NewLabel(row.Row, "lab_To" + key, "-", 320, 30);
            row.EndHour = NewNumber(row.Row, "numericUpDown_EndHour" + key, 350, 23);
            NewLabel(row.Row, "lab_EndColon" + key, ":", 405, 20);
            row.EndMinu = NewNumber(row.Row, "numericUpDown_EndMinu" + key, 425, 59);
            row.On = new CheckBox();
            row.On.Location = new System.Drawing.Point(518, 4);
            row.On.Name = "checkBox_On" + key;
            row.On.Size = new System.Drawing.Size(20, 20);
            row.Row.Controls.Add(row.On);
            this.panel_Days.Controls.Add(row.Row);
            mRows.Add(row);
        }

        private Panel panelMain;
        private Label lab_Title;
        private Label labInfo_Start;
        private Label labInfo_End;
        private Label labInfo_On;
        private Panel panel_Days;
        private Panel panel_ErrorInfo;
        private Label lab_ErrorInfo;
        private CButton btn_Save;
        private CButton btn_Back;
        #endregion

        public FormSleepSetting(AppContext context)
        {
            Context = context;
            InitializeComponent();
            btn_Back.ForeColor = Color.White;
            btn_Save.ForeColor = Color.White;
            // Pressing Enter saves.
            AcceptButton = btn_Save;
            InitLang();
        }

        /// <summary>
        /// Shows the row of each day the band reported, with its values.
        /// </summary>
        private void InitData()
        {
            foreach (DayRow row in mRows)
            {
                SleepSetting setting;
                // A day the band did not report keeps its row hidden, and its controls keep
                // whatever values they held before.
                bool kept = Context.mSleepSetting.TryGetValue(row.Key, out setting);
                row.Row.Visible = kept;
                if (kept)
                {
                    // Values are capped at the control's Maximum because setting Value above it
                    // throws. A stored hour of 30 shows as 23, and that day is then written back
                    // as changed on Save.
                    row.StartHour.Value = Math.Min(setting.startHour, row.StartHour.Maximum);
                    row.StartMinu.Value = Math.Min(setting.startMinu, row.StartMinu.Maximum);
                    row.EndHour.Value = Math.Min(setting.endHour, row.EndHour.Maximum);
                    row.EndMinu.Value = Math.Min(setting.endMinu, row.EndMinu.Maximum);
                    row.On.Checked = setting.on != 0;
                }
            }
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            // Pending window messages are handled before the click is logged and checked.
            Application.DoEvents();
            AppContext.AppLoger.log.Debug("[Sleep Setting][Click] " + ((Control)sender).Name);
            if (IsDoSetting)
            {
                return;
            }
            // Nothing is collected or started while the band is not connected.
            if (!Context.IsDeviceOk)
            {
                ShowErrorResult(AppContext.GetString("FormSetPersonalInfoDevOffLine"));
                return;
            }

            // Only the days whose shown values differ from the band's are written; each keeps
            // the day code the band gave.
            List<SleepSetting> changed = new List<SleepSetting>();
            foreach (DayRow row in mRows)
            {
                SleepSetting setting;
                if (!Context.mSleepSetting.TryGetValue(row.Key, out setting))
                {
                    continue;
                }
                // The day code and any other fields come from the band's entry. Only the five
                // shown values are replaced.
                SleepSetting shown = setting;
                shown.startHour = (byte)row.StartHour.Value;
                shown.startMinu = (byte)row.StartMinu.Value;
                shown.endHour = (byte)row.EndHour.Value;
                shown.endMinu = (byte)row.EndMinu.Value;
                shown.on = (byte)(row.On.Checked ? 1 : 0);
                // A day whose shown values match the band's is not written.
                if (!shown.Equals(setting))
                {
                    changed.Add(shown);
                }
            }

            // The flag and the disabled button are set before the thread starts, so a new click
            // cannot begin a second save.
            IsDoSetting = true;
            btn_Save.Enabled = false;
            Thread thrSleepSet = new Thread(new ParameterizedThreadStart(SetSleepSettingThread));
            // With no changed days the list is empty, no write happens, ret stays true, and
            // success is shown.
            thrSleepSet.Start(changed);
        }

        /// <summary>
        /// Runs on a worker thread and stops at the first day the band does not take.
        /// </summary>
        private void SetSleepSettingThread(object settings)
        {
            Context.ShowToast(AppContext.GetString("FormToastSetting"));
            Boolean ret = true;
            foreach (SleepSetting s in (List<SleepSetting>)settings)
            {
                // Days before a failed one stay written. The failed day and the days after it are
                // not sent.
                ret = Context.WriteSleepSetting(s.day, s.startHour, s.startMinu, s.endHour, s.endMinu, s.on);
                if (!ret)
                {
                    break;
                }
            }
            Context.CloseToast();
            if (ret)
            {
                Context.ShowMessage(AppContext.GetString("FormSetPersonalInfoSetSuccess"), MessageBoxButtons.OK, "", AppContext.GetString("FormSleepSettingOK"));
            }
            else
            {
                Context.ShowMessage(AppContext.GetString("FormSetPersonalInfoSetFail"), MessageBoxButtons.OK, "", AppContext.GetString("FormSleepSettingOK"));
            }
            // The controls belong to the UI thread, so they are updated through Invoke.
            this.Invoke(new EventHandler(delegate
            {
                panel_ErrorInfo.Visible = false;
                btn_Save.Enabled = true;
            }));
            Context.ShowForm("FormMain");
            // Cleared last, so Save stays blocked until the result and the switch to FormMain have
            // been done.
            IsDoSetting = false;
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Debug("[Sleep Setting][Click] " + ((Control)sender).Name);
            // Unsaved edits are not kept, because the next show reloads the band's values.
            panel_ErrorInfo.Visible = false;
            Context.ShowForm("FormMain");
        }

        void InitLang()
        {
            lab_Title.Text = AppContext.GetString("FormSleepSettinglab_Title");
            labInfo_Start.Text = AppContext.GetString("FormSleepSettinglabInfo_Start");
            labInfo_End.Text = AppContext.GetString("FormSleepSettinglabInfo_End");
            labInfo_On.Text = AppContext.GetString("FormSleepSettinglabInfo_On");
            foreach (DayRow row in mRows)
            {
                // The text key is built from the row key, so key 0 reads FormSleepSettingDay0.
                row.Day.Text = AppContext.GetString("FormSleepSettingDay" + row.Key);
            }
            btn_Back.Text = AppContext.GetString("FormSetPersonalInfobtn_Back");
            btn_Save.Text = AppContext.GetString("FormSetPersonalInfobtn_Save");

            // The button images come from AppContext and replace the designer's plain look.
            btn_Save.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Save.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            btn_Back.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Back.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
        }

        /// <summary>
        /// Reloads the band's sleep times each time the screen is shown, dropping unsaved edits.
        /// </summary>
        private void FormSleepSetting_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                InitData();
                panel_ErrorInfo.Visible = false;
            }
        }
    }
}
