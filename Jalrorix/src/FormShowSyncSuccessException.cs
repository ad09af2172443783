using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jalrorix
{
    /// <summary>
    /// Shown when a sync went through but a part of the data failed; shows the text SyncData
    /// put in its Tag; back to FormMain.
    /// </summary>
    public class FormShowSyncSuccessException : Form
    {
        private AppContext Context;
        private IContainer components = null;
        private Label lab_Info;
        private CButton btn_Back;

        public FormShowSyncSuccessException(AppContext context)
        {
            Context = context;
            InitializeComponent();
            InitLang();
        }

        /// <summary>
        /// lab_Info is not set here because its text comes from Tag each time the form is shown.
        /// </summary>
        private void InitLang()
        {
            btn_Back.Text = AppContext.GetString("FormShowSyncSuccessExceptionbtn_Back");
            btn_Back.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Back.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            btn_Back.ForeColor = Color.White;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (this.Visible)
            {
                // Tag is read on every showing, so the caller must set it before making the form
                // visible. A Tag that is not a string gives null, which leaves the label empty.
                lab_Info.Text = this.Tag as string;
            }
            base.OnVisibleChanged(e);
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Debug("[ShowSyncSuccessException][Click] " + ((Control)sender).Name);
            Context.ShowForm("FormMain");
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
            this.lab_Info = new System.Windows.Forms.Label();
            this.btn_Back = new Jalrorix.CButton();
            this.SuspendLayout();
            // 
            // lab_Info
            // 
            this.lab_Info.Font = new System.Drawing.Font("微软雅黑", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lab_Info.Location = new System.Drawing.Point(12, 127);
            this.lab_Info.Name = "lab_Info";
            this.lab_Info.Size = new System.Drawing.Size(631, 70);
            this.lab_Info.TabIndex = 0;
            this.lab_Info.Text = "";
            this.lab_Info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_Back
            // 
            this.btn_Back.BackColor = System.Drawing.Color.Transparent;
            this.btn_Back.FlatAppearance.BorderSize = 0;
            this.btn_Back.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Back.Font = new System.Drawing.Font("微软雅黑", 15.75F);
            this.btn_Back.Location = new System.Drawing.Point(262, 240);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.Size = new System.Drawing.Size(131, 54);
            this.btn_Back.TabIndex = 1;
            this.btn_Back.Text = "返回";
            this.btn_Back.UseVisualStyleBackColor = false;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // FormShowSyncSuccessException
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.btn_Back);
            this.Controls.Add(this.lab_Info);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormShowSyncSuccessException";
            this.Text = "FormShowSyncSuccessException";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
