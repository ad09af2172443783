namespace Jalrorix
{
    partial class FormRegister
    {
        public delegate void DelegateRegister();
        public delegate void DelegateSetErrorLab(string ErrMsg, bool Visable);
        private AppContext Context { get; set; }
        private LogHelper AppLog { get; set; }

        // 性别 是否是 boy
        private bool isBoyChecked = false;

        // Error message lable
        private void SetErrorLab(string ErrMsg, bool IsVisable)
        {
            if (InvokeRequired)
            {
                Invoke(new DelegateSetErrorLab(SetErrorLab), new object[] { ErrMsg, IsVisable });
            }
            else
            {
                lab_ErrorFormat.Text = ErrMsg;
                lab_ErrorFormat.Visible = IsVisable;
            }
        }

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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRegister));
            this.panel_Register_Main = new System.Windows.Forms.Panel();
            this.linkLab_License = new System.Windows.Forms.LinkLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lab_ErrorFormat = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.labelGirl = new System.Windows.Forms.Label();
            this.radioBoy = new System.Windows.Forms.PictureBox();
            this.radioGirl = new System.Windows.Forms.PictureBox();
            this.labelBoy = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lab_BirthDay = new System.Windows.Forms.Label();
            this.lab_Sex = new System.Windows.Forms.Label();
            this.label_Phone = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lab_Password = new System.Windows.Forms.Label();
            this.lab_PassConfirm = new System.Windows.Forms.Label();
            this.lab_NickName = new System.Windows.Forms.Label();
            this.lab_Acount = new System.Windows.Forms.Label();
            this.comboBox_Year = new System.Windows.Forms.ComboBox();
            this.lab_Day = new System.Windows.Forms.Label();
            this.comboBox_Day = new System.Windows.Forms.ComboBox();
            this.lab_Month = new System.Windows.Forms.Label();
            this.comboBox_Month = new System.Windows.Forms.ComboBox();
            this.lab_Year = new System.Windows.Forms.Label();
            this.lab_Info = new System.Windows.Forms.Label();
            this.btn_Back = new Jalrorix.CButton();
            this.textBox_PhoneNumber = new Jalrorix.CTextBox();
            this.textBox_PassConfirm = new Jalrorix.CTextBox();
            this.btn_Register = new Jalrorix.CButton();
            this.checkBox_Agree = new Jalrorix.CCheckBox();
            this.textBox_Password = new Jalrorix.CTextBox();
            this.textBox_NickName = new Jalrorix.CTextBox();
            this.textBox_Email = new Jalrorix.CTextBox();
            this.panel_Register_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioBoy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGirl)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_Register_Main
            // 
            this.panel_Register_Main.BackColor = System.Drawing.SystemColors.Window;
            this.panel_Register_Main.Controls.Add(this.linkLab_License);
            this.panel_Register_Main.Controls.Add(this.pictureBox1);
            this.panel_Register_Main.Controls.Add(this.btn_Back);
            this.panel_Register_Main.Controls.Add(this.lab_ErrorFormat);
            this.panel_Register_Main.Controls.Add(this.tableLayoutPanel3);
            this.panel_Register_Main.Controls.Add(this.tableLayoutPanel2);
            this.panel_Register_Main.Controls.Add(this.tableLayoutPanel1);
            this.panel_Register_Main.Controls.Add(this.textBox_PhoneNumber);
            this.panel_Register_Main.Controls.Add(this.textBox_PassConfirm);
            this.panel_Register_Main.Controls.Add(this.comboBox_Year);
            this.panel_Register_Main.Controls.Add(this.btn_Register);
            this.panel_Register_Main.Controls.Add(this.checkBox_Agree);
            this.panel_Register_Main.Controls.Add(this.lab_Day);
            this.panel_Register_Main.Controls.Add(this.comboBox_Day);
            this.panel_Register_Main.Controls.Add(this.lab_Month);
            this.panel_Register_Main.Controls.Add(this.comboBox_Month);
            this.panel_Register_Main.Controls.Add(this.lab_Year);
            this.panel_Register_Main.Controls.Add(this.textBox_Password);
            this.panel_Register_Main.Controls.Add(this.textBox_NickName);
            this.panel_Register_Main.Controls.Add(this.textBox_Email);
            this.panel_Register_Main.Controls.Add(this.lab_Info);
            this.panel_Register_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Register_Main.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel_Register_Main.Location = new System.Drawing.Point(0, 0);
            this.panel_Register_Main.Name = "panel_Register_Main";
            this.panel_Register_Main.Size = new System.Drawing.Size(655, 446);
            this.panel_Register_Main.TabIndex = 0;
            // 
            // linkLab_License
            // 
            this.linkLab_License.ActiveLinkColor = System.Drawing.Color.Blue;
            this.linkLab_License.AutoSize = true;
            this.linkLab_License.BackColor = System.Drawing.Color.Transparent;
            this.linkLab_License.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.linkLab_License.LinkArea = new System.Windows.Forms.LinkArea(1, 11);
            this.linkLab_License.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.linkLab_License.Location = new System.Drawing.Point(274, 332);
            this.linkLab_License.Margin = new System.Windows.Forms.Padding(0);
            this.linkLab_License.Name = "linkLab_License";
            this.linkLab_License.Size = new System.Drawing.Size(200, 27);
            this.linkLab_License.TabIndex = 18;
            this.linkLab_License.TabStop = true;
            this.linkLab_License.Text = "《OKWAP千里用户协议》";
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
            // lab_ErrorFormat
            // 
            this.lab_ErrorFormat.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lab_ErrorFormat.ForeColor = System.Drawing.Color.Red;
            this.lab_ErrorFormat.Location = new System.Drawing.Point(3, 304);
            this.lab_ErrorFormat.Name = "lab_ErrorFormat";
            this.lab_ErrorFormat.Size = new System.Drawing.Size(649, 26);
            this.lab_ErrorFormat.TabIndex = 31;
            this.lab_ErrorFormat.Text = "Error";
            this.lab_ErrorFormat.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lab_ErrorFormat.Visible = false;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 5;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 87F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanel3.Controls.Add(this.labelGirl, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.radioBoy, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.radioGirl, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.labelBoy, 1, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(411, 165);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(195, 29);
            this.tableLayoutPanel3.TabIndex = 14;
            // 
            // labelGirl
            // 
            this.labelGirl.AutoSize = true;
            this.labelGirl.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labelGirl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.labelGirl.Location = new System.Drawing.Point(144, 0);
            this.labelGirl.Name = "labelGirl";
            this.labelGirl.Size = new System.Drawing.Size(26, 21);
            this.labelGirl.TabIndex = 35;
            this.labelGirl.Text = "女";
            // 
            // radioBoy
            // 
            this.radioBoy.Image = global::Jalrorix.Properties.Resources.RadioChecked;
            this.radioBoy.Location = new System.Drawing.Point(3, 3);
            this.radioBoy.Name = "radioBoy";
            this.radioBoy.Size = new System.Drawing.Size(21, 21);
            this.radioBoy.TabIndex = 34;
            this.radioBoy.TabStop = false;
            this.radioBoy.Click += new System.EventHandler(this.radioBoy_Click);
            // 
            // radioGirl
            // 
            this.radioGirl.Image = global::Jalrorix.Properties.Resources.RadioUnCheck;
            this.radioGirl.Location = new System.Drawing.Point(117, 3);
            this.radioGirl.Name = "radioGirl";
            this.radioGirl.Size = new System.Drawing.Size(21, 21);
            this.radioGirl.TabIndex = 35;
            this.radioGirl.TabStop = false;
            this.radioGirl.Click += new System.EventHandler(this.radioGirl_Click);
            // 
            // labelBoy
            // 
            this.labelBoy.AutoSize = true;
            this.labelBoy.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labelBoy.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.labelBoy.Location = new System.Drawing.Point(30, 0);
            this.labelBoy.Name = "labelBoy";
            this.labelBoy.Size = new System.Drawing.Size(26, 21);
            this.labelBoy.TabIndex = 34;
            this.labelBoy.Text = "男";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.lab_BirthDay, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lab_Sex, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.label_Phone, 0, 2);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(320, 121);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31.20567F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 36.17021F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(88, 141);
            this.tableLayoutPanel2.TabIndex = 29;
            // 
            // lab_BirthDay
            // 
            this.lab_BirthDay.AutoSize = true;
            this.lab_BirthDay.Dock = System.Windows.Forms.DockStyle.Right;
            this.lab_BirthDay.Font = new System.Drawing.Font("微软雅黑", 13F);
            this.lab_BirthDay.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.lab_BirthDay.Location = new System.Drawing.Point(39, 0);
            this.lab_BirthDay.Name = "lab_BirthDay";
            this.lab_BirthDay.Size = new System.Drawing.Size(46, 43);
            this.lab_BirthDay.TabIndex = 4;
            this.lab_BirthDay.Text = "生日";
            // 
            // lab_Sex
            // 
            this.lab_Sex.AutoSize = true;
            this.lab_Sex.Dock = System.Windows.Forms.DockStyle.Right;
            this.lab_Sex.Font = new System.Drawing.Font("微软雅黑", 13F);
            this.lab_Sex.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.lab_Sex.Location = new System.Drawing.Point(39, 43);
            this.lab_Sex.Name = "lab_Sex";
            this.lab_Sex.Size = new System.Drawing.Size(46, 50);
            this.lab_Sex.TabIndex = 5;
            this.lab_Sex.Text = "性别";
            // 
            // label_Phone
            // 
            this.label_Phone.AutoSize = true;
            this.label_Phone.Dock = System.Windows.Forms.DockStyle.Right;
            this.label_Phone.Font = new System.Drawing.Font("微软雅黑", 13F);
            this.label_Phone.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.label_Phone.Location = new System.Drawing.Point(3, 93);
            this.label_Phone.Name = "label_Phone";
            this.label_Phone.Size = new System.Drawing.Size(84, 48);
            this.label_Phone.TabIndex = 27;
            this.label_Phone.Text = "手机号码";
            this.label_Phone.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.lab_Password, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lab_PassConfirm, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lab_NickName, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lab_Acount, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(11, 121);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 21.05263F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 23.44498F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 23.44498F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31.4554F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(101, 209);
            this.tableLayoutPanel1.TabIndex = 28;
            // 
            // lab_Password
            // 
            this.lab_Password.AutoSize = true;
            this.lab_Password.Dock = System.Windows.Forms.DockStyle.Right;
            this.lab_Password.Font = new System.Drawing.Font("微软雅黑", 13F);
            this.lab_Password.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.lab_Password.Location = new System.Drawing.Point(60, 93);
            this.lab_Password.Name = "lab_Password";
            this.lab_Password.Size = new System.Drawing.Size(46, 49);
            this.lab_Password.TabIndex = 3;
            this.lab_Password.Text = "密码";
            // 
            // lab_PassConfirm
            // 
            this.lab_PassConfirm.AutoSize = true;
            this.lab_PassConfirm.Dock = System.Windows.Forms.DockStyle.Right;
            this.lab_PassConfirm.Font = new System.Drawing.Font("微软雅黑", 13F);
            this.lab_PassConfirm.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.lab_PassConfirm.Location = new System.Drawing.Point(24, 142);
            this.lab_PassConfirm.Name = "lab_PassConfirm";
            this.lab_PassConfirm.Size = new System.Drawing.Size(82, 67);
            this.lab_PassConfirm.TabIndex = 6;
            this.lab_PassConfirm.Text = "密码确认";
            // 
            // lab_NickName
            // 
            this.lab_NickName.AutoSize = true;
            this.lab_NickName.Dock = System.Windows.Forms.DockStyle.Right;
            this.lab_NickName.Font = new System.Drawing.Font("微软雅黑", 13F);
            this.lab_NickName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.lab_NickName.Location = new System.Drawing.Point(60, 44);
            this.lab_NickName.Name = "lab_NickName";
            this.lab_NickName.Size = new System.Drawing.Size(46, 49);
            this.lab_NickName.TabIndex = 2;
            this.lab_NickName.Text = "昵称";
            this.lab_NickName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lab_Acount
            // 
            this.lab_Acount.Dock = System.Windows.Forms.DockStyle.Right;
            this.lab_Acount.Font = new System.Drawing.Font("微软雅黑", 13F);
            this.lab_Acount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.lab_Acount.Location = new System.Drawing.Point(3, 0);
            this.lab_Acount.Name = "lab_Acount";
            this.lab_Acount.Size = new System.Drawing.Size(103, 44);
            this.lab_Acount.TabIndex = 1;
            this.lab_Acount.Text = "帐号";
            this.lab_Acount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBox_Year
            // 
            this.comboBox_Year.BackColor = System.Drawing.Color.White;
            this.comboBox_Year.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Year.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox_Year.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.comboBox_Year.FormattingEnabled = true;
            this.comboBox_Year.IntegralHeight = false;
            this.comboBox_Year.ItemHeight = 21;
            this.comboBox_Year.Location = new System.Drawing.Point(411, 117);
            this.comboBox_Year.Name = "comboBox_Year";
            this.comboBox_Year.Size = new System.Drawing.Size(65, 29);
            this.comboBox_Year.TabIndex = 11;
            this.comboBox_Year.SelectedIndexChanged += new System.EventHandler(this.comboBox_Year_SelectedIndexChanged);
            // 
            // lab_Day
            // 
            this.lab_Day.AutoSize = true;
            this.lab_Day.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Day.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.lab_Day.Location = new System.Drawing.Point(622, 121);
            this.lab_Day.Name = "lab_Day";
            this.lab_Day.Size = new System.Drawing.Size(26, 21);
            this.lab_Day.TabIndex = 15;
            this.lab_Day.Text = "日";
            // 
            // comboBox_Day
            // 
            this.comboBox_Day.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Day.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox_Day.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.comboBox_Day.FormattingEnabled = true;
            this.comboBox_Day.IntegralHeight = false;
            this.comboBox_Day.Location = new System.Drawing.Point(577, 117);
            this.comboBox_Day.Name = "comboBox_Day";
            this.comboBox_Day.Size = new System.Drawing.Size(43, 29);
            this.comboBox_Day.TabIndex = 13;
            // 
            // lab_Month
            // 
            this.lab_Month.AutoSize = true;
            this.lab_Month.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Month.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.lab_Month.Location = new System.Drawing.Point(550, 121);
            this.lab_Month.Name = "lab_Month";
            this.lab_Month.Size = new System.Drawing.Size(26, 21);
            this.lab_Month.TabIndex = 13;
            this.lab_Month.Text = "月";
            // 
            // comboBox_Month
            // 
            this.comboBox_Month.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Month.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox_Month.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.comboBox_Month.FormattingEnabled = true;
            this.comboBox_Month.IntegralHeight = false;
            this.comboBox_Month.Location = new System.Drawing.Point(505, 117);
            this.comboBox_Month.Name = "comboBox_Month";
            this.comboBox_Month.Size = new System.Drawing.Size(43, 29);
            this.comboBox_Month.TabIndex = 12;
            this.comboBox_Month.SelectedIndexChanged += new System.EventHandler(this.comboBox_Month_SelectedIndexChanged);
            // 
            // lab_Year
            // 
            this.lab_Year.AutoSize = true;
            this.lab_Year.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Year.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(129)))), ((int)(((byte)(129)))));
            this.lab_Year.Location = new System.Drawing.Point(478, 121);
            this.lab_Year.Name = "lab_Year";
            this.lab_Year.Size = new System.Drawing.Size(26, 21);
            this.lab_Year.TabIndex = 11;
            this.lab_Year.Text = "年";
            // 
            // lab_Info
            // 
            this.lab_Info.Font = new System.Drawing.Font("微软雅黑", 27.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Info.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(106)))), ((int)(((byte)(60)))));
            this.lab_Info.Location = new System.Drawing.Point(3, 18);
            this.lab_Info.Name = "lab_Info";
            this.lab_Info.Size = new System.Drawing.Size(649, 47);
            this.lab_Info.TabIndex = 0;
            this.lab_Info.Text = "填写注册信息";
            this.lab_Info.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btn_Back
            // 
            this.btn_Back.BackColor = System.Drawing.Color.Transparent;
            this.btn_Back.FlatAppearance.BorderSize = 0;
            this.btn_Back.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Back.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Back.HoverColor = System.Drawing.Color.Empty;
            this.btn_Back.HoverImage = null;
            this.btn_Back.Location = new System.Drawing.Point(400, 364);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.NormalColor = System.Drawing.Color.Empty;
            this.btn_Back.NormalImage = null;
            this.btn_Back.Size = new System.Drawing.Size(131, 54);
            this.btn_Back.TabIndex = 32;
            this.btn_Back.Text = "返回";
            this.btn_Back.UseVisualStyleBackColor = false;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // textBox_PhoneNumber
            // 
            this.textBox_PhoneNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_PhoneNumber.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_PhoneNumber.ForeColor = System.Drawing.Color.Black;
            this.textBox_PhoneNumber.Location = new System.Drawing.Point(411, 213);
            this.textBox_PhoneNumber.MaxLength = 11;
            this.textBox_PhoneNumber.Name = "textBox_PhoneNumber";
            this.textBox_PhoneNumber.PlaceholderText = "<Input>";
            this.textBox_PhoneNumber.Size = new System.Drawing.Size(202, 29);
            this.textBox_PhoneNumber.TabIndex = 16;
            this.textBox_PhoneNumber.UseSystemPasswordChar = false;
            // 
            // textBox_PassConfirm
            // 
            this.textBox_PassConfirm.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_PassConfirm.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_PassConfirm.ForeColor = System.Drawing.Color.Black;
            this.textBox_PassConfirm.Location = new System.Drawing.Point(118, 261);
            this.textBox_PassConfirm.MaxLength = 15;
            this.textBox_PassConfirm.Name = "textBox_PassConfirm";
            this.textBox_PassConfirm.PlaceholderText = "<Input>";
            this.textBox_PassConfirm.Size = new System.Drawing.Size(202, 29);
            this.textBox_PassConfirm.TabIndex = 10;
            this.textBox_PassConfirm.UseSystemPasswordChar = true;
            // 
            // btn_Register
            // 
            this.btn_Register.BackColor = System.Drawing.Color.Transparent;
            this.btn_Register.FlatAppearance.BorderSize = 0;
            this.btn_Register.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Register.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Register.HoverColor = System.Drawing.Color.Empty;
            this.btn_Register.HoverImage = null;
            this.btn_Register.Location = new System.Drawing.Point(107, 364);
            this.btn_Register.Name = "btn_Register";
            this.btn_Register.NormalColor = System.Drawing.Color.Empty;
            this.btn_Register.NormalImage = null;
            this.btn_Register.Size = new System.Drawing.Size(131, 54);
            this.btn_Register.TabIndex = 19;
            this.btn_Register.Text = "注册";
            this.btn_Register.UseVisualStyleBackColor = false;
            this.btn_Register.Click += new System.EventHandler(this.btn_Register_Click);
            // 
            // checkBox_Agree
            // 
            this.checkBox_Agree.BackColor = System.Drawing.Color.Transparent;
            this.checkBox_Agree.Checked = true;
            this.checkBox_Agree.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Agree.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.checkBox_Agree.Location = new System.Drawing.Point(188, 332);
            this.checkBox_Agree.Margin = new System.Windows.Forms.Padding(0);
            this.checkBox_Agree.Name = "checkBox_Agree";
            this.checkBox_Agree.Size = new System.Drawing.Size(86, 25);
            this.checkBox_Agree.TabIndex = 17;
            this.checkBox_Agree.Text = "我同意";
            this.checkBox_Agree.UseVisualStyleBackColor = false;
            // 
            // textBox_Password
            // 
            this.textBox_Password.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_Password.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_Password.ForeColor = System.Drawing.Color.Black;
            this.textBox_Password.Location = new System.Drawing.Point(118, 213);
            this.textBox_Password.MaxLength = 15;
            this.textBox_Password.Name = "textBox_Password";
            this.textBox_Password.PlaceholderText = "<Input>";
            this.textBox_Password.Size = new System.Drawing.Size(202, 29);
            this.textBox_Password.TabIndex = 9;
            this.textBox_Password.UseSystemPasswordChar = true;
            // 
            // textBox_NickName
            // 
            this.textBox_NickName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_NickName.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_NickName.ForeColor = System.Drawing.Color.Black;
            this.textBox_NickName.Location = new System.Drawing.Point(118, 165);
            this.textBox_NickName.MaxLength = 12;
            this.textBox_NickName.Name = "textBox_NickName";
            this.textBox_NickName.PlaceholderText = "<Input>";
            this.textBox_NickName.Size = new System.Drawing.Size(202, 29);
            this.textBox_NickName.TabIndex = 8;
            this.textBox_NickName.UseSystemPasswordChar = false;
            // 
            // textBox_Email
            // 
            this.textBox_Email.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_Email.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_Email.ForeColor = System.Drawing.Color.Black;
            this.textBox_Email.Location = new System.Drawing.Point(118, 117);
            this.textBox_Email.MaxLength = 32767;
            this.textBox_Email.Name = "textBox_Email";
            this.textBox_Email.PlaceholderText = "<Input>";
            this.textBox_Email.Size = new System.Drawing.Size(202, 29);
            this.textBox_Email.TabIndex = 7;
            this.textBox_Email.UseSystemPasswordChar = false;
            // 
            // FormRegister
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.panel_Register_Main);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormRegister";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormRegister";
            this.Load += new System.EventHandler(this.FormRegister_Load);
            this.VisibleChanged += new System.EventHandler(this.FormRegister_VisibleChanged);
            this.panel_Register_Main.ResumeLayout(false);
            this.panel_Register_Main.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioBoy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGirl)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel_Register_Main;
        private CButton btn_Register;
        private System.Windows.Forms.LinkLabel linkLab_License;
        private System.Windows.Forms.Label lab_Day;
        private System.Windows.Forms.ComboBox comboBox_Day;
        private System.Windows.Forms.Label lab_Month;
        private System.Windows.Forms.ComboBox comboBox_Month;
        private System.Windows.Forms.Label lab_Year;
        private CTextBox textBox_Password;
        private CTextBox textBox_NickName;
        private CTextBox textBox_Email;
        private CTextBox textBox_PassConfirm;
        private CTextBox textBox_PhoneNumber;
        private System.Windows.Forms.Label lab_PassConfirm;
        private System.Windows.Forms.Label lab_Sex;
        private System.Windows.Forms.Label lab_BirthDay;
        private System.Windows.Forms.Label lab_Password;
        private System.Windows.Forms.Label lab_NickName;
        private System.Windows.Forms.Label lab_Acount;
        private System.Windows.Forms.Label lab_Info;
        private System.Windows.Forms.ComboBox comboBox_Year;
        private System.Windows.Forms.Label label_Phone;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lab_ErrorFormat;
        private CButton btn_Back;
        private System.Windows.Forms.PictureBox pictureBox1;
        private CCheckBox checkBox_Agree;
        private System.Windows.Forms.PictureBox radioBoy;
        private System.Windows.Forms.PictureBox radioGirl;
        private System.Windows.Forms.Label labelGirl;
        private System.Windows.Forms.Label labelBoy;
    }
}
