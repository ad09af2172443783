namespace Jalrorix
{
    partial class FormSendPassSuccess
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        #region 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSendPassSuccess));
            this.lab_Info = new System.Windows.Forms.Label();
            this.btn_GoToLogin = new Jalrorix.CButton();
            this.SuspendLayout();
            // 
            // lab_Info
            // 
            this.lab_Info.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lab_Info.Location = new System.Drawing.Point(0, 140);
            this.lab_Info.Name = "lab_Info";
            this.lab_Info.Size = new System.Drawing.Size(654, 28);
            this.lab_Info.TabIndex = 0;
            this.lab_Info.Text = "系统已经发送随机新密码,请至邮箱查看,建议登录后修改密码";
            this.lab_Info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_GoToLogin
            // 
            this.btn_GoToLogin.BackColor = System.Drawing.Color.Transparent;
            this.btn_GoToLogin.FlatAppearance.BorderSize = 0;
            this.btn_GoToLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_GoToLogin.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_GoToLogin.ForeColor = System.Drawing.Color.White;
            this.btn_GoToLogin.Image = ((System.Drawing.Image)(resources.GetObject("btn_GoToLogin.Image")));
            this.btn_GoToLogin.Location = new System.Drawing.Point(264, 230);
            this.btn_GoToLogin.Name = "btn_GoToLogin";
            this.btn_GoToLogin.Size = new System.Drawing.Size(134, 52);
            this.btn_GoToLogin.TabIndex = 1;
            this.btn_GoToLogin.Text = "返回登录页";
            this.btn_GoToLogin.UseVisualStyleBackColor = false;
            this.btn_GoToLogin.Click += new System.EventHandler(this.btn_GoToLogin_Click);
            // 
            // FormSendPassSuccess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.btn_GoToLogin);
            this.Controls.Add(this.lab_Info);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormSendPassSuccess";
            this.Text = "FormSendPassSuccess";
            this.Load += new System.EventHandler(this.FormSendPassSuccess_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lab_Info;
        private CButton btn_GoToLogin;
    }
}
