using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jalrorix
{
    /// <summary>
    /// A flat button that shows its normal image and color, and the hover ones while the mouse
    /// is over it; an empty color or null image leaves the button's own.
    /// </summary>
    public class CButton : Button
    {
        private Image _normalImage;
        private Color _normalColor = Color.Empty;
        private bool _isHover;

        /// <summary>
        /// Setting this does not repaint. The new hover image shows from the next mouse enter.
        /// </summary>
        public Image HoverImage { get; set; }

        public Color HoverColor { get; set; } = Color.Empty;

        public Image NormalImage
        {
            get { return _normalImage; }
            set
            {
                _normalImage = value;
                // Repaints in the current state. While the mouse is over a button with a hover
                // image, the new normal image waits for the mouse to leave.
                ShowState(_isHover);
            }
        }

        public Color NormalColor
        {
            get { return _normalColor; }
            set
            {
                _normalColor = value;
                ShowState(_isHover);
            }
        }

        public CButton()
        {
            BackgroundImageLayout = ImageLayout.Stretch;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // Repaints before the base raises MouseEnter, so its handlers already see the hover
            // look.
            ShowState(true);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            ShowState(false);
            base.OnMouseLeave(e);
        }

        private void ShowState(bool hover)
        {
            _isHover = hover;
            Image image = hover && HoverImage != null ? HoverImage : _normalImage;
            Color color = hover && !HoverColor.IsEmpty ? HoverColor : _normalColor;
            if (image != null)
            {
                BackgroundImage = image;
            }
            if (!color.IsEmpty)
            {
                BackColor = color;
            }
        }
    }
}
