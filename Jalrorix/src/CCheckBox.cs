using System.Drawing;
using System.Windows.Forms;

namespace Jalrorix
{
    /// <summary>
    /// A check box that draws CheckImage over its box while it is checked.
    /// </summary>
    public class CCheckBox : CheckBox
    {
        private Image _checkImage;

        public Image CheckImage
        {
            get { return _checkImage; }
            set
            {
                _checkImage = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Checked && _checkImage != null)
            {
                int size = 13;
                e.Graphics.DrawImage(_checkImage, new Rectangle(0, (Height - size) / 2, size, size));
            }
        }
    }
}
