/*
 * Shows a modal message box built on a DevExpress XtraForm, with German button captions, an
 * optional system icon, a size fitted to the message and an optional slide, fade or zoom opening.
 * Each Show overload either forwards to another one or builds a new box in the static _msgBox. It
 * then adds buttons to the footer, sets the focus and the icon, measures the size and calls
 * ShowDialog. The answer comes back through static state: a button's Click handler writes
 * _buttonResult from the button's caption and disposes the box, which ends ShowDialog, and the
 * calling Show then returns that field. Because _msgBox, _timer, _font and _buttonResult are
 * static, each new box replaces the state of the one before it.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using ZallaFen;

namespace ZallaFen
{
    /// <summary>
    /// Instances are made only through the private constructors, which the static Show overloads
    /// call, so callers never hold a box directly.
    /// </summary>
    public class SDMessageBoxExtended : XtraForm
    {
        /// <summary>
        /// These caps for long messages are fractions of the working area. MessageSize passes them
        /// through GetCorrectedWorkingAreaFactor, so a value set outside 0.2 to 1 is clamped before
        /// it is used.
        /// </summary>
        public static double MAX_WIDTH_FACTOR = 0.7; // 70% of desktop
        public static double MAX_HEIGHT_FACTOR = 0.9; // 90% of desktop

        private const int CS_DROPSHADOW = 0x20000;

        /// <summary>
        /// Holds the box currently being built or shown. timer_Tick, ButtonClick and the static
        /// helpers act on this field rather than on a parameter.
        /// </summary>
        private static SDMessageBoxExtended _msgBox;
        /// <summary>
        /// Drives the opening of the two animated overloads. timer_Tick stops and disposes it once
        /// the target size or opacity is reached.
        /// </summary>
        private static Timer _timer;

        private LabelControl _lblMessage;
        private PanelControl _plFooter;
        private PanelControl _plIcon;
        private PanelControl _plMessage;
        private PictureEdit _picIcon;

        // Custom data.
        private static Font _font = GlobalSettings.WinFormsDefaultFont;
        /// <summary>
        /// Each button is created at this size before it is added to the footer flow panel.
        /// </summary>
        private static Size _buttonSize = new Size(80, 20);
        /// <summary>
        /// Sets the point size of the message label and of fonts built from a name. It applies even
        /// when a Font object is passed in.
        /// </summary>
        private static float _fontSize = 9F;
        // Standard data.
        private static DialogResult _buttonResult = DialogResult.None;

        /// <summary>
        /// Frames the title and the message in the text that Ctrl+C or Ctrl+Insert copies to the
        /// clipboard.
        /// </summary>
        private static readonly string STANDARD_MESSAGEBOX_SEPARATOR_LINES = "---------------------------\n";
        private static readonly string STANDARD_MESSAGEBOX_SEPARATOR_SPACES = "   ";

        /// <summary>
        /// Hands the border painter the name of the shared static font, so the title bar uses
        /// whatever font the latest constructor stored.
        /// </summary>
        protected override DevExpress.Skins.XtraForm.FormPainter CreateFormBorderPainter()
        {
            return new XtraFormPainter(this, this.LookAndFeel, _font.Name);
        }
        /// <summary>
        /// Chosen by the animated Show overloads. Each value selects the start size or opacity, and
        /// timer_Tick applies the matching per-tick step.
        /// </summary>
        public enum AnimateStyle
        {
            SlideDown = 1,
            FadeIn = 2,
            ZoomIn = 3
        }


        #region DLL'S

        /// <summary>
        /// Win32 sound call. Each Show overload that builds a box calls it with 0, the default
        /// beep, before it creates the form; the result is ignored.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool MessageBeep(uint type);

        #endregion

        #region HELPER CONTROLS

        /// <summary>
        /// Holds the buttons inside the footer. SetButtonFocus picks the default button by its
        /// index in this panel's Controls.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel _flpButtons = new System.Windows.Forms.FlowLayoutPanel();

        #endregion

        #region OVERRIDE CREATE-PARAMS

        /// <summary>
        /// Keeps the buttons in the order the button-building methods add them. InitButtons copies
        /// them into the flow panel in this same order.
        /// </summary>
        private System.Collections.Generic.List<SimpleButton> _buttonCollection = new System.Collections.Generic.List<SimpleButton>();

        #endregion

        #region CONSTRUCTORS && INITIALIZING

        private SDMessageBoxExtended()
        {
            InitMsgBox();
        }
        /// <summary>
        /// Builds a Font from the name at _fontSize and stores it in the static _font, so the
        /// change carries over to InitButtons and to later boxes.
        /// </summary>
        private SDMessageBoxExtended(string fontname)
        {
            _font = new Font(fontname, _fontSize);
            InitMsgBox();
        }
        /// <summary>
        /// Stores the caller's Font in the static _font. Only its Name is read afterwards, by the
        /// label, the buttons and the border painter.
        /// </summary>
        private SDMessageBoxExtended(Font font)
        {
            _font = font;
            InitMsgBox();
        }

        /// <summary>
        /// Runs from every constructor after _font has been set, because the label font is built
        /// from _font.Name.
        /// </summary>
        private void InitMsgBox()
        {
            // Each box starts without an answer, so closing it without a button does not return
            // the answer of an earlier box.
            _buttonResult = DialogResult.None;
            // InitializeComponent creates _plMessage and _plFooter, so it has to run before the
            // label and the flow panel are added to them below.
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Padding = new Padding(3); // Offset
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this._lblMessage = new LabelControl();
            // Only the font name is used here, so a caller's 12 pt bold font still gives a 9 pt
            // regular label.
            this._lblMessage.Font = new Font(_font.Name, _fontSize);
            this._lblMessage.Dock = DockStyle.Fill;
            // The label fills the panel and sizes itself vertically, so the text wraps to the
            // panel width. MessageSize then chooses a form size that gives the text room.
            this._lblMessage.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this._lblMessage.Padding = new Padding(10, 10, 10, 10);
            this._plMessage.Controls.Add(_lblMessage);


            // With RightToLeft, the first button added sits at the right edge and each later one
            // goes to its left. For OK/Cancel, Cancel is added first and shows rightmost.
            this._flpButtons.FlowDirection = FlowDirection.RightToLeft;
            this._flpButtons.Dock = DockStyle.Fill;
            this._flpButtons.Padding = new Padding(10, 5, 10, 15);
            this._plFooter.Controls.Add(_flpButtons);
        }

        #endregion

        #region SHOW MESSAGEBOX METHODS

        // Basic
        public static void Show(string message)
        {
            // Show overloads without a Font or an icon end in the Font overload that hides the
            // icon panel. Overloads with an icon, an owner or a look-and-feel end in the full
            // overload that takes a topmost flag.
            Show(message, GlobalSettings.WinFormsDefaultFont);
        }
        public static void Show(string message, Font font)
        {
            Show(message, "", font);
        }
        public static void Show(string message, string title)
        {
            Show(message, title, GlobalSettings.WinFormsDefaultFont);
        }
        public static void Show(string message, string title, Font font)
        {
            Show(message, title, MessageBoxButtons.OK, font);
        }
        public static DialogResult Show(string message, string title, MessageBoxButtons buttons)
        {
            return Show(message, title, buttons, GlobalSettings.WinFormsDefaultFont);
        }
        public static DialogResult Show(string message, string title, MessageBoxButtons buttons,
                                        MessageBoxIcon icon)
        {
            // The null owner resolves to the overload that takes an owner and a default button,
            // not to one that takes a look-and-feel.
            return Show(null, message, title, buttons, icon, MessageBoxDefaultButton.Button1);
        }
        public static DialogResult Show(UserLookAndFeel lookandfeel, string message, string title, MessageBoxButtons buttons,
                                        MessageBoxIcon icon)
        {
            return Show(null, lookandfeel, message, title, buttons, icon);
        }
        public static DialogResult Show(IWin32Window owner, UserLookAndFeel lookandfeel, string message, string title, MessageBoxButtons buttons,
                                        MessageBoxIcon icon)
        {
            return Show(owner, lookandfeel, message, title, buttons, icon, MessageBoxDefaultButton.Button1);
        }
        public static DialogResult Show(IWin32Window owner, string message, string title, MessageBoxButtons buttons,
                                        MessageBoxIcon icon)
        {
            return Show(owner, message, title, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        // Own methods
        public static DialogResult Show(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon,
                                        MessageBoxDefaultButton defaultbutton)
        {
            return Show(null, message, title, buttons, icon, defaultbutton);
        }
        public static DialogResult Show(IWin32Window owner, string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon,
                                      MessageBoxDefaultButton defaultbutton)
        {
            return Show(owner, null, message, title, buttons, icon, defaultbutton);
        }
        public static DialogResult Show(IWin32Window owner, UserLookAndFeel lookandfeel, string message, string title,
                                        MessageBoxButtons buttons, MessageBoxIcon icon,
                                        MessageBoxDefaultButton defaultbutton)
        {
            return Show(owner, lookandfeel, message, title, buttons, icon, defaultbutton, false);
        }
        /// <summary>
        /// The order of steps matters. SetButtonFocus needs the buttons from InitButtons, and
        /// MessageSize needs the final form before ShowDialog blocks until a button disposes the
        /// box.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, UserLookAndFeel lookandfeel, string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon,
                                      MessageBoxDefaultButton defaultbutton, bool topmost)
        {
            MessageBeep(0);

            // The font comes from the global default name, so this path cannot take a caller's
            // font.
            _msgBox = new SDMessageBoxExtended(GlobalSettings.WinFormsDefaultFontName);
            // Without a look-and-feel the box keeps its own skin. Otherwise it copies only the
            // active skin name.
            if (lookandfeel != null) _msgBox.LookAndFeel.SetSkinStyle(lookandfeel.ActiveSkinName);
            _msgBox._lblMessage.Text = message;
            _msgBox.Text = title;
            _msgBox.TopMost = topmost;

            SetOwner(owner);

            InitButtons(buttons);
            SetButtonFocus(defaultbutton);
            InitIcon(icon);

            // Size is the outer size and ClientSize the inner one. Their difference is the border
            // and title bar, which MessageSize adds to the measured text.
            _msgBox.Size = MessageSize(message, _msgBox.Size, _msgBox.ClientSize);

            // ShowDialog's own return value is not used. The answer is _buttonResult, which stays
            // None when the box is closed from the title bar.
            _msgBox.ShowDialog(owner);

            return _buttonResult;
        }

        /// <summary>
        /// Uses the caller's font for the label and the buttons. It does not call SetButtonFocus,
        /// so the form's own ActiveControl handling decides the focus.
        /// </summary>
        public static DialogResult Show(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon, Font font)
        {
            MessageBeep(0);

            _msgBox = new SDMessageBoxExtended(font);
            _msgBox._lblMessage.Text = message;
            _msgBox.Text = title;

            SetOwner(null);

            InitButtons(buttons);
            InitIcon(icon);
            _msgBox.Size = MessageSize(message, _msgBox.Size, _msgBox.ClientSize);

            _msgBox.ShowDialog();

            return _buttonResult;
        }

        public static DialogResult Show(string message, string title, MessageBoxButtons buttons, Font font,
                                        bool topmost)
        {
            MessageBeep(0);

            _msgBox = new SDMessageBoxExtended(font);
            _msgBox._lblMessage.Text = message;
            _msgBox.TopMost = topmost;
            _msgBox.Text = title;
            // With the icon panel hidden, the fill-docked message panel also takes the icon
            // panel's 60 pixels. Every path into this overload shows no icon.
            _msgBox._plIcon.Hide();

            SetOwner(null);

            InitButtons(buttons);
            _msgBox.Size = MessageSize(message, _msgBox.Size, _msgBox.ClientSize);

            _msgBox.ShowDialog();

            return _buttonResult;
        }

        public static DialogResult Show(string message, string title, MessageBoxButtons buttons, Font font)
        {
            return Show(message, title, buttons, font, false);
        }

        /// <summary>
        /// The box is sized and set to its start state, and a timer is started before ShowDialog.
        /// The modal loop of ShowDialog then processes the timer's ticks.
        /// </summary>
        public static DialogResult Show(string message, string title, MessageBoxButtons buttons,
                                          MessageBoxIcon icon, AnimateStyle style)
        {
            MessageBeep(0);

            _msgBox = new SDMessageBoxExtended(GlobalSettings.WinFormsDefaultFontName);
            _msgBox._lblMessage.Text = message;
            _msgBox.Text = title;

            SetOwner(null);

            InitButtons(buttons);
            SetButtonFocus(MessageBoxDefaultButton.Button1);
            InitIcon(icon);


            // This is a Windows Forms timer, so Tick runs on the UI thread inside the modal loop.
            _timer = new Timer();

            Size size = MessageSize(message, _msgBox.Size, _msgBox.ClientSize);
            // Height goes to zero only after the size is measured, so the form does not appear at
            // full size before the animation sets its start size.
            _msgBox.Height = 0;
            switch (style)
            {
                // SlideDown keeps the final width and grows the height from zero.
                case AnimateStyle.SlideDown:
                    _msgBox.Size = new Size(size.Width, 0);
                    _timer.Interval = 1;
                    _timer.Tag = new SDMessageBoxAnimated(size, style);
                    break;
                // FadeIn starts at full size but fully transparent. Steps of 0.1 every 20 ms take
                // about ten ticks.
                case AnimateStyle.FadeIn:
                    _msgBox.Size = size;
                    _msgBox.Opacity = 0D;
                    _timer.Interval = 20;
                    _timer.Tag = new SDMessageBoxAnimated(size, style);
                    break;
                // ZoomIn starts 100 pixels larger in each direction and shrinks toward the
                // measured size.
                case AnimateStyle.ZoomIn:
                    _msgBox.Size = new Size(size.Width + 100, size.Height + 100);
                    _timer.Tag = new SDMessageBoxAnimated(size, style);
                    _timer.Interval = 1;
                    break;
            }
            _timer.Tick += timer_Tick;
            _timer.Start();
            _msgBox.ShowDialog();

            return _buttonResult;
        }

        public static DialogResult Show(string message, string title, MessageBoxButtons buttons,
                                          MessageBoxIcon icon, AnimateStyle style,
                                          Font font)
        {
            MessageBeep(0);

            _msgBox = new SDMessageBoxExtended(font);
            _msgBox._lblMessage.Text = message;
            _msgBox.Text = title;

            SetOwner(null);

            InitButtons(buttons);
            SetButtonFocus(MessageBoxDefaultButton.Button1);
            InitIcon(icon);

            _timer = new Timer();

            Size size = MessageSize(message, _msgBox.Size, _msgBox.ClientSize);
            // As in the overload above, the height is set to zero only after measuring, and then
            // the style sets the start state.
            _msgBox.Height = 0;
            switch (style)
            {
                case AnimateStyle.SlideDown:
                    _msgBox.Size = new Size(size.Width, 0);
                    _timer.Interval = 1;
                    _timer.Tag = new SDMessageBoxAnimated(size, style);
                    break;
                case AnimateStyle.FadeIn:
                    _msgBox.Size = size;
                    _msgBox.Opacity = 0D;
                    _timer.Interval = 20;
                    _timer.Tag = new SDMessageBoxAnimated(size, style);
                    break;
                case AnimateStyle.ZoomIn:
                    _msgBox.Size = new Size(size.Width + 100, size.Height + 100);
                    _timer.Tag = new SDMessageBoxAnimated(size, style);
                    _timer.Interval = 1;
                    break;
            }
            _timer.Tick += timer_Tick;
            _timer.Start();
            _msgBox.ShowDialog();

            return _buttonResult;
        }

        /// <summary>
        /// Both animated overloads use this handler. The Tag carries the target size and style,
        /// while stopping goes through the static _timer, which is the same timer that raised the
        /// tick.
        /// </summary>
        private static void timer_Tick(object sender, EventArgs e)
        {
            Timer timer = (Timer)sender;
            SDMessageBoxAnimated t = (SDMessageBoxAnimated)timer.Tag;
            switch (t.Style)
            {
                case AnimateStyle.SlideDown:
                    // The height grows in 17 pixel steps until it reaches the target, so it can
                    // end above it: a target of 150 goes 0, 17 and on to 136, then 153, and stops
                    // there.
                    if (_msgBox.Height < t.FormSize.Height)
                    {
                        _msgBox.Height += 17;
                        _msgBox.Invalidate();
                    }
                    else
                    {
                        _timer.Stop();
                        _timer.Dispose();
                    }
                    break;
                case AnimateStyle.FadeIn:
                    if (_msgBox.Opacity < 1D)
                    {
                        _msgBox.Opacity += 0.1;
                        _msgBox.Invalidate();
                    }
                    else
                    {
                        _timer.Stop();
                        _timer.Dispose();
                    }
                    break;
                case AnimateStyle.ZoomIn:
                    // Width and height shrink on their own, so a side already at its target stays
                    // put while the other keeps shrinking. Once both are there, the timer ends.
                    if (_msgBox.Width > t.FormSize.Width)
                    {
                        // With a 100 pixel start excess and 17 pixel steps, six ticks take each
                        // side from target plus 100 to target minus 2, where it stops.
                        _msgBox.Width -= 17;
                        _msgBox.Invalidate();
                    }
                    if (_msgBox.Height > t.FormSize.Height)
                    {
                        _msgBox.Height -= 17;
                        _msgBox.Invalidate();
                    }
                    if (_msgBox.Width <= t.FormSize.Width && _msgBox.Height <= t.FormSize.Height)
                    {
                        _timer.Stop();
                        _timer.Dispose();
                    }
                    break;
            }
        }


        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Must run before SetButtonFocus, which chooses among the panel controls added here.
        /// Buttons get an 8 pt font built from the shared font name, whatever _fontSize is.
        /// </summary>
        private static void InitButtons(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    _msgBox.InitCancelRetryIgnoreButtons();
                    break;
                case MessageBoxButtons.OK:
                    _msgBox.InitOKButton();
                    break;
                case MessageBoxButtons.OKCancel:
                    _msgBox.InitOKCancelButtons();
                    break;
                case MessageBoxButtons.RetryCancel:
                    _msgBox.InitRetryCancelButtons();
                    break;
                case MessageBoxButtons.YesNo:
                    _msgBox.InitYesNoButtons();
                    break;
                case MessageBoxButtons.YesNoCancel:
                    _msgBox.InitYesNoCancelButtons();
                    break;
            }
            foreach (var button in _msgBox._buttonCollection)
            {
                button.Font = new Font(_font.Name, 8);
                button.Padding = new Padding(5);
                _msgBox._flpButtons.Controls.Add(button);
            }
        }
        /// <summary>
        /// Passes the box and the owner, which may be null, to the window helper. The Font
        /// overloads and the animated overloads pass null.
        /// </summary>
        private static void SetOwner(IWin32Window owner)
        {
            ZallaFen.RoutinesWin32.Window.SetOwnerWindow(_msgBox, owner);
        }
        /// <summary>
        /// Buttons sit right to left, so index Count-1 is the leftmost. For Yes/No/Cancel, Button1
        /// focuses Yes, Button2 the middle No at Count-2, and Button3 the rightmost Cancel at index
        /// 0. For OK/Cancel, Button2 gives Cancel at index 0.
        /// </summary>
        private static void SetButtonFocus(MessageBoxDefaultButton defaultbuttons)
        {
            switch (defaultbuttons)
            {
                case MessageBoxDefaultButton.Button1:
                    _msgBox.ActiveControl = _msgBox._flpButtons.Controls[_msgBox._flpButtons.Controls.Count - 1];
                    break;
                case MessageBoxDefaultButton.Button2:
                    if (_msgBox._flpButtons.Controls.Count > 1)
                    {
                        if (_msgBox._flpButtons.Controls.Count == 2)
                        {
                            _msgBox.ActiveControl = _msgBox._flpButtons.Controls[0];
                        }
                        else
                        {
                            _msgBox.ActiveControl = _msgBox._flpButtons.Controls[_msgBox._flpButtons.Controls.Count - 2];
                        }
                    }
                    else
                    {
                        // With a single button there is only one choice, so Button2 falls back to
                        // it.
                        _msgBox.ActiveControl = _msgBox._flpButtons.Controls[0];
                    }
                    break;
                case MessageBoxDefaultButton.Button3:
                    _msgBox.ActiveControl = _msgBox._flpButtons.Controls[0];
                    break;
            }
        }
        /// <summary>
        /// MessageBoxIcon names share values, so Information lands in the Asterisk case, Warning in
        /// Exclamation, and Hand or Stop in Error. None leaves the picture empty while its panel
        /// stays visible.
        /// </summary>
        private static void InitIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Asterisk:
                    _msgBox._picIcon.Image = AlneZo.GraphicsHelper.BitmapFromIcon(SystemIcons.Asterisk);
                    break;
                case MessageBoxIcon.Error:
                    _msgBox._picIcon.Image = AlneZo.GraphicsHelper.BitmapFromIcon(SystemIcons.Error);
                    break;
                case MessageBoxIcon.Exclamation:
                    _msgBox._picIcon.Image = AlneZo.GraphicsHelper.BitmapFromIcon(SystemIcons.Exclamation);
                    break;
                case MessageBoxIcon.Question:
                    _msgBox._picIcon.Image = AlneZo.GraphicsHelper.BitmapFromIcon(SystemIcons.Question);
                    break;
            }
        }

        /// <summary>
        /// ButtonClick maps the caption back to a DialogResult, so each caption here has to match
        /// its case there exactly. Because they are added Cancel, Retry, Ignore, Ignore shows
        /// leftmost.
        /// </summary>
        private void InitCancelRetryIgnoreButtons()
        {
            var btnCancel = new SimpleButton();
            btnCancel.Size = _buttonSize;
            btnCancel.Text = @"Abbrechen";
            btnCancel.Click += ButtonClick;

            var btnRetry = new SimpleButton();
            btnRetry.Size = _buttonSize;
            btnRetry.Text = @"Wiederholen";
            btnRetry.Click += ButtonClick;

            var btnIgnore = new SimpleButton();
            btnIgnore.Size = _buttonSize;
            btnIgnore.Text = @"Ignorieren";
            btnIgnore.Click += ButtonClick;

            _buttonCollection.Add(btnCancel);
            _buttonCollection.Add(btnRetry);
            _buttonCollection.Add(btnIgnore);
        }
        private void InitOKButton()
        {
            var btnOK = new SimpleButton();
            btnOK.Size = _buttonSize;
            btnOK.Text = @"OK";
            btnOK.Click += ButtonClick;

            _buttonCollection.Add(btnOK);
        }
        /// <summary>
        /// Cancel is added before OK, so OK shows to the left of Cancel and is the Button1 default.
        /// </summary>
        private void InitOKCancelButtons()
        {
            var btnOK = new SimpleButton();
            btnOK.Size = _buttonSize;
            btnOK.Text = @"OK";
            btnOK.Click += ButtonClick;

            var btnCancel = new SimpleButton();
            btnCancel.Size = _buttonSize;
            btnCancel.Text = @"Abbrechen";
            btnCancel.Click += ButtonClick;

            _buttonCollection.Add(btnCancel);
            _buttonCollection.Add(btnOK);
        }
        private void InitRetryCancelButtons()
        {
            var btnRetry = new SimpleButton();
            btnRetry.Size = _buttonSize;
            btnRetry.Text = @"Wiederholen";
            btnRetry.Click += ButtonClick;

            var btnCancel = new SimpleButton();
            btnCancel.Size = _buttonSize;
            btnCancel.Text = @"Abbrechen";
            btnCancel.Click += ButtonClick;

            _buttonCollection.Add(btnCancel);
            _buttonCollection.Add(btnRetry);
        }
        /// <summary>
        /// No is added before Yes, so Yes shows leftmost and is the Button1 default.
        /// </summary>
        private void InitYesNoButtons()
        {
            var btnYes = new SimpleButton();
            btnYes.Size = _buttonSize;
            btnYes.Text = @"Ja";
            btnYes.Click += ButtonClick;

            var btnNo = new SimpleButton();
            btnNo.Size = _buttonSize;
            btnNo.Text = @"Nein";
            btnNo.Click += ButtonClick;

            _buttonCollection.Add(btnNo);
            _buttonCollection.Add(btnYes);
        }
        private void InitYesNoCancelButtons()
        {
            var btnYes = new SimpleButton();
            btnYes.Size = _buttonSize;
            btnYes.Text = @"Ja";
            btnYes.Click += ButtonClick;

            var btnNo = new SimpleButton();
            btnNo.Size = _buttonSize;
            btnNo.Text = @"Nein";
            btnNo.Click += ButtonClick;

            var btnCancel = new SimpleButton();
            btnCancel.Size = _buttonSize;
            btnCancel.Text = @"Abbrechen";
            btnCancel.Click += ButtonClick;

            _buttonCollection.Add(btnCancel);
            _buttonCollection.Add(btnNo);
            _buttonCollection.Add(btnYes);
        }

        /// <summary>
        /// Maps the clicked button's caption to _buttonResult, then disposes the box. Disposing
        /// closes the form and returns control from ShowDialog to the Show call that reads the
        /// field.
        /// </summary>
        private static void ButtonClick(object sender, EventArgs e)
        {
            SimpleButton btn = (SimpleButton)sender;

            switch (btn.Text)
            {
                case @"Wiederholen":
                    _buttonResult = DialogResult.Retry;
                    break;
                case @"Ignorieren":
                    _buttonResult = DialogResult.Ignore;
                    break;
                case @"OK":
                    _buttonResult = DialogResult.OK;
                    break;
                case @"Abbrechen":
                    _buttonResult = DialogResult.Cancel;
                    break;
                case @"Ja":
                    _buttonResult = DialogResult.Yes;
                    break;
                case @"Nein":
                    _buttonResult = DialogResult.No;
                    break;
            }
            _msgBox.Dispose();
        }


        // Paint current appearance
        private AppearanceObject GetPaintAppearance()
        {
            // Combines the form's appearance with its defaults, then sets wrapping, top alignment
            // and a trailing ellipsis for text drawn with it.
            AppearanceObject obj = new AppearanceObject(this.Appearance, this.DefaultAppearance);
            obj.TextOptions.WordWrap = WordWrap.Wrap;
            obj.TextOptions.VAlignment = VertAlignment.Top;
            obj.TextOptions.Trimming = Trimming.EllipsisCharacter;
            return obj;
        }

        // Returns valid working area factor value (Begin 20 % AND End 100 %)
        private static double GetCorrectedWorkingAreaFactor(double workingAreaFactor)
        {
            // For example, 0.05 becomes 0.2, 1.5 becomes 1, and 0.7 passes through unchanged.
            if (workingAreaFactor < 0.2)
            {
                return 0.2;
            }
            else if (workingAreaFactor > 1)
            {
                return 1;
            }
            else
            {
                return workingAreaFactor;
            }
        }

        // Get rows by string
        private static string[] GetStringRows(string message)
        {
            // Null or empty input gives null rather than an empty array. The split is on '\n'
            // alone, so \r\n text leaves a trailing \r on each row, and a final newline gives an
            // empty last row.
            if (string.IsNullOrEmpty(message))
            {
                return null;
            }
            string[] messageRows = message.Split(new[] { '\n' });
            return messageRows;
        }

        /// <summary>
        /// Expects a non-null message, since its Length is read. Messages under 150 characters only
        /// grow the form: its width grows when the measured text is wider, its height only in the
        /// range checked below. Longer messages are held to the working-area caps, and text past
        /// the width cap is measured again, wrapped at that width.
        /// </summary>
        private static Size MessageSize(string message, Size defaultSize, Size innerSize)
        {
            Graphics g = _msgBox.CreateGraphics();
            int width = defaultSize.Width;
            int height = defaultSize.Height;
            // For a 1920 by 1040 working area and the default factors, the cap is 1344 by 936.
            Size maxsize = new Size(Convert.ToInt32(System.Windows.Forms.SystemInformation.WorkingArea.Width * GetCorrectedWorkingAreaFactor(MAX_WIDTH_FACTOR)),
                                                            Convert.ToInt32(System.Windows.Forms.SystemInformation.WorkingArea.Height * GetCorrectedWorkingAreaFactor(MAX_HEIGHT_FACTOR)));
            // The label's own font is the one built from _font.Name at _fontSize.
            SizeF messageSize = g.MeasureString(message, _msgBox._lblMessage.Font);
            g.Dispose();
            if (message.Length < 150)
            {
                if ((int)messageSize.Width > width)
                {
                    // For example, if the form is 16 pixels wider than its client area and the
                    // text is 400 pixels wide, the width becomes 400 + 70 + 16 = 486.
                    width = ((int)messageSize.Width) + 70 + (defaultSize.Width - innerSize.Width);
                }
                // The height changes only for text taller than 45 pixels and shorter than the
                // current height. For example, 60 pixels of text gives 180.
                if (((int)messageSize.Height < height) && messageSize.Height > 45)
                {
                    height = 120 + (int)messageSize.Height;
                }
            }
            else
            {
                // Long text is also measured unwrapped, so this width follows the longest line
                // plus the same 70 pixel margin and the chrome.
                width = ((int)messageSize.Width) + 70 + (defaultSize.Width - innerSize.Width);
                if (width > maxsize.Width)
                {
                    width = maxsize.Width;
                    // The height here is measured with the global default font, not the label
                    // font, wrapped at the capped width.
                    height = System.Windows.Forms.TextRenderer.MeasureText(message, GlobalSettings.WinFormsDefaultFont, new Size(width, 0), System.Windows.Forms.TextFormatFlags.TextBoxControl | System.Windows.Forms.TextFormatFlags.WordBreak).Height;
                    height += 120 + (defaultSize.Height - innerSize.Height);
                }
                else
                {
                    height = ((int)messageSize.Height) + 80 + (defaultSize.Height - innerSize.Height);
                }
                // The height cap applies only to long messages; the short-message branch above is
                // not limited by it.
                if (height > maxsize.Height)
                {
                    height = maxsize.Height;
                }
            }
            return new Size(width, height);
        }

        /// <summary>
        /// Activates the box when it becomes visible without focus, so the default button and the
        /// copy shortcut receive keys.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible == true && this.ContainsFocus == false)
            {
                this.Activate();
            }
        }

        #endregion

        /// <summary>
        /// Builds the layout: a 40 pixel footer docked at the bottom, a 60 pixel icon panel docked
        /// left with a stretched 36 by 36 picture, and a message panel that fills the rest of a 314
        /// by 105 client area. The footer is added last, so it docks first and spans the full
        /// width; the icon panel and the fill panel then take what remains. KeyPreview lets the
        /// form see key presses before the focused button does.
        /// </summary>
        private void InitializeComponent()
        {
            this._plFooter = new DevExpress.XtraEditors.PanelControl();
            this._plIcon = new DevExpress.XtraEditors.PanelControl();
            this._picIcon = new DevExpress.XtraEditors.PictureEdit();
            this._plMessage = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this._plFooter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._plIcon)).BeginInit();
            this._plIcon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picIcon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._plMessage)).BeginInit();
            this.SuspendLayout();
            // 
            // _plFooter
            // 
            this._plFooter.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._plFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._plFooter.Location = new System.Drawing.Point(0, 65);
            this._plFooter.Name = "_plFooter";
            this._plFooter.Size = new System.Drawing.Size(314, 40);
            this._plFooter.TabIndex = 0;
            // 
            // _plIcon
            // 
            this._plIcon.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._plIcon.Controls.Add(this._picIcon);
            this._plIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this._plIcon.Location = new System.Drawing.Point(0, 0);
            this._plIcon.Name = "_plIcon";
            this._plIcon.Size = new System.Drawing.Size(60, 65);
            this._plIcon.TabIndex = 1;
            // 
            // _picIcon
            // 
            this._picIcon.Location = new System.Drawing.Point(14, 16);
            this._picIcon.Name = "_picIcon";
            this._picIcon.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._picIcon.Properties.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this._picIcon.Properties.Appearance.Options.UseBackColor = true;
            this._picIcon.Properties.Appearance.Options.UseBorderColor = true;
            this._picIcon.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._picIcon.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this._picIcon.Size = new System.Drawing.Size(36, 36);
            this._picIcon.TabIndex = 0;
            // 
            // _plMessage
            // 
            this._plMessage.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._plMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this._plMessage.Location = new System.Drawing.Point(60, 0);
            this._plMessage.Name = "_plMessage";
            this._plMessage.Size = new System.Drawing.Size(254, 65);
            this._plMessage.TabIndex = 2;
            // 
            // SDMessageBoxExtended
            // 
            this.ClientSize = new System.Drawing.Size(314, 105);
            this.Controls.Add(this._plMessage);
            this.Controls.Add(this._plIcon);
            this.Controls.Add(this._plFooter);
            this.Name = "SDMessageBoxExtended";
            this.KeyPreview = true;
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SDMessageBox_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this._plFooter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._plIcon)).EndInit();
            this._plIcon.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._picIcon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._plMessage)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Copies the title and the message to the clipboard, each followed by a newline and framed
        /// by separator lines. Passing true to SetDataObject keeps the text on the clipboard after
        /// the application exits.
        /// </summary>
        private void SDMessageBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                // The single bar is a non-short-circuit OR. Both sides are plain comparisons, so
                // the result is the same as with ||.
                if (e.KeyCode == Keys.C| e.KeyCode == Keys.Insert)
                {
                    string clipboardString = STANDARD_MESSAGEBOX_SEPARATOR_LINES +
                                             this.Text + Environment.NewLine +
                                             STANDARD_MESSAGEBOX_SEPARATOR_LINES +
                                             _lblMessage.Text + Environment.NewLine +
                                             STANDARD_MESSAGEBOX_SEPARATOR_LINES;
                    System.Windows.Forms.Clipboard.SetDataObject(clipboardString, true);
                }
            }
        }
    }
}
