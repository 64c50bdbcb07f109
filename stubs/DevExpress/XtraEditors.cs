// Stand-in for the DevExpress editors (DevExpress is not served by any registry): each control is
// the matching System.Windows.Forms control with the members this product calls.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins.XtraForm;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        private FormPainter mFormPainter;

        public XtraForm()
        {
            LookAndFeel = new UserLookAndFeel(this);
            Appearance = new AppearanceObject(this);
        }

        public UserLookAndFeel LookAndFeel { get; private set; }
        public AppearanceObject Appearance { get; private set; }

        protected AppearanceObject DefaultAppearance
        {
            get { return new AppearanceObject { Font = Font, ForeColor = ForeColor }; }
        }

        /// <summary>
        /// The frame is the window manager's, so no skin painter draws it.
        /// </summary>
        protected bool IsCustomPainter
        {
            get { return false; }
        }

        protected FormPainter FormPainter
        {
            get { return mFormPainter ?? (mFormPainter = CreateFormBorderPainter()); }
        }

        protected virtual FormPainter CreateFormBorderPainter()
        {
            return new FormPainter(this, LookAndFeel);
        }

        protected virtual bool AllowSkinForEmptyText
        {
            get { return false; }
        }

        /// <summary>
        /// Windows turns F1 into a help request; Mono's X11 driver does not, so the form does.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                OnHelpRequested(new HelpEventArgs(MousePosition));
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Windows keeps a form at least as tall as its frame; Mono lets the client area go
        /// below zero, which X takes as a window over 65000 pixels tall.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, System.Math.Max(height, Height - ClientSize.Height), specified);
        }
    }

    public static class XtraMessageBox
    {
        public static bool AllowCustomLookAndFeel { get; set; }
    }

    /// <summary>
    /// The Properties of an editor; it hands its settings on to the control it belongs to.
    /// </summary>
    public class EditorProperties : ISupportInitialize
    {
        private readonly Control mOwner;
        private PictureSizeMode mSizeMode;

        public EditorProperties(Control owner)
        {
            mOwner = owner;
            Appearance = new AppearanceObject(owner);
        }

        public AppearanceObject Appearance { get; private set; }
        public BorderStyles BorderStyle { get; set; }

        public PictureSizeMode SizeMode
        {
            get { return mSizeMode; }
            set
            {
                mSizeMode = value;
                ((PictureBox)mOwner).SizeMode = value == PictureSizeMode.Stretch ? PictureBoxSizeMode.StretchImage : value == PictureSizeMode.Zoom ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.Normal;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            LookAndFeel = new UserLookAndFeel(this);
        }

        public UserLookAndFeel LookAndFeel { get; private set; }
        public SuperToolTip SuperTip { get; set; }

        public Size CalcBestSize()
        {
            return GetPreferredSize(Size.Empty);
        }
    }

    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new EditorProperties(this);
        }

        public EditorProperties Properties { get; private set; }
    }

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        public int ItemCount
        {
            get { return Items.Count; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public enum LabelAutoSizeMode { Default, Horizontal, Vertical, None }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode mAutoSizeMode;

        public LabelControl()
        {
            Appearance = new AppearanceObject(this);
            AutoSize = true;
        }

        public AppearanceObject Appearance { get; private set; }

        /// <summary>
        /// Only Horizontal and Default grow the label with its text; Vertical keeps its width and
        /// wraps.
        /// </summary>
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return mAutoSizeMode; }
            set
            {
                mAutoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
            }
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; }
            set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class PictureEdit : PictureBox
    {
        public PictureEdit()
        {
            Properties = new EditorProperties(this);
        }

        public EditorProperties Properties { get; private set; }
    }

    public class MarqueeProgressBarControl : ProgressBar
    {
        public MarqueeProgressBarControl()
        {
            Style = ProgressBarStyle.Marquee;
            Properties = new EditorProperties(this);
        }

        public EditorProperties Properties { get; private set; }
        public object EditValue { get; set; }
    }
}
