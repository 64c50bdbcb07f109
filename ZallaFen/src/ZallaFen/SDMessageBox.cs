/*
 * Offers MessageBox-like Show overloads that open an SDMessageBoxForm instead. Each public
 * overload supplies the arguments it lacks (no look and feel, no owner, empty caption, OK only, no
 * icon, first button as default) and calls the private Show. That Show converts the WinForms enums
 * with GetButtons, GetIcon and GetDefaultButtonIndex into an SDMessageBoxArgs. The buttons become
 * an array of the results they return, and the default button becomes an index into that array.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace ZallaFen
{
    /// <summary>
    /// Message box of the library: every call opens an SDMessageBoxForm and returns the button
    /// clicked.
    /// </summary>
    public static class SDMessageBox
    {
        public static DialogResult Show(string text)
        {
            return Show(text, "");
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show(null, null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show(null, null, text, caption, buttons, icon, defaultButton);
        }

        /// <summary>
        /// This overload and the private one are the only ones that take an owner; it travels to
        /// the form inside the args, and every other overload passes null.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show(null, owner, text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(UserLookAndFeel lookAndFeel, string text)
        {
            return Show(lookAndFeel, null, text, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// The look and feel goes to the form through the args; overloads without one pass null,
        /// which keeps the form's own look and feel.
        /// </summary>
        public static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show(lookAndFeel, null, text, caption, buttons, icon, defaultButton);
        }

        /// <summary>
        /// Every overload ends here, and a new SDMessageBoxForm is made for each call.
        /// </summary>
        private static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            SDMessageBoxArgs args = new SDMessageBoxArgs(lookAndFeel, owner, text, caption, GetButtons(buttons), GetIcon(icon), GetDefaultButtonIndex(defaultButton));
            return new SDMessageBoxForm().ShowMessageBoxDialog(args);
        }

        /// <summary>
        /// Gives the result of each button in the order written here, e.g. YesNoCancel gives Yes,
        /// No, Cancel; OK and any value not listed give a single OK.
        /// </summary>
        private static DialogResult[] GetButtons(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    return new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore:
                    return new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.YesNoCancel:
                    return new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.YesNo:
                    return new DialogResult[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.RetryCancel:
                    return new DialogResult[] { DialogResult.Retry, DialogResult.Cancel };
                default:
                    return new DialogResult[] { DialogResult.OK };
            }
        }

        /// <summary>
        /// The system icon for the MessageBoxIcon; Hand and Stop are Error, Warning is Exclamation,
        /// Information is Asterisk.
        /// </summary>
        private static Icon GetIcon(MessageBoxIcon icon)
        {
            // None, and every value the switch does not list, gives null.
            switch (icon)
            {
                case MessageBoxIcon.Error:
                    return SystemIcons.Error;
                case MessageBoxIcon.Question:
                    return SystemIcons.Question;
                case MessageBoxIcon.Exclamation:
                    return SystemIcons.Exclamation;
                case MessageBoxIcon.Asterisk:
                    return SystemIcons.Asterisk;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gives a zero-based index into the array from GetButtons: Button2 gives 1, which with
        /// YesNo picks No; Button1 and any other value give 0.
        /// </summary>
        private static int GetDefaultButtonIndex(MessageBoxDefaultButton defaultButton)
        {
            switch (defaultButton)
            {
                case MessageBoxDefaultButton.Button2:
                    return 1;
                case MessageBoxDefaultButton.Button3:
                    return 2;
                default:
                    return 0;
            }
        }
    }
}
