// Stand-in for the DevExpress skin types (DevExpress is not served by any registry): the skin
// manager keeps what is registered with it; nothing is painted with a skin.
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.Skins
{
    public interface ISkinProvider
    {
        string SkinName { get; }
    }

    public class SkinManager
    {
        private static readonly SkinManager ms_Default = new SkinManager();

        public static SkinManager Default
        {
            get { return ms_Default; }
        }

        public static bool AllowFormSkins { get; private set; }

        public static void EnableFormSkins()
        {
            AllowFormSkins = true;
        }

        public List<Assembly> RegisteredAssemblies { get; } = new List<Assembly>();

        public void RegisterAssembly(Assembly assembly)
        {
            if (!RegisteredAssemblies.Contains(assembly))
            {
                RegisteredAssemblies.Add(assembly);
            }
        }
    }

    public class SkinPaddingEdges
    {
        public int Left, Top, Right, Bottom;
    }
}

namespace DevExpress.UserSkins
{
    public static class OfficeSkins
    {
        public static void Register()
        {
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(OfficeSkins).Assembly);
        }
    }

    public static class BonusSkins
    {
        public static void Register()
        {
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(BonusSkins).Assembly);
        }
    }
}

namespace DevExpress.Skins.XtraForm
{
    /// <summary>
    /// Border painter of an XtraForm. The window manager draws the frame here, so the painter only
    /// answers the caption's text, bounds and font.
    /// </summary>
    public class FormPainter
    {
        public FormPainter(Control owner, ISkinProvider provider)
        {
            Owner = owner;
            Provider = provider;
        }

        public Control Owner { get; private set; }
        public ISkinProvider Provider { get; private set; }

        /// <summary>
        /// Margins here come from the system's fixed frame border and caption height; DevExpress
        /// takes a skinned form's margins from the skin.
        /// </summary>
        public SkinPaddingEdges Margins
        {
            get
            {
                Size border = SystemInformation.FixedFrameBorderSize;
                return new SkinPaddingEdges { Left = border.Width, Right = border.Width, Top = border.Height + SystemInformation.CaptionHeight, Bottom = border.Height };
            }
        }

        protected string Text
        {
            get { return Owner.Text; }
        }

        protected Rectangle TextBounds
        {
            get { return new Rectangle(0, 0, Owner.Width, SystemInformation.CaptionHeight); }
        }

        public AppearanceObject GetDefaultAppearance()
        {
            return new AppearanceObject { Font = SystemFonts.CaptionFont, ForeColor = SystemColors.ActiveCaptionText };
        }

        /// <summary>
        /// Empty in this stub, so nothing is drawn, while DevExpress's FormPainter draws the
        /// caption text here; DrawTextShadow below is likewise empty.
        /// </summary>
        protected virtual void DrawText(GraphicsCache cache)
        {
        }

        protected void DrawTextShadow(GraphicsCache cache, AppearanceObject appearance, Rectangle bounds)
        {
        }
    }

    public enum FormCaptionButtonKind { Close, Minimize, Maximize, Help }

    public class FormCaptionButton
    {
        public FormCaptionButton(FormCaptionButtonKind kind)
        {
        }
    }

    public class FormCaptionButtonSkinPainter
    {
        public FormCaptionButtonSkinPainter(FormPainter owner)
        {
        }

        public Rectangle CalcObjectMinBounds(FormCaptionButton button)
        {
            return new Rectangle(Point.Empty, SystemInformation.CaptionButtonSize);
        }
    }
}
