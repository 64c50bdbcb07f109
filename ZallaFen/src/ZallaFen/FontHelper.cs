/*
 * Creates fonts from a family name, defaulting to 8.5 points and regular style. It can also change
 * only the family of an existing font.
 */
using System.Drawing;


namespace ZallaFen
{
    public class FontHelper
    {
        public static Font GetFontByName(string fontName)
        {
            return GetFontByName(fontName, 8.5f);
        }

        public static Font GetFontByName(string fontName , float fontSize)
        {
            return GetFontByName(fontName, fontSize , FontStyle.Regular);
        }

        public static Font GetFontByName(string fontName, float fontSize , FontStyle fontStyle)
        {
            return new Font(fontName, fontSize, fontStyle);
        }

        /// <summary>
        /// The new font keeps the prototype's size and style. Only the family is replaced.
        /// </summary>
        public static Font GetFontFromFont(Font prototype, string fontName)
        {
            return new Font(fontName, prototype.Size, prototype.Style);
        }
        
    }
}
