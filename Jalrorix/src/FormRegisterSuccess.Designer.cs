namespace Jalrorix
{
    partial class FormRegisterSuccess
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRegisterSuccess));
            this.lab_Info = new System.Windows.Forms.Label();
            this.btn_GoToLogin = new Jalrorix.CButton();
            this.SuspendLayout();
            // 
            // lab_Info
            // 
            this.lab_Info.Font = new System.Drawing.Font("微软雅黑", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lab_Info.Location = new System.Drawing.Point(12, 127);
            this.lab_Info.Name = "lab_Info";
            this.lab_Info.Size = new System.Drawing.Size(631, 35);
            this.lab_Info.TabIndex = 0;
            this.lab_Info.Text = "注册成功,恭喜您成为星河会员";
            this.lab_Info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_GoToLogin
            // 
            this.btn_GoToLogin.BackColor = System.Drawing.Color.Transparent;
            this.btn_GoToLogin.FlatAppearance.BorderSize = 0;
            this.btn_GoToLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_GoToLogin.Font = new System.Drawing.Font("微软雅黑", 15.75F);
            this.btn_GoToLogin.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btn_GoToLogin.Image = ((System.Drawing.Image)(resources.GetObject("btn_GoToLogin.Image")));
            this.btn_GoToLogin.Location = new System.Drawing.Point(256, 226);
            this.btn_GoToLogin.Name = "btn_GoToLogin";
            this.btn_GoToLogin.Size = new System.Drawing.Size(137, 58);
            this.btn_GoToLogin.TabIndex = 1;
            this.btn_GoToLogin.Text = "马上登录";
            this.btn_GoToLogin.UseVisualStyleBackColor = false;
            this.btn_GoToLogin.Click += new System.EventHandler(this.btn_GoToLogin_Click);
            // 
            // FormRegisterSuccess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.btn_GoToLogin);
            this.Controls.Add(this.lab_Info);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormRegisterSuccess";
            this.Text = "FormRegisterSuccess";
            this.Load += new System.EventHandler(this.FormRegisterSuccess_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lab_Info;
        private CButton btn_GoToLogin;
    }
}
