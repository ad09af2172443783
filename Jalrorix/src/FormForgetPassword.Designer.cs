namespace Jalrorix
{
    partial class FormForgetPassword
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormForgetPassword));
            this.lab_Info = new System.Windows.Forms.Label();
            this.textBox_Email = new Jalrorix.CTextBox();
            this.btn_SendEmail = new Jalrorix.CButton();
            this.lab_ErrorInfo = new System.Windows.Forms.Label();
            this.btn_Back = new Jalrorix.CButton();
            this.pictureBox_Line = new System.Windows.Forms.PictureBox();
            this.lab_Title = new System.Windows.Forms.Label();
            this.radioTel = new System.Windows.Forms.PictureBox();
            this.radioMail = new System.Windows.Forms.PictureBox();
            this.lbl_GePwdByTel = new System.Windows.Forms.Label();
            this.lbl_GetPwdByMail = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Line)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioTel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioMail)).BeginInit();
            this.SuspendLayout();
            // 
            // lab_Info
            // 
            this.lab_Info.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lab_Info.Location = new System.Drawing.Point(1, 183);
            this.lab_Info.Name = "lab_Info";
            this.lab_Info.Size = new System.Drawing.Size(653, 28);
            this.lab_Info.TabIndex = 0;
            this.lab_Info.Text = "请输入您的注册邮箱";
            this.lab_Info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBox_Email
            // 
            this.textBox_Email.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_Email.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_Email.Location = new System.Drawing.Point(163, 230);
            this.textBox_Email.MaxLength = 32767;
            this.textBox_Email.Name = "textBox_Email";
            this.textBox_Email.PlaceholderText = "input";
            this.textBox_Email.Size = new System.Drawing.Size(335, 35);
            this.textBox_Email.TabIndex = 1;
            this.textBox_Email.UseSystemPasswordChar = false;
            // 
            // btn_SendEmail
            // 
            this.btn_SendEmail.BackColor = System.Drawing.Color.Transparent;
            this.btn_SendEmail.FlatAppearance.BorderSize = 0;
            this.btn_SendEmail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_SendEmail.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_SendEmail.HoverColor = System.Drawing.Color.Empty;
            this.btn_SendEmail.HoverImage = null;
            this.btn_SendEmail.Location = new System.Drawing.Point(355, 333);
            this.btn_SendEmail.Name = "btn_SendEmail";
            this.btn_SendEmail.NormalColor = System.Drawing.Color.Empty;
            this.btn_SendEmail.NormalImage = null;
            this.btn_SendEmail.Size = new System.Drawing.Size(242, 56);
            this.btn_SendEmail.TabIndex = 2;
            this.btn_SendEmail.Text = "发送新密码";
            this.btn_SendEmail.UseVisualStyleBackColor = false;
            this.btn_SendEmail.Click += new System.EventHandler(this.btn_SendEmail_Click);
            // 
            // lab_ErrorInfo
            // 
            this.lab_ErrorInfo.ForeColor = System.Drawing.Color.Red;
            this.lab_ErrorInfo.Location = new System.Drawing.Point(4, 291);
            this.lab_ErrorInfo.Name = "lab_ErrorInfo";
            this.lab_ErrorInfo.Size = new System.Drawing.Size(648, 13);
            this.lab_ErrorInfo.TabIndex = 3;
            this.lab_ErrorInfo.Text = "Error";
            this.lab_ErrorInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lab_ErrorInfo.Visible = false;
            // 
            // btn_Back
            // 
            this.btn_Back.BackColor = System.Drawing.Color.Transparent;
            this.btn_Back.FlatAppearance.BorderSize = 0;
            this.btn_Back.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Back.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Back.HoverColor = System.Drawing.Color.Empty;
            this.btn_Back.HoverImage = null;
            this.btn_Back.Location = new System.Drawing.Point(43, 333);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.NormalColor = System.Drawing.Color.Empty;
            this.btn_Back.NormalImage = null;
            this.btn_Back.Size = new System.Drawing.Size(242, 56);
            this.btn_Back.TabIndex = 4;
            this.btn_Back.Text = "返回";
            this.btn_Back.UseVisualStyleBackColor = false;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // pictureBox_Line
            // 
            this.pictureBox_Line.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_Line.Image")));
            this.pictureBox_Line.Location = new System.Drawing.Point(2, 92);
            this.pictureBox_Line.Name = "pictureBox_Line";
            this.pictureBox_Line.Size = new System.Drawing.Size(652, 10);
            this.pictureBox_Line.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox_Line.TabIndex = 16;
            this.pictureBox_Line.TabStop = false;
            // 
            // lab_Title
            // 
            this.lab_Title.Font = new System.Drawing.Font("微软雅黑", 27.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Title.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(106)))), ((int)(((byte)(60)))));
            this.lab_Title.Location = new System.Drawing.Point(2, 30);
            this.lab_Title.Name = "lab_Title";
            this.lab_Title.Size = new System.Drawing.Size(652, 48);
            this.lab_Title.TabIndex = 15;
            this.lab_Title.Text = "忘记密码";
            this.lab_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // radioTel
            // 
            this.radioTel.Image = global::Jalrorix.Properties.Resources.RadioChecked;
            this.radioTel.Location = new System.Drawing.Point(87, 130);
            this.radioTel.Name = "radioTel";
            this.radioTel.Size = new System.Drawing.Size(21, 21);
            this.radioTel.TabIndex = 17;
            this.radioTel.TabStop = false;
            this.radioTel.Click += new System.EventHandler(this.radioTel_Click);
            // 
            // radioMail
            // 
            this.radioMail.Image = global::Jalrorix.Properties.Resources.RadioUnCheck;
            this.radioMail.Location = new System.Drawing.Point(355, 131);
            this.radioMail.Name = "radioMail";
            this.radioMail.Size = new System.Drawing.Size(21, 21);
            this.radioMail.TabIndex = 18;
            this.radioMail.TabStop = false;
            this.radioMail.Click += new System.EventHandler(this.radioMail_Click);
            // 
            // lbl_GePwdByTel
            // 
            this.lbl_GePwdByTel.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lbl_GePwdByTel.Location = new System.Drawing.Point(114, 127);
            this.lbl_GePwdByTel.Name = "lbl_GePwdByTel";
            this.lbl_GePwdByTel.Size = new System.Drawing.Size(216, 30);
            this.lbl_GePwdByTel.TabIndex = 19;
            this.lbl_GePwdByTel.Text = "根据手机号码找回密码";
            // 
            // lbl_GetPwdByMail
            // 
            this.lbl_GetPwdByMail.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lbl_GetPwdByMail.Location = new System.Drawing.Point(382, 128);
            this.lbl_GetPwdByMail.Name = "lbl_GetPwdByMail";
            this.lbl_GetPwdByMail.Size = new System.Drawing.Size(215, 29);
            this.lbl_GetPwdByMail.TabIndex = 20;
            this.lbl_GetPwdByMail.Text = "通过注册邮件找回密码";
            // 
            // FormForgetPassword
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.lbl_GetPwdByMail);
            this.Controls.Add(this.lbl_GePwdByTel);
            this.Controls.Add(this.radioMail);
            this.Controls.Add(this.radioTel);
            this.Controls.Add(this.pictureBox_Line);
            this.Controls.Add(this.lab_Title);
            this.Controls.Add(this.btn_Back);
            this.Controls.Add(this.lab_ErrorInfo);
            this.Controls.Add(this.btn_SendEmail);
            this.Controls.Add(this.textBox_Email);
            this.Controls.Add(this.lab_Info);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormForgetPassword";
            this.Text = "FormForgetPassword";
            this.Load += new System.EventHandler(this.FormForgetPassword_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Line)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioTel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioMail)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lab_Info;
        private CTextBox textBox_Email;
        private CButton btn_SendEmail;
        private System.Windows.Forms.Label lab_ErrorInfo;
        private CButton btn_Back;
        private System.Windows.Forms.PictureBox pictureBox_Line;
        private System.Windows.Forms.Label lab_Title;
        private System.Windows.Forms.PictureBox radioTel;
        private System.Windows.Forms.PictureBox radioMail;
        private System.Windows.Forms.Label lbl_GePwdByTel;
        private System.Windows.Forms.Label lbl_GetPwdByMail;



    }
}
