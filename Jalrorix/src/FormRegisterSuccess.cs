/*
 * Shows a borderless registration-success screen: on Load, the label text, button text and button
 * images are replaced with values looked up by key from AppContext, and a click on the button asks
 * the stored context to show the login form.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace Jalrorix
{
    public partial class FormRegisterSuccess : Form
    {
        private AppContext Context;
        public FormRegisterSuccess(AppContext context)
        {
            Context = context;
            InitializeComponent();
        }

        private void btn_GoToLogin_Click(object sender, EventArgs e)
        {
            Context.ShowForm("FormLogin");
        }

        private void InitLang()
        {
            // Lookup keys join the form name and control name with no separator.
            lab_Info.Text = AppContext.GetString("FormRegisterSuccesslab_Info");
            btn_GoToLogin.Text = AppContext.GetString("FormRegisterSuccessbtn_GoToLogin");
            btn_GoToLogin.NormalImage = AppContext.GetImage("ButtonMid");
            btn_GoToLogin.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
        }

        private void FormRegisterSuccess_Load(object sender, EventArgs e)
        {
            InitLang();
        }
    }
}
