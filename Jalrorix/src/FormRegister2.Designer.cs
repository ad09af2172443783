namespace Jalrorix
{
    partial class FormRegister2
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRegister2));
            this.panel_Register_Main = new System.Windows.Forms.Panel();
            this.pic_Key = new System.Windows.Forms.PictureBox();
            this.lbl_Info = new System.Windows.Forms.Label();
            this.lbl_RegMailbox = new System.Windows.Forms.Label();
            this.radioMailbox = new System.Windows.Forms.PictureBox();
            this.radioTelephone = new System.Windows.Forms.PictureBox();
            this.lbl_RegTelephone = new System.Windows.Forms.Label();
            this.linkLab_License = new System.Windows.Forms.LinkLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lab_Error = new System.Windows.Forms.Label();
            this.lab_Title = new System.Windows.Forms.Label();
            this.time = new System.Windows.Forms.Timer(this.components);
            this.btn_ComeBack = new CButton();
            this.txb_ValidateCode = new CTextBox();
            this.btn_Enter = new CButton();
            this.btn_Back = new CButton();
            this.ckb_Agree = new CCheckBox();
            this.panel_Register_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Key)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioMailbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioTelephone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_Register_Main
            // 
            this.panel_Register_Main.BackColor = System.Drawing.SystemColors.Window;
            this.panel_Register_Main.Controls.Add(this.btn_ComeBack);
            this.panel_Register_Main.Controls.Add(this.pic_Key);
            this.panel_Register_Main.Controls.Add(this.txb_ValidateCode);
            this.panel_Register_Main.Controls.Add(this.lbl_Info);
            this.panel_Register_Main.Controls.Add(this.lbl_RegMailbox);
            this.panel_Register_Main.Controls.Add(this.radioMailbox);
            this.panel_Register_Main.Controls.Add(this.radioTelephone);
            this.panel_Register_Main.Controls.Add(this.lbl_RegTelephone);
            this.panel_Register_Main.Controls.Add(this.btn_Enter);
            this.panel_Register_Main.Controls.Add(this.linkLab_License);
            this.panel_Register_Main.Controls.Add(this.pictureBox1);
            this.panel_Register_Main.Controls.Add(this.btn_Back);
            this.panel_Register_Main.Controls.Add(this.lab_Error);
            this.panel_Register_Main.Controls.Add(this.ckb_Agree);
            this.panel_Register_Main.Controls.Add(this.lab_Title);
            this.panel_Register_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Register_Main.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel_Register_Main.Location = new System.Drawing.Point(0, 0);
            this.panel_Register_Main.Name = "panel_Register_Main";
            this.panel_Register_Main.Size = new System.Drawing.Size(655, 446);
            this.panel_Register_Main.TabIndex = 0;
            // 
            // pic_Key
            // 
            this.pic_Key.Image = ((System.Drawing.Image)(resources.GetObject("pic_Key.Image")));
            this.pic_Key.Location = new System.Drawing.Point(122, 218);
            this.pic_Key.Name = "pic_Key";
            this.pic_Key.Size = new System.Drawing.Size(36, 18);
            this.pic_Key.TabIndex = 43;
            this.pic_Key.TabStop = false;
            // 
            // lbl_Info
            // 
            this.lbl_Info.Font = new System.Drawing.Font("微软雅黑", 13F);
            this.lbl_Info.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_Info.Location = new System.Drawing.Point(95, 151);
            this.lbl_Info.Name = "lbl_Info";
            this.lbl_Info.Size = new System.Drawing.Size(495, 28);
            this.lbl_Info.TabIndex = 41;
            this.lbl_Info.Text = "短訊驗證碼已傳送到手機（13800000000），請注意查收";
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
            this.linkLab_License.Text = "《示例用户协议》";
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
            // time
            // 
            this.time.Interval = 1000;
            this.time.Tick += new System.EventHandler(this.time_Tick);
            // 
            // btn_ComeBack
            // 
            this.btn_ComeBack.BackColor = System.Drawing.Color.Transparent;
            this.btn_ComeBack.FlatAppearance.BorderSize = 0;
            this.btn_ComeBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_ComeBack.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_ComeBack.HoverColor = System.Drawing.Color.Empty;
            this.btn_ComeBack.HoverImage = null;
            this.btn_ComeBack.Location = new System.Drawing.Point(359, 355);
            this.btn_ComeBack.Name = "btn_ComeBack";
            this.btn_ComeBack.NormalColor = System.Drawing.Color.Empty;
            this.btn_ComeBack.NormalImage = null;
            this.btn_ComeBack.Size = new System.Drawing.Size(222, 54);
            this.btn_ComeBack.TabIndex = 44;
            this.btn_ComeBack.Text = "返   回";
            this.btn_ComeBack.UseVisualStyleBackColor = false;
            this.btn_ComeBack.Click += new System.EventHandler(this.btn_ComeBack_Click);
            // 
            // txb_ValidateCode
            // 
            this.txb_ValidateCode.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.txb_ValidateCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txb_ValidateCode.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txb_ValidateCode.ForeColor = System.Drawing.Color.Black;
            this.txb_ValidateCode.Location = new System.Drawing.Point(164, 211);
            this.txb_ValidateCode.MaxLength = 11;
            this.txb_ValidateCode.Name = "txb_ValidateCode";
            this.txb_ValidateCode.PlaceholderText = "<Input>";
            this.txb_ValidateCode.Size = new System.Drawing.Size(214, 29);
            this.txb_ValidateCode.TabIndex = 42;
            this.txb_ValidateCode.UseSystemPasswordChar = false;
            // 
            // btn_Enter
            // 
            this.btn_Enter.BackColor = System.Drawing.Color.Transparent;
            this.btn_Enter.FlatAppearance.BorderSize = 0;
            this.btn_Enter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Enter.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Enter.HoverColor = System.Drawing.Color.Empty;
            this.btn_Enter.HoverImage = null;
            this.btn_Enter.Location = new System.Drawing.Point(54, 355);
            this.btn_Enter.Name = "btn_Enter";
            this.btn_Enter.NormalColor = System.Drawing.Color.Empty;
            this.btn_Enter.NormalImage = null;
            this.btn_Enter.Size = new System.Drawing.Size(224, 54);
            this.btn_Enter.TabIndex = 34;
            this.btn_Enter.Text = "确   定";
            this.btn_Enter.UseVisualStyleBackColor = false;
            this.btn_Enter.Click += new System.EventHandler(this.btn_Enter_Click);
            // 
            // btn_Back
            // 
            this.btn_Back.BackColor = System.Drawing.Color.Transparent;
            this.btn_Back.FlatAppearance.BorderSize = 0;
            this.btn_Back.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Back.Font = new System.Drawing.Font("微软雅黑", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Back.HoverColor = System.Drawing.Color.Empty;
            this.btn_Back.HoverImage = null;
            this.btn_Back.Location = new System.Drawing.Point(402, 205);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.NormalColor = System.Drawing.Color.Empty;
            this.btn_Back.NormalImage = null;
            this.btn_Back.Size = new System.Drawing.Size(153, 38);
            this.btn_Back.TabIndex = 32;
            this.btn_Back.Text = "重新获取（30）";
            this.btn_Back.UseVisualStyleBackColor = false;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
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
            // 
            // FormRegister2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.panel_Register_Main);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormRegister2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormRegister2";
            this.Load += new System.EventHandler(this.FormRegister2_Load);
            this.VisibleChanged += new System.EventHandler(this.FormRegister2_VisibleChanged);
            this.panel_Register_Main.ResumeLayout(false);
            this.panel_Register_Main.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Key)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioMailbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioTelephone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel_Register_Main;
        private System.Windows.Forms.LinkLabel linkLab_License;
        private System.Windows.Forms.Label lab_Title;
        private System.Windows.Forms.Label lab_Error;
        private CButton btn_Back;
        private System.Windows.Forms.PictureBox pictureBox1;
        private CCheckBox ckb_Agree;
        private CButton btn_Enter;
        private System.Windows.Forms.Label lbl_RegTelephone;
        private System.Windows.Forms.PictureBox radioMailbox;
        private System.Windows.Forms.PictureBox radioTelephone;
        private System.Windows.Forms.Label lbl_RegMailbox;
        private System.Windows.Forms.Label lbl_Info;
        private System.Windows.Forms.PictureBox pic_Key;
        private CTextBox txb_ValidateCode;
        private System.Windows.Forms.Timer time;
        private CButton btn_ComeBack;
    }
}
