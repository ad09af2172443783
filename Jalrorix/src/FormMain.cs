using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Jalrorix
{
    /// <summary>
    /// The main screen after sign-in: the account, the band's state and mode, the last sync,
    /// and a button for each job. Jobs that talk to the band or the server run on worker threads.
    /// </summary>
    public class FormMain : Form
    {
        private AppContext Context;
        /// <summary>
        /// Filled by reflection in InitLang. Its fields hold the texts used after start-up.
        /// </summary>
        private FormMainString mStrings = new FormMainString();
        private System.ComponentModel.IContainer components = null;

        #region 自定义委托
        delegate void DelegateSetText(string text);
        delegate void DelegateSetMode(int mode);
        delegate void DelegateDoDevicePlugEvent(bool isPlugIn);

        /// <summary>
        /// Any thread may call this and the setters below. Invoke runs them on the UI thread and
        /// blocks the caller until done.
        /// </summary>
        public void SetNickNameLabel(string name)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DelegateSetText(SetNickNameLabel), new object[] { name });
                return;
            }
            lab_NickName.Text = name;
        }

        public void SetLastSyncTimeLabel(string text)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DelegateSetText(SetLastSyncTimeLabel), new object[] { text });
                return;
            }
            // The localized prefix comes first. InitLang shows the prefix alone until a sync time
            // is set.
            lab_LastSync.Text = AppContext.GetString("FormMainlab_LastSync") + text;
        }

        /// <summary>
        /// 1 is the sleep mode, any other value the motion mode, as SwitchMode logs them.
        /// </summary>
        public void SetModeLabel(int mode)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DelegateSetMode(SetModeLabel), new object[] { mode });
                return;
            }
            lab_Mode.Text = AppContext.GetString(mode == 1 ? "FormMainModeSleep" : "FormMainModeMotion");
        }

        public void DoDevicePlugEvent(bool isPlugIn)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DelegateDoDevicePlugEvent(DoDevicePlugEvent), new object[] { isPlugIn });
                return;
            }
            // A plug event hides any error left from an earlier job.
            panel_ErrorInfo.Visible = false;
            lab_Device.Text = isPlugIn ? AppContext.GetString("FormMainDevOnLine") : mStrings.FormMainDevOffLine;
            if (!isPlugIn)
            {
                // With no band there is no mode to show.
                lab_Mode.Text = string.Empty;
            }
            // An unplug withdraws an offer not yet taken.
            mCheckNewDevice = isPlugIn;
            // Off this screen TakeNewDeviceOffer is not called, so the flag survives for a later
            // call.
            if (Context.mCurrentForm == this && TakeNewDeviceOffer())
            {
                Context.ShowForm("FormWelcome");
            }
        }

        /// <summary>
        /// Set by a plug-in or a sign-in; the band is then offered for binding (FormWelcome) once,
        /// now or the next time FormMain is shown, if its UID is not the signed-in account's id.
        /// </summary>
        private bool mCheckNewDevice = false;

        public bool TakeNewDeviceOffer()
        {
            // The ids are compared as text: mUserId 42 against userid "42" gives no offer, while
            // "042" would give one.
            bool offer = mCheckNewDevice && Context.IsDeviceOk && Context.mUserDevInfo != null
                && Context.mUserId.ToString() != Context.mUserDevInfo.userid;
            // Cleared whether or not an offer is made, so each plug-in or sign-in offers the band
            // at most once.
            mCheckNewDevice = false;
            return offer;
        }

        public void ShowErrorResult(string ErrorInfo)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DelegateSetText(ShowErrorResult), new object[] { ErrorInfo });
                return;
            }
            lab_ErrorInfo.Text = ErrorInfo;
            panel_ErrorInfo.Visible = true;
        }
        #endregion

        public FormMain(AppContext context)
        {
            Context = context;
            InitializeComponent();
            InitLang();
        }

        /// <summary>
        /// Fills every text of FormMainString from the string of the same name, then the controls.
        /// </summary>
        private void InitLang()
        {
            foreach (FieldInfo field in typeof(FormMainString).GetFields())
            {
                // Every public field is set. A field named "_FormMainDevOffLine" reads the key
                // "FormMainDevOffLine"; all leading underscores are removed.
                field.SetValue(mStrings, AppContext.GetString(field.Name.TrimStart('_')));
            }
            lab_Device.Text = mStrings.FormMainDevOffLine;
            lab_LastSync.Text = AppContext.GetString("FormMainlab_LastSync");
            foreach (CButton button in new CButton[] { btn_Sync, btn_SwitchMode, btn_PersonalInfo, btn_Target, btn_SleepSetting,
                btn_ContactPerson, btn_ShowDesign, btn_UpdateFirmware, btn_UpdatePctool, btn_FactoryReset, btn_Logout })
            {
                // The key is "FormMain" plus the control name, e.g. "FormMainbtn_Sync".
                button.Text = AppContext.GetString("FormMain" + button.Name);
                button.NormalImage = AppContext.GetImage("ButtonMid");
                button.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
                button.ForeColor = Color.White;
            }
        }

        /// <summary>
        /// Runs job on a worker thread, as the setting screens run their saves.
        /// </summary>
        private void RunJob(string name, ThreadStart job)
        {
            // Called on the UI thread. An error from the previous job is hidden before the new one
            // starts.
            panel_ErrorInfo.Visible = false;
            // A new Thread is a foreground thread by default, so a job still running keeps the
            // process alive after the forms close.
            Thread thread = new Thread(job);
            thread.Name = name;
            thread.Start();
        }

        /// <summary>
        /// Checked once at click time. The band can still go away before the job runs.
        /// </summary>
        private bool CheckDevice(string message)
        {
            if (!Context.IsDeviceOk)
            {
                ShowErrorResult(message);
                return false;
            }
            return true;
        }

        private void btn_Sync_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Debug("[Main][Click] " + ((Control)sender).Name);
            if (CheckDevice(mStrings.FormMainDevOffLine))
            {
                Context.ShowForm("FormShowSyncData");
            }
        }

        private void btn_SwitchMode_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Debug("[Main][Click] " + ((Control)sender).Name);
            if (!CheckDevice(mStrings.FormMainDevOffLine))
            {
                return;
            }
            RunJob("SwitchModeThread", delegate
            {
                // Mode 1 goes to 0, and any other mode, 0 or 2 alike, goes to 1.
                if (!Context.SwitchMode(Context.mCurrentMode == 1 ? 0 : 1))
                {
                    ShowErrorResult(AppContext.GetString("FormMainSwitchModeFail"));
                }
            });
        }

        private void btn_PersonalInfo_Click(object sender, EventArgs e)
        {
            // No band check here. The screen opens only if the server fetch succeeds; otherwise
            // the network error shows.
            RunJob("GetUserInfoThread", delegate
            {
                if (Context.GetUserInfoFromServer())
                {
                    Context.ShowForm("FormSetPersonalInfo");
                }
                else
                {
                    ShowErrorResult(mStrings.FormMainBadNetWrok);
                }
            });
        }

        private void btn_Target_Click(object sender, EventArgs e)
        {
            RunJob("GetTargetThread", delegate
            {
                if (Context.GetPersonalTargetFromSever())
                {
                    Context.ShowForm("FormSetTarget");
                }
                else
                {
                    ShowErrorResult(mStrings.FormMainBadNetWrok);
                }
            });
        }

        private void btn_SleepSetting_Click(object sender, EventArgs e)
        {
            Context.ShowForm("FormSleepSetting");
        }

        private void btn_ContactPerson_Click(object sender, EventArgs e)
        {
            RunJob("GetContactPersonThread", delegate
            {
                // The result is ignored, so the screen opens even if the fetch fails.
                Context.GetContactPersonFromServer();
                Context.ShowForm("FormSetContactPerson");
            });
        }

        private void btn_ShowDesign_Click(object sender, EventArgs e)
        {
            RunJob("GetShowDesignThread", delegate
            {
                // The four fetches run in this order and their results are ignored. The screen
                // opens after all of them and the show type. mUserDevInfo must be set by this
                // point.
                Context.GetShowDesignFromServer();
                Context.GetShowDesignLightFromServer();
                Context.GetShowDesignReLightFromServer();
                Context.GetShowDesignRollingFromServer();
                Context.mShowType = Context.mWebApi.GetShowType(Context.mUserDevInfo.userid);
                Context.ShowForm("FormShowDesign");
            });
        }

        private void btn_UpdateFirmware_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Debug("[Main][Click] " + ((Control)sender).Name);
            if (!CheckDevice(mStrings.FormMainPlugDevcieHint))
            {
                return;
            }
            RunJob("UpdateFirmwareThread", delegate
            {
                // Passes the first two characters of deviceId, which must be at least two
                // characters long.
                string newVersion = Context.CheckNewFirmwareVersion(Context.mDeviceInfo.deviceId.Substring(0, 2));
                // A null version ends the job without a message.
                if (newVersion == null)
                {
                    return;
                }
                // Versions are compared as exact strings, so any other string is offered as an
                // update.
                if (newVersion == Context.mDeviceInfo.version)
                {
                    Context.ShowMessage(mStrings.FormMainLatestFirmwareVer, MessageBoxButtons.OK, "", mStrings.FormMainStringAlreadyKnow);
                    return;
                }
                DialogResult result = Context.ShowMessage(mStrings.FormMainFindNewFirmwareVer1 + " " + newVersion + " " + mStrings.FormMainFindNewFirmwareVer2,
                    MessageBoxButtons.OKCancel, mStrings.FormMainStringCancel, mStrings.FormMainStringYes);
                if (result == DialogResult.Yes)
                {
                    Context.DownloadNewFirmware();
                }
            });
        }

        private void btn_UpdatePctool_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Debug("[Main][Click] " + ((Control)sender).Name);
            RunJob("UpdatePctoolThread", delegate
            {
                string newVersion = Context.CheckNewPctoolVersion();
                if (newVersion == null)
                {
                    return;
                }
                // Same exact-string rule as the firmware check, against the running program's
                // version.
                if (newVersion == MiscUtils.GetCurrentVersion())
                {
                    Context.ShowMessage(mStrings.FormMainLatestSoftVer, MessageBoxButtons.OK, "", mStrings.FormMainStringAlreadyKnow);
                    return;
                }
                DialogResult result = Context.ShowMessage(mStrings.FormMainFindNewSortVer1 + " " + newVersion + " " + mStrings.FormMainFindNewSoftVer2,
                    MessageBoxButtons.OKCancel, mStrings.FormMainStringCancel, mStrings.FormMainStringYes);
                if (result == DialogResult.Yes)
                {
                    Context.DownloadNewPctoolAndInstall();
                }
            });
        }

        private void btn_FactoryReset_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Debug("[Main][Click] " + ((Control)sender).Name);
            if (!CheckDevice(mStrings.FormMainDevOffLine))
            {
                return;
            }
            RunJob("FactoryResetThread", delegate
            {
                // The confirmation is asked from the worker thread through ShowMessage.
                DialogResult result = Context.ShowMessage(mStrings.FormMainFactoryResetConfirm, MessageBoxButtons.OKCancel, mStrings.FormMainStringCancel, mStrings.FormMainStringYes);
                if (result != DialogResult.Yes)
                {
                    return;
                }
                if (Context.FactoryReset())
                {
                    Context.ShowMessage(mStrings.FormMainResetComplete, MessageBoxButtons.OK, "", mStrings.FormMainStringAlreadyKnow);
                }
                else
                {
                    // Any reset failure shows the network message.
                    ShowErrorResult(mStrings.FormMainBadNetWrok);
                }
            });
        }

        private void btn_Logout_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Debug("[Main][Click] " + ((Control)sender).Name);
            Context.LogoutServer();
        }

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
        /// Four-column grid: x = 35 + 151 * column and y = 130 + 74 * row, leaving 20 px between
        /// the 131 by 54 buttons. Column 3, row 2 gives (488, 278) and tab index 2 * 4 + 3 = 11.
        /// Column 2 of row 2 stays empty.
        /// </summary>
        private CButton NewButton(string name, int column, int row, EventHandler click)
        {
            CButton button = new CButton();
            button.BackColor = System.Drawing.Color.Transparent;
            button.FlatAppearance.BorderSize = 0;
            button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            button.Location = new System.Drawing.Point(35 + column * 151, 130 + row * 74);
            button.Name = name;
            button.Size = new System.Drawing.Size(131, 54);
            button.TabIndex = row * 4 + column;
            button.UseVisualStyleBackColor = false;
            button.Click += click;
            this.Controls.Add(button);
            return button;
        }

        private Label NewLabel(string name, int x, int y, int width, float size)
        {
            Label label = new Label();
            label.Font = new System.Drawing.Font("微软雅黑", size, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            label.Location = new System.Drawing.Point(x, y);
            label.Name = name;
            label.Size = new System.Drawing.Size(width, 30);
            this.Controls.Add(label);
            return label;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.panel_ErrorInfo = new System.Windows.Forms.Panel();
            this.lab_ErrorInfo = new System.Windows.Forms.Label();
            this.panel_ErrorInfo.BackColor = System.Drawing.Color.NavajoWhite;
            this.panel_ErrorInfo.Controls.Add(this.lab_ErrorInfo);
            this.panel_ErrorInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_ErrorInfo.Name = "panel_ErrorInfo";
            this.panel_ErrorInfo.Size = new System.Drawing.Size(655, 28);
            this.panel_ErrorInfo.Visible = false;
            this.lab_ErrorInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lab_ErrorInfo.Name = "lab_ErrorInfo";
            this.lab_ErrorInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Controls.Add(this.panel_ErrorInfo);
            this.lab_NickName = NewLabel("lab_NickName", 35, 40, 300, 15.75F);
            this.lab_NickName.ForeColor = System.Drawing.Color.Black;
            this.lab_LastSync = NewLabel("lab_LastSync", 35, 78, 300, 12F);
            this.lab_Device = NewLabel("lab_Device", 370, 40, 250, 12F);
            this.lab_Mode = NewLabel("lab_Mode", 370, 78, 250, 12F);
            this.btn_Sync = NewButton("btn_Sync", 0, 0, new System.EventHandler(this.btn_Sync_Click));
            this.btn_SwitchMode = NewButton("btn_SwitchMode", 1, 0, new System.EventHandler(this.btn_SwitchMode_Click));
            this.btn_PersonalInfo = NewButton("btn_PersonalInfo", 2, 0, new System.EventHandler(this.btn_PersonalInfo_Click));
            this.btn_Target = NewButton("btn_Target", 3, 0, new System.EventHandler(this.btn_Target_Click));
            this.btn_SleepSetting = NewButton("btn_SleepSetting", 0, 1, new System.EventHandler(this.btn_SleepSetting_Click));
            this.btn_ContactPerson = NewButton("btn_ContactPerson", 1, 1, new System.EventHandler(this.btn_ContactPerson_Click));
            this.btn_ShowDesign = NewButton("btn_ShowDesign", 2, 1, new System.EventHandler(this.btn_ShowDesign_Click));
            this.btn_UpdateFirmware = NewButton("btn_UpdateFirmware", 3, 1, new System.EventHandler(this.btn_UpdateFirmware_Click));
            this.btn_UpdatePctool = NewButton("btn_UpdatePctool", 0, 2, new System.EventHandler(this.btn_UpdatePctool_Click));
            this.btn_FactoryReset = NewButton("btn_FactoryReset", 1, 2, new System.EventHandler(this.btn_FactoryReset_Click));
            this.btn_Logout = NewButton("btn_Logout", 3, 2, new System.EventHandler(this.btn_Logout_Click));
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormMain";
            this.Text = "FormMain";
            this.ResumeLayout(false);
        }

        private Panel panel_ErrorInfo;
        private Label lab_ErrorInfo;
        private Label lab_NickName;
        private Label lab_LastSync;
        private Label lab_Device;
        private Label lab_Mode;
        private CButton btn_Sync;
        private CButton btn_SwitchMode;
        private CButton btn_PersonalInfo;
        private CButton btn_Target;
        private CButton btn_SleepSetting;
        private CButton btn_ContactPerson;
        private CButton btn_ShowDesign;
        private CButton btn_UpdateFirmware;
        private CButton btn_UpdatePctool;
        private CButton btn_FactoryReset;
        private CButton btn_Logout;

        #endregion
    }
}
