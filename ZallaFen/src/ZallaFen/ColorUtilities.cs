/*
 * Converts between System.Drawing colors and their text forms. ColorFromString reads "R,G,B",
 * "RGB(R,G,B)", "#hex" or a color name, and ColorToRGB and ColorToHex write the first two forms.
 * Alpha is never read or written.
 */
using System;
using System.Linq;
using System.Drawing;

namespace ZallaFen
{
    public class ColorUtilities
    {
        #region Farb-Konvertierung

 
        /// <summary>
        /// Any exception, including one from null input, yields Color.Empty. Color.FromArgb also
        /// throws, and so yields Empty, for a component outside 0–255.
        /// </summary>
        public static Color ColorFromString(string sValue)
        {
            Color retval = Color.Empty;

            try
            {
                if (sValue.Contains(","))
                {
                    // Substring(4) skips "RGB(", so "RGB(10,20,30)" becomes "10,20,30".
                    if (sValue.StartsWith("RGB"))
                        sValue = sValue.Substring(4).Replace("(", "").Replace(")", "");

                    string[] colorValues = sValue.Split(',');
                    // Any other count, such as "1,2" or "1,2,3,4", leaves Color.Empty.
                    if (colorValues.Length == 3)
                        retval = Color.FromArgb(DataHandler.CInt(colorValues[0]),
                            DataHandler.CInt(colorValues[1]),
                            DataHandler.CInt(colorValues[2]));

                }
                else if (sValue.StartsWith("#"))
                {
                    retval = System.Drawing.ColorTranslator.FromHtml(sValue);
                }
                else
                {
                    retval = Color.FromName(sValue);
                }
            }
            catch (Exception)
            {
                // error happened
            }

            return retval;
        }

        /// <summary>
        /// Two uppercase hex digits per channel: (255,128,0) gives "#FF8000".
        /// </summary>
        public static string ColorToHex(Color c)
        {
            return "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
        }

        public static string ColorToRGB(Color c)
        {
            return "RGB(" + c.R.ToString() + "," + c.G.ToString() + "," + c.B.ToString() + ")";
        }

        #endregion

        #region Transparenz entfernen

        /// <summary>
        /// Keeps R, G and B and sets alpha to 255, fully opaque.
        /// </summary>
        public static Color RemoveTransparency(Color col)
        {
            return Color.FromArgb(255, col.R, col.G, col.B);
        }

        #endregion
    }
}
