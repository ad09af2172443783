using System.Drawing;
using System.Windows.Forms;

namespace Jalrorix
{
    public class FormShowSyncData : Form
    {
        private AppContext Context;

        public FormShowSyncData(AppContext context)
        {
            Context = context;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormShowSyncData";
            this.Text = "FormShowSyncData";
            this.ResumeLayout(false);
        }
    }
}
