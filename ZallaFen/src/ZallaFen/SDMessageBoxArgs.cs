using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace ZallaFen
{
    /// <summary>
    /// What SDMessageBoxForm shows: owner, caption, text, icon, the buttons as their results and
    /// the index of the default button.
    /// </summary>
    public class SDMessageBoxArgs
    {
        private UserLookAndFeel mLookAndFeel;

        public SDMessageBoxArgs()
        {
            Text = "";
            Caption = "";
            Buttons = new DialogResult[] { DialogResult.OK };
        }

        public SDMessageBoxArgs(UserLookAndFeel lookAndFeel, IWin32Window owner, string text, string caption, DialogResult[] buttons, Icon icon, int defaultButtonIndex)
        {
            mLookAndFeel = lookAndFeel;
            Owner = owner;
            Text = text;
            Caption = caption;
            Buttons = buttons;
            Icon = icon;
            DefaultButtonIndex = defaultButtonIndex;
        }

        public IWin32Window Owner { get; set; }
        public string Text { get; set; }
        public string Caption { get; set; }
        public Icon Icon { get; set; }
        public DialogResult[] Buttons { get; set; }
        public int DefaultButtonIndex { get; set; }

        /// <summary>
        /// Null keeps the look and feel of the form.
        /// </summary>
        public UserLookAndFeel GetLookAndFeel()
        {
            return mLookAndFeel;
        }
    }
}
