/*
 * Puts a dark translucent cover (black at 30% opacity, 655×447 at 0,0) under one dialog and opens
 * that dialog modally once the cover is shown. The dialog is a FormMessageBox built from the
 * constructor's arguments, a given FormShowDownloading, or whatever ExtForm holds. Each typed
 * constructor runs the shared base setup first and InitCom last, which makes this form the
 * dialog's owner and exposes the dialog's FormShown event. OnShown blocks on each dialog in turn
 * and copies the result of FormMessageBox or ExtForm into its own DialogResult, which closes the
 * cover when it was shown modally.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;

namespace Jalrorix
{
    //该类主要展示FormShowDownloading界面和提示框界面
    public class FormMessageBoxEx : Form
    {
        /// <summary>
        /// 如果ExtForm!=null则ShowDialog(ExtForm), 作用有点类似child的对话框
        /// </summary>
        public Form ExtForm ;

        /// <summary>
        /// 提示框界面
        /// </summary>
        private FormMessageBox childForm ;

        /// <summary>
        ///展示FormShowDownloading界面
        /// </summary>
        private FormShowDownloading downloadingForm;

        private System.Timers.Timer timer = new System.Timers.Timer();

        private double saveop;

        /// <summary>
        /// After any constructor except the parameterless one, this holds the child box's event or
        /// a fresh unsignaled one created in InitCom. After the parameterless constructor it stays
        /// null.
        /// </summary>
        public AutoResetEvent FormShown ;

        [DllImport("user32")]
        public static extern bool AnimateWindow(IntPtr hwnd, int dwtime, int flag);

        //不能用system.threading.Timer类型，否则tick事件委托需要执行在UI线程上
        //system.threading.Timer类型执行在线程池上
        public FormMessageBoxEx()
            : base()
        {
            ((System.ComponentModel.ISupportInitialize)(this.timer)).BeginInit();
            this.SuspendLayout();

            timer.Enabled = false;
            timer.Interval = 100;
            timer.SynchronizingObject = this;

            this.AutoScaleDimensions = new System.Drawing.SizeF(13F, 28F);
            this.ClientSize = new System.Drawing.Size(655, 447);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Black;
            // Thirty percent opacity on a black background gives the dimmed backdrop behind the
            // dialog.
            this.Opacity = 0.3d;
            saveop = this.Opacity;
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormMessageBox";
            this.ShowInTaskbar = false;
            this.Location = new System.Drawing.Point(0, 0);
            // Manual start position keeps the form at the location set above instead of letting
            // Windows place it.
            this.StartPosition = FormStartPosition.Manual;
            this.Load += new EventHandler(FormMessageBoxEx_Load);
            this.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.timer)).EndInit();
        }

        /// <summary>
        /// The downloading form is shown in OnShown, but its result is not copied into this form's
        /// DialogResult.
        /// </summary>
        public FormMessageBoxEx(FormShowDownloading form)
            : this()
        {
            this.downloadingForm = form;
            InitCom();
        }

        public FormMessageBoxEx(string Info, MessageBoxButtons btn)
            : this()
        {
            childForm = new FormMessageBox(Info, btn);
            InitCom();
        }

        public FormMessageBoxEx(string Info, string linkInfo, MessageBoxButtons btn)
            : this()
        {
            childForm = new FormMessageBox(Info, linkInfo, btn);
            InitCom();
        }

        public FormMessageBoxEx(string Info, bool b, MessageBoxButtons btn)
            : this()
        {
            childForm = new FormMessageBox(Info, b, btn);
            InitCom();
        }

        public FormMessageBoxEx(string Info, MessageBoxButtons btn, string str_Cancel, string str_Yes)
            : this()
        {
            childForm = new FormMessageBox(Info, btn, str_Cancel, str_Yes);
            InitCom();
        }

        /// <summary>
        /// Toast variant: a 10-second WinForms timer, which ticks on the UI thread that creates it,
        /// closes the child box with no user action.
        /// </summary>
        public FormMessageBoxEx(string Info)
            : this()
        {
            childForm = new FormMessageBox(Info);
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 10000;// 10s
            timer.Tick += new EventHandler(Timer_Tick);
            timer.Start();
            InitCom();
        }

        /// <summary>
        /// The timer is stopped first so the close happens only once. Closing the child makes its
        /// ShowDialog in OnShown return Cancel, which is then copied to this form.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            ((System.Windows.Forms.Timer)sender).Stop();
            this.CloseToast();
        }

        /// <summary>
        /// Must run after the child is created, because it sets ownership and takes FormShown from
        /// the child. Ownership keeps the dialog in front of this cover.
        /// </summary>
        private void InitCom()
        {
            if (childForm != null)
            {
                childForm.Owner = this;
                FormShown = childForm.FormShown;
            }
            if (downloadingForm != null)
            {
                downloadingForm.Owner = this;
            }
            if (FormShown == null)
            {
                FormShown = new AutoResetEvent(false);
            }
        }

        private void FormMessageBoxEx_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs after the cover is visible. Each ShowDialog blocks here until that dialog closes,
        /// so the child box, the downloading form and ExtForm are handled in that order.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            try
            {
                if (childForm != null)
                {
                    // Setting DialogResult on a modally shown form closes it, so the cover
                    // disappears with the same result the child returned.
                    this.DialogResult = childForm.ShowDialog();
                    childForm.BringToFront();
                }
                if (downloadingForm != null)
                {
                    downloadingForm.ShowDialog();
                    downloadingForm.BringToFront();
                }
                if (ExtForm != null)
                {
                    this.DialogResult = ExtForm.ShowDialog();
                    ExtForm.BringToFront();
                }
            }
            catch (Exception error)
            {
                AppContext.AppLoger.log.Error( "[] " + error.Message);
                // On any failure the cover is closed so it does not stay over the window.
                this.Close();
            }
        }

        /// <summary>
        /// Closes only the FormMessageBox child and does nothing for the downloading form or
        /// ExtForm.
        /// </summary>
        public void CloseToast()
        {
            if (childForm != null)
            {
                childForm.Close();
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Fades out over 200 ms with the hide and blend flags before the base closing logic
            // runs.
            AnimateWindow(this.Handle, 200, 0x00010000 | 0x00080000);
            base.OnClosing(e);
        }
    }
}
