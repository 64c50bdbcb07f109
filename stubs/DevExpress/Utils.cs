// Stand-in for the DevExpress appearance and drawing helpers (DevExpress is not served by any
// registry): text is measured and drawn with System.Drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric, DateTime, Custom, String }

    public enum WordWrap { Default, Wrap, NoWrap }

    public enum VertAlignment { Default, Top, Center, Bottom }

    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }

    public class AppearanceOptions
    {
        public bool UseFont, UseForeColor, UseBackColor, UseBorderColor;
    }

    public class TextOptions
    {
        public static StringFormat DefaultStringFormat
        {
            get { return StringFormat.GenericDefault; }
        }

        public WordWrap WordWrap { get; set; }
        public VertAlignment VAlignment { get; set; }
        public Trimming Trimming { get; set; }
    }

    /// <summary>
    /// Font, colours and text options of a control; values not set fall back to the defaults it
    /// was made from. One that belongs to a control hands its font on to it.
    /// </summary>
    public class AppearanceObject
    {
        private readonly Control mOwner;
        private Font mFont;
        private Color mForeColor = Color.Empty;

        public AppearanceObject()
        {
        }

        public AppearanceObject(Control owner)
        {
            mOwner = owner;
        }

        public AppearanceObject(AppearanceObject source) : this(source, null)
        {
        }

        public AppearanceObject(AppearanceObject main, AppearanceObject defaults)
        {
            mFont = main.mFont ?? defaults?.mFont ?? main.mOwner?.Font;
            mForeColor = !main.mForeColor.IsEmpty ? main.mForeColor : defaults != null ? defaults.mForeColor : Color.Empty;
            BackColor = main.BackColor;
            BorderColor = main.BorderColor;
        }

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }

        public Font Font
        {
            get { return mFont ?? Control.DefaultFont; }
            set
            {
                mFont = value;
                if (mOwner != null)
                {
                    mOwner.Font = value;
                }
            }
        }

        public Color ForeColor
        {
            get { return mForeColor.IsEmpty ? SystemColors.ControlText : mForeColor; }
            set { mForeColor = value; }
        }

        /// <summary>
        /// The stub's TextOptions has no horizontal alignment, so text always stays at the near
        /// edge set by StringFormat.GenericDefault, while DevExpress also applies
        /// TextOptions.HAlignment.
        /// </summary>
        public StringFormat GetStringFormat()
        {
            StringFormat sf = (StringFormat)StringFormat.GenericDefault.Clone();
            if (TextOptions.WordWrap == WordWrap.NoWrap)
            {
                sf.FormatFlags |= StringFormatFlags.NoWrap;
            }
            switch (TextOptions.Trimming)
            {
                case Trimming.None: sf.Trimming = StringTrimming.None; break;
                case Trimming.Character: sf.Trimming = StringTrimming.Character; break;
                case Trimming.Word: sf.Trimming = StringTrimming.Word; break;
                case Trimming.EllipsisWord: sf.Trimming = StringTrimming.EllipsisWord; break;
                case Trimming.EllipsisPath: sf.Trimming = StringTrimming.EllipsisPath; break;
                default: sf.Trimming = StringTrimming.EllipsisCharacter; break;
            }
            if (TextOptions.VAlignment == VertAlignment.Center)
            {
                sf.LineAlignment = StringAlignment.Center;
            }
            else if (TextOptions.VAlignment == VertAlignment.Bottom)
            {
                sf.LineAlignment = StringAlignment.Far;
            }
            return sf;
        }

        public Brush GetForeBrush(GraphicsCache cache)
        {
            return cache.GetSolidBrush(ForeColor);
        }

        public SizeF CalcTextSize(Graphics g, string text, int width)
        {
            return g.MeasureString(text ?? "", Font, width, GetStringFormat());
        }

        public Size CalcDefaultTextSize(Graphics g)
        {
            return Size.Ceiling(g.MeasureString("Wg", Font));
        }

        public void DrawString(GraphicsCache cache, string text, Rectangle bounds)
        {
            cache.DrawString(text, Font, GetForeBrush(cache), bounds, GetStringFormat());
        }
    }

    public static class RectangleHelper
    {
        public static Rectangle GetCenterBounds(Rectangle bounds, Size size)
        {
            return new Rectangle(bounds.X + (bounds.Width - size.Width) / 2, bounds.Y + (bounds.Height - size.Height) / 2, size.Width, size.Height);
        }
    }

    public static class ControlUtils
    {
        public static Font GetCaptionFont()
        {
            return (Font)SystemFonts.CaptionFont.Clone();
        }
    }

    public class BaseToolTipItem
    {
        public string Text { get; set; }
    }

    public class ToolTipTitleItem : BaseToolTipItem
    {
    }

    public class ToolTipItem : BaseToolTipItem
    {
        public int LeftIndent { get; set; }
    }

    public class SuperToolTip
    {
        public List<BaseToolTipItem> Items { get; } = new List<BaseToolTipItem>();
    }
}

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache : IDisposable
    {
        private readonly Dictionary<Color, SolidBrush> mBrushes = new Dictionary<Color, SolidBrush>();

        public GraphicsCache(PaintEventArgs e) : this(e.Graphics)
        {
        }

        public GraphicsCache(Graphics g)
        {
            Graphics = g;
        }

        public Graphics Graphics { get; private set; }

        public Brush GetSolidBrush(Color color)
        {
            SolidBrush brush;
            if (!mBrushes.TryGetValue(color, out brush))
            {
                brush = new SolidBrush(color);
                mBrushes.Add(color, brush);
            }
            return brush;
        }

        public SizeF CalcTextSize(string text, Font font, StringFormat sf, int maxWidth)
        {
            return maxWidth > 0 ? Graphics.MeasureString(text ?? "", font, maxWidth, sf) : Graphics.MeasureString(text ?? "", font, PointF.Empty, sf);
        }

        public void DrawString(string text, Font font, Brush brush, Rectangle bounds, StringFormat sf)
        {
            Graphics.DrawString(text, font, brush, bounds, sf);
        }

        public void Dispose()
        {
            foreach (SolidBrush brush in mBrushes.Values)
            {
                brush.Dispose();
            }
            mBrushes.Clear();
        }
    }

    /// <summary>
    /// Lends a Graphics for measuring; with none given it measures on a small bitmap of its own.
    /// </summary>
    public class GraphicsInfo
    {
        private Bitmap mBitmap;

        public Graphics Graphics { get; private set; }
        public GraphicsCache Cache { get; private set; }

        public void AddGraphics(Graphics g)
        {
            if (g == null)
            {
                mBitmap = new Bitmap(1, 1);
                g = Graphics.FromImage(mBitmap);
            }
            Graphics = g;
            Cache = new GraphicsCache(g);
        }

        public void ReleaseGraphics()
        {
            Cache.Dispose();
            if (mBitmap != null)
            {
                Graphics.Dispose();
                mBitmap.Dispose();
                mBitmap = null;
            }
            Graphics = null;
            Cache = null;
        }
    }
}
