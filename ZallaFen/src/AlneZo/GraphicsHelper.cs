using System.Drawing;

namespace AlneZo
{
    public static class GraphicsHelper
    {
        /// <summary>
        /// Gives the icon as a bitmap, for picture controls that take images only.
        /// </summary>
        public static Bitmap BitmapFromIcon(Icon icon)
        {
            return icon.ToBitmap();
        }
    }
}
