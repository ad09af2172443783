namespace Jalrorix
{
    partial class FormSetContactPerson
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetContactPerson));
            this.panelMain = new System.Windows.Forms.Panel();
            this.lab_Title = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labInfo_Info = new System.Windows.Forms.Label();
            this.textBox_Tele = new CTextBox();
            this.textBox_Name = new CTextBox();
            this.panel_Error = new System.Windows.Forms.Panel();
            this.lab_ErrorInfo = new System.Windows.Forms.Label();
            this.btn_Save = new CButton();
            this.btn_Back = new CButton();
            this.labInfo_Tele = new System.Windows.Forms.Label();
            this.labInfo_Name = new System.Windows.Forms.Label();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel_Error.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.lab_Title);
            this.panelMain.Controls.Add(this.pictureBox1);
            this.panelMain.Controls.Add(this.labInfo_Info);
            this.panelMain.Controls.Add(this.textBox_Tele);
            this.panelMain.Controls.Add(this.textBox_Name);
            this.panelMain.Controls.Add(this.panel_Error);
            this.panelMain.Controls.Add(this.btn_Save);
            this.panelMain.Controls.Add(this.btn_Back);
            this.panelMain.Controls.Add(this.labInfo_Tele);
            this.panelMain.Controls.Add(this.labInfo_Name);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(655, 446);
            this.panelMain.TabIndex = 0;
            // 
            // lab_Title
            // 
            this.lab_Title.BackColor = System.Drawing.Color.White;
            this.lab_Title.Font = new System.Drawing.Font("微软雅黑", 27.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Title.ForeColor = System.Drawing.Color.FromArgb(255, 106, 60);
            this.lab_Title.Location = new System.Drawing.Point(1, 44);
            this.lab_Title.Name = "lab_Title";
            this.lab_Title.Size = new System.Drawing.Size(651, 48);
            this.lab_Title.TabIndex = 32;
            this.lab_Title.Text = "设定紧急联系人信息";
            this.lab_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 112);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(652, 10);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 31;
            this.pictureBox1.TabStop = false;
            // 
            // labInfo_Info
            // 
            this.labInfo_Info.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labInfo_Info.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.labInfo_Info.Location = new System.Drawing.Point(50, 268);
            this.labInfo_Info.Name = "labInfo_Info";
            this.labInfo_Info.Size = new System.Drawing.Size(547, 72);
            this.labInfo_Info.TabIndex = 30;
            this.labInfo_Info.Text = "*设定您的姓名或紧急联系人到手环，在意外的状况下，别人可以通过长按手环10秒钟查看此信息";
            this.labInfo_Info.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox_Tele
            // 
            this.textBox_Tele.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_Tele.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_Tele.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.textBox_Tele.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.textBox_Tele.Location = new System.Drawing.Point(350, 199);
            this.textBox_Tele.MaxLength = 15;
            this.textBox_Tele.Name = "textBox_Tele";
            this.textBox_Tele.PlaceholderText = "<Input>";
            this.textBox_Tele.Size = new System.Drawing.Size(220, 35);
            this.textBox_Tele.TabIndex = 29;
            this.textBox_Tele.UseSystemPasswordChar = false;
            // 
            // textBox_Name
            // 
            this.textBox_Name.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_Name.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.textBox_Name.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.textBox_Name.Location = new System.Drawing.Point(350, 150);
            this.textBox_Name.MaxLength = 12;
            this.textBox_Name.Name = "textBox_Name";
            this.textBox_Name.PlaceholderText = "<Input>";
            this.textBox_Name.Size = new System.Drawing.Size(220, 35);
            this.textBox_Name.TabIndex = 28;
            this.textBox_Name.UseSystemPasswordChar = false;
            this.textBox_Name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Name_KeyPress);
            // 
            // panel_Error
            // 
            this.panel_Error.BackColor = System.Drawing.Color.NavajoWhite;
            this.panel_Error.Controls.Add(this.lab_ErrorInfo);
            this.panel_Error.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_Error.Location = new System.Drawing.Point(0, 0);
            this.panel_Error.Name = "panel_Error";
            this.panel_Error.Size = new System.Drawing.Size(655, 27);
            this.panel_Error.TabIndex = 27;
            this.panel_Error.Visible = false;
            // 
            // lab_ErrorInfo
            // 
            this.lab_ErrorInfo.AutoSize = true;
            this.lab_ErrorInfo.Location = new System.Drawing.Point(252, 9);
            this.lab_ErrorInfo.Name = "lab_ErrorInfo";
            this.lab_ErrorInfo.Size = new System.Drawing.Size(125, 12);
            this.lab_ErrorInfo.TabIndex = 0;
            this.lab_ErrorInfo.Text = "请连接手环设备至电脑";
            // 
            // btn_Save
            // 
            this.btn_Save.BackColor = System.Drawing.Color.Transparent;
            this.btn_Save.FlatAppearance.BorderSize = 0;
            this.btn_Save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Save.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Save.HoverColor = System.Drawing.Color.Empty;
            this.btn_Save.HoverImage = null;
            this.btn_Save.Location = new System.Drawing.Point(384, 356);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.NormalColor = System.Drawing.Color.Empty;
            this.btn_Save.NormalImage = null;
            this.btn_Save.Size = new System.Drawing.Size(131, 54);
            this.btn_Save.TabIndex = 30;
            this.btn_Save.Text = "保存";
            this.btn_Save.UseVisualStyleBackColor = false;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // btn_Back
            // 
            this.btn_Back.BackColor = System.Drawing.Color.Transparent;
            this.btn_Back.FlatAppearance.BorderSize = 0;
            this.btn_Back.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Back.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Back.HoverColor = System.Drawing.Color.Empty;
            this.btn_Back.HoverImage = null;
            this.btn_Back.Location = new System.Drawing.Point(116, 356);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.NormalColor = System.Drawing.Color.Empty;
            this.btn_Back.NormalImage = null;
            this.btn_Back.Size = new System.Drawing.Size(131, 54);
            this.btn_Back.TabIndex = 31;
            this.btn_Back.Text = "返回";
            this.btn_Back.UseVisualStyleBackColor = false;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // labInfo_Tele
            // 
            this.labInfo_Tele.AutoSize = true;
            this.labInfo_Tele.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labInfo_Tele.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.labInfo_Tele.Location = new System.Drawing.Point(155, 206);
            this.labInfo_Tele.Name = "labInfo_Tele";
            this.labInfo_Tele.Size = new System.Drawing.Size(180, 28);
            this.labInfo_Tele.TabIndex = 15;
            this.labInfo_Tele.Text = "紧急联系人电话：";
            // 
            // labInfo_Name
            // 
            this.labInfo_Name.AutoSize = true;
            this.labInfo_Name.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labInfo_Name.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.labInfo_Name.Location = new System.Drawing.Point(50, 157);
            this.labInfo_Name.Name = "labInfo_Name";
            this.labInfo_Name.Size = new System.Drawing.Size(285, 28);
            this.labInfo_Name.TabIndex = 14;
            this.labInfo_Name.Text = "您的姓名或者您家人的姓名：";
            // 
            // FormSetContactPerson
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormSetContactPerson";
            this.Text = "FormSetPersonalInfo";
            this.Load += new System.EventHandler(this.FormSetContactPerson_Load);
            this.VisibleChanged += new System.EventHandler(this.FormSetContactPerson_VisibleChanged);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel_Error.ResumeLayout(false);
            this.panel_Error.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Label labInfo_Tele;
        private System.Windows.Forms.Label labInfo_Name;
        private CButton btn_Save;
        private CButton btn_Back;
        private System.Windows.Forms.Panel panel_Error;
        private System.Windows.Forms.Label lab_ErrorInfo;
        private CTextBox textBox_Tele;
        private CTextBox textBox_Name;
        private System.Windows.Forms.Label labInfo_Info;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lab_Title;
    }
}
