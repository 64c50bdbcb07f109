/*
 * Holds shared default font settings for WinForms, with the font built from a family name and
 * size.
 */
using System.Drawing;

namespace ZallaFen
{
    public class GlobalSettings
    {
        public static string WinFormsDefaultFontName = "Tahoma";
        public static float WinFormsDefaultFontSize = 8.5f;
        /// <summary>
        /// Built once from the two fields above, in declaration order; changing them later won't
        /// rebuild this font.
        /// </summary>
        public static Font WinFormsDefaultFont = new Font(WinFormsDefaultFontName, WinFormsDefaultFontSize, FontStyle.Regular);
    }
}
