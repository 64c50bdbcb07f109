/*
 * A skinned dialog shows an optional icon, wrapped message text and a row of buttons taken from an
 * SDMessageBoxArgs, and returns the DialogResult the user picks. The public ShowMessageBoxDialog
 * stores the args. The private overload then applies the look and feel, resolves an owner window,
 * and calls CreateButtons, CalcIconBounds, CalcMessageBounds and CalcFinalSizes in that order,
 * because each later step reads the buttons array or a rectangle set by an earlier one. OnPaint
 * draws into the two stored rectangles. The form disposes itself once ShowDialog returns, so each
 * instance shows one dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Skins;
using DevExpress.Skins.XtraForm;
using ZallaFen;

using System.Security.Cryptography;



namespace ZallaFen
{
	public class SDMessageBoxForm : XtraForm
	{
		/// <summary>
		/// Gap in pixels used for every margin: around the form edges, between icon and text, and
		/// between buttons.
		/// </summary>
		private const int Spacing = 12;
	    private SDMessageBoxArgs message;
	    private SimpleButton[] buttons;
	    private Rectangle iconRectangle;
	    private Rectangle messageRectangle;
		public SDMessageBoxForm()
	    {
			// Lets OnKeyPress see Ctrl+C even while a button has focus.
			this.KeyPreview = true;
            message = new SDMessageBoxArgs();
	    }
	    protected internal SDMessageBoxArgs Message 
	    {
	        get { return message; }
	        set { message = value; }
	    }
	    protected override FormPainter CreateFormBorderPainter()
	    {
	        return new XtraFormPainter(this, LookAndFeel, GlobalSettings.WinFormsDefaultFontName);
	    }
	    /// <summary>
	    /// Returning true keeps the skin applied even when the caption is empty.
	    /// </summary>
	    protected override bool AllowSkinForEmptyText
	    {
	        get { return true; }
	    }
	    /// <summary>
	    /// Known results get localized button text. Any other value gets its enum name with a
	    /// leading '&amp;', which makes its first letter the access key.
	    /// </summary>
	    protected virtual string GetButtonText(DialogResult target)
	    {
	        switch (target)
	        {
				case DialogResult.Abort:
					return Localizer.Active.GetLocalizedString(StringId.XtraMessageBoxAbortButtonText);
				case DialogResult.Cancel:
					return Localizer.Active.GetLocalizedString(StringId.XtraMessageBoxCancelButtonText);
				case DialogResult.Ignore:
					return Localizer.Active.GetLocalizedString(StringId.XtraMessageBoxIgnoreButtonText);
				case DialogResult.No:
					return Localizer.Active.GetLocalizedString(StringId.XtraMessageBoxNoButtonText);
				case DialogResult.OK:
					return Localizer.Active.GetLocalizedString(StringId.XtraMessageBoxOkButtonText);
				case DialogResult.Retry:
					return Localizer.Active.GetLocalizedString(StringId.XtraMessageBoxRetryButtonText);
				case DialogResult.Yes:
					return Localizer.Active.GetLocalizedString(StringId.XtraMessageBoxYesButtonText);
				default:
					return '&' + target.ToString();
	        }
	    }
	    public DialogResult ShowMessageBoxDialog(SDMessageBoxArgs message)
	    {
	        this.message = message;
	        return ShowMessageBoxDialog();
	    }
	    private void CalcIconBounds()
	    {
	        // The icon sits at (12, 12). With no icon the size is zero, so later layout steps
	        // treat it as absent.
	        if (Message.Icon != null)
	        {
                iconRectangle = new Rectangle(Spacing, Spacing, Message.Icon.Width, Message.Icon.Height);
	        }
	        else
	        {
                iconRectangle = new Rectangle(Spacing, Spacing, 0, 0);
	        }
	    }
	    private Size GetBordersSizes()
	    {
	        if (IsCustomPainter)
	        {
	            SkinPaddingEdges p = FormPainter.Margins;
	            return new Size(p.Left + p.Right, p.Top + p.Bottom);
	        }
	        return new Size(2 * SystemInformation.FixedFrameBorderSize.Width, 2 * SystemInformation.FixedFrameBorderSize.Height + SystemInformation.CaptionHeight);
	    }
	    private void CalcMessageBounds()
	    {
	        int y = Spacing;
            // x is the left edge of the text. With a 32 px icon it is 12 + 32 + 12 = 56; without
            // an icon it is 12.
            int x = Message.Icon == null ? Spacing : iconRectangle.Left + iconRectangle.Width + Spacing;
			int w, h;
	        // Width left for text between the text's left edge and the right margin. Example: 1920
	        // px work area, 16 px borders, x = 56 gives 1920 - 16 - 12 - 56 = 1836.
	        int availableWidth = (MaximumSize.Width > 0 ? MaximumSize.Width : SystemInformation.WorkingArea.Width) - GetBordersSizes().Width - Spacing - x;
			// Keeps at least 10 px so text measuring never gets a zero or negative width.
			if (availableWidth < 10)
	        {
	            availableWidth = 10;
	        }
	        GraphicsInfo gi = new GraphicsInfo();
			// Gets a temporary Graphics for measuring only; it is released right after.
			gi.AddGraphics(null);
	        SizeF sz = GetPaintAppearance().CalcTextSize(gi.Graphics, Message.Text, availableWidth);
	        gi.ReleaseGraphics();
	        w = (int)Math.Ceiling(sz.Width);
	        // Reads buttons[0].Height, so CreateButtons must already have run.
	        int availableHeight = (MaximumSize.Height > 0 ? MaximumSize.Height : SystemInformation.WorkingArea.Height) - Spacing - buttons[0].Height - Spacing - y - GetBordersSizes().Height;
			if (availableHeight < 10)
	        {
	            availableHeight = 10;
	        }
	        h = (int)Math.Ceiling(sz.Height);
	        // Text taller than the space left is cut to fit. GetPaintAppearance trims the overflow
	        // with an ellipsis.
	        if (h > availableHeight)
	        {
	            h = availableHeight;
	        }
            messageRectangle = new Rectangle(x, y, w, h);
	    }
	    private void CreateButtons()
	    {
	        // Throws on a null or empty button list.
	        if (Message.Buttons == null || Message.Buttons.Length <= 0)
	        {
	            throw new ArgumentException("At least one button must be specified", "buttons");
	        }
	        buttons = new SimpleButton[Message.Buttons.Length];
			for (int i = 0; i < buttons.Length; i++)
	        {
	            // Creation starts at DefaultButtonIndex and wraps, so the default button is added
	            // to Controls first. Each button still lands in its own slot of the array.
	            // Example: 3 buttons with default 1 are created in the order 1, 2, 0.
	            int index = (Message.DefaultButtonIndex + i) % buttons.Length;
	            SimpleButton button = new SimpleButton();
	            button.LookAndFeel.Assign(LookAndFeel);
                buttons[index] = button;
	            button.DialogResult = Message.Buttons[index];
				if (button.DialogResult == DialogResult.None)
				{
					// A None button would give no usable result, so it is rejected outright.
					throw new ArgumentException("The 'DialogResult.None' button cannot be specified", "buttons");
				}
				if (button.DialogResult == DialogResult.Cancel)
				{
					// Binding Cancel here lets Esc pick it.
					CancelButton = button;
				}
				button.Text = GetButtonText(button.DialogResult);
				button.Font = FontHelper.GetFontFromFont(button.Font, GlobalSettings.WinFormsDefaultFontName);
				int w = button.CalcBestSize().Width;
				// Buttons only grow to fit their text and never shrink below their default width.
				if (w > button.Width)
				{
					button.Width = w;
				}
				Controls.Add(button);
			}
			if (buttons.Length == 1)
			{
				// A single button also acts as the cancel button, so Esc closes the dialog with
				// it.
				CancelButton = buttons[0];
			}
			if (CancelButton == null)
			{
				// With no cancel button the close box is hidden. Together with OnClosing, the user
				// must then click one of the buttons.
				ControlBox = false;
			}
		}
	    private Font GetCaptionFont()
	    {
	        if (IsCustomPainter)
	        {
	            // The clone gives CalcFinalSizes its own Font, which it disposes in its finally
	            // block.
	            return FontHelper.GetFontFromFont((Font)new AppearanceObject(FormPainter.GetDefaultAppearance()).Font.Clone(), GlobalSettings.WinFormsDefaultFontName);
	        }
	        return ControlUtils.GetCaptionFont();
	    }
	    private int GetCloseButtonWidth()
	    {
	        if (IsCustomPainter)
	        {
			    return new FormCaptionButtonSkinPainter(FormPainter).CalcObjectMinBounds(
				    new FormCaptionButton(FormCaptionButtonKind.Close)).Width;
	        }
	        return SystemInformation.CaptionButtonSize.Width;
	    }
	    private void CalcFinalSizes()
	    {
	        // Button widths plus one gap between each pair. Example: three 75 px buttons give 75 +
	        // 12 + 75 + 12 + 75 = 249.
	        int buttonsWidth = 0;
	        foreach (SimpleButton button in buttons)
	        {
	            if (buttonsWidth != 0)
	            {
	                buttonsWidth += Spacing;
	            }
	            buttonsWidth += button.Width;
	        }
	        // Top of the button row: 12 px below the text, or below the icon when the icon reaches
	        // lower.
	        int captionY = messageRectangle.Bottom + Spacing;
	        if (Message.Icon != null && iconRectangle.Bottom + Spacing > captionY)
	        {
	            captionY = iconRectangle.Bottom + Spacing;
	        }
			// Client width is the largest of the MinimumSize width (or the system minimum), the
			// text's right edge plus margin, and the button row plus both margins.
			int clientW = MinimumSize.Width;
			if (clientW == 0)
			{
				clientW = SystemInformation.MinimumWindowSize.Width;
			}
			if (clientW < messageRectangle.Right + Spacing)
			{
				clientW = messageRectangle.Right + Spacing;
			}
			if (clientW < buttonsWidth + Spacing + Spacing)
			{
				clientW = buttonsWidth + Spacing + Spacing;
			}
			GraphicsInfo gi = new GraphicsInfo();
			gi.AddGraphics(null);
			try
	        {
	            StringFormat sf = DevExpress.Utils.TextOptions.DefaultStringFormat.Clone() as StringFormat;
	            try
	            {
	                // Without this flag, trailing spaces in the caption would not count toward its
	                // width.
	                sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
	                Font captionFont = GetCaptionFont();
	                try
	                {
	                    SizeF sz = gi.Cache.CalcTextSize(Text, captionFont, sf, 0);
	                    int captionWidth = (int)Math.Ceiling(sz.Width);
						// The form must fit its title bar text plus borders, the close button when
						// shown, and 2 px.
						int w = captionWidth + GetBordersSizes().Width;
	                    int minFormWidth = w;
						if (ControlBox)
						{
							minFormWidth += GetCloseButtonWidth();
						}
						minFormWidth += 2;
						// Caps that demand at two thirds of the work area. Integer math: 1920 / 3
						// * 2 = 1280.
						int maxBounds = SystemInformation.WorkingArea.Width / 3 * 2;
						int minValue = Math.Min(maxBounds, minFormWidth);
						if (clientW < minValue)
						{
							clientW = minValue;
						}
	                }
	                finally
	                {
	                    if (captionFont != null)
	                    {
	                        captionFont.Dispose();
	                    }
	                }
	            }
	            finally
	            {
	                if (sf != null)
	                {
	                    sf.Dispose();
	                }
	            }
	        }
			finally
			{
				gi.ReleaseGraphics();
			}
	        // Width and Height include the borders, so the client area gets exactly the computed
	        // size.
	        Width = clientW + GetBordersSizes().Width;
			Height = captionY + buttons[0].Height + Spacing + GetBordersSizes().Height;
			// Centres the button row. Example: clientW 400 and buttonsWidth 249 give x = 75.
			int x = (clientW - buttonsWidth) / 2;
			for (int i = 0; i < buttons.Length; i++)
			{
				buttons[i].Location = new Point(x, captionY);
				x += buttons[i].Width + Spacing;
			}
	        if (Message.Icon == null)
	        {
	            // With no icon, the text block shifts right by half the spare width, so its left
	            // and right margins become equal.
	            messageRectangle.Offset((clientW - (messageRectangle.Right + Spacing)) / 2, 0);
	        }
	        if (Message.Icon != null && messageRectangle.Height < iconRectangle.Height)
	        {
	            // Text shorter than the icon is centred on the icon vertically.
	            messageRectangle.Offset(0, (iconRectangle.Height - messageRectangle.Height) / 2);
	        }
	    }
	    public Rectangle MessageRectangle 
	    {
	        get { return messageRectangle; }
	    }
	    public Rectangle IconRectangle 
	    {
	        get { return iconRectangle; }
	    }
	    protected virtual bool AllowCustomLookAndFeel 
	    {
	        get { return XtraMessageBox.AllowCustomLookAndFeel; }
	    }
	    private DialogResult ShowMessageBoxDialog()
	    {
	        if (Message.GetLookAndFeel() != null)
	        {
                LookAndFeel.Assign(Message.GetLookAndFeel());
	        }
	        // When custom look and feel is not allowed and no skin is active, the dialog uses
	        // Office2003 if that is the default style, otherwise the default style.
	        if (!AllowCustomLookAndFeel && LookAndFeel.ActiveStyle != DevExpress.LookAndFeel.ActiveLookAndFeelStyle.Skin)
	        {
	            DevExpress.LookAndFeel.ActiveLookAndFeelStyle defaultActiveStyle = DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveStyle;
	            if (defaultActiveStyle == DevExpress.LookAndFeel.ActiveLookAndFeelStyle.Office2003)
	            {
	                LookAndFeel.SetStyle(DevExpress.LookAndFeel.LookAndFeelStyle.Office2003, true, false, "");
	            }
	            else
	            {
	                LookAndFeel.SetDefaultStyle();
	            }
	        }
			Text = Message.Caption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			IWin32Window owner = Message.Owner;
			if (owner == null)
			{
				Form form = Form.ActiveForm;
				// The active form is used only when it belongs to the calling thread.
				if (form != null && !form.InvokeRequired)
				{
					owner = form;
				}
			}
			if (owner != null)
			{
				Control c = owner as Control;
				if (c != null)
				{
					if (!c.Visible)
					{
						owner = null;
					}
					else
					{
						Form frm = c.FindForm();
						if (frm != null)
						{
							// An owner that is hidden, minimized, or entirely above or left of the
							// screen origin is dropped, so the dialog does not centre on a window
							// the user cannot see.
							if (!frm.Visible || frm.WindowState == FormWindowState.Minimized || frm.Right <= 0 || frm.Bottom <= 0)
							{
								owner = null;
							}
						}
					}
				}
			}
			if (owner == null)
			{
				// Without an owner the dialog gets its own taskbar entry and centres on the
				// screen.
				ShowInTaskbar = true;
				StartPosition = FormStartPosition.CenterScreen;
			}
			else
			{
				ShowInTaskbar = false;
				StartPosition = FormStartPosition.CenterParent;
			}
			// The order matters: message bounds need button heights, and final sizes need the icon
			// and message rectangles.
			CreateButtons();
			CalcIconBounds();
			CalcMessageBounds();
			CalcFinalSizes();
			Form frm2 = owner as Form;
			if (frm2 != null && frm2.TopMost)
			{
				// Inherits TopMost so the dialog is not hidden behind a topmost owner.
				TopMost = true;
			}
			return DoShowDialog(owner);
	    }
	    protected virtual DialogResult DoShowDialog(IWin32Window owner)
	    {
	        DialogResult dialogResult = ShowDialog(owner);
			// The form is disposed here, so it cannot be shown a second time. Message is still
			// read from the field afterwards.
			Dispose();
			if (Array.IndexOf<DialogResult>(Message.Buttons, dialogResult) == -1)
			{
				// A result that is not among the caller's buttons is reported as the first button
				// in Message.Buttons.
				return Message.Buttons[0];
			}
			return dialogResult;
		}
	    private AppearanceObject GetPaintAppearance()
		{
            // Measuring and painting use this same appearance, so the drawn text fits the measured
            // rectangle: word-wrapped, top-aligned, ellipsis on overflow.
            AppearanceObject paintAppearance = new AppearanceObject(Appearance, DefaultAppearance);
            paintAppearance.Font = FontHelper.GetFontFromFont(paintAppearance.Font, GlobalSettings.WinFormsDefaultFontName);
            paintAppearance.TextOptions.WordWrap = WordWrap.Wrap;
            paintAppearance.TextOptions.VAlignment = VertAlignment.Top;
            paintAppearance.TextOptions.Trimming = Trimming.EllipsisCharacter;
            return paintAppearance;
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (GraphicsCache cache = new GraphicsCache(e))
			{
				if (Message.Icon != null)
				{
					// Draws the icon at the bounds found by CalcIconBounds; the text follows in
					// messageRectangle.
					cache.Graphics.DrawIcon(Message.Icon, iconRectangle);
				}
				GetPaintAppearance().DrawString(cache, Message.Text, messageRectangle);
			}
		}
	    protected override void OnClosing(CancelEventArgs e)
		{
			// With no cancel button, a close that would return Cancel, such as the window close
			// command, is refused.
			if (CancelButton == null && DialogResult == DialogResult.Cancel)
			{
				e.Cancel = true;
			}
			base.OnClosing(e);
		}
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// Character 3 is what Ctrl+C produces. The caption, a blank line and the text go to
			// the clipboard, and true keeps them there after the program exits.
			if (e.KeyChar == 3)
			{
				e.Handled = true;
                Clipboard.SetDataObject(message.Caption + System.Environment.NewLine + System.Environment.NewLine + message.Text, true);
			}
		}
	    protected override void OnVisibleChanged(EventArgs e)
		{						
			base.OnVisibleChanged(e);
			// Brings the dialog to the front when it appears without holding focus.
			if (Visible && !this.ContainsFocus )
			{
				this.Activate();
			}
		}
	}
}
