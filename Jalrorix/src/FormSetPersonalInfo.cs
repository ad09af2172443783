using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Jalrorix.WebHelper;

namespace Jalrorix
{
    /// <summary>
    /// Screen for the nickname, gender, birthday, height and weight of the account; the save
    /// goes to the server and the band on a background thread.
    /// </summary>
    public class FormSetPersonalInfo : Form
    {
        private AppContext Context;
        private Boolean IsDoSetting = false;
        // Boy is "0" and girl "1", as FormRegister sends the gender.
        private Boolean isBoyChecked = true;
        private IContainer components;

        #region 自定义委托
        delegate void DelegateShowErrorResult(string ErrorInfo);
        delegate void DelegateDoDevicePlugEvent();

        public void ShowErrorResult(string ErrorInfo)
        {
            // Also called from the save thread, so it moves onto the UI thread first.
            if (this.InvokeRequired)
            {
                this.Invoke(new DelegateShowErrorResult(ShowErrorResult), new object[] { ErrorInfo });
            }
            else
            {
                panel_ErrorInfo.Visible = true;
                lab_ErrorInfo.Text = ErrorInfo;
            }
        }

        public void DoDevcePlugEvent()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DelegateDoDevicePlugEvent(DoDevcePlugEvent));
            }
            else
            {
                panel_ErrorInfo.Visible = false;
            }
        }
        #endregion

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
            this.panelMain = new System.Windows.Forms.Panel();
            this.lab_Title = new System.Windows.Forms.Label();
            this.labInfo_NickName = new System.Windows.Forms.Label();
            this.textBox_NickName = new CTextBox();
            this.labInfo_Sex = new System.Windows.Forms.Label();
            this.radioBoy = new System.Windows.Forms.PictureBox();
            this.labelBoy = new System.Windows.Forms.Label();
            this.radioGirl = new System.Windows.Forms.PictureBox();
            this.labelGirl = new System.Windows.Forms.Label();
            this.labInfo_BirthDay = new System.Windows.Forms.Label();
            this.comboBox_Year = new System.Windows.Forms.ComboBox();
            this.lab_Year = new System.Windows.Forms.Label();
            this.comboBox_Month = new System.Windows.Forms.ComboBox();
            this.lab_Month = new System.Windows.Forms.Label();
            this.comboBox_Day = new System.Windows.Forms.ComboBox();
            this.lab_Day = new System.Windows.Forms.Label();
            this.labInfo_Height = new System.Windows.Forms.Label();
            this.numericUpDown_Height = new System.Windows.Forms.NumericUpDown();
            this.lab_Cm = new System.Windows.Forms.Label();
            this.labInfo_Weight = new System.Windows.Forms.Label();
            this.numericUpDown_Weight = new System.Windows.Forms.NumericUpDown();
            this.lab_Kg = new System.Windows.Forms.Label();
            this.panel_ErrorInfo = new System.Windows.Forms.Panel();
            this.lab_ErrorInfo = new System.Windows.Forms.Label();
            this.btn_Save = new CButton();
            this.btn_Back = new CButton();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioBoy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGirl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Height)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Weight)).BeginInit();
            this.panel_ErrorInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.lab_Title);
            this.panelMain.Controls.Add(this.labInfo_NickName);
            this.panelMain.Controls.Add(this.textBox_NickName);
            this.panelMain.Controls.Add(this.labInfo_Sex);
            this.panelMain.Controls.Add(this.radioBoy);
            this.panelMain.Controls.Add(this.labelBoy);
            this.panelMain.Controls.Add(this.radioGirl);
            this.panelMain.Controls.Add(this.labelGirl);
            this.panelMain.Controls.Add(this.labInfo_BirthDay);
            this.panelMain.Controls.Add(this.comboBox_Year);
            this.panelMain.Controls.Add(this.lab_Year);
            this.panelMain.Controls.Add(this.comboBox_Month);
            this.panelMain.Controls.Add(this.lab_Month);
            this.panelMain.Controls.Add(this.comboBox_Day);
            this.panelMain.Controls.Add(this.lab_Day);
            this.panelMain.Controls.Add(this.labInfo_Height);
            this.panelMain.Controls.Add(this.numericUpDown_Height);
            this.panelMain.Controls.Add(this.lab_Cm);
            this.panelMain.Controls.Add(this.labInfo_Weight);
            this.panelMain.Controls.Add(this.numericUpDown_Weight);
            this.panelMain.Controls.Add(this.lab_Kg);
            this.panelMain.Controls.Add(this.panel_ErrorInfo);
            this.panelMain.Controls.Add(this.btn_Save);
            this.panelMain.Controls.Add(this.btn_Back);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(655, 446);
            this.panelMain.TabIndex = 0;
            // 
            // lab_Title
            // 
            this.lab_Title.Font = new System.Drawing.Font("微软雅黑", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Title.ForeColor = System.Drawing.Color.FromArgb(255, 106, 60);
            this.lab_Title.Location = new System.Drawing.Point(1, 36);
            this.lab_Title.Name = "lab_Title";
            this.lab_Title.Size = new System.Drawing.Size(651, 40);
            this.lab_Title.TabIndex = 20;
            this.lab_Title.Text = "个人信息";
            this.lab_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labInfo_NickName
            // 
            this.labInfo_NickName.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labInfo_NickName.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.labInfo_NickName.Location = new System.Drawing.Point(100, 98);
            this.labInfo_NickName.Name = "labInfo_NickName";
            this.labInfo_NickName.Size = new System.Drawing.Size(130, 30);
            this.labInfo_NickName.TabIndex = 21;
            this.labInfo_NickName.Text = "昵称";
            this.labInfo_NickName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox_NickName
            // 
            this.textBox_NickName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_NickName.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.textBox_NickName.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.textBox_NickName.Location = new System.Drawing.Point(250, 98);
            this.textBox_NickName.MaxLength = 12;
            this.textBox_NickName.Name = "textBox_NickName";
            this.textBox_NickName.PlaceholderText = "<Input>";
            this.textBox_NickName.Size = new System.Drawing.Size(220, 29);
            this.textBox_NickName.TabIndex = 1;
            this.textBox_NickName.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            // 
            // labInfo_Sex
            // 
            this.labInfo_Sex.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labInfo_Sex.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.labInfo_Sex.Location = new System.Drawing.Point(100, 143);
            this.labInfo_Sex.Name = "labInfo_Sex";
            this.labInfo_Sex.Size = new System.Drawing.Size(130, 30);
            this.labInfo_Sex.TabIndex = 22;
            this.labInfo_Sex.Text = "性别";
            this.labInfo_Sex.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // radioBoy
            // 
            this.radioBoy.Location = new System.Drawing.Point(250, 148);
            this.radioBoy.Name = "radioBoy";
            this.radioBoy.Size = new System.Drawing.Size(21, 21);
            this.radioBoy.TabIndex = 23;
            this.radioBoy.TabStop = false;
            this.radioBoy.Click += new System.EventHandler(this.radioBoy_Click);
            // 
            // labelBoy
            // 
            this.labelBoy.AutoSize = true;
            this.labelBoy.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labelBoy.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.labelBoy.Location = new System.Drawing.Point(277, 147);
            this.labelBoy.Name = "labelBoy";
            this.labelBoy.Size = new System.Drawing.Size(26, 21);
            this.labelBoy.TabIndex = 24;
            this.labelBoy.Text = "男";
            this.labelBoy.Click += new System.EventHandler(this.radioBoy_Click);
            // 
            // radioGirl
            // 
            this.radioGirl.Location = new System.Drawing.Point(350, 148);
            this.radioGirl.Name = "radioGirl";
            this.radioGirl.Size = new System.Drawing.Size(21, 21);
            this.radioGirl.TabIndex = 25;
            this.radioGirl.TabStop = false;
            this.radioGirl.Click += new System.EventHandler(this.radioGirl_Click);
            // 
            // labelGirl
            // 
            this.labelGirl.AutoSize = true;
            this.labelGirl.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labelGirl.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.labelGirl.Location = new System.Drawing.Point(377, 147);
            this.labelGirl.Name = "labelGirl";
            this.labelGirl.Size = new System.Drawing.Size(26, 21);
            this.labelGirl.TabIndex = 26;
            this.labelGirl.Text = "女";
            this.labelGirl.Click += new System.EventHandler(this.radioGirl_Click);
            // 
            // labInfo_BirthDay
            // 
            this.labInfo_BirthDay.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labInfo_BirthDay.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.labInfo_BirthDay.Location = new System.Drawing.Point(100, 188);
            this.labInfo_BirthDay.Name = "labInfo_BirthDay";
            this.labInfo_BirthDay.Size = new System.Drawing.Size(130, 30);
            this.labInfo_BirthDay.TabIndex = 27;
            this.labInfo_BirthDay.Text = "生日";
            this.labInfo_BirthDay.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBox_Year
            // 
            this.comboBox_Year.BackColor = System.Drawing.Color.White;
            this.comboBox_Year.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Year.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox_Year.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.comboBox_Year.Location = new System.Drawing.Point(250, 189);
            this.comboBox_Year.Name = "comboBox_Year";
            this.comboBox_Year.Size = new System.Drawing.Size(70, 29);
            this.comboBox_Year.TabIndex = 2;
            this.comboBox_Year.SelectedIndexChanged += new System.EventHandler(this.comboBox_YearMonth_SelectedIndexChanged);
            // 
            // lab_Year
            // 
            this.lab_Year.AutoSize = true;
            this.lab_Year.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lab_Year.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.lab_Year.Location = new System.Drawing.Point(322, 192);
            this.lab_Year.Name = "lab_Year";
            this.lab_Year.Size = new System.Drawing.Size(26, 21);
            this.lab_Year.TabIndex = 28;
            this.lab_Year.Text = "年";
            // 
            // comboBox_Month
            // 
            this.comboBox_Month.BackColor = System.Drawing.Color.White;
            this.comboBox_Month.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Month.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox_Month.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.comboBox_Month.Location = new System.Drawing.Point(352, 189);
            this.comboBox_Month.Name = "comboBox_Month";
            this.comboBox_Month.Size = new System.Drawing.Size(50, 29);
            this.comboBox_Month.TabIndex = 3;
            this.comboBox_Month.SelectedIndexChanged += new System.EventHandler(this.comboBox_YearMonth_SelectedIndexChanged);
            // 
            // lab_Month
            // 
            this.lab_Month.AutoSize = true;
            this.lab_Month.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lab_Month.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.lab_Month.Location = new System.Drawing.Point(404, 192);
            this.lab_Month.Name = "lab_Month";
            this.lab_Month.Size = new System.Drawing.Size(26, 21);
            this.lab_Month.TabIndex = 29;
            this.lab_Month.Text = "月";
            // 
            // comboBox_Day
            // 
            this.comboBox_Day.BackColor = System.Drawing.Color.White;
            this.comboBox_Day.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Day.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox_Day.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.comboBox_Day.Location = new System.Drawing.Point(434, 189);
            this.comboBox_Day.Name = "comboBox_Day";
            this.comboBox_Day.Size = new System.Drawing.Size(50, 29);
            this.comboBox_Day.TabIndex = 4;
            // 
            // lab_Day
            // 
            this.lab_Day.AutoSize = true;
            this.lab_Day.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lab_Day.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.lab_Day.Location = new System.Drawing.Point(486, 192);
            this.lab_Day.Name = "lab_Day";
            this.lab_Day.Size = new System.Drawing.Size(26, 21);
            this.lab_Day.TabIndex = 30;
            this.lab_Day.Text = "日";
            // 
            // labInfo_Height
            // 
            this.labInfo_Height.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labInfo_Height.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.labInfo_Height.Location = new System.Drawing.Point(100, 233);
            this.labInfo_Height.Name = "labInfo_Height";
            this.labInfo_Height.Size = new System.Drawing.Size(130, 30);
            this.labInfo_Height.TabIndex = 31;
            this.labInfo_Height.Text = "身高";
            this.labInfo_Height.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numericUpDown_Height
            // 
            this.numericUpDown_Height.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.numericUpDown_Height.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.numericUpDown_Height.Location = new System.Drawing.Point(250, 234);
            this.numericUpDown_Height.Maximum = new decimal(new int[] {
            250,
            0,
            0,
            0});
            this.numericUpDown_Height.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDown_Height.Name = "numericUpDown_Height";
            this.numericUpDown_Height.Size = new System.Drawing.Size(90, 29);
            this.numericUpDown_Height.TabIndex = 5;
            this.numericUpDown_Height.Value = new decimal(new int[] {
            170,
            0,
            0,
            0});
            // 
            // lab_Cm
            // 
            this.lab_Cm.AutoSize = true;
            this.lab_Cm.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lab_Cm.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.lab_Cm.Location = new System.Drawing.Point(346, 237);
            this.lab_Cm.Name = "lab_Cm";
            this.lab_Cm.Size = new System.Drawing.Size(42, 21);
            this.lab_Cm.TabIndex = 32;
            this.lab_Cm.Text = "厘米";
            // 
            // labInfo_Weight
            // 
            this.labInfo_Weight.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labInfo_Weight.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.labInfo_Weight.Location = new System.Drawing.Point(100, 278);
            this.labInfo_Weight.Name = "labInfo_Weight";
            this.labInfo_Weight.Size = new System.Drawing.Size(130, 30);
            this.labInfo_Weight.TabIndex = 33;
            this.labInfo_Weight.Text = "体重";
            this.labInfo_Weight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numericUpDown_Weight
            // 
            this.numericUpDown_Weight.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.numericUpDown_Weight.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.numericUpDown_Weight.Location = new System.Drawing.Point(250, 279);
            this.numericUpDown_Weight.Maximum = new decimal(new int[] {
            250,
            0,
            0,
            0});
            this.numericUpDown_Weight.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDown_Weight.Name = "numericUpDown_Weight";
            this.numericUpDown_Weight.Size = new System.Drawing.Size(90, 29);
            this.numericUpDown_Weight.TabIndex = 6;
            this.numericUpDown_Weight.Value = new decimal(new int[] {
            70,
            0,
            0,
            0});
            // 
            // lab_Kg
            // 
            this.lab_Kg.AutoSize = true;
            this.lab_Kg.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lab_Kg.ForeColor = System.Drawing.Color.FromArgb(129, 129, 129);
            this.lab_Kg.Location = new System.Drawing.Point(346, 282);
            this.lab_Kg.Name = "lab_Kg";
            this.lab_Kg.Size = new System.Drawing.Size(42, 21);
            this.lab_Kg.TabIndex = 34;
            this.lab_Kg.Text = "公斤";
            // 
            // panel_ErrorInfo
            // 
            this.panel_ErrorInfo.BackColor = System.Drawing.Color.NavajoWhite;
            this.panel_ErrorInfo.Controls.Add(this.lab_ErrorInfo);
            this.panel_ErrorInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_ErrorInfo.Location = new System.Drawing.Point(0, 0);
            this.panel_ErrorInfo.Name = "panel_ErrorInfo";
            this.panel_ErrorInfo.Size = new System.Drawing.Size(655, 28);
            this.panel_ErrorInfo.TabIndex = 10;
            this.panel_ErrorInfo.Visible = false;
            // 
            // lab_ErrorInfo
            // 
            this.lab_ErrorInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lab_ErrorInfo.Location = new System.Drawing.Point(0, 0);
            this.lab_ErrorInfo.Name = "lab_ErrorInfo";
            this.lab_ErrorInfo.Size = new System.Drawing.Size(655, 28);
            this.lab_ErrorInfo.TabIndex = 0;
            this.lab_ErrorInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_Save
            // 
            this.btn_Save.BackColor = System.Drawing.Color.Transparent;
            this.btn_Save.FlatAppearance.BorderSize = 0;
            this.btn_Save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Save.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Save.Location = new System.Drawing.Point(384, 356);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(131, 54);
            this.btn_Save.TabIndex = 8;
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
            this.btn_Back.Location = new System.Drawing.Point(116, 356);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.Size = new System.Drawing.Size(131, 54);
            this.btn_Back.TabIndex = 9;
            this.btn_Back.Text = "返回";
            this.btn_Back.UseVisualStyleBackColor = false;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // FormSetPersonalInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormSetPersonalInfo";
            this.Text = "FormSetPersonalInfo";
            this.VisibleChanged += new System.EventHandler(this.FormSetPersonalInfo_VisibleChanged);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioBoy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGirl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Height)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Weight)).EndInit();
            this.panel_ErrorInfo.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Panel panelMain;
        private Label lab_Title;
        private Label labInfo_NickName;
        private CTextBox textBox_NickName;
        private Label labInfo_Sex;
        private PictureBox radioBoy;
        private Label labelBoy;
        private PictureBox radioGirl;
        private Label labelGirl;
        private Label labInfo_BirthDay;
        private ComboBox comboBox_Year;
        private Label lab_Year;
        private ComboBox comboBox_Month;
        private Label lab_Month;
        private ComboBox comboBox_Day;
        private Label lab_Day;
        private Label labInfo_Height;
        private NumericUpDown numericUpDown_Height;
        private Label lab_Cm;
        private Label labInfo_Weight;
        private NumericUpDown numericUpDown_Weight;
        private Label lab_Kg;
        private Panel panel_ErrorInfo;
        private Label lab_ErrorInfo;
        private CButton btn_Save;
        private CButton btn_Back;
        #endregion

        public FormSetPersonalInfo(AppContext context)
        {
            Context = context;
            InitializeComponent();
            btn_Back.ForeColor = Color.White;
            btn_Save.ForeColor = Color.White;
            // Enter in any field triggers Save.
            AcceptButton = btn_Save;
            // Years run from 1900 to the current year and are stored as strings, so a birthday
            // year read back as text matches an item by equality.
            for (int i = 1900; i <= DateTime.Today.Year; i++)
            {
                comboBox_Year.Items.Add(i.ToString());
            }
            for (int i = 1; i <= 12; i++)
            {
                // Months are two digits, as in "yyyy-MM-dd", so a stored month such as "05"
                // matches an item. The days use the same format.
                comboBox_Month.Items.Add(i.ToString("00"));
            }
            InitLang();
        }

        /// <summary>
        /// Shows the account as the server gave it (birthday "yyyy-MM-dd", whole-number height and
        /// weight); a value the controls cannot take leaves the rest as they were.
        /// </summary>
        private void InitData()
        {
            UserInfo info = Context.mUserInfo;
            if (info == null)
            {
                return;
            }
            try
            {
                textBox_NickName.Text = info.nickName;
                // Any gender other than "1", null included, shows as boy.
                SetRadioChecked(info.gender != "1");
                string[] birthday = info.birthday.Split('-');
                // Year and month come first. Each selection refills the day list, so the day can
                // only match once the list holds that month's days.
                comboBox_Year.SelectedItem = birthday[0];
                comboBox_Month.SelectedItem = birthday[1];
                comboBox_Day.SelectedItem = birthday[2];
                // int.Parse throws on a value like "170.5", and a value outside the control's
                // range (height 50–250, weight 10–250) throws too. Fields set before the throw
                // keep their new values.
                numericUpDown_Height.Value = int.Parse(info.height);
                numericUpDown_Weight.Value = int.Parse(info.weight);
            }
            catch (Exception ex)
            {
                AppContext.AppLoger.log.Error("[Set Personal Info] Cannot show user info: " + ex.Message);
            }
        }

        private void SetRadioChecked(bool isBoy)
        {
            isBoyChecked = isBoy;
            radioBoy.Image = AppContext.GetImage(isBoy ? "RadioChecked" : "RadioUnCheck");
            radioGirl.Image = AppContext.GetImage(isBoy ? "RadioUnCheck" : "RadioChecked");
        }

        /// <summary>
        /// Fills the days of the chosen month, keeping the chosen day where the month has it.
        /// </summary>
        private void comboBox_YearMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox_Year.SelectedItem == null || comboBox_Month.SelectedItem == null)
            {
                return;
            }
            // SelectedIndex is -1 before any day is chosen, which falls back to the first day. It
            // is read before Clear, because Clear drops the selection.
            int day = Math.Max(comboBox_Day.SelectedIndex, 0);
            int days = DateTime.DaysInMonth(int.Parse((string)comboBox_Year.SelectedItem), int.Parse((string)comboBox_Month.SelectedItem));
            comboBox_Day.Items.Clear();
            for (int i = 1; i <= days; i++)
            {
                comboBox_Day.Items.Add(i.ToString("00"));
            }
            // Clamps to the new month. For example, day 31 (index 30) changed to February 2024,
            // which has 29 days, selects index 28, the 29th.
            comboBox_Day.SelectedIndex = Math.Min(day, days - 1);
        }

        /// <summary>
        /// The checks of the sign-up screen (FormRegister), in its order; the first failing one
        /// shows its message.
        /// </summary>
        private Boolean DoFormatCheck()
        {
            string nickName = textBox_NickName.Text.Trim();
            string msg = null;
            if (nickName.Equals(""))
            {
                msg = AppContext.GetString("FormRegisterEmptyNickNameError");
            }
            else if (nickName.Length < 2 || nickName.Length > 12)
            {
                msg = AppContext.GetString("FormRegisterNickNameTooShortErro");
            }
            else if (!FormatCheck.ValidateNickName(textBox_NickName.Text))
            {
                msg = AppContext.GetString("FormRegisterNickNameFormatError");
            }
            else if (DateTime.Now.Year < int.Parse((string)comboBox_Year.SelectedItem))
            {
                msg = AppContext.GetString("FormRegisterYearError");
            }
            if (msg != null)
            {
                ShowErrorResult(msg);
                return false;
            }
            return true;
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            AppContext.AppLoger.log.Debug("[Set Personal Info][Click] " + ((Control)sender).Name);
            // A click while a save is still running on the worker is ignored. The button also
            // stays disabled until the worker ends.
            if (IsDoSetting)
            {
                return;
            }
            if (!Context.IsDeviceOk)
            {
                ShowErrorResult(AppContext.GetString("FormSetPersonalInfoDevOffLine"));
                return;
            }
            if (!WebMethod.ISNetWorkConnected())
            {
                ShowErrorResult(AppContext.GetString("FormSetPersonalInfoBadNetwork"));
                return;
            }
            if (!DoFormatCheck())
            {
                return;
            }

            // The fields this screen does not show are sent back as the server gave them.
            UserInfo old = Context.mUserInfo;
            UserInfo info = new UserInfo();
            info.declaration = old.declaration;
            info.sleepTime = old.sleepTime;
            info.steps = old.steps;
            info.telephone = old.telephone;
            info.mail = old.mail;
            info.realname = old.realname;
            info.nickName = textBox_NickName.Text.Trim();
            info.gender = isBoyChecked ? "0" : "1";
            info.birthday = comboBox_Year.SelectedItem + "-" + comboBox_Month.SelectedItem + "-" + comboBox_Day.SelectedItem;
            // The controls have no decimal places, so the cast keeps the number shown, e.g. 170
            // becomes "170".
            info.height = ((int)numericUpDown_Height.Value).ToString();
            info.weight = ((int)numericUpDown_Weight.Value).ToString();

            IsDoSetting = true;
            btn_Save.Enabled = false;
            // The save call blocks, so it runs off the UI thread. The built record is passed in as
            // the thread argument.
            Thread thrInfoSet = new Thread(new ParameterizedThreadStart(SetPersonalInfoThread));
            thrInfoSet.Start(info);
        }

        /// <summary>
        /// Runs on a worker thread; on success the account shown everywhere becomes the saved one.
        /// </summary>
        private void SetPersonalInfoThread(object userInfo)
        {
            UserInfo info = (UserInfo)userInfo;
            Context.ShowToast(AppContext.GetString("FormToastSetting"));
            Boolean ret = Context.SetPersonalInfo(info, false);
            Context.CloseToast();
            if (ret)
            {
                // Only a successful save replaces the cached account. After a failure, the next
                // show reloads the old values.
                Context.mUserInfo = info;
                (Context.GetForm("FormMain") as FormMain).SetNickNameLabel(info.nickName);
                Context.ShowMessage(AppContext.GetString("FormSetPersonalInfoSetSuccess"), MessageBoxButtons.OK, "", AppContext.GetString("FormSleepSettingOK"));
            }
            else
            {
                Context.ShowMessage(AppContext.GetString("FormSetPersonalInfoSetFail"), MessageBoxButtons.OK, "", AppContext.GetString("FormSleepSettingOK"));
            }
            // Controls belong to the UI thread, and Invoke waits until that thread has run this
            // block.
            this.Invoke(new EventHandler(delegate
            {
                panel_ErrorInfo.Visible = false;
                btn_Save.Enabled = true;
            }));
            Context.ShowForm("FormMain");
            // Cleared last, so a click during the message boxes or the switch to FormMain is still
            // ignored.
            IsDoSetting = false;
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Debug("[Set Personal Info][Click] " + ((Control)sender).Name);
            panel_ErrorInfo.Visible = false;
            Context.ShowForm("FormMain");
        }

        private void radioBoy_Click(object sender, EventArgs e)
        {
            SetRadioChecked(true);
        }

        private void radioGirl_Click(object sender, EventArgs e)
        {
            SetRadioChecked(false);
        }

        private void TextBoxTextChanged(object sender, EventArgs e)
        {
            panel_ErrorInfo.Visible = false;
        }

        void InitLang()
        {
            lab_Title.Text = AppContext.GetString("FormSetPersonalInfolab_Title");
            labInfo_NickName.Text = AppContext.GetString("FormRegisterlab_NickName");
            labInfo_Sex.Text = AppContext.GetString("FormRegisterlab_Sex");
            labelBoy.Text = AppContext.GetString("FormRegisterRbtn_Male");
            labelGirl.Text = AppContext.GetString("FormRegisterRbtn_Female");
            labInfo_BirthDay.Text = AppContext.GetString("FormRegisterlab_BirthDay");
            lab_Year.Text = AppContext.GetString("FormRegisterlab_Year");
            lab_Month.Text = AppContext.GetString("FormRegisterlab_Month");
            lab_Day.Text = AppContext.GetString("FormRegisterlab_Day");
            labInfo_Height.Text = AppContext.GetString("FormSetPersonalInfolab_Height");
            lab_Cm.Text = AppContext.GetString("FormSetPersonalInfolab_Cm");
            labInfo_Weight.Text = AppContext.GetString("FormSetPersonalInfolab_Weight");
            lab_Kg.Text = AppContext.GetString("FormSetPersonalInfolab_Kg");
            textBox_NickName.PlaceholderText = AppContext.GetString("FormRegisterNickNameHint");
            btn_Back.Text = AppContext.GetString("FormSetPersonalInfobtn_Back");
            btn_Save.Text = AppContext.GetString("FormSetPersonalInfobtn_Save");
            // Boy is the default until InitData applies the account when the screen is shown.
            SetRadioChecked(true);

            btn_Save.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Save.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            btn_Back.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Back.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
        }

        /// <summary>
        /// Reloads the account each time the screen is shown, dropping unsaved edits.
        /// </summary>
        private void FormSetPersonalInfo_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                InitData();
                // Hides a message left over from the previous visit.
                panel_ErrorInfo.Visible = false;
            }
        }
    }
}
