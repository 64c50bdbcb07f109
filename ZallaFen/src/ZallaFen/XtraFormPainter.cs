/*
 * Draws a skinned form's caption in a chosen font family. The constructor stores the family name.
 * Each draw copies the skin's default appearance and keeps its font size and style.
 */
using System.Windows.Forms;
using DevExpress.Skins.XtraForm;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using System.Drawing;
using DevExpress.Skins;

namespace ZallaFen
{

    public class XtraFormPainter : DevExpress.Skins.XtraForm.FormPainter
    {
        private string sFontName = "";

        public XtraFormPainter(Control owner, ISkinProvider provider , string fontName) : base(owner , provider)
        {
            this.sFontName = fontName;
        }

        protected override void DrawText(GraphicsCache cache)
      {
        string text = Text;
        // An empty caption or empty text area draws nothing.
        if (text == null || text.Length == 0 || TextBounds.IsEmpty) return;
        AppearanceObject appearanceStyle = new AppearanceObject(GetDefaultAppearance());
        appearanceStyle.Font = FontHelper.GetFontFromFont(appearanceStyle.Font, this.sFontName);
        
        appearanceStyle.TextOptions.Trimming = Trimming.EllipsisCharacter;
        // Keeps the full caption width but only one text line's height, centred vertically in
        // TextBounds. Ellipsis trimming cuts a caption that is too long.
        Rectangle textBounds = RectangleHelper.GetCenterBounds(TextBounds, new Size(TextBounds.Width, appearanceStyle.CalcDefaultTextSize(cache.Graphics).Height));
        DrawTextShadow(cache, appearanceStyle, textBounds);
        cache.DrawString(text, appearanceStyle.Font, appearanceStyle.GetForeBrush(cache), textBounds, appearanceStyle.GetStringFormat());
      }
    }
}
