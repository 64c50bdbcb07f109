// Stand-in for the DevExpress look-and-feel types (DevExpress is not served by any registry):
// it keeps the skin names and styles set on it; the windows themselves are plain WinForms.
using System.ComponentModel;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }

    public enum ActiveLookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }

    public class UserLookAndFeel : DevExpress.Skins.ISkinProvider
    {
        private static readonly UserLookAndFeel ms_Default = new UserLookAndFeel(null) { UseDefaultLookAndFeel = false };
        private string msSkinName = "";

        public UserLookAndFeel(object owner)
        {
        }

        public static UserLookAndFeel Default
        {
            get { return ms_Default; }
        }

        public bool UseDefaultLookAndFeel { get; set; } = true;
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;

        public string SkinName
        {
            get { return msSkinName; }
            set { msSkinName = value ?? ""; }
        }

        /// <summary>
        /// A look and feel that follows the default one answers with the default's skin and style.
        /// </summary>
        public string ActiveSkinName
        {
            get { return UseDefaultLookAndFeel && this != ms_Default ? ms_Default.ActiveSkinName : SkinName; }
        }

        public ActiveLookAndFeelStyle ActiveStyle
        {
            get { return UseDefaultLookAndFeel && this != ms_Default ? ms_Default.ActiveStyle : (ActiveLookAndFeelStyle)Style; }
        }

        public void SetSkinStyle(string skinName)
        {
            SetStyle(LookAndFeelStyle.Skin, false, false, skinName);
        }

        public void SetOffice2003Style()
        {
            SetStyle(LookAndFeelStyle.Office2003, false, false, SkinName);
        }

        public void SetDefaultStyle()
        {
            UseDefaultLookAndFeel = true;
        }

        public void SetStyle(LookAndFeelStyle style, bool useWindowsXPTheme, bool useDefaultLookAndFeel, string skinName)
        {
            Style = style;
            SkinName = skinName;
            UseDefaultLookAndFeel = useDefaultLookAndFeel;
        }

        public void Assign(UserLookAndFeel source)
        {
            SetStyle(source.Style, false, source.UseDefaultLookAndFeel, source.SkinName);
        }
    }

    /// <summary>
    /// The component on a form that sets the application's default look and feel.
    /// </summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel(IContainer container)
        {
            container.Add(this);
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return UserLookAndFeel.Default; }
        }
    }
}
