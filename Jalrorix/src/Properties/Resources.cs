using System.Drawing;

namespace Jalrorix.Properties
{
    /// <summary>
    /// Typed access to the images of PicResource that the designers use.
    /// </summary>
    internal class Resources
    {
        internal static Bitmap RadioChecked
        {
            get { return (Bitmap)AppContext.GetImage("RadioChecked"); }
        }

        internal static Bitmap RadioUnCheck
        {
            get { return (Bitmap)AppContext.GetImage("RadioUnCheck"); }
        }
    }
}
