namespace Jalrorix
{
    partial class FormRegister3
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRegister3));
            this.panel_Register_Main = new System.Windows.Forms.Panel();
            this.lbl_Nickname = new System.Windows.Forms.Label();
            this.txb_Nickname = new CTextBox();
            this.lbl_Password = new System.Windows.Forms.Label();
            this.txb_Password = new CTextBox();
            this.lbl_Info = new System.Windows.Forms.Label();
            this.lbl_RegMailbox = new System.Windows.Forms.Label();
            this.radioMailbox = new System.Windows.Forms.PictureBox();
            this.radioTelephone = new System.Windows.Forms.PictureBox();
            this.lbl_RegTelephone = new System.Windows.Forms.Label();
            this.btn_Enter = new CButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btn_Back = new CButton();
            this.lab_Error = new System.Windows.Forms.Label();
            this.lab_Title = new System.Windows.Forms.Label();
            this.panel_Register_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioMailbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioTelephone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_Register_Main
            // 
            this.panel_Register_Main.BackColor = System.Drawing.SystemColors.Window;
            this.panel_Register_Main.Controls.Add(this.lbl_Nickname);
            this.panel_Register_Main.Controls.Add(this.txb_Nickname);
            this.panel_Register_Main.Controls.Add(this.lbl_Password);
            this.panel_Register_Main.Controls.Add(this.txb_Password);
            this.panel_Register_Main.Controls.Add(this.lbl_Info);
            this.panel_Register_Main.Controls.Add(this.lbl_RegMailbox);
            this.panel_Register_Main.Controls.Add(this.radioMailbox);
            this.panel_Register_Main.Controls.Add(this.radioTelephone);
            this.panel_Register_Main.Controls.Add(this.lbl_RegTelephone);
            this.panel_Register_Main.Controls.Add(this.btn_Enter);
            this.panel_Register_Main.Controls.Add(this.pictureBox1);
            this.panel_Register_Main.Controls.Add(this.btn_Back);
            this.panel_Register_Main.Controls.Add(this.lab_Error);
            this.panel_Register_Main.Controls.Add(this.lab_Title);
            this.panel_Register_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Register_Main.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel_Register_Main.Location = new System.Drawing.Point(0, 0);
            this.panel_Register_Main.Name = "panel_Register_Main";
            this.panel_Register_Main.Size = new System.Drawing.Size(655, 446);
            this.panel_Register_Main.TabIndex = 0;
            // 
            // lbl_Nickname
            // 
            this.lbl_Nickname.AutoSize = true;
            this.lbl_Nickname.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_Nickname.Location = new System.Drawing.Point(169, 199);
            this.lbl_Nickname.Name = "lbl_Nickname";
            this.lbl_Nickname.Size = new System.Drawing.Size(75, 28);
            this.lbl_Nickname.TabIndex = 47;
            this.lbl_Nickname.Text = "暱稱：";
            this.lbl_Nickname.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txb_Nickname
            // 
            this.txb_Nickname.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.txb_Nickname.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txb_Nickname.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txb_Nickname.ForeColor = System.Drawing.Color.Black;
            this.txb_Nickname.Location = new System.Drawing.Point(250, 199);
            this.txb_Nickname.MaxLength = 12;
            this.txb_Nickname.Name = "txb_Nickname";
            this.txb_Nickname.PlaceholderText = "<Input>";
            this.txb_Nickname.Size = new System.Drawing.Size(246, 29);
            this.txb_Nickname.TabIndex = 46;
            this.txb_Nickname.UseSystemPasswordChar = false;
            // 
            // lbl_Password
            // 
            this.lbl_Password.AutoSize = true;
            this.lbl_Password.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_Password.Location = new System.Drawing.Point(169, 245);
            this.lbl_Password.Name = "lbl_Password";
            this.lbl_Password.Size = new System.Drawing.Size(75, 28);
            this.lbl_Password.TabIndex = 45;
            this.lbl_Password.Text = "密碼：";
            this.lbl_Password.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txb_Password
            // 
            this.txb_Password.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.txb_Password.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txb_Password.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txb_Password.ForeColor = System.Drawing.Color.Black;
            this.txb_Password.Location = new System.Drawing.Point(250, 245);
            this.txb_Password.MaxLength = 15;
            this.txb_Password.Name = "txb_Password";
            this.txb_Password.PlaceholderText = "<Input>";
            this.txb_Password.Size = new System.Drawing.Size(246, 29);
            this.txb_Password.TabIndex = 47;
            this.txb_Password.UseSystemPasswordChar = true;
            // 
            // lbl_Info
            // 
            this.lbl_Info.Font = new System.Drawing.Font("微软雅黑", 13F);
            this.lbl_Info.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_Info.Location = new System.Drawing.Point(3, 151);
            this.lbl_Info.Name = "lbl_Info";
            this.lbl_Info.Size = new System.Drawing.Size(649, 28);
            this.lbl_Info.TabIndex = 41;
            this.lbl_Info.Text = "驗證通過，請設定暱稱和密碼";
            this.lbl_Info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_RegMailbox
            // 
            this.lbl_RegMailbox.Font = new System.Drawing.Font("微软雅黑", 13.5F);
            this.lbl_RegMailbox.Location = new System.Drawing.Point(403, 103);
            this.lbl_RegMailbox.Name = "lbl_RegMailbox";
            this.lbl_RegMailbox.Size = new System.Drawing.Size(83, 25);
            this.lbl_RegMailbox.TabIndex = 40;
            this.lbl_RegMailbox.Text = "郵箱註冊";
            // 
            // radioMailbox
            // 
            this.radioMailbox.Image = global::Jalrorix.Properties.Resources.RadioUnCheck;
            this.radioMailbox.Location = new System.Drawing.Point(376, 105);
            this.radioMailbox.Name = "radioMailbox";
            this.radioMailbox.Size = new System.Drawing.Size(21, 21);
            this.radioMailbox.TabIndex = 39;
            this.radioMailbox.TabStop = false;
            this.radioMailbox.Click += new System.EventHandler(this.radioMailbox_Click);
            // 
            // radioTelephone
            // 
            this.radioTelephone.Image = global::Jalrorix.Properties.Resources.RadioChecked;
            this.radioTelephone.Location = new System.Drawing.Point(181, 105);
            this.radioTelephone.Name = "radioTelephone";
            this.radioTelephone.Size = new System.Drawing.Size(21, 21);
            this.radioTelephone.TabIndex = 38;
            this.radioTelephone.TabStop = false;
            // 
            // lbl_RegTelephone
            // 
            this.lbl_RegTelephone.Font = new System.Drawing.Font("微软雅黑", 13.5F);
            this.lbl_RegTelephone.Location = new System.Drawing.Point(208, 103);
            this.lbl_RegTelephone.Name = "lbl_RegTelephone";
            this.lbl_RegTelephone.Size = new System.Drawing.Size(83, 25);
            this.lbl_RegTelephone.TabIndex = 36;
            this.lbl_RegTelephone.Text = "手機註冊";
            // 
            // btn_Enter
            // 
            this.btn_Enter.BackColor = System.Drawing.Color.Transparent;
            this.btn_Enter.FlatAppearance.BorderSize = 0;
            this.btn_Enter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Enter.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Enter.HoverColor = System.Drawing.Color.Empty;
            this.btn_Enter.HoverImage = null;
            this.btn_Enter.Location = new System.Drawing.Point(144, 353);
            this.btn_Enter.Name = "btn_Enter";
            this.btn_Enter.NormalColor = System.Drawing.Color.Empty;
            this.btn_Enter.NormalImage = null;
            this.btn_Enter.Size = new System.Drawing.Size(138, 54);
            this.btn_Enter.TabIndex = 48;
            this.btn_Enter.Text = "確認";
            this.btn_Enter.UseVisualStyleBackColor = false;
            this.btn_Enter.Click += new System.EventHandler(this.btn_Enter_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(3, 78);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(649, 10);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 33;
            this.pictureBox1.TabStop = false;
            // 
            // btn_Back
            // 
            this.btn_Back.BackColor = System.Drawing.Color.Transparent;
            this.btn_Back.FlatAppearance.BorderSize = 0;
            this.btn_Back.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Back.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Back.HoverColor = System.Drawing.Color.Empty;
            this.btn_Back.HoverImage = null;
            this.btn_Back.Location = new System.Drawing.Point(376, 353);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.NormalColor = System.Drawing.Color.Empty;
            this.btn_Back.NormalImage = null;
            this.btn_Back.Size = new System.Drawing.Size(138, 54);
            this.btn_Back.TabIndex = 49;
            this.btn_Back.Text = "返回";
            this.btn_Back.UseVisualStyleBackColor = false;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // lab_Error
            // 
            this.lab_Error.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lab_Error.ForeColor = System.Drawing.Color.Red;
            this.lab_Error.Location = new System.Drawing.Point(3, 294);
            this.lab_Error.Name = "lab_Error";
            this.lab_Error.Size = new System.Drawing.Size(649, 26);
            this.lab_Error.TabIndex = 31;
            this.lab_Error.Text = "Error";
            this.lab_Error.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lab_Error.Visible = false;
            // 
            // lab_Title
            // 
            this.lab_Title.Font = new System.Drawing.Font("微软雅黑", 27.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Title.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(106)))), ((int)(((byte)(60)))));
            this.lab_Title.Location = new System.Drawing.Point(3, 18);
            this.lab_Title.Name = "lab_Title";
            this.lab_Title.Size = new System.Drawing.Size(649, 47);
            this.lab_Title.TabIndex = 0;
            this.lab_Title.Text = "填写注册资讯";
            this.lab_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // FormRegister3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.panel_Register_Main);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormRegister3";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormRegister3";
            this.Load += new System.EventHandler(this.FormRegister3_Load);
            this.panel_Register_Main.ResumeLayout(false);
            this.panel_Register_Main.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioMailbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioTelephone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel_Register_Main;
        private System.Windows.Forms.Label lab_Title;
        private System.Windows.Forms.Label lab_Error;
        private CButton btn_Back;
        private System.Windows.Forms.PictureBox pictureBox1;
        private CButton btn_Enter;
        private System.Windows.Forms.Label lbl_RegTelephone;
        private System.Windows.Forms.PictureBox radioMailbox;
        private System.Windows.Forms.PictureBox radioTelephone;
        private System.Windows.Forms.Label lbl_RegMailbox;
        private System.Windows.Forms.Label lbl_Info;
        private System.Windows.Forms.Label lbl_Nickname;
        private CTextBox txb_Nickname;
        private System.Windows.Forms.Label lbl_Password;
        private CTextBox txb_Password;
    }
}
