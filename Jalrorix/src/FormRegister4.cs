/*
 * Runs the e-mail sign-up screen: it validates the account, nickname, password and agreement box,
 * then registers through the shared AppContext on a worker thread. The Enter button (also the
 * form's AcceptButton) runs CheckLicense, CheckEmail, CheckNickName and CheckPassword in order.
 * Each check writes its own message through SetErrorLab, which marshals to the UI thread. A
 * passing chain disables the button and starts DoRegisterThread. That thread calls DoRegister,
 * then either clears the fields and asks the context for the activation form, or shows
 * Context.ErrMessage. The button is re-enabled in both cases.
 */
using Jalrorix.WebHelper;
using System;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;

namespace Jalrorix
{
	/// <summary>
	/// E-mail sign-up screen. Checks run in a fixed order and stop at the first failure, so only
	/// one error message shows at a time.
	/// </summary>
	public class FormRegister4 : Form
	{
		/// <summary>
		/// Shared application context, used here for form switching, registration, the failure
		/// message and the logger.
		/// </summary>
		private AppContext Context;

		/// <summary>
		/// Taken from Context.mLoger in the constructor and used for the begin and request log
		/// lines.
		/// </summary>
		private LogHelper AppLog;

		private System.ComponentModel.IContainer components = null;

		private Panel panel_Register_Main;

		private LinkLabel linkLab_License;

		private CTextBox txb_EnterAccount;

		private Label lab_Title;

		private Label lab_Error;

		private CButton btn_Back;

		private PictureBox pictureBox1;

		private CCheckBox ckb_Agree;

		private CButton btn_Enter;

		private Label lbl_RegTelephone;

		private Label lbl_EnterAccount;

		private PictureBox radioMailbox;

		private PictureBox radioTelephone;

		private Label lbl_RegMailbox;

		private Label lbl_Nickname;

		private CTextBox txb_Nickname;

		private Label lbl_Password;

		private CTextBox txb_Password;
		public delegate void DelegateRegister();
		/// <summary>
		/// Matches SetErrorLab's signature so the method can pass itself to Invoke.
		/// </summary>
		public delegate void DelegateSetErrorLab(string ErrMsg, bool Visable);
		/// <summary>
		/// Callable from any thread: off the UI thread it re-enters itself through Invoke before
		/// touching the label.
		/// </summary>
		private void SetErrorLab(string ErrMsg, bool IsVisable)
		{
			if (this.InvokeRequired)
			{
				// Invoke blocks the calling thread until the UI thread has run the nested call, so
				// the label is set by the time the outer call returns.
				this.Invoke(new DelegateSetErrorLab(this.SetErrorLab), new object[]
				{
					ErrMsg,
					IsVisable
				});
				return;
			}
			this.lab_Error.Text = ErrMsg;
			this.lab_Error.Visible = IsVisable;
		}
		public FormRegister4(AppContext context)
		{
			this.Context = context;
			this.AppLog = this.Context.mLoger;
			this.InitializeComponent();
			this.AcceptButton = this.btn_Enter;
			this.InitLang();
			// This event fires on a thread other than the UI thread, which is why the handler goes
			// through Invoke.
			NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(this.NetworkChange_NetworkAvailabilityChanged);
		}
		/// <summary>
		/// Called from the network-change thread. It hides the label only when every condition
		/// holds: the form is shown, the network is back, and the label shows exactly the
		/// bad-network text.
		/// </summary>
		private void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
		{
			// Only the bad-network message is hidden when the network returns; any other error
			// stays. The match is on the localized text, so it depends on the same string key.
			if (this.Visible && e.IsAvailable && this.lab_Error.Visible && this.lab_Error.Text == AppContext.GetString("FormRegisterBadNetWork"))
			{
				this.Invoke(new EventHandler(delegate
				{
					this.lab_Error.Visible = false;
				}));
			}
		}
		/// <summary>
		/// Empties the three boxes before setting their placeholders, so each box opens showing its
		/// localized hint instead of leftover input.
		/// </summary>
		private void SetTextBoxsPlaceHolderText()
		{
			this.txb_EnterAccount.Text = string.Empty;
			this.txb_EnterAccount.PlaceholderText = AppContext.GetString("FormRegister1txb_EnterAccount");
			this.txb_Nickname.Text = string.Empty;
			this.txb_Nickname.PlaceholderText = AppContext.GetString("FormRegister1txb_Nickname");
			this.txb_Password.Text = string.Empty;
			this.txb_Password.PlaceholderText = AppContext.GetString("FormRegister1txb_Password");
		}
		private void InitTextBoxEventHander()
		{
			// Only the account box clears the error while typing; edits to the nickname or
			// password leave it showing.
			this.txb_EnterAccount.TextChanged += new EventHandler(this.TextBoxTextChanged);
		}
		private void TextBoxTextChanged(object sender, EventArgs e)
		{
			this.SetErrorLab("", false);
		}
		/// <summary>
		/// Marking the key handled stops the space from being inserted, and the beep tells the user
		/// the key was refused.
		/// </summary>
		private void TextBoxKeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == ' ')
			{
				e.Handled = true;
				System.Media.SystemSounds.Beep.Play();
			}
		}
		/// <summary>
		/// Must run after InitializeComponent, because it writes to the controls that method
		/// creates and overrides the designer's texts and button images with localized ones.
		/// </summary>
		private void InitLang()
		{
			// These images replace the designer's, which mark the telephone option as chosen, so
			// the mailbox option shows as selected here.
			this.radioMailbox.Image = AppContext.GetImage("RadioChecked");
			this.radioTelephone.Image = AppContext.GetImage("RadioUnCheck");
			this.lab_Title.Text = AppContext.GetString("FormRegisterlab_Info");
			this.ckb_Agree.Text = AppContext.GetString("FormRegistercheckBox_Agree");
			this.linkLab_License.Text = AppContext.GetString("FormRegisterlinkLab_License");
			this.lab_Error.Text = string.Empty;
			this.lbl_RegTelephone.Text = AppContext.GetString("FormRegister1lbl_telephone");
			this.lbl_RegMailbox.Text = AppContext.GetString("FormRegister1lbl_mailbox");
			this.lbl_EnterAccount.Text = AppContext.GetString("FormRegisterlbl_EnterAccount1");
			this.lbl_Nickname.Text = AppContext.GetString("FormRegister1lbl_Nickname");
			this.lbl_Password.Text = AppContext.GetString("FormRegister1lbl_Password");
			this.btn_Back.Text = AppContext.GetString("FormRegisterbtn_Back");
			this.btn_Enter.Text = AppContext.GetString("FormRegisterbtn_Register");
			this.btn_Back.NormalImage = AppContext.GetImage("ButtonMid");
			this.btn_Back.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
			this.btn_Enter.NormalImage = AppContext.GetImage("ButtonMid");
			this.btn_Enter.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
			this.btn_Enter.ForeColor = Color.White;
			this.btn_Back.ForeColor = Color.White;
		}
		/// <summary>
		/// Blank and whitespace-only input both count as empty, because the text is trimmed first.
		/// For example, "   " gets the empty-e-mail message, not the format message.
		/// </summary>
		private bool CheckEmail()
		{
			if (this.txb_EnterAccount.Text.Trim().Equals(""))
			{
				this.SetErrorLab(AppContext.GetString("FormRegisterEmptyEmailError"), true);
				return false;
			}
			if (!FormatCheck.ValidateMail(this.txb_EnterAccount.Text.Trim()))
			{
				this.SetErrorLab(AppContext.GetString("FormRegisterEmailFormatError"), true);
				return false;
			}
			this.SetErrorLab("", false);
			return true;
		}
		/// <summary>
		/// Stops at the first failing rule: empty, then length, then ValidateNickName, then the
		/// all-numbers rule. For example, "a" gets the length message and never reaches the format
		/// check.
		/// </summary>
		private bool CheckNickName()
		{
			if (this.txb_Nickname.Text.Trim().Equals(""))
			{
				this.SetErrorLab(AppContext.GetString("FormRegisterEmptyNickNameError"), true);
				return false;
			}
			// Length is counted after trimming, so " ab " passes as 2 characters. The upper bound
			// of 12 matches the box's MaxLength.
			if (this.txb_Nickname.Text.Trim().Length < 2 || this.txb_Nickname.Text.Trim().Length > 12)
			{
				this.SetErrorLab(AppContext.GetString("FormRegisterNickNameTooShortErro"), true);
				return false;
			}
			if (!FormatCheck.ValidateNickName(this.txb_Nickname.Text.Trim()))
			{
				this.SetErrorLab(AppContext.GetString("FormRegisterNickNameFormatError"), true);
				return false;
			}
			// A nickname that boolNum flags passes only if it also matches one of the two
			// phone-number patterns. Otherwise the all-numbers error shows.
			if (FormatCheck.boolNum(this.txb_Nickname.Text))
			{
				if (FormatCheck.ValidateTelePhoneNumber(this.txb_Nickname.Text.Trim()) || FormatCheck.ValidateTelePhoneNumber2(this.txb_Nickname.Text.Trim()))
				{
					// The text is a single space, but the label is hidden, so nothing shows.
					this.SetErrorLab(" ", false);
					return true;
				}
				this.SetErrorLab(AppContext.GetString("FormRegisterNickNameAllNumError"), true);
				return false;
			}
			else
			{
				this.SetErrorLab(" ", false);
				return true;
			}
		}
		/// <summary>
		/// The first two checks give the same empty-password message, so either path reports a
		/// blank box the same way.
		/// </summary>
		private bool CheckPassword()
		{
			if (this.txb_Password.Text.Trim().Equals(""))
			{
				this.SetErrorLab(AppContext.GetString("FormRegisterPassEmptyError"), true);
				return false;
			}
			if (string.IsNullOrEmpty(this.txb_Password.Text.Trim()))
			{
				this.SetErrorLab(AppContext.GetString("FormRegisterPassEmptyError"), true);
				return false;
			}
			if (!FormatCheck.ValidatePassword(this.txb_Password.Text.Trim()))
			{
				this.SetErrorLab(AppContext.GetString("FormRegisterPassFormatError"), true);
				return false;
			}
			// Format is checked before length, so a short password in a bad format gets the format
			// message. The range is 6 to 15, matching MaxLength 15.
			if (this.txb_Password.Text.Trim().Length < 6 || this.txb_Password.Text.Trim().Length > 15)
			{
				this.SetErrorLab(AppContext.GetString("FormRegisterPassTooShortError"), true);
				return false;
			}
			this.SetErrorLab(" ", false);
			return true;
		}
		/// <summary>
		/// Leaves the label alone on success; btn_Enter_Click has already cleared it before the
		/// chain starts.
		/// </summary>
		private bool CheckLicense()
		{
			if (this.ckb_Agree.Checked)
			{
				return true;
			}
			this.SetErrorLab(AppContext.GetString("FormRegisterUnCheckLicense"), true);
			return false;
		}
		private void btn_Back_Click(object sender, EventArgs e)
		{
			this.txb_EnterAccount.Text = string.Empty;
			this.txb_Nickname.Text = string.Empty;
			this.txb_Password.Text = string.Empty;
			// Leaves the agreement box checked, the same default that Load sets.
			this.ckb_Agree.CheckState = CheckState.Checked;
			this.SetErrorLab("", false);
			// Hands control back to the start form; the fields and error were reset first, so a
			// return visit starts blank.
			this.Context.ShowForm("FormStart");
		}
		/// <summary>
		/// Hides the error and re-checks the agreement box, but leaves the text boxes as they are.
		/// </summary>
		public void ClearnResult()
		{
			this.lab_Error.Visible = false;
			this.ckb_Agree.Checked = true;
		}
		private void linkLab_License_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.linkLab_License.Focus();
			// The target address is WebMethod.IpAddressHeadr with the agreement page path
			// appended.
			WebMethod.OpenWebBrowser(WebMethod.IpAddressHeadr + "/footer/protocolHelper_new");
		}
		private void radioTelephone_Click(object sender, EventArgs e)
		{
			// Tag must hold the suffix of the telephone sign-up form name, so a Tag of "3" opens
			// "FormRegister3". A null Tag throws here.
			this.Context.ShowForm(string.Format("FormRegister{0}", this.Tag.ToString()));
		}
		private void btn_Enter_Click(object sender, EventArgs e)
		{
			// Clears any earlier message, so a passing chain never leaves a stale error showing.
			this.SetErrorLab("", false);
			// The agreement check comes first, so an unchecked box is reported before any field
			// error.
			if (!this.CheckLicense())
			{
				return;
			}
			if (!this.CheckEmail())
			{
				return;
			}
			if (!this.CheckNickName())
			{
				return;
			}
			if (!this.CheckPassword())
			{
				return;
			}
			this.AppLog.log.Info("[Resgister] Mailbox Begin");
			// Disabled until the request ends so a second click cannot start a second
			// registration. DoRegisterThread re-enables it on both success and failure.
			this.btn_Enter.Enabled = false;
			// The request runs off the UI thread, so every control update in DoRegisterThread goes
			// through Invoke.
			new Thread(this.DoRegisterThread).Start();
		}
		/// <summary>
		/// Runs on the worker thread started by btn_Enter_Click. The branch is chosen by
		/// DoRegister's result, and each control change is wrapped in Invoke.
		/// </summary>
		private void DoRegisterThread()
		{
			if (this.DoRegister())
			{
				this.Invoke(new EventHandler(delegate
				{
					this.txb_Password.Text = string.Empty;
					this.txb_Nickname.Text = string.Empty;
					this.txb_EnterAccount.Text = string.Empty;
				}));
				this.Context.ShowForm("FormActivateAccount");
			}
			else
			{
				this.Invoke(new EventHandler(delegate
				{
					// Shows whatever message the context holds after the failed request.
					this.SetErrorLab(this.Context.ErrMessage, true);
				}));
			}
			// Runs after either branch, so the button comes back whether registration succeeded or
			// failed.
			this.Invoke(new EventHandler(delegate
			{
				this.btn_Enter.Enabled = true;
			}));
		}
		/// <summary>
		/// Builds the request from the trimmed box values. The return value of
		/// Context.RegisterMailbox decides success; on failure, DoRegisterThread reads
		/// Context.ErrMessage.
		/// </summary>
		private bool DoRegister()
		{
			RegistMailInfo registMailInfo = new RegistMailInfo();
			registMailInfo.email = this.txb_EnterAccount.Text.Trim();
			registMailInfo.password = this.txb_Password.Text.Trim();
			registMailInfo.nickName = this.txb_Nickname.Text.Trim();
			// Only the e-mail and nickname are logged.
			this.AppLog.log.Debug("[Register Mailbox] email= " + registMailInfo.email + ", nickName= " + registMailInfo.nickName);
			return this.Context.RegisterMailbox(registMailInfo);
		}
		/// <summary>
		/// Wires the account-box handler before clearing the fields. The placeholders set here then
		/// replace the designer's "&lt;Input&gt;".
		/// </summary>
		private void FormRegister4_Load(object sender, EventArgs e)
		{
			this.InitTextBoxEventHander();
			this.SetTextBoxsPlaceHolderText();
			// The agreement box starts checked each time the form loads.
			this.ckb_Agree.Checked = true;
		}
		/// <summary>
		/// Releases the designer's component container, if one was created, before the base Form
		/// cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Designer layout. InitLang later replaces the texts, radio images and button images set
		/// here. Only radioTelephone gets a Click handler; clicking the mailbox option does
		/// nothing.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(FormRegister4));
			this.panel_Register_Main = new Panel();
			this.lbl_Nickname = new Label();
			this.txb_Nickname = new CTextBox();
			this.lbl_Password = new Label();
			this.txb_Password = new CTextBox();
			this.lbl_RegMailbox = new Label();
			this.radioMailbox = new PictureBox();
			this.radioTelephone = new PictureBox();
			this.lbl_RegTelephone = new Label();
			this.lbl_EnterAccount = new Label();
			this.btn_Enter = new CButton();
			this.linkLab_License = new LinkLabel();
			this.pictureBox1 = new PictureBox();
			this.btn_Back = new CButton();
			this.lab_Error = new Label();
			this.txb_EnterAccount = new CTextBox();
			this.ckb_Agree = new CCheckBox();
			this.lab_Title = new Label();
			this.panel_Register_Main.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.radioMailbox).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.radioTelephone).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).BeginInit();
			base.SuspendLayout();
			this.panel_Register_Main.BackColor = SystemColors.Window;
			this.panel_Register_Main.Controls.Add(this.lbl_Nickname);
			this.panel_Register_Main.Controls.Add(this.txb_Nickname);
			this.panel_Register_Main.Controls.Add(this.lbl_Password);
			this.panel_Register_Main.Controls.Add(this.txb_Password);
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
			this.panel_Register_Main.Dock = DockStyle.Fill;
			this.panel_Register_Main.Font = new Font("微软雅黑", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.panel_Register_Main.Location = new Point(0, 0);
			this.panel_Register_Main.Name = "panel_Register_Main";
			this.panel_Register_Main.Size = new Size(655, 446);
			this.panel_Register_Main.TabIndex = 0;
			this.lbl_Nickname.AutoSize = true;
			this.lbl_Nickname.ForeColor = SystemColors.ControlText;
			this.lbl_Nickname.Location = new Point(169, 199);
			this.lbl_Nickname.Name = "lbl_Nickname";
			this.lbl_Nickname.Size = new Size(75, 28);
			this.lbl_Nickname.TabIndex = 47;
			this.lbl_Nickname.Text = "暱稱：";
			this.lbl_Nickname.TextAlign = ContentAlignment.MiddleRight;
			this.txb_Nickname.BackgroundImageLayout = ImageLayout.None;
			this.txb_Nickname.BorderStyle = BorderStyle.FixedSingle;
			this.txb_Nickname.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.txb_Nickname.ForeColor = Color.Black;
			this.txb_Nickname.Location = new Point(250, 199);
			this.txb_Nickname.MaxLength = 12;
			this.txb_Nickname.Name = "txb_Nickname";
			this.txb_Nickname.PlaceholderText = "<Input>";
			this.txb_Nickname.Size = new Size(246, 29);
			this.txb_Nickname.TabIndex = 17;
			this.txb_Nickname.UseSystemPasswordChar = false;
			this.lbl_Password.AutoSize = true;
			this.lbl_Password.ForeColor = SystemColors.ControlText;
			this.lbl_Password.Location = new Point(169, 245);
			this.lbl_Password.Name = "lbl_Password";
			this.lbl_Password.Size = new Size(75, 28);
			this.lbl_Password.TabIndex = 45;
			this.lbl_Password.Text = "密碼：";
			this.lbl_Password.TextAlign = ContentAlignment.MiddleRight;
			this.txb_Password.BackgroundImageLayout = ImageLayout.None;
			this.txb_Password.BorderStyle = BorderStyle.FixedSingle;
			this.txb_Password.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.txb_Password.ForeColor = Color.Black;
			this.txb_Password.Location = new Point(250, 245);
			this.txb_Password.MaxLength = 15;
			this.txb_Password.Name = "txb_Password";
			this.txb_Password.PlaceholderText = "<Input>";
			this.txb_Password.Size = new Size(246, 29);
			this.txb_Password.TabIndex = 18;
			this.txb_Password.UseSystemPasswordChar = true;
			this.lbl_RegMailbox.Font = new Font("微软雅黑", 13.5f);
			this.lbl_RegMailbox.Location = new Point(403, 103);
			this.lbl_RegMailbox.Name = "lbl_RegMailbox";
			this.lbl_RegMailbox.Size = new Size(83, 25);
			this.lbl_RegMailbox.TabIndex = 40;
			this.lbl_RegMailbox.Text = "郵箱註冊";
			this.radioMailbox.Image = Properties.Resources.RadioUnCheck;
			this.radioMailbox.Location = new Point(376, 105);
			this.radioMailbox.Name = "radioMailbox";
			this.radioMailbox.Size = new Size(21, 21);
			this.radioMailbox.TabIndex = 39;
			this.radioMailbox.TabStop = false;
			this.radioTelephone.Image = Properties.Resources.RadioChecked;
			this.radioTelephone.Location = new Point(181, 105);
			this.radioTelephone.Name = "radioTelephone";
			this.radioTelephone.Size = new Size(21, 21);
			this.radioTelephone.TabIndex = 38;
			this.radioTelephone.TabStop = false;
			this.radioTelephone.Click += new EventHandler(this.radioTelephone_Click);
			this.lbl_RegTelephone.Font = new Font("微软雅黑", 13.5f);
			this.lbl_RegTelephone.Location = new Point(208, 103);
			this.lbl_RegTelephone.Name = "lbl_RegTelephone";
			this.lbl_RegTelephone.Size = new Size(83, 25);
			this.lbl_RegTelephone.TabIndex = 36;
			this.lbl_RegTelephone.Text = "手機註冊";
			this.lbl_EnterAccount.AutoSize = true;
			this.lbl_EnterAccount.ForeColor = SystemColors.ControlText;
			this.lbl_EnterAccount.Location = new Point(169, 152);
			this.lbl_EnterAccount.Name = "lbl_EnterAccount";
			this.lbl_EnterAccount.Size = new Size(75, 28);
			this.lbl_EnterAccount.TabIndex = 35;
			this.lbl_EnterAccount.Text = "帳號：";
			this.lbl_EnterAccount.TextAlign = ContentAlignment.MiddleRight;
			this.btn_Enter.BackColor = Color.Transparent;
			this.btn_Enter.FlatAppearance.BorderSize = 0;
			this.btn_Enter.FlatStyle = FlatStyle.Flat;
			this.btn_Enter.Font = new Font("微软雅黑", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.btn_Enter.HoverColor = Color.Empty;
			this.btn_Enter.HoverImage = null;
			this.btn_Enter.Location = new Point(144, 353);
			this.btn_Enter.Name = "btn_Enter";
			this.btn_Enter.NormalColor = Color.Empty;
			this.btn_Enter.NormalImage = null;
			this.btn_Enter.Size = new Size(138, 54);
			this.btn_Enter.TabIndex = 21;
			this.btn_Enter.Text = "註冊";
			this.btn_Enter.UseVisualStyleBackColor = false;
			this.btn_Enter.Click += new EventHandler(this.btn_Enter_Click);
			this.linkLab_License.ActiveLinkColor = Color.Blue;
			this.linkLab_License.AutoSize = true;
			this.linkLab_License.BackColor = Color.Transparent;
			this.linkLab_License.Font = new Font("微软雅黑", 12f);
			this.linkLab_License.LinkArea = new LinkArea(1, 11);
			this.linkLab_License.LinkColor = Color.FromArgb(0, 0, 192);
			this.linkLab_License.Location = new Point(298, 314);
			this.linkLab_License.Margin = new Padding(0);
			this.linkLab_License.Name = "linkLab_License";
			this.linkLab_License.Size = new Size(138, 27);
			this.linkLab_License.TabIndex = 20;
			this.linkLab_License.TabStop = true;
			this.linkLab_License.Text = "《星云用户协议》";
			this.linkLab_License.TextAlign = ContentAlignment.MiddleCenter;
			this.linkLab_License.UseCompatibleTextRendering = true;
			this.linkLab_License.VisitedLinkColor = Color.White;
			this.linkLab_License.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLab_License_LinkClicked);
			this.pictureBox1.Image = (Image)componentResourceManager.GetObject("pictureBox1.Image");
			this.pictureBox1.Location = new Point(3, 78);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(649, 10);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
			this.pictureBox1.TabIndex = 33;
			this.pictureBox1.TabStop = false;
			this.btn_Back.BackColor = Color.Transparent;
			this.btn_Back.FlatAppearance.BorderSize = 0;
			this.btn_Back.FlatStyle = FlatStyle.Flat;
			this.btn_Back.Font = new Font("微软雅黑", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.btn_Back.HoverColor = Color.Empty;
			this.btn_Back.HoverImage = null;
			this.btn_Back.Location = new Point(376, 353);
			this.btn_Back.Name = "btn_Back";
			this.btn_Back.NormalColor = Color.Empty;
			this.btn_Back.NormalImage = null;
			this.btn_Back.Size = new Size(138, 54);
			this.btn_Back.TabIndex = 22;
			this.btn_Back.Text = "返回";
			this.btn_Back.UseVisualStyleBackColor = false;
			this.btn_Back.Click += new EventHandler(this.btn_Back_Click);
			this.lab_Error.Font = new Font("微软雅黑", 12f);
			this.lab_Error.ForeColor = Color.Red;
			this.lab_Error.Location = new Point(3, 286);
			this.lab_Error.Name = "lab_Error";
			this.lab_Error.Size = new Size(649, 26);
			this.lab_Error.TabIndex = 31;
			this.lab_Error.Text = "Error";
			this.lab_Error.TextAlign = ContentAlignment.TopCenter;
			this.lab_Error.Visible = false;
			this.txb_EnterAccount.BackgroundImageLayout = ImageLayout.None;
			this.txb_EnterAccount.BorderStyle = BorderStyle.FixedSingle;
			this.txb_EnterAccount.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.txb_EnterAccount.ForeColor = Color.Black;
			this.txb_EnterAccount.Location = new Point(250, 151);
			this.txb_EnterAccount.MaxLength = 30;
			this.txb_EnterAccount.Name = "txb_EnterAccount";
			this.txb_EnterAccount.PlaceholderText = "<Input>";
			this.txb_EnterAccount.Size = new Size(246, 29);
			this.txb_EnterAccount.TabIndex = 16;
			this.txb_EnterAccount.UseSystemPasswordChar = false;
			this.ckb_Agree.BackColor = Color.Transparent;
			this.ckb_Agree.Checked = true;
			this.ckb_Agree.CheckImage = (Image)componentResourceManager.GetObject("ckb_Agree.CheckImage");
			this.ckb_Agree.CheckState = CheckState.Checked;
			this.ckb_Agree.Font = new Font("微软雅黑", 12f);
			this.ckb_Agree.Location = new Point(212, 314);
			this.ckb_Agree.Margin = new Padding(0);
			this.ckb_Agree.Name = "ckb_Agree";
			this.ckb_Agree.Size = new Size(86, 25);
			this.ckb_Agree.TabIndex = 19;
			this.ckb_Agree.Text = "我同意";
			this.ckb_Agree.UseVisualStyleBackColor = false;
			this.lab_Title.Font = new Font("微软雅黑", 27.75f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lab_Title.ForeColor = Color.FromArgb(255, 106, 60);
			this.lab_Title.Location = new Point(3, 18);
			this.lab_Title.Name = "lab_Title";
			this.lab_Title.Size = new Size(649, 47);
			this.lab_Title.TabIndex = 0;
			this.lab_Title.Text = "填写注册资讯";
			this.lab_Title.TextAlign = ContentAlignment.TopCenter;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(655, 446);
			base.Controls.Add(this.panel_Register_Main);
			base.FormBorderStyle = FormBorderStyle.None;
			base.Name = "FormRegister4";
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "FormRegister4";
			base.Load += new EventHandler(this.FormRegister4_Load);
			this.panel_Register_Main.ResumeLayout(false);
			this.panel_Register_Main.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.radioMailbox).EndInit();
			((System.ComponentModel.ISupportInitialize)this.radioTelephone).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).EndInit();
			base.ResumeLayout(false);
		}
	}
}
