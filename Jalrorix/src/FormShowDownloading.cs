using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace Jalrorix
{
    public class FormShowDownloading : Form
    {

        public delegate void DelegateExitForm();
        public delegate void DelegateSetProgressBar(int value);

        private const int AW_HIDE = 0x10000;
        private const int AW_ACTIVATE = 0x20000;
        private const int AW_BLEND = 0x80000;

        string Info = "";
        private int BarLeft;
        private int BarTop;
        private int BarLen;
        private int BarWidth;
        private int _barPercent;
        private FormPanel ParentPanel;
        private IContainer components = null;
        private Label Lab_Info;

        public FormShowDownloading()
        {
          InitializeComponent();
        }
        public FormShowDownloading(FormPanel fp,string text) : this()
        {
            ParentPanel = fp;
            Info = text;
            Lab_Info.Text = Info;
        }

        /// <summary>
        /// Values above 100 are capped; repainting happens only on a real change, so repeated equal
        /// values cost nothing.
        /// </summary>
        public int BarPercent
        {
            get
            {
                return _barPercent;
            }
            set
            {
                if (value > 100) value = 100;
                if (value != _barPercent)
                {
                    _barPercent = value;
                    this.Refresh();
                }
            }
        }
        /// <summary>
        /// May be called from any thread; it is marshalled to the UI thread before closing.
        /// </summary>
        public void ExitForm()
        {
           
            if(this.InvokeRequired)
            {
                this.Invoke(new DelegateExitForm(ExitForm));
            }
            else
            {
                Close();
            }
        }
        /// <summary>
        /// Safe to call from the download thread; it is marshalled to the UI thread and the label
        /// text is rebuilt from the original text each time.
        /// </summary>
        public void SetProgressBar(int value)
        {
          
            if(this.InvokeRequired)
            {
                this.Invoke(new DelegateSetProgressBar(SetProgressBar), new object[] { value });
            }
            else
            {
                BarPercent = value;
                Lab_Info.Text = Info +"  "+ value.ToString() + "%"; 
            }
        }
        private void FormShowDownloading_Shown(object sender, EventArgs e)
        {
            // Signals the waiting side only once the window is actually shown, so progress calls
            // never reach a form that is not there yet.
            ParentPanel.UpdateFormSync.SetState();
        }
        private void FormShowDownloading_Load(object sender, EventArgs e)
        {
            BarLeft = 20;
            BarWidth = 20;
            // Bar is 20 px high with a 20 px margin: at 388 px wide it spans 348 px.
            BarTop = Size.Height - 20 - BarWidth;
            BarLen = Size.Width - 40;
            // Fades the window in over 200 ms while activating it.
            AnimateWindow(this.Handle,200, AW_BLEND + AW_ACTIVATE);//200毫秒淡入显示窗体
        }
        #region 调用Dll方法实现窗体的动画显示和关闭
        [DllImport("user32")]
        public static extern bool AnimateWindow(IntPtr hwnd, int dwtime, int flag);
        #endregion
        
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            //圆角边框
            using (System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath())
            {
                int arc = 25;
                path.AddArc(0, 0, arc, arc, 180, 90);
                path.AddArc(this.Width - 1 - arc, 0, arc, arc, 270, 90);
                path.AddArc(this.Width - 1 - arc, this.Height - 1 - arc, arc, arc, 0, 90);
                path.AddArc(0, this.Height - 1 - arc, arc, arc, 90, 90);
                path.CloseFigure();
                // The region is clipped to the rounded outline, so the corners outside the arcs
                // are not drawn.
                this.Region = new System.Drawing.Region(path);
                using (Pen pen = new Pen(Color.FromArgb(192, 192, 192), 1))
                {
                    g.DrawPath(pen, path);
                }
            }
            //进度条
            {
                Rectangle rect = new Rectangle(BarLeft, BarTop, BarLen, BarWidth);
                using (Pen border = new Pen(Color.DimGray))
                {
                    e.Graphics.DrawRectangle(border, rect);
                }
                // At 100 or above the full width is drawn so rounding cannot leave a gap at the
                // end.
                if (BarPercent >= 100)
                {
                    LinearGradientBrush lgb = new LinearGradientBrush(new Rectangle(BarLeft, BarTop, BarLen, BarWidth), Color.OrangeRed, Color.Red, LinearGradientMode.Horizontal);
                    lgb.SetBlendTriangularShape(0.2f);
                    e.Graphics.FillRectangle(lgb, BarLeft, BarTop, BarLen, BarWidth);
                    lgb.Dispose();

                }
                else if (BarPercent > 0)
                {
                    // Filled width scales with the percentage, e.g. 348 * 50 / 100 = 174 px.
                    int bar = (int)(BarLen * BarPercent / 100f);
                    LinearGradientBrush lgb = new LinearGradientBrush(new Rectangle(BarLeft, BarTop, bar, BarWidth), Color.OrangeRed, Color.Red, LinearGradientMode.Horizontal);
                    lgb.SetBlendTriangularShape(0.2f);
                    e.Graphics.FillRectangle(lgb, BarLeft, BarTop, bar, BarWidth);
                    lgb.Dispose();
                }

                base.OnPaint(e);
            }

        }
        protected override void OnClosing(CancelEventArgs e)
        {
            // The fade-out runs before closing continues and blocks for its 200 ms.
            AnimateWindow(this.Handle, 200, AW_HIDE + AW_BLEND);//200毫秒淡出关闭窗体
            base.OnClosing(e);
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
            this.Lab_Info = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Lab_Info
            // 
            this.Lab_Info.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Lab_Info.Location = new System.Drawing.Point(50, 22);
            this.Lab_Info.Name = "Lab_Info";
            this.Lab_Info.Size = new System.Drawing.Size(282, 61);
            this.Lab_Info.TabIndex = 0;
            this.Lab_Info.Text = "TEXT";
            this.Lab_Info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FormShowDownloading
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(388, 161);
            this.Controls.Add(this.Lab_Info);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormShowDownloading";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormShowDownloading";
            this.Load += new System.EventHandler(this.FormShowDownloading_Load);
            this.Shown += new System.EventHandler(this.FormShowDownloading_Shown);
            this.ResumeLayout(false);

        }

        #endregion
       
    }
}
