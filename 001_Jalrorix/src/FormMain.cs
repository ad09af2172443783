using System.Drawing;
using System.Windows.Forms;

namespace Jalrorix
{
    public class FormMain : Form
    {
        private AppContext Context;

        public FormMain(AppContext context)
        {
            Context = context;
            InitializeComponent();
        }

        public void SetNickNameLabel(string name)
        {
        }

        public void SetLastSyncTimeLabel(string text)
        {
        }

        public void SetModeLabel(int mode)
        {
        }

        public void DoDevicePlugEvent(bool isPlugIn)
        {
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormMain";
            this.Text = "FormMain";
            this.ResumeLayout(false);
        }
    }
}
