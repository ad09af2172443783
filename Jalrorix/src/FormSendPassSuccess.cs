/*
 * Shows a borderless notice that a new password was sent: Load swaps in label text, button text
 * and images looked up from AppContext, and a click asks the stored context to show the login
 * form.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace Jalrorix
{
    public partial class FormSendPassSuccess : Form
    {
        private AppContext Context;
        public FormSendPassSuccess(AppContext context)
        {
            Context = context;
            InitializeComponent();
            // Must follow InitializeComponent, since btn_GoToLogin is null before it runs;
            // pressing Enter then runs the same click handler.
            AcceptButton = this.btn_GoToLogin;
        }

        private void btn_GoToLogin_Click(object sender, EventArgs e)
        {
            Context.ShowForm("FormLogin");
        }

        private void InitLang()
        {
            lab_Info.Text           = AppContext.GetString("FormSendPassSuccesslab_Info");
            btn_GoToLogin.Text      = AppContext.GetString("FormSendPassSuccessbtn_GoToLogin");
            btn_GoToLogin.NormalImage = AppContext.GetImage("ButtonMid");
            btn_GoToLogin.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
        }

        private void FormSendPassSuccess_Load(object sender, EventArgs e)
        {
            InitLang();
        }

    }
}
