using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Jalrorix
{
    /// <summary>
    /// Binds the plugged band to the signed-in account on a worker thread, with the dot
    /// animation, then shows FormSetNewDeviceFinish or FormSetNewDeviceFail.
    /// </summary>
    public class FormShowSetNewDevice : Form
    {
        private AppContext Context;
        private IContainer components = null;
        private Thread mSetThread = null;
        private int count;

        public FormShowSetNewDevice(AppContext context)
        {
            Context = context;
            InitializeComponent();
            lab_Info.Text = AppContext.GetString("FormShowSetNewDevicelab_Info");
        }

        /// <summary>
        /// Starts the binding unless it is already running.
        /// </summary>
        public void StartSetNewDevice()
        {
            // A thread that has finished is replaced, so binding can be run again; only a call
            // made while it is still running is ignored.
            if (mSetThread != null && mSetThread.IsAlive)
            {
                return;
            }
            mSetThread = new Thread(SetNewDeviceThread);
            mSetThread.Name = "SetNewDeviceThread";
            mSetThread.Start();
        }

        private void SetNewDeviceThread()
        {
            Context.ShowForm("FormShowSetNewDevice");
            AppContext.AppLoger.log.Info("[Set New Device] Begin, uid : " + Context.mUserDevInfo.userid + ", SN : " + Context.mDeviceInfo.deviceId);
            // The steps run in this order and stop at the first false, so later writes never
            // follow a failed one. If userid is not a number that fits a ulong, ulong.Parse
            // throws, which is not caught here, and no result form is shown.
            bool ret = Context.CheckCanSetNewDevice()
                && Context.WriteDeviceUidToDevice(ulong.Parse(Context.mUserDevInfo.userid))
                && Context.SetPersonalInfo(Context.mUserInfo, true)
                && Context.SetPersonalTarget(Context.mTarget)
                && Context.UpdateUserDeviceInfo();
            AppContext.AppLoger.log.Info("[Set New Device] " + (ret ? "Successed" : "Failed"));
            Context.ShowForm(ret ? "FormSetNewDeviceFinish" : "FormSetNewDeviceFail");
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Cycles through the first six ProcessImages: ticks 0 to 5 show images 0 to 5, and
            // tick 6 shows image 0 again. ProcessImages needs at least six entries.
            pictureBox1.Image = AppContext.ProcessImages[count % 6];
            count++;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (this.Visible)
            {
                // Restarting at zero makes each showing begin with the first image. The timer runs
                // only while the form is visible.
                count = 0;
                this.timer1.Enabled = true;
            }
            else
            {
                this.timer1.Enabled = false;
            }
            base.OnVisibleChanged(e);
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lab_Info = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lab_Info
            // 
            this.lab_Info.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lab_Info.Location = new System.Drawing.Point(0, 146);
            this.lab_Info.Name = "lab_Info";
            this.lab_Info.Size = new System.Drawing.Size(654, 25);
            this.lab_Info.TabIndex = 0;
            this.lab_Info.Text = "正在设置新手环，请稍候";
            this.lab_Info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBox1.Image = AppContext.ProcessImages[0];
            this.pictureBox1.Location = new System.Drawing.Point(0, 221);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(654, 101);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // FormShowSetNewDevice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lab_Info);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormShowSetNewDevice";
            this.Text = "FormShowSetNewDevice";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        private Label lab_Info;
        private System.Windows.Forms.Timer timer1;
        private PictureBox pictureBox1;

        #endregion
    }
}
