/*
 * Shows a fixed confirmation after a new password has been sent, with a single button that asks
 * the shared AppContext to open the login form. Localized texts and images are applied on Load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jalrorix
{
	/// <summary>
	/// Confirmation shown after a new password was sent. Its only action leads to the login screen.
	/// </summary>
	public class FormSendPassSuccessTele : Form
	{
		/// <summary>
		/// Used only to switch to the login form.
		/// </summary>
		private AppContext Context;

		private System.ComponentModel.IContainer components = null;

		private Label lab_Info;

		private CButton btn_GoToLogin;

		public FormSendPassSuccessTele(AppContext context)
		{
			this.Context = context;
			this.InitializeComponent();
			// Pressing Enter triggers the login button.
			this.AcceptButton = this.btn_GoToLogin;
		}
		private void btn_GoToLogin_Click(object sender, EventArgs e)
		{
			this.Context.ShowForm("FormLogin");
		}
		private void InitLang()
		{
			this.lab_Info.Text = AppContext.GetString("FormSendPassSuccessTelelab_Info");
			this.btn_GoToLogin.Text = AppContext.GetString("FormSendPassSuccessbtn_GoToLogin");
			this.btn_GoToLogin.NormalImage = AppContext.GetImage("ButtonMid");
			this.btn_GoToLogin.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
			this.btn_GoToLogin.ForeColor = Color.White;
		}
		/// <summary>
		/// Texts and button images are set on Load rather than in the constructor, so the designer
		/// defaults show until then.
		/// </summary>
		private void FormSendPassSuccessTele_Load(object sender, EventArgs e)
		{
			this.InitLang();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Designer layout. The label and button texts here are the defaults that InitLang replaces
		/// once the form loads.
		/// </summary>
		private void InitializeComponent()
		{
			this.lab_Info = new Label();
			this.btn_GoToLogin = new CButton();
			base.SuspendLayout();
			this.lab_Info.Font = new Font("微软雅黑", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.lab_Info.Location = new Point(0, 140);
			this.lab_Info.Name = "lab_Info";
			this.lab_Info.Size = new Size(654, 28);
			this.lab_Info.TabIndex = 0;
			this.lab_Info.Text = "系统已经发送随机新密码,请至邮箱查看,建议登录后修改密码";
			this.lab_Info.TextAlign = ContentAlignment.MiddleCenter;
			this.btn_GoToLogin.BackColor = Color.Transparent;
			this.btn_GoToLogin.FlatAppearance.BorderSize = 0;
			this.btn_GoToLogin.FlatStyle = FlatStyle.Flat;
			this.btn_GoToLogin.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.btn_GoToLogin.ForeColor = Color.Black;
			this.btn_GoToLogin.HoverColor = Color.Empty;
			this.btn_GoToLogin.HoverImage = null;
			this.btn_GoToLogin.Location = new Point(264, 230);
			this.btn_GoToLogin.Name = "btn_GoToLogin";
			this.btn_GoToLogin.NormalColor = Color.Empty;
			this.btn_GoToLogin.NormalImage = null;
			this.btn_GoToLogin.Size = new Size(134, 52);
			this.btn_GoToLogin.TabIndex = 1;
			this.btn_GoToLogin.Text = "返回登录页";
			this.btn_GoToLogin.UseVisualStyleBackColor = false;
			this.btn_GoToLogin.Click += new EventHandler(this.btn_GoToLogin_Click);
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.ClientSize = new Size(655, 446);
			base.Controls.Add(this.btn_GoToLogin);
			base.Controls.Add(this.lab_Info);
			base.FormBorderStyle = FormBorderStyle.None;
			base.Name = "FormSendPassSuccessTele";
			this.Text = "FormSendPassSuccessTele";
			base.Load += new EventHandler(this.FormSendPassSuccessTele_Load);
			base.ResumeLayout(false);
		}
	}
}
