/*
 * Collects and checks the fields of a new-account form, then registers the account on a worker
 * thread. A click on the register button, or Enter, runs the Check methods in a fixed order. Each
 * one writes the first rule that fails to the shared error label and stops the chain. Only when
 * all of them pass is the button disabled and DoRegisterThread started. DoRegister reads the
 * controls back through Invoke, builds a registration record and a profile record, and passes both
 * to Context.RegisterAccount. The result either opens the activation form or shows
 * Context.ErrMessage. Whenever the form is hidden, the gender choice, date boxes and text boxes
 * are reset.
 */
using System;
using System.Collections;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace Jalrorix
{
    public partial class FormRegister : Form
    {
        public FormRegister(AppContext context)
        {
            Context = context;
            // The logger is taken from the context, so context must not be null here.
            AppLog = Context.mLoger;

            // InitLang runs after InitializeComponent because it writes to controls that
            // InitializeComponent creates.
            InitializeComponent();
            // Setting AcceptButton lets Enter in any field start the same validation path as a
            // click.
            AcceptButton = btn_Register;
            InitLang();

            // NetworkChange raises this static event on a thread other than the UI thread. The
            // handler therefore marshals its change to the label.
            NetworkChange.NetworkAvailabilityChanged += NetworkChange_NetworkAvailabilityChanged;
        }

        /// <summary>
        /// Hides the error label when the network comes back, but only while the form is shown and
        /// the label holds exactly the bad-network text. Any other error stays visible.
        /// </summary>
        private void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            // 网络恢复
           if (Visible && e.IsAvailable
                && lab_ErrorFormat.Visible
                && lab_ErrorFormat.Text == AppContext.GetString("FormRegisterBadNetWork"))
            {
                this.Invoke(new EventHandler((a, b) => lab_ErrorFormat.Visible = false));
            }
        }

        // Register Button
        private void btn_Register_Click(object sender, EventArgs e)
        {
            // Clear
            SetErrorLab("", false);
             
            // email address
            if (!CheckEmail())
            {
                // The checks below run in order and the first failure returns. With an empty email
                // and an empty nickname, for example, only the email error is shown.
                return;
            }

            // Nick name
            if (!CheckNickName())
            {
                return;
            }

            // Password
            if (!CheckPassword())
            {
                return;
            }

            // PasswordConfirm
            if (!CheckPassConfirm())
            {
                return;
            }

            // PhoneNumber
            if (!CheckPhoneNumber())
            {
                return;
            }

            // Check agree license
            if (!CheckLicense())
            {
                return;
            }


            // The birth-year check runs last, after the license check.
            if(!CheckBirth())
            {
                return;
            }

            // Start
            AppLog.log.Info("[Resgister]");

            // The button is disabled before the thread starts, so neither a second click nor Enter
            // can start another registration while one is running.
            btn_Register.Enabled = false;

            // 执行注册界面 
            new System.Threading.Thread(DoRegisterThread).Start();
        }

        /// <summary>
        /// Runs on the worker thread started by btn_Register_Click. DoRegister blocks here until
        /// the account call returns.
        /// </summary>
        private void DoRegisterThread()
        {
            // 注册
            if (DoRegister())
            {
                // On success the activation form is shown and the error label is left as it was.
                Context.ShowForm("FormActivateAccount");
            }
            else
            {
                // On failure the message that Context left in ErrMessage is shown in red.
                this.Invoke(new EventHandler((a, b) => {
                    SetErrorLab(Context.ErrMessage, true);
                 }));
            }

            // The button is re-enabled on both paths, so a failed attempt can be retried.
            this.Invoke(new EventHandler((a, b) => {
                btn_Register.Enabled = true;
            }));
        }

        /// <summary>
        /// Builds the two records sent to Context.RegisterAccount and returns its result.
        /// </summary>
        private bool DoRegister()
        {
            WebHelper.RegistInfo info = new WebHelper.RegistInfo();
            // Gender is encoded as "0" when the boy picture is checked and "1" otherwise. The
            // profile record uses the same encoding.
            info.gender = isBoyChecked ? "0" : "1";
            info.serialNumber = "";
            info.deviceType = "0";

            // 拼接 生日
            System.Text.StringBuilder stringBuilderBirthday = new System.Text.StringBuilder();
            string telephone = null;
            // The text and combo boxes are read on the UI thread. Invoke blocks until the delegate
            // finishes, so the builder is complete before ToString below, e.g. "1983-06-15".
            this.Invoke(new EventHandler((a, b) =>
            {
                info.email = textBox_Email.Text;
                info.password = textBox_Password.Text;
                info.nickName = textBox_NickName.Text;
                telephone = textBox_PhoneNumber.Text;
                stringBuilderBirthday.Append(comboBox_Year.Text);
                stringBuilderBirthday.Append("-");
                stringBuilderBirthday.Append(comboBox_Month.Text);
                stringBuilderBirthday.Append("-");
                stringBuilderBirthday.Append(comboBox_Day.Text);
            }));
            // The month and day lists hold zero-padded strings, so the birthday is always in
            // yyyy-MM-dd form, for example "1983-06-15".
            info.birthday = stringBuilderBirthday.ToString();

            WebHelper.UserInfo prefences_info = new WebHelper.UserInfo();
            // The profile nickname is trimmed, but info.nickName keeps the raw text.
            prefences_info.nickName = info.nickName.Trim();
            // Height, weight and declaration are fixed values; the form has no inputs for them.
            prefences_info.height = "170";
            prefences_info.weight = "70";
            prefences_info.gender = isBoyChecked ? "0" : "1";
            prefences_info.birthday = info.birthday;
            prefences_info.declaration = " ";

            // The telephone may be empty, because CheckPhoneNumber accepts an empty field.
            prefences_info.telephone = telephone.Trim();
            AppLog.log.Debug("[Register] " + info.email + ", " + info.nickName);
            AppLog.log.Debug("[Register] " + prefences_info.birthday + ", " + prefences_info.telephone);

            return Context.RegisterAccount(info, prefences_info);
        }

        //year month day
        private void InitDateCombox()
        {
            // The year list holds ints from 1900 through the current year, so a future year cannot
            // be selected.
            ArrayList year_L = new ArrayList();
            ArrayList month_L = new ArrayList();
            //year
            for (int i = 1900; i <= DateTime.Today.Year; i++)
            {
                year_L.Add(i);
            }
            //month
            for (var i = 1; i <= 12; i++)
            {
                // Months are stored as two-character strings, "01" to "12". ReloadComboxDay parses
                // them back with int.Parse, so "06" becomes 6.
                month_L.Add((i > 9) ? ("" + i) : ("0" + i));
            }
            // Assigning a DataSource can raise SelectedIndexChanged before the other box is
            // filled. ReloadComboxDay skips those calls while either text is empty.
            comboBox_Year.DataSource = year_L;
            comboBox_Month.DataSource = month_L;

            // In a DropDownList, setting Text selects the item with matching text, giving a
            // default of June 1983.
            comboBox_Year.Text = "1983";
            comboBox_Month.Text = "06";

            // The days are those of the year and month just shown.
            ReloadComboxDay();
        }

        /// <summary>
        /// Fills the day box for the given month, zero-padded like the month list. A month outside
        /// 1 to 12 matches no case and leaves the list empty.
        /// </summary>
        private void InitDayCombox(int Year, int Month)
        {
            //day
            ArrayList day = new ArrayList();
            switch (Month)
            {
                case 1:
                case 3:
                case 5:
                case 7:
                case 8:
                case 10:
                case 12:
                    {
                        for (int i = 1; i <= 31; i++)
                        {
                            day.Add((i > 9) ? ("" + i) : ("0" + i));
                        }
                        break;
                    }
                case 4:
                case 6:
                case 9:
                case 11:
                    {
                        for (int i = 1; i <= 30; i++)
                        {
                            day.Add((i > 9) ? ("" + i) : ("0" + i));
                        }
                        break;
                    }
                case 2:
                    {
                        // IsLeapYear applies the Gregorian century rule, so 2000 gets 29 days and
                        // 1900 gets 28.
                        if (DateTime.IsLeapYear(Year))
                        {
                            for (int i = 1; i <= 29; i++)
                            {
                                day.Add((i > 9) ? ("" + i) : ("0" + i));
                            }
                        }
                        else
                        {
                            for (int i = 1; i <= 28; i++)
                            {
                                day.Add((i > 9) ? ("" + i) : ("0" + i));
                            }
                        }
                        break;
                    }
            }
            comboBox_Day.DataSource = day;
            // Every month has at least 28 days, so "15" is always present. Any change of year or
            // month resets the day to 15.
            comboBox_Day.Text = "15";
        }


        // 设置文本框 提示文字， 并清空
        private void SetTextBoxsPlaceHolderText()
        {
            // Clearing Text raises TextChanged, which also hides the error label once the handlers
            // are attached.
            textBox_Email.Text = "";
            textBox_Email.PlaceholderText = AppContext.GetString("FormRegisterEmailHint");

            textBox_NickName.Text = "";
            textBox_NickName.PlaceholderText = AppContext.GetString("FormRegisterNickNameHint");

            textBox_Password.Text = "";
            textBox_Password.PlaceholderText = AppContext.GetString("FormRegisterPassHint");

            textBox_PassConfirm.Text = "";
            textBox_PassConfirm.PlaceholderText = AppContext.GetString("FormRegisterConfirmPassHint");

            textBox_PhoneNumber.Text = "";
            textBox_PhoneNumber.PlaceholderText = AppContext.GetString("FormRegisterPhoneHint");
        }

        // 设置 文本框的 事件
        private void InitTextBoxEventHander()
        {
            // clear message on Text Change
            textBox_Email.TextChanged += TextBoxTextChanged;
            // FormRegister_Load is the only caller. Load fires once per form, so each handler is
            // attached once; calling this again would attach them twice.
            textBox_Email.KeyPress += TextBoxKeyPress;

            textBox_NickName.TextChanged += TextBoxTextChanged;
            textBox_NickName.KeyPress += TextBoxKeyPress;

            textBox_Password.TextChanged += TextBoxTextChanged;
            textBox_Password.KeyPress += TextBoxKeyPress;

            textBox_PassConfirm.TextChanged += TextBoxTextChanged;
            textBox_PassConfirm.KeyPress += TextBoxKeyPress;

            textBox_PhoneNumber.TextChanged += TextBoxTextChanged;
            // The phone field gets the digits-only filter instead of the space filter.
            textBox_PhoneNumber.KeyPress += TextBoxKeyPressNum;
        }

        private void TextBoxTextChanged(object sender, EventArgs e)
        {
            // Typing in any field hides the previous error message.
            SetErrorLab("", false);
        }

        // key press not allow Space
        private void TextBoxKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Only typed keys pass through KeyPress. Leading or trailing spaces that arrive
            // another way are removed by the Trim calls in the Check methods.
            if (e.KeyChar == ' ')
            {
                e.Handled = true; // lock space
                System.Media.SystemSounds.Beep.Play();
            }
        }

        // key press num
        private void TextBoxKeyPressNum(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar < '0' || e.KeyChar > '9')
            {
                // Character code 8 is Backspace. It is let through so the user can still delete
                // digits.
                if (e.KeyChar != 8)
                {
                    e.Handled = true; // lock non-digit
                    System.Media.SystemSounds.Beep.Play();
                }
            }
        }

        // Show days of month
        private void ReloadComboxDay()
        {
            // Both texts must be filled before they are parsed. Empty text appears while a
            // DataSource is being replaced.
            if (!comboBox_Year.Text.Equals("")
                && !comboBox_Month.Text.Equals(""))
            {
                //combox_day
                int year = int.Parse(comboBox_Year.Text);
                int month = int.Parse(comboBox_Month.Text);
                InitDayCombox(year, month);
            }
        }
        //if ComboBox Year changed,redraw days of month
        private void comboBox_Year_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReloadComboxDay();
        }

        //if ComboBox Month Changed,redraw days of month
        private void comboBox_Month_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReloadComboxDay();
        }


        /// <summary>
        /// Keeps isBoyChecked and the two radio images in step. When the state does not change, the
        /// images are not reloaded.
        /// </summary>
        private void SetRadioChecked(bool isBoyChecked)
        {
            if (this.isBoyChecked == isBoyChecked)
            {
                return;
            }
            this.isBoyChecked = isBoyChecked;

            if (isBoyChecked)
            {
                radioBoy.Image = AppContext.GetImage("RadioChecked");
                radioGirl.Image = AppContext.GetImage("RadioUnCheck");
            }
            else
            {
                radioGirl.Image = AppContext.GetImage("RadioChecked");
                radioBoy.Image = AppContext.GetImage("RadioUnCheck");
            }
        }
        private void InitLang()
        {
            // The field starts as false, so this call passes the early-return guard and sets both
            // images for the boy default.
            SetRadioChecked(true);

            // Every visible caption is replaced with the localized string for its key, overwriting
            // the designer text.
            lab_Info.Text = AppContext.GetString("FormRegisterlab_Info");
            lab_Acount.Text = AppContext.GetString("FormRegisterlab_Acount");
            lab_NickName.Text = AppContext.GetString("FormRegisterlab_NickName");
            lab_Password.Text = AppContext.GetString("FormRegisterlab_Password");
            lab_PassConfirm.Text = AppContext.GetString("FormRegisterlab_PassConfirm");
            lab_BirthDay.Text = AppContext.GetString("FormRegisterlab_BirthDay");
            lab_Year.Text = AppContext.GetString("FormRegisterlab_Year");
            lab_Month.Text = AppContext.GetString("FormRegisterlab_Month");
            lab_Day.Text = AppContext.GetString("FormRegisterlab_Day");
            lab_Sex.Text = AppContext.GetString("FormRegisterlab_Sex");
            labelGirl.Text = AppContext.GetString("FormRegisterRbtn_Female");
            labelBoy.Text = AppContext.GetString("FormRegisterRbtn_Male");
            label_Phone.Text = AppContext.GetString("FormRegisterlabel_Phone");
            checkBox_Agree.Text = AppContext.GetString("FormRegistercheckBox_Agree");
            linkLab_License.Text = AppContext.GetString("FormRegisterlinkLab_License");
            btn_Register.Text = AppContext.GetString("FormRegisterbtn_Register");
            btn_Back.Text = AppContext.GetString("FormRegisterbtn_Back");

            // Both buttons use the same normal and hover images, with white text drawn over them.
            btn_Back.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Back.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            btn_Register.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Register.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            btn_Register.ForeColor = System.Drawing.Color.White;
            btn_Back.ForeColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// The date boxes are filled before the text handlers are attached. The placeholders are
        /// set after the handlers, so clearing the fields also hides the error label.
        /// </summary>
        private void FormRegister_Load(object sender, EventArgs e)
        {
            InitDateCombox();
            InitTextBoxEventHander();
            SetTextBoxsPlaceHolderText();

            checkBox_Agree.Checked = true;
        }

        /// <summary>
        /// Emptiness is tested on trimmed text, while ValidateMail receives the untrimmed text.
        /// </summary>
        private bool CheckEmail()
        {
            if (textBox_Email.Text.Trim().Equals(""))
            {
                SetErrorLab(AppContext.GetString("FormRegisterEmptyEmailError"), true);
                return false; ;
            }

            if (!FormatCheck.ValidateMail(textBox_Email.Text))
            {
                SetErrorLab(AppContext.GetString("FormRegisterEmailFormatError"), true);
                return false; ;
            }

            SetErrorLab("", false);
            return true;
        }

        private bool CheckNickName()
        {
            if (textBox_NickName.Text.Trim().Equals(""))
            {
                SetErrorLab(AppContext.GetString("FormRegisterEmptyNickNameError"), true);
                return false; ;
            }

            // The length rule uses trimmed text. "a" fails with length 1, and MaxLength on the box
            // stops input past 12 characters.
            if (textBox_NickName.Text.Trim().Length < 2 || textBox_NickName.Text.Trim().Length > 12)
            {
                SetErrorLab(AppContext.GetString("FormRegisterNickNameTooShortErro"), true);
                return false; ;
            }
            // Letters and numbers
            if (!FormatCheck.ValidateNickName(textBox_NickName.Text))
            {
                SetErrorLab(AppContext.GetString("FormRegisterNickNameFormatError"), true);
                return false; ;
            }

            SetErrorLab(" ", false);
            return true;
        }

        /// <summary>
        /// The format check runs before the length check. A short password that also breaks the
        /// format therefore gets the format message, not the too-short one.
        /// </summary>
        private bool CheckPassword()
        {
            if (textBox_Password.Text.Trim().Equals(""))
            {
                SetErrorLab(AppContext.GetString("FormRegisterPassEmptyError"), true);
                return false; ;
            }
            // Letters and numbers
            if (!FormatCheck.ValidatePassword(textBox_Password.Text))
            {
                SetErrorLab(AppContext.GetString("FormRegisterPassFormatError"), true);
                return false; ;
            }
            // The length is measured on untrimmed text: "abc12" has 5 characters and fails,
            // "abc123" passes.
            if (textBox_Password.Text.Length < 6)
            {
                SetErrorLab(AppContext.GetString("FormRegisterPassTooShortError"), true);
                return false; ;
            }

            SetErrorLab(" ", true);
            return true;
        }

        private bool CheckPassConfirm()
        {
            if (textBox_PassConfirm.Text.Trim().Equals(""))
            {
                SetErrorLab(AppContext.GetString("FormRegisterConfirmPassEmptyError"), true);
                return false; ;
            }

            // The comparison is on trimmed values, so surrounding whitespace does not cause a
            // mismatch.
            if (!textBox_PassConfirm.Text.Trim().Equals(textBox_Password.Text.Trim()))
            {
                SetErrorLab(AppContext.GetString("FormRegisterConfirmPassUnmatchError"), true);
                return false; ;
            }
            SetErrorLab(" ", false);
            return true;
        }

        /// <summary>
        /// The phone number is optional. An empty field passes, and a filled one must be 10 or 11
        /// characters long and pass ValidateTelePhoneNumber; 9 digits gives the too-short message.
        /// </summary>
        private bool CheckPhoneNumber()
        {
            int phoneStrLen = textBox_PhoneNumber.Text.Trim().Length;
            if (phoneStrLen == 0)
            {
                return true;
            }
            else if (phoneStrLen < 10 || phoneStrLen > 11)
            {
                SetErrorLab(AppContext.GetString("FormRegisterPhoneNumberTooShortError"), true);
                return false;
            }
            else if (!FormatCheck.ValidateTelePhoneNumber(textBox_PhoneNumber.Text.Trim()))
            {
                SetErrorLab(AppContext.GetString("FormRegisterPhoneNumberFormatError"), true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Registration requires the agree box to be checked. It starts checked and is re-checked
        /// on every reset.
        /// </summary>
        private bool CheckLicense()
        {
            if (checkBox_Agree.Checked)
            {
                return true;
            }

            SetErrorLab(AppContext.GetString("FormRegisterUnCheckLicense"), true);
            return false;
        }

        /// <summary>
        /// Rejects a birth year later than the current year. The year list ends at the current
        /// year, so a year picked from the box passes.
        /// </summary>
        private bool CheckBirth()
        {
            DateTime date = DateTime.Now;
            int birthYear = int.Parse(comboBox_Year.Text);
            if (date.Year < birthYear)
            {
                SetErrorLab(AppContext.GetString("FormRegisterYearError"), true);
                return false;
            }

            return true;
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            // Switches to the start form. The VisibleChanged handler clears this form when it is
            // hidden.
            Context.ShowForm("FormStart");
        }

        // 用于其它界面， 跳到这个界面时清空界面的旧数据 
        public void ClearnResult()
        {
            // Public so other screens can clear old state before this form is shown again.
            lab_ErrorFormat.Visible = false;
            checkBox_Agree.Checked = true;
        }

        private void linkLab_License_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            linkLab_License.Focus(); // 为了去除链接上虚线
            // The license page address is built from the WebHelper base address plus a fixed path.
            WebHelper.WebMethod.OpenWebBrowser(WebHelper.WebMethod.IpAddressHeadr
                + "/footer/protocolHelper_new");
        }

        /// <summary>
        /// Resets everything when the form becomes hidden, so the next showing starts with empty
        /// fields, the boy default, June 15 1983 and no message.
        /// </summary>
        private void FormRegister_VisibleChanged(object sender, EventArgs e)
        {
            // 换显示了，恢复默认状态
            if (!Visible)
            {
                ClearnResult();
                SetTextBoxsPlaceHolderText();
                SetRadioChecked(true);
                InitDateCombox();
                // The shared error text is cleared so an old failure message does not carry over
                // into a later attempt.
                Context.ErrMessage = null;
            }
        }

        /// <summary>
        /// The pictures act as a two-way radio pair, and SetRadioChecked keeps exactly one of them
        /// checked.
        /// </summary>
        private void radioBoy_Click(object sender, EventArgs e)
        {
            SetRadioChecked(true);
        }

        private void radioGirl_Click(object sender, EventArgs e)
        {
            SetRadioChecked(false);
        }
    }
}
