using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jalrorix
{
    /// <summary>
    /// A text box that shows a grey hint while it is empty.
    /// </summary>
    public class CTextBox : TextBox
    {
        private Label mHint = new Label();

        public CTextBox()
        {
            mHint.ForeColor = Color.Gray;
            mHint.BackColor = Color.Transparent;
            mHint.AutoSize = false;
            mHint.TextAlign = ContentAlignment.MiddleLeft;
            mHint.Click += delegate { Focus(); };
            Controls.Add(mHint);
        }

        public string PlaceholderText
        {
            get { return mHint.Text; }
            set
            {
                mHint.Text = value;
                mHint.Visible = TextLength == 0;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            mHint.Visible = TextLength == 0;
            base.OnTextChanged(e);
        }

        /// <summary>
        /// The hint stays inside the border, which it would otherwise hide.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            mHint.Bounds = new Rectangle(2, 2, Math.Max(0, ClientSize.Width - 4), Math.Max(0, ClientSize.Height - 4));
            base.OnSizeChanged(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            mHint.Font = Font;
            base.OnFontChanged(e);
        }
    }
}
