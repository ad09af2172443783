using System.Drawing;
using System.Windows.Forms;

namespace Jalrorix
{
    public class FormSetNewDeviceFinish : Form
    {
        private AppContext Context;

        public FormSetNewDeviceFinish(AppContext context)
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
            this.Name = "FormSetNewDeviceFinish";
            this.Text = "FormSetNewDeviceFinish";
            this.ResumeLayout(false);
        }
    }
}
