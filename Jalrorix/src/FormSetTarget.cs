/*
 * Shows a borderless screen with two spinners for a daily step target and a daily sleep target,
 * fills them from Context.mTarget, and saves them through Context.SetPersonalTarget on a worker
 * thread. A save click checks the device and then the network, builds a Target with the sleep
 * value split into whole hours and minutes, sets IsDoSetting and disables the save button, then
 * starts SetTargetThread. That thread shows a toast, checks the network again, saves, reports the
 * result, re-enables the button and returns to FormMain. The top error banner is shared by the
 * click handler, the network-change handler and the Invoke-marshalled show and hide helpers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Jalrorix.WebHelper;
using System.Threading;

namespace Jalrorix
{
    /// <summary>
    /// Screen for setting the daily step and sleep goals; the save runs on a background thread.
    /// </summary>
    public class FormSetTarget : Form
    {
        /// <summary>
        /// Source of the stored target, device state, localized strings, toasts, message boxes and
        /// screen switching; the constructor sets it before anything else runs.
        /// </summary>
        public AppContext Context;
        /// <summary>
        /// True from a started save until SetTargetThread finishes; btn_Save_Click returns early
        /// while it is set.
        /// </summary>
        private Boolean IsDoSetting = false;
        private IContainer components;

        #region 自定义委托   
        delegate void DelegateShowErrorResult(string ErrorInfo);
        delegate void DelegateHideErrorResult();
        delegate void DelegateDoDevicePlugEvent();

        /// <summary>
        /// Callable from any thread. The label is made visible again as well as the panel, because
        /// the network handler hides both.
        /// </summary>
        public void ShowErrorResult(string ErrorInfo)
        {
            if(this.InvokeRequired)
            {
                this.Invoke(new DelegateShowErrorResult(ShowErrorResult),new object[]{ErrorInfo});
            }
            else
            {
                panel_ErrorInfo.Visible = true;
                lab_ErrorInfo.Visible = true;
                lab_ErrorInfo.Text = ErrorInfo;

            }
        }
        /// <summary>
        /// Callable from any thread; only the panel is hidden, and lab_ErrorInfo keeps its Visible
        /// value and text.
        /// </summary>
        public void HideErrorResult()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DelegateHideErrorResult(HideErrorResult));
            }
            else
            {
                panel_ErrorInfo.Visible = false;
            }
        }
        /// <summary>
        /// Callable from any thread when the device is plugged in or removed; it clears the error
        /// banner on the UI thread.
        /// </summary>
        public void DoDevicePlugEvent()
        {
            if(this.InvokeRequired)
            {
                this.Invoke(new DelegateDoDevicePlugEvent(DoDevicePlugEvent));
            }
            else
            {
                ClearErrorInfo();
            }
        }
        /// <summary>
        /// Touches the control directly, so it must run on the UI thread, as DoDevicePlugEvent
        /// ensures.
        /// </summary>
        private void ClearErrorInfo()
        {
            
            panel_ErrorInfo.Visible = false;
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

        /// <summary>
        /// The step spinner allows 2000-50000 in steps of 500 and starts at 15000. The sleep
        /// spinner shows one decimal place, allows 5-10 in steps of 0.5 (decimal 5 with scale 1)
        /// and starts at 8. Both spinners share the key handler that blocks typing. The label and
        /// button texts set here are replaced by InitLang.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelMain = new System.Windows.Forms.Panel();
            this.numericUpDown_Hour = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_Step = new System.Windows.Forms.NumericUpDown();
            this.lab_FormatChek = new System.Windows.Forms.Label();
            this.panel_ErrorInfo = new System.Windows.Forms.Panel();
            this.lab_ErrorInfo = new System.Windows.Forms.Label();
            this.btn_Save = new CButton();
            this.btn_Back = new CButton();
            this.lab_Hour = new System.Windows.Forms.Label();
            this.label_Steps = new System.Windows.Forms.Label();
            this.labInfo_Sleep = new System.Windows.Forms.Label();
            this.labInfo_Sport = new System.Windows.Forms.Label();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Hour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Step)).BeginInit();
            this.panel_ErrorInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.numericUpDown_Hour);
            this.panelMain.Controls.Add(this.numericUpDown_Step);
            this.panelMain.Controls.Add(this.lab_FormatChek);
            this.panelMain.Controls.Add(this.panel_ErrorInfo);
            this.panelMain.Controls.Add(this.btn_Save);
            this.panelMain.Controls.Add(this.btn_Back);
            this.panelMain.Controls.Add(this.lab_Hour);
            this.panelMain.Controls.Add(this.label_Steps);
            this.panelMain.Controls.Add(this.labInfo_Sleep);
            this.panelMain.Controls.Add(this.labInfo_Sport);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(655, 446);
            this.panelMain.TabIndex = 0;
            this.panelMain.VisibleChanged += new System.EventHandler(this.panelMain_VisibleChanged);
            // 
            // numericUpDown_Hour
            // 
            this.numericUpDown_Hour.DecimalPlaces = 1;
            this.numericUpDown_Hour.Font = new System.Drawing.Font("Microsoft YaHei", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDown_Hour.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.numericUpDown_Hour.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericUpDown_Hour.Location = new System.Drawing.Point(284, 189);
            this.numericUpDown_Hour.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDown_Hour.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDown_Hour.Name = "numericUpDown_Hour";
            this.numericUpDown_Hour.Size = new System.Drawing.Size(129, 35);
            this.numericUpDown_Hour.TabIndex = 32;
            this.numericUpDown_Hour.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.numericUpDown_Hour.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDown_Hour_KeyPress);
            // 
            // numericUpDown_Step
            // 
            this.numericUpDown_Step.Font = new System.Drawing.Font("Microsoft YaHei", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDown_Step.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.numericUpDown_Step.Increment = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numericUpDown_Step.Location = new System.Drawing.Point(284, 116);
            this.numericUpDown_Step.Maximum = new decimal(new int[] {
            50000,
            0,
            0,
            0});
            this.numericUpDown_Step.Minimum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDown_Step.Name = "numericUpDown_Step";
            this.numericUpDown_Step.Size = new System.Drawing.Size(129, 35);
            this.numericUpDown_Step.TabIndex = 31;
            this.numericUpDown_Step.Value = new decimal(new int[] {
            15000,
            0,
            0,
            0});
            this.numericUpDown_Step.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDown_Hour_KeyPress);
            // 
            // lab_FormatChek
            // 
            this.lab_FormatChek.AutoSize = true;
            this.lab_FormatChek.ForeColor = System.Drawing.Color.Red;
            this.lab_FormatChek.Location = new System.Drawing.Point(282, 286);
            this.lab_FormatChek.Name = "lab_FormatChek";
            this.lab_FormatChek.Size = new System.Drawing.Size(33, 12);
            this.lab_FormatChek.TabIndex = 11;
            this.lab_FormatChek.Text = "label1";
            this.lab_FormatChek.Visible = false;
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
            this.lab_ErrorInfo.AutoSize = true;
            this.lab_ErrorInfo.Location = new System.Drawing.Point(255, 9);
            this.lab_ErrorInfo.Name = "lab_ErrorInfo";
            this.lab_ErrorInfo.Size = new System.Drawing.Size(0, 12);
            this.lab_ErrorInfo.TabIndex = 0;
            // 
            // btn_Save
            // 
            this.btn_Save.BackColor = System.Drawing.Color.Transparent;
            this.btn_Save.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btn_Save.FlatAppearance.BorderSize = 0;
            this.btn_Save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Save.Font = new System.Drawing.Font("Microsoft YaHei", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_Save.HoverColor = System.Drawing.Color.Empty;
            this.btn_Save.HoverImage = null;
            this.btn_Save.Location = new System.Drawing.Point(391, 340);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.NormalColor = System.Drawing.Color.Empty;
            this.btn_Save.NormalImage = null;
            this.btn_Save.Size = new System.Drawing.Size(131, 54);
            this.btn_Save.TabIndex = 9;
            this.btn_Save.Text = "保存";
            this.btn_Save.UseVisualStyleBackColor = false;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // btn_Back
            // 
            this.btn_Back.BackColor = System.Drawing.Color.Transparent;
            this.btn_Back.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btn_Back.FlatAppearance.BorderSize = 0;
            this.btn_Back.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Back.Font = new System.Drawing.Font("Microsoft YaHei", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Back.HoverColor = System.Drawing.Color.Empty;
            this.btn_Back.HoverImage = null;
            this.btn_Back.Location = new System.Drawing.Point(111, 340);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.NormalColor = System.Drawing.Color.Empty;
            this.btn_Back.NormalImage = null;
            this.btn_Back.Size = new System.Drawing.Size(131, 54);
            this.btn_Back.TabIndex = 8;
            this.btn_Back.Text = "返回";
            this.btn_Back.UseVisualStyleBackColor = false;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // lab_Hour
            // 
            this.lab_Hour.AutoSize = true;
            this.lab_Hour.Font = new System.Drawing.Font("Microsoft YaHei", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lab_Hour.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.lab_Hour.Location = new System.Drawing.Point(419, 191);
            this.lab_Hour.Name = "lab_Hour";
            this.lab_Hour.Size = new System.Drawing.Size(54, 28);
            this.lab_Hour.TabIndex = 3;
            this.lab_Hour.Text = "小时";
            // 
            // label_Steps
            // 
            this.label_Steps.AutoSize = true;
            this.label_Steps.Font = new System.Drawing.Font("Microsoft YaHei", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Steps.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.label_Steps.Location = new System.Drawing.Point(419, 118);
            this.label_Steps.Name = "label_Steps";
            this.label_Steps.Size = new System.Drawing.Size(33, 28);
            this.label_Steps.TabIndex = 2;
            this.label_Steps.Text = "步";
            // 
            // labInfo_Sleep
            // 
            this.labInfo_Sleep.AutoSize = true;
            this.labInfo_Sleep.Font = new System.Drawing.Font("Microsoft YaHei", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labInfo_Sleep.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.labInfo_Sleep.Location = new System.Drawing.Point(183, 191);
            this.labInfo_Sleep.Name = "labInfo_Sleep";
            this.labInfo_Sleep.Size = new System.Drawing.Size(96, 28);
            this.labInfo_Sleep.TabIndex = 1;
            this.labInfo_Sleep.Text = "每日睡眠";
            // 
            // labInfo_Sport
            // 
            this.labInfo_Sport.AutoSize = true;
            this.labInfo_Sport.Font = new System.Drawing.Font("Microsoft YaHei", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labInfo_Sport.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.labInfo_Sport.Location = new System.Drawing.Point(183, 118);
            this.labInfo_Sport.Name = "labInfo_Sport";
            this.labInfo_Sport.Size = new System.Drawing.Size(96, 28);
            this.labInfo_Sport.TabIndex = 0;
            this.labInfo_Sport.Text = "每日运动";
            // 
            // FormSetTarget
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormSetTarget";
            this.Text = "FormSetTarget";
            this.Load += new System.EventHandler(this.FormSetTarget_Load);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Hour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Step)).EndInit();
            this.panel_ErrorInfo.ResumeLayout(false);
            this.panel_ErrorInfo.PerformLayout();
            this.ResumeLayout(false);

        }

        private Panel panelMain;
        private Label labInfo_Sport;
        private Label lab_Hour;
        private Label label_Steps;
        private Label labInfo_Sleep;
        private CButton btn_Save;
        private CButton btn_Back;
        private Panel panel_ErrorInfo;
        private Label lab_ErrorInfo;
        private Label lab_FormatChek;
        /// <summary>
        /// Both spinners are read directly by the save click; InitData writes them from the stored
        /// target.
        /// </summary>
        private NumericUpDown numericUpDown_Step;
        private NumericUpDown numericUpDown_Hour;

        #endregion
        /// <summary>
        /// InitLang must run after InitializeComponent, because it writes to the controls that
        /// method creates; AcceptButton makes Enter trigger a save.
        /// </summary>
        public FormSetTarget(AppContext context)
        {
            Context = context;
            InitializeComponent();              
            btn_Back.ForeColor = Color.White;
            btn_Save.ForeColor = Color.White;
            AcceptButton = btn_Save;
            InitLang();
        }
        private void FormSetTarget_Load(object sender, EventArgs e)
        {
            InitData();
            // Subscribed on every Load and never removed.
            System.Net.NetworkInformation.NetworkChange.NetworkAvailabilityChanged += new System.Net.NetworkInformation.NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);

        }

        private void NetworkChange_NetworkAvailabilityChanged(object sender, System.Net.NetworkInformation.NetworkAvailabilityEventArgs e)
        {
            // The banner is hidden only when it shows the bad-network text, so a device-offline
            // message stays up when the network returns.
            if (this.Visible && e.IsAvailable && lab_ErrorInfo.Visible == true && lab_ErrorInfo.Text == AppContext.GetString("FormSetTargetBadNetwork"))
            {
                // This event is raised off the UI thread, so the controls are changed through
                // Invoke.
                this.Invoke(new EventHandler(delegate
                {
                    lab_ErrorInfo.Visible = false;
                    panel_ErrorInfo.Visible = false;

                }));
            }
        }

        private void TextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            // Replaces every typed character with a null char, so nothing is entered.
            e.KeyChar = '\0';
        }
        /// <summary>
        /// Returns false when there is no saved target or it cannot be shown.
        /// </summary>
        public  Boolean ResetForm()
        {
            // Hides the range message and the banner before reloading, so a stale message does not
            // stay over fresh values.
            lab_FormatChek.Visible = false;
            HideErrorResult();
            return InitData();
        }
        /// <summary>
        /// Returns true only when a stored target exists and both values fit the spinner ranges.
        /// With no target, the spinners keep their current values. An out-of-range step count
        /// throws before the sleep value is written, so the sleep spinner also keeps its old value.
        /// </summary>
        public  Boolean InitData()
        {
            Boolean ret = false;
            try
            {
                if (Context.mTarget != null)
                {
                    Target target = Context.mTarget;
                    numericUpDown_Step.Value = target.steps;
                    // Minutes become a fractional hour, e.g. hour 7 and min 30 give 7.5; a value
                    // outside 5-10 makes the assignment throw, the catch swallows it and the
                    // method returns false.
                    numericUpDown_Hour.Value = (decimal)(target.hour + target.min / 60.0);
                    ret = true;
                }
                
            }
            catch (Exception)
            {
            }
            return ret;
        }

        /// <summary>
        /// No save happens here; edits are dropped and the next show reloads the stored target.
        /// </summary>
        private void btn_Back_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Debug("[Set Target][Click] " + ((Control)sender).Name);
            panel_ErrorInfo.Visible = false;
            this.Context.ShowForm("FormMain");
        }
        private Boolean DoFormatCheck()
        {
            Boolean ret = true;
                // The spinner limits are already 2000-50000 and 5-10, so these messages can only
                // show if those limits change.
                if (((numericUpDown_Step.Value > 50000) || (numericUpDown_Step.Value < 2000))) 
                {
                    lab_FormatChek.Text = "请设置2000-50000步的运动目标";
                    lab_FormatChek.Visible = true;
                    ret = false;
                }
                if ((numericUpDown_Hour.Value > 10) || (numericUpDown_Hour.Value < 5))
                {
                    lab_FormatChek.Text = "请设置5-10小时的睡眠目标";
                    lab_FormatChek.Visible = true;
                    ret = false;
                }
            return ret;

            
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            // Lets pending window messages run before the click is handled.
            Application.DoEvents();
            AppContext.AppLoger.log.Debug("[Set Target][Click] " + ((Control)sender).Name);
            // The click is logged even when it is dropped here, because logging comes first.
            if (IsDoSetting == true)
                return;
           
            // Device state is checked before the network, so only the device message shows when
            // both fail.
            if (this.Context.IsDeviceOk == false)
            {
                ShowErrorResult(AppContext.GetString("FormSetTargetDevOffLine"));
                return;
            }
            if(!WebMethod.ISNetWorkConnected())
            {
                ShowErrorResult(AppContext.GetString("FormSetTargetBadNetwork"));
                return;
            }

            Target newTarget = new Target();
            // Exact conversion, since the step spinner only reaches multiples of 500.
            newTarget.steps = (int)numericUpDown_Step.Value;
            // The cast truncates, so 7.5 gives 7 and the fraction is handled on the next line.
            newTarget.hour = (int)numericUpDown_Hour.Value;
            // Keeps only the fractional hour as minutes, rounded: 7.5 gives hour 7 and min 30,
            // 8.0 gives min 0, and 7.3333... (7 h 20 min as loaded) gives 20.
            newTarget.min = (int)Math.Round((numericUpDown_Hour.Value - (int)numericUpDown_Hour.Value) * 60);
            // The flag and the disabled button stop a second save from starting while the worker
            // thread runs; only the thread clears them again.
            IsDoSetting = true;
            btn_Save.Enabled = false;
            // A new Thread is a foreground thread by default, so a running save keeps the process
            // alive until it ends.
            Thread thrTargetSet = new Thread(new ParameterizedThreadStart(SetTargetThread));
            thrTargetSet.Start(newTarget);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
        }
        /// <summary>
        /// Runs on a worker thread, so every control change goes through Invoke; the network is
        /// checked again because it may have dropped since the click.
        /// </summary>
        private void SetTargetThread(object tar)
        {
            // Expects the Target built by btn_Save_Click.
            Target newTarget = (Target)tar;
            //面板显示开始设置页面
            Context.ShowToast(AppContext.GetString("FormToastSetting"));
            if (!WebMethod.ISNetWorkConnected())
            {
                AppContext.AppLoger.log.Debug(AppContext.GetString("FormSetTargetBadNetwork"));
                Context.CloseToast();
                this.Invoke(new EventHandler(delegate
                {
                    btn_Save.Enabled = true;

                }));
                // Cleared after the button is re-enabled, so a click in between is dropped by the
                // flag check.
                IsDoSetting = false;
                return;
            }
            // Runs on this worker thread, so a slow save blocks only the worker and not the UI.
            Boolean ret = Context.SetPersonalTarget(newTarget);
            Context.CloseToast();
            if (ret)
            {
                Context.ShowMessage(AppContext.GetString("FormSetTargetSetSuccess"), MessageBoxButtons.OK, "", AppContext.GetString("FormSleepSettingOK"));
            }
            else
            {
                Context.ShowMessage(AppContext.GetString("FormSetTargetSetFail"), MessageBoxButtons.OK, "", AppContext.GetString("FormSleepSettingOK"));
            }
            // Two separate Invoke calls run in order: the banner is hidden, then the button is
            // enabled again.
            this.Invoke(new EventHandler(delegate
           {
               panel_ErrorInfo.Visible = false;

           }));
            this.Invoke(new EventHandler(delegate
            {
                btn_Save.Enabled = true;

            }));
            // Leaves this screen after both success and failure; only the earlier network failure
            // keeps the user here.
            Context.ShowForm("FormMain");
            IsDoSetting = false;
        }
        /// <summary>
        /// Called once from the constructor; it replaces the designer texts with localized strings
        /// and gives both buttons the same normal and hover images.
        /// </summary>
        void InitLang()
        {
            lab_Hour.Text = AppContext.GetString("FormSetTargetlab_Hour");
            label_Steps.Text = AppContext.GetString("FormSetTargetlabel_Steps");
            labInfo_Sleep.Text = AppContext.GetString("FormSetTargetlabInfo_Sleep");
            labInfo_Sport.Text = AppContext.GetString("FormSetTargetlabInfo_Sport");
            btn_Back.Text = AppContext.GetString("FormSetTargetbtn_Back");
            btn_Save.Text = AppContext.GetString("FormSetTargetbtn_Save");

            btn_Save.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Save.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            btn_Back.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Back.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
        }

        /// <summary>
        /// Reloads the saved target each time the screen is shown, dropping unsaved edits.
        /// </summary>
        private void panelMain_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                InitData();
            }
        }

        private void numericUpDown_Hour_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Blocks all typing, so values change only through the spin arrows, which keep them in
            // range.
            e.Handled = true;
        }
    }
}
