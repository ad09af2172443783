namespace Jalrorix
{
    partial class FormRegister1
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRegister1));
            this.panel_Register_Main = new System.Windows.Forms.Panel();
            this.lbl_RegMailbox = new System.Windows.Forms.Label();
            this.radioMailbox = new System.Windows.Forms.PictureBox();
            this.radioTelephone = new System.Windows.Forms.PictureBox();
            this.lbl_RegTelephone = new System.Windows.Forms.Label();
            this.lbl_EnterAccount = new System.Windows.Forms.Label();
            this.btn_Enter = new CButton();
            this.linkLab_License = new System.Windows.Forms.LinkLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btn_Back = new CButton();
            this.lab_Error = new System.Windows.Forms.Label();
            this.txb_EnterAccount = new CTextBox();
            this.ckb_Agree = new CCheckBox();
            this.lab_Title = new System.Windows.Forms.Label();
            this.time = new System.Windows.Forms.Timer(this.components);
            this.panel_Register_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioMailbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioTelephone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_Register_Main
            // 
            this.panel_Register_Main.BackColor = System.Drawing.SystemColors.Window;
            this.panel_Register_Main.Controls.Add(this.lbl_RegMailbox);
            this.panel_Register_Main.Controls.Add(this.radioMailbox);
            this.panel_Register_Main.Controls.Add(this.radioTelephone);
            this.panel_Register_Main.Controls.Add(this.lbl_RegTelephone);
            this.panel_Register_Main.Controls.Add(this.lbl_EnterAccount);
            this.panel_Register_Main.Controls.Add(this.btn_Enter);
            this.panel_Register_Main.Controls.Add(this.linkLab_License);
            this.panel_Register_Main.Controls.Add(this.pictureBox1);
            this.panel_Register_Main.Controls.Add(this.btn_Back);
            this.panel_Register_Main.Controls.Add(this.lab_Error);
            this.panel_Register_Main.Controls.Add(this.txb_EnterAccount);
            this.panel_Register_Main.Controls.Add(this.ckb_Agree);
            this.panel_Register_Main.Controls.Add(this.lab_Title);
            this.panel_Register_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Register_Main.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel_Register_Main.Location = new System.Drawing.Point(0, 0);
            this.panel_Register_Main.Name = "panel_Register_Main";
            this.panel_Register_Main.Size = new System.Drawing.Size(655, 446);
            this.panel_Register_Main.TabIndex = 0;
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
            // lbl_EnterAccount
            // 
            this.lbl_EnterAccount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_EnterAccount.Location = new System.Drawing.Point(124, 191);
            this.lbl_EnterAccount.Name = "lbl_EnterAccount";
            this.lbl_EnterAccount.Size = new System.Drawing.Size(159, 28);
            this.lbl_EnterAccount.TabIndex = 35;
            this.lbl_EnterAccount.Text = "請輸入手機號：";
            this.lbl_EnterAccount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.btn_Enter.TabIndex = 34;
            this.btn_Enter.Text = "下一步";
            this.btn_Enter.UseVisualStyleBackColor = false;
            this.btn_Enter.Click += new System.EventHandler(this.btn_Enter_Click);
            // 
            // linkLab_License
            // 
            this.linkLab_License.ActiveLinkColor = System.Drawing.Color.Blue;
            this.linkLab_License.AutoSize = true;
            this.linkLab_License.BackColor = System.Drawing.Color.Transparent;
            this.linkLab_License.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.linkLab_License.LinkArea = new System.Windows.Forms.LinkArea(1, 11);
            this.linkLab_License.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.linkLab_License.Location = new System.Drawing.Point(298, 314);
            this.linkLab_License.Margin = new System.Windows.Forms.Padding(0);
            this.linkLab_License.Name = "linkLab_License";
            this.linkLab_License.Size = new System.Drawing.Size(138, 27);
            this.linkLab_License.TabIndex = 18;
            this.linkLab_License.TabStop = true;
            this.linkLab_License.Text = "《Acme用户协议》";
            this.linkLab_License.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkLab_License.UseCompatibleTextRendering = true;
            this.linkLab_License.VisitedLinkColor = System.Drawing.Color.White;
            this.linkLab_License.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLab_License_LinkClicked);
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
            this.btn_Back.TabIndex = 32;
            this.btn_Back.Text = "返回";
            this.btn_Back.UseVisualStyleBackColor = false;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // lab_Error
            // 
            this.lab_Error.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lab_Error.ForeColor = System.Drawing.Color.Red;
            this.lab_Error.Location = new System.Drawing.Point(3, 286);
            this.lab_Error.Name = "lab_Error";
            this.lab_Error.Size = new System.Drawing.Size(649, 26);
            this.lab_Error.TabIndex = 31;
            this.lab_Error.Text = "Error";
            this.lab_Error.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lab_Error.Visible = false;
            // 
            // txb_EnterAccount
            // 
            this.txb_EnterAccount.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.txb_EnterAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txb_EnterAccount.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txb_EnterAccount.ForeColor = System.Drawing.Color.Black;
            this.txb_EnterAccount.Location = new System.Drawing.Point(289, 190);
            this.txb_EnterAccount.MaxLength = 11;
            this.txb_EnterAccount.Name = "txb_EnterAccount";
            this.txb_EnterAccount.PlaceholderText = "<Input>";
            this.txb_EnterAccount.Size = new System.Drawing.Size(230, 29);
            this.txb_EnterAccount.TabIndex = 16;
            this.txb_EnterAccount.UseSystemPasswordChar = false;
            // 
            // ckb_Agree
            // 
            this.ckb_Agree.BackColor = System.Drawing.Color.Transparent;
            this.ckb_Agree.Checked = true;
            this.ckb_Agree.CheckImage = ((System.Drawing.Image)(resources.GetObject("ckb_Agree.CheckImage")));
            this.ckb_Agree.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckb_Agree.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.ckb_Agree.Location = new System.Drawing.Point(212, 314);
            this.ckb_Agree.Margin = new System.Windows.Forms.Padding(0);
            this.ckb_Agree.Name = "ckb_Agree";
            this.ckb_Agree.Size = new System.Drawing.Size(86, 25);
            this.ckb_Agree.TabIndex = 17;
            this.ckb_Agree.Text = "我同意";
            this.ckb_Agree.UseVisualStyleBackColor = false;
            this.ckb_Agree.CheckedChanged += new System.EventHandler(this.ckb_Agree_CheckedChanged);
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
            // FormRegister1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.panel_Register_Main);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormRegister1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormRegister";
            this.Load += new System.EventHandler(this.FormRegister1_Load);
            this.VisibleChanged += new System.EventHandler(this.FormRegister1_VisibleChanged);
            this.panel_Register_Main.ResumeLayout(false);
            this.panel_Register_Main.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioMailbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioTelephone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel_Register_Main;
        private System.Windows.Forms.LinkLabel linkLab_License;
        private CTextBox txb_EnterAccount;
        private System.Windows.Forms.Label lab_Title;
        private System.Windows.Forms.Label lab_Error;
        private CButton btn_Back;
        private System.Windows.Forms.PictureBox pictureBox1;
        private CCheckBox ckb_Agree;
        private CButton btn_Enter;
        private System.Windows.Forms.Label lbl_RegTelephone;
        private System.Windows.Forms.Label lbl_EnterAccount;
        private System.Windows.Forms.PictureBox radioMailbox;
        private System.Windows.Forms.PictureBox radioTelephone;
        private System.Windows.Forms.Timer time;
        private System.Windows.Forms.Label lbl_RegMailbox;
    }
}
