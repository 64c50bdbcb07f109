/*
 * Holds a form size and an animation style in two public fields, which the constructor sets.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZallaFen
{
    class SDMessageBoxAnimated
    {
        public Size FormSize;
        public SDMessageBoxExtended.AnimateStyle Style;

        public SDMessageBoxAnimated(Size formSize, SDMessageBoxExtended.AnimateStyle style)
        {
            FormSize = formSize;
            Style = style;
        }
    }
}
