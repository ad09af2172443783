/*
 * The application's top-level window, which creates the AppContext, hosts a FormPanel registered
 * with that context as its form controller, and follows the device being plugged in or out. The
 * constructor starts a background thread for a first connection attempt. Load starts another
 * thread that either logs in automatically or shows the start screen. Every window message first
 * goes through the USB helper on Context.mTransfer, whose callback passes a port name on plug-in
 * (queued as a retrying connect) or null on removal. Closing the window disconnects the device and
 * ends the process.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TransferHelper;
using System.Threading;

namespace Jalrorix
{
    //这个类主要做三件事：初始化App，Listening事件，切换界面
    public class FormParent : Form
    {
        #region Field
        /// <summary>
        /// Main program bussiness logic object
        /// </summary>
        public AppContext Context;

        private System.ComponentModel.IContainer components;
        private FormPanel panel_Container;
        #endregion

        #region Constructor
        public FormParent()
        {
            AppContext.AppLoger.log.Info("---------------------------------Start Program--------------------------");
            Context = new AppContext();
            // The back-reference is set before the controls are built, so the context can reach
            // this window from the start.
            Context.mFormParent = this;
            InitializeComponent();
            this.Text = AppContext.GetString("AppTitle");
            panel_Container.Context = this.Context;
            // Registered only after the panel has been given the same context.
            Context.RegisterFormController(this.panel_Container);

			// The first connect runs off the UI thread so a slow device does not hold up window
			// creation. It may finish before or after Load.
			Thread thread = new Thread(new ThreadStart(DoConnectDevice)) 
            { 
                Name = "OnLoadWinTryConectDeviceThread"
            };
			thread.Start();
           
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.UserPaint, true);
        }
        #endregion

        private void FormParent_Load(object sender, EventArgs e)
        {
            Thread thread = new Thread(new ParameterizedThreadStart(this.ShowLoginFormThread))
            {
                Name = "AutoLoginThread"
            };
            // ShowLoginFormThread ignores the argument.
            thread.Start(" ");
        }

        private void DoConnectDevice()
        {
            Context.ConnectDevice();
            // Only a successful connect notifies FormMain. A failure here is left for the plug-in
            // listener.
            if (Context.IsDeviceOk)
            {
                (Context.GetForm(FormName.STR_FormMain) as FormMain).DoDevicePlugEvent(true);
            }
        }

        private void ShowLoginFormThread(object obj)
        {
            int attempt = 0; bool result = false;
            if (Context.IsAutoLogin)
            {
                // attempt++ <= 1 allows at most two login attempts: attempt=0 and attempt=1 pass,
                // attempt=2 stops the loop.
                while (!result && attempt++ <= 1)
                {
                    result = Context.LoginServer();
                }
                // After both attempts fail, KeepLoginInfo is set and the login screen is shown
                // instead of the main screen.
                if (!result)
                {
                    Context.KeepLoginInfo = true;
                }
                Context.ShowForm(result ? FormName.STR_FormMain : FormName.STR_FormLogin);
            }
            else
            {
                // Without auto-login, the start screen is requested by its name "FormStart".
                Context.ShowForm("FormStart");
            }
        }

        #region PlugListening

        protected override void WndProc(ref Message m)
        {
            // The USB helper sees each message before the normal processing in base.WndProc.
            mWndProc(ref m);
            base.WndProc(ref m);
        }

        public void mWndProc(ref Message m)
        {
            // A new callback delegate is built for every message. GC.KeepAlive only keeps it
            // reachable up to that call.
            UsbClass.CallBackFuncForSerialPortStateChange mCallBack = new UsbClass.CallBackFuncForSerialPortStateChange(CallBackFuncForCommStateChange);
            GC.KeepAlive(mCallBack);

            // Until a transfer object exists, messages are not inspected, so plug events in that
            // period are not reported.
            if (Context.mTransfer != null)
            {
                Context.mTransfer.mUsbClass.ProcessWindowsMessage(ref m, mCallBack);
            }
        }

        private void CallBackFuncForCommStateChange(string str)
        {
            DoPlugThread(str);
        }

        private void DoPlugThread(object portName)
        {
            String str = portName as String;
            // A null port name means the device was removed. FormMain is told first, and then the
            // connection is torn down.
            if (str == null)
            {
                // Plug out
                Context.mLoger.log.Info("[Device Listener] Pull out device");

                FormMain mForm = Context.GetForm(FormName.STR_FormMain) as FormMain;
                mForm.DoDevicePlugEvent(false);
                Context.DisConnectDevice();
            }
            else
            {
                // A blank or whitespace-only port name is logged and ignored.
                if (str.Trim().Equals(""))
                {
                    Context.mLoger.log.Error("Catch a wrong com name");
                    return;
                }
            
                Context.mLoger.log.Info("[Device Listener] Plug in device, updating "+AppContext.IsUpdating+", reseting "+Context.IsDoingReset);
                // Events still waiting in the queue are dropped before this connect is queued.
                AppContext.EventQueue.Clear();
                AppContext.AwakeEventLoop(new AppContext.MyEvent(this.TryConnectDevice));
            }
        }

        private void TryConnectDevice()
        {
            // Makes at most four connects 3 s apart. tryTime runs from 0 to 3, and because a delay
            // also follows the last failure, about 12 s pass if none succeeds.
            int tryTime = 0;
            do
            {
                Context.ConnectDevice();
                // Any plug-in during an update or a reset clears both flags once the connect has
                // run, whether or not it worked.
                if (AppContext.IsUpdating || Context.IsDoingReset)
                {
                    AppContext.IsUpdating = false;
                    Context.IsDoingReset = false;
                }

                // On success each device-dependent screen is told in turn, and then the retry loop
                // stops.
                if (Context.IsDeviceOk)
                {
                    FormSetPersonalInfo mFormSetPersonalInfo = Context.GetForm("FormSetPersonalInfo") as FormSetPersonalInfo;
                    mFormSetPersonalInfo.DoDevcePlugEvent();
                    FormSetTarget mFormSetTarget = Context.GetForm("FormSetTarget") as FormSetTarget;
                    mFormSetTarget.DoDevicePlugEvent();
                    FormMain mFormMain = Context.GetForm(FormName.STR_FormMain) as FormMain;
                    mFormMain.DoDevicePlugEvent(true);
                    FormShowDesign mFormShowDesign = Context.GetForm("FormShowDesign") as FormShowDesign;
                    mFormShowDesign.DoDevicePlugEvent();
                    FormSleepSetting mFormSleepSetting = Context.GetForm("FormSleepSetting") as FormSleepSetting;
                    mFormSleepSetting.DoDevcePlugEvent();
                    break;
                }
                Jalrorix.MiscUtils.Delay(3000);
                tryTime++;
                Context.mLoger.log.Debug("[Listening] Device is not ok and retry");
            } while (tryTime < 4);
        }

        #endregion

        private void FormParent_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disconnects first. Environment.Exit then ends the process even while background
            // threads are still running.
            Context.DisConnectDevice();
            base.Dispose();
            Environment.Exit(Environment.ExitCode);
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormParent));
            this.panel_Container = new Jalrorix.FormPanel();
            this.SuspendLayout();
            // 
            // panel_Container
            // 
            this.panel_Container.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Container.Location = new System.Drawing.Point(0, 0);
            this.panel_Container.Name = "panel_Container";
            this.panel_Container.Size = new System.Drawing.Size(655, 447);
            this.panel_Container.TabIndex = 0;
            // 
            // FormParent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(655, 447);
            this.Controls.Add(this.panel_Container);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormParent";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "jalrorix";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormParent_FormClosing);
            this.Load += new System.EventHandler(this.FormParent_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
