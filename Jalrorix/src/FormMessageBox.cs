/*
 * Shows a borderless dialog with a message label, an optional link line and up to two buttons
 * whose DialogResult values (Yes and Cancel) close the modal box when clicked. The constructors
 * only store the text, the button set and any captions. FormMessageBox_Load later copies these
 * into the controls, hides Cancel for OK-only boxes, loads the button images and fades the window
 * in with AnimateWindow. OnPaint clips the form to a rounded rectangle and draws a grey outline,
 * and OnClosing plays a fade-out.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Jalrorix
{
    public class FormMessageBox : Form
    {
        private string LabInfo;
        private MessageBoxButtons Mbtn;
        private System.ComponentModel.IContainer components;
        private string LinkInfo = string.Empty;
        private CButton btn_Yes;
        private CButton btn_Cancel;
        private Label lab_Info;
        private LinkLabel llblWeb;

        /// <summary>
        /// Created unsignaled. Nothing in this class sets or waits on it, and FormMessageBoxEx
        /// copies the reference in InitCom.
        /// </summary>
        public System.Threading.AutoResetEvent FormShown = new System.Threading.AutoResetEvent(false);

        [DllImport("user32")]
        public static extern bool AnimateWindow(IntPtr hwnd, int dwtime, int flag);

        /// <summary>
        /// Stores the text and button set for FormMessageBox_Load to apply. The captions stay at
        /// the designer defaults unless another overload replaces them.
        /// </summary>
        public FormMessageBox(string Info, MessageBoxButtons btn)
        {
            LabInfo = Info;
            Mbtn = btn;
            InitializeComponent();
        }

        public FormMessageBox(string Info, string linkInfo, MessageBoxButtons btn)
            : this(Info, btn)
        {
            LinkInfo = linkInfo;
            // The link text is shown under the message and is also the address handed to the
            // browser when the link is clicked. The Yes caption becomes the localized string for
            // key FormMainStringYes.
            btn_Yes.Text = AppContext.GetString("FormMainStringYes");
        }

        /// <summary>
        /// The bool argument is not read. This overload differs from the two-argument one only by
        /// the localized Yes caption.
        /// </summary>
        public FormMessageBox(string Info, bool b, MessageBoxButtons btn)
            : this(Info, btn)
        {
            btn_Yes.Text = AppContext.GetString("FormMainStringYes");
        }

        public FormMessageBox(string Info, MessageBoxButtons btn, string str_Cancel, string str_Yes)
            : this(Info, btn)
        {
            btn_Cancel.Text = str_Cancel;
            btn_Yes.Text = str_Yes;
        }

        /// <summary>
        /// Mbtn is left at its default, MessageBoxButtons.OK (value 0), so Load still hides Cancel
        /// and shifts the hidden Yes button. Both buttons stay invisible and no AcceptButton is
        /// set.
        /// </summary>
        public FormMessageBox(string Info)
        {
            InitializeComponent();
            this.Cursor = Cursors.WaitCursor;
            LabInfo = Info;
            btn_Cancel.Visible = false;
            btn_Yes.Visible = false;
            lab_Info.Location = new Point(lab_Info.Location.X, lab_Info.Location.Y);
        }

        private void FormMessageBox_Load(object sender, EventArgs e)
        {
            lab_Info.Text = LabInfo;
            llblWeb.Text = LinkInfo;
            // For OK-only boxes Cancel is hidden and Yes moves 75 px left, from x=195 to x=120 in
            // the designer layout, nearer the middle.
            if (Mbtn == MessageBoxButtons.OK)
            {
                btn_Cancel.Visible = false;
                btn_Yes.Location = new Point(btn_Yes.Location.X - 75, btn_Yes.Location.Y);
            }
            // Enter presses Yes only when that button is shown. The text-only constructor hides
            // it, so that box gets no AcceptButton.
            if (btn_Yes.Visible)
            {
                this.AcceptButton = btn_Yes;
            }
            btn_Yes.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Yes.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            btn_Cancel.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Cancel.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            btn_Yes.ForeColor = Color.White;
            btn_Cancel.ForeColor = Color.White;

            // Uses the Win32 activate and blend flags, which fade the window in over 50 ms.
            AnimateWindow(this.Handle, 50, 0x00020000 | 0x00080000);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // On OS major versions below 6 the plain rectangular form is kept and no outline is
            // drawn.
            if (Environment.OSVersion.Version.Major < 6)
            {
                return;
            }
            try
            {   //消除锯齿
                Graphics g = e.Graphics;
                g.SmoothingMode = SmoothingMode.AntiAlias;

                using (GraphicsPath path = new GraphicsPath())
                {
                    // Each corner is a quarter of a 25-pixel circle. Subtracting 1 plus the arc
                    // keeps the right and bottom arcs inside the form; for a width of 361 the
                    // top-right arc starts at x=335.
                    int arc = 25;

                    path.AddArc(0, 0, arc, arc, 180, 90);

                    path.AddArc(this.Width - 1 - arc, 0, arc, arc, 270, 90);

                    path.AddArc(this.Width - 1 - arc, this.Height - 1 - arc, arc, arc, 0, 90);

                    path.AddArc(0, this.Height - 1 - arc, arc, arc, 90, 90);

                    path.CloseFigure();
                    // The region is rebuilt on every paint, so it follows size changes. The grey
                    // pen then traces the same path as a border.
                    this.Region = new Region(path);

                    using (Pen pen = new Pen(Color.FromArgb(192, 192, 192), 1))
                    {
                        g.DrawPath(pen, path);
                    }
                }
            }
            catch (System.Exception error)
            {
                // Painting errors are logged and swallowed so the dialog still appears.
                AppContext.AppLoger.log.Error("[] " + error.Message);
            }
        }

        /// <summary>
        /// Empty on purpose: closing and the result both come from the button's DialogResult.
        /// </summary>
        private void btn_Yes_Click(object sender, EventArgs e)
        {
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Fades out over 300 ms using the hide and blend flags before the normal closing logic
            // runs.
            AnimateWindow(this.Handle, 300, 0x00010000 | 0x00080000);
            base.OnClosing(e);
        }

        private void llblWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens whatever LinkInfo holds. With the constructors that take no link, it stays the
            // empty string.
            WebHelper.WebMethod.OpenWebBrowser(LinkInfo.ToString());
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lab_Info = new System.Windows.Forms.Label();
            this.btn_Yes = new Jalrorix.CButton();
            this.btn_Cancel = new Jalrorix.CButton();
            this.llblWeb = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // lab_Info
            // 
            this.lab_Info.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lab_Info.Location = new System.Drawing.Point(24, 20);
            this.lab_Info.Margin = new System.Windows.Forms.Padding(7, 0, 7, 0);
            this.lab_Info.Name = "lab_Info";
            this.lab_Info.Size = new System.Drawing.Size(310, 84);
            this.lab_Info.TabIndex = 5;
            this.lab_Info.Text = "Info";
            this.lab_Info.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // btn_Yes
            // 
            this.btn_Yes.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Yes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btn_Yes.FlatAppearance.BorderSize = 0;
            this.btn_Yes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Yes.Font = new System.Drawing.Font("微软雅黑", 12.25F);
            this.btn_Yes.HoverColor = System.Drawing.Color.Empty;
            this.btn_Yes.HoverImage = null;
            this.btn_Yes.Location = new System.Drawing.Point(195, 142);
            this.btn_Yes.Margin = new System.Windows.Forms.Padding(7);
            this.btn_Yes.Name = "btn_Yes";
            this.btn_Yes.NormalColor = System.Drawing.Color.Empty;
            this.btn_Yes.NormalImage = null;
            this.btn_Yes.Size = new System.Drawing.Size(139, 38);
            this.btn_Yes.TabIndex = 7;
            this.btn_Yes.Text = "确定";
            this.btn_Yes.UseVisualStyleBackColor = true;
            this.btn_Yes.Click += new System.EventHandler(this.btn_Yes_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.FlatAppearance.BorderSize = 0;
            this.btn_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Cancel.Font = new System.Drawing.Font("微软雅黑", 12.25F);
            this.btn_Cancel.HoverColor = System.Drawing.Color.Empty;
            this.btn_Cancel.HoverImage = null;
            this.btn_Cancel.Location = new System.Drawing.Point(28, 142);
            this.btn_Cancel.Margin = new System.Windows.Forms.Padding(7);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.NormalColor = System.Drawing.Color.Empty;
            this.btn_Cancel.NormalImage = null;
            this.btn_Cancel.Size = new System.Drawing.Size(139, 38);
            this.btn_Cancel.TabIndex = 6;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // llblWeb
            // 
            this.llblWeb.Font = new System.Drawing.Font("微软雅黑", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.llblWeb.Location = new System.Drawing.Point(20, 114);
            this.llblWeb.Name = "llblWeb";
            this.llblWeb.Size = new System.Drawing.Size(314, 21);
            this.llblWeb.TabIndex = 8;
            this.llblWeb.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.llblWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblWeb_LinkClicked);
            // 
            // FormMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(13F, 28F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(361, 198);
            this.Controls.Add(this.llblWeb);
            this.Controls.Add(this.lab_Info);
            this.Controls.Add(this.btn_Yes);
            this.Controls.Add(this.btn_Cancel);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(7);
            this.Name = "FormMessageBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormMessageBox";
            this.Load += new System.EventHandler(this.FormMessageBox_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
