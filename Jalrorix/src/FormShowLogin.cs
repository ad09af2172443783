/*
 * Shows a borderless login-wait screen with a localized message and an animated picture. The timer
 * swaps in one of six frames from AppContext.ProcessImages on each tick. Visibility changes rewind
 * the animation and start the timer, or stop it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace Jalrorix
{
    public class FormShowLogin : Form
    {
        AppContext Context;
        private IContainer components = null;
        private Label lab_Info;
        /// <summary>
        /// Its Interval is not set, so it keeps the WinForms default of 100 ms per frame.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private PictureBox pictureBox1;

        public FormShowLogin(AppContext context) 
        {
            Context = context;           
            InitializeComponent();
        }

        private void FormShowLogin_Load(object sender, EventArgs e)
        {
            // Parent culture of the installed UI language picks the message: zh-CHS gets one text,
            // every other culture gets the other.
            string cultureName = CultureInfo.InstalledUICulture.Parent.Name;
            timer1.Enabled = true;
            pictureBox1.Visible = true;
            if (cultureName.Equals("zh-CHS"))
            {
                lab_Info.Text = "正在登录中，请稍候";
            }
            else
            {
                lab_Info.Text = "正在登入中，請稍候";
            }
        }
        /// <summary>
        /// Frame counter; the modulo in timer1_Tick maps it to 0-5, and OnVisibleChanged resets it
        /// to 0 on each show.
        /// </summary>
        int count;
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Cycles through six frames, so ProcessImages needs at least six entries.
            pictureBox1.Image = AppContext.ProcessImages[count % 6];
            count++;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            
            if (this.Visible)
            {
                // The animation restarts at the first frame each time the form becomes visible,
                // and stops while it is hidden.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormShowLogin));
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
            this.lab_Info.Text = "正在登录中,请稍后!";
            this.lab_Info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 221);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(654, 101);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // FormShowLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lab_Info);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormShowLogin";
            this.Text = "FormShowLogin";
            this.Load += new System.EventHandler(this.FormShowLogin_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
