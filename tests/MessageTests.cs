/*
 * Checks the library's message boxes and exception handling by showing real boxes and letting a Ui
 * timer read and click them. Steps passed to Ui run in order. Each step is handed the open modal
 * windows and returns true once it has handled one, so a step that has to wait returns false and
 * is tried again on the next tick. Expected texts follow the layout TextOf builds: the caption,
 * the box's message, then each control's text, joined by "|". Global state changed here, such as
 * Localizer.Active, is reset afterwards so later tests see the default captions.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using ZallaFen;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Message boxes and error messages of the library.
    /// </summary>
    public class MessageTests
    {
        [Fact]
        public void SDMessageBoxShowsWhatItIsAskedAndReturnsTheButtonClicked()
        {
            string sSeen = null, sDefault = null;
            bool bIcon = false;
            DialogResult result;
            // The step records the first control's text and whether the icon area has any width,
            // then hands the window to a click on No. With Button2 as the default, that first text
            // must be No.
            using (Ui ui = new Ui(f => { sDefault = f.Controls[0].Text; bIcon = ((SDMessageBoxForm)f).IconRectangle.Width > 0; return Ui.Click("No", s => sSeen = s)(f); }))
            {
                result = SDMessageBox.Show("Weiter ?", "Frage", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            }
            Assert.Equal(DialogResult.No, result);
            // The buttons appear in the order the form holds them: No, Cancel, Yes.
            Assert.Equal("Frage|Weiter ?|No|Cancel|Yes", sSeen);
            Assert.Equal("No", sDefault);
            Assert.True(bIcon);
        }

        [Fact]
        public void SDLocalizerGivesTheButtonsGermanCaptions()
        {
            string sSeen = null;
            // Localizer.Active is global, so it is reset in finally even if the box fails. Other
            // tests click English captions.
            Localizer.Active = new SDLocalizer();
            try
            {
                using (Ui ui = new Ui(Ui.Click("Ja", s => sSeen = s)))
                {
                    Assert.Equal(DialogResult.Yes, SDMessageBox.Show("Text", "Titel", MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button1));
                }
            }
            finally
            {
                Localizer.Active = null;
            }
            Assert.Equal("Titel|Text|Ja|Nein", sSeen);
            // The localizer also supplies the DevExpress filter texts, checked here through one
            // string id.
            Assert.Equal("Nach diesem Jahr", new SDLocalizer().GetLocalizedString(StringId.FilterCriteriaToStringFunctionIsOutlookIntervalBeyondThisYear));
        }

        [Fact]
        public void ThrowExceptionThrowsTheGermanTextWithBothValues()
        {
            // The message template takes the field name and the limit, so Name and 10 yield the
            // text checked below.
            Exception ex = Assert.Throws<Exception>(() => new ExHandler().ThrowException(ExHandler.enuMsgNoPs.ErrValueTooLong, "Name", 10));
            Assert.Equal("Wert ist zu lang: Name (höchstens 10 Zeichen)", ex.Message);
            Assert.Equal("Satz existiert bereits", new ExHandler().ExMessagePs(ExHandler.enuMsgNoPs.ErrRecordAlreadyExists, "", ""));
            Assert.Equal("Fehler X", new ExHandler().ExMessagePs(ExHandler.enuMsgNoPs.ErrIndividual, "Fehler X", ""));
            // An id that has no text of its own yields the fallback description.
            Assert.Equal("No error description available !", new ExHandler().ExMessagePs(ExHandler.enuMsgNoPs.InfoTooMuchResults, "", ""));
        }

        [Fact]
        public void DlgQuestionAsksWithItsTextAndReturnsTheAnswer()
        {
            string sSeen = null;
            // The name given here becomes the caption of each dialog this handler shows, as the
            // seen texts below confirm.
            ExHandler oExHndl = new ExHandler("Adressen");
            using (Ui ui = new Ui(Ui.Click("Yes", s => sSeen = s)))
            {
                Assert.Equal(DialogResult.Yes, oExHndl.DlgDeleteRecord("42"));
            }
            // The record id 42 is placed inside the question.
            Assert.Equal("Adressen|Soll der Datensatz mit der ID 42 wirklich gelöscht werden ?|Yes|No", sSeen);
            using (Ui ui = new Ui(Ui.Click("Cancel", s => sSeen = s)))
            {
                Assert.Equal(DialogResult.Cancel, oExHndl.DlgSaveChanges());
            }
            // Save changes offers three buttons, and the clicked Cancel is returned as it is.
            Assert.Equal("Adressen|Änderungen speichern ?|Yes|No|Cancel", sSeen);
            // A file that is not there is overwritten without asking.
            Assert.Equal(DialogResult.Yes, oExHndl.DlgOverwriteFile("/gibt/es/nicht.txt"));
        }

        [Fact]
        public void HandleExceptionThrowsShowsOrIgnoresAndWriteExceptionLogs()
        {
            using (Workspace ws = new Workspace())
            {
                Exception ex = null;
                try { throw new InvalidOperationException("kaputt"); } catch (Exception e) { ex = e; }
                // ExThrow raises a new Exception whose message is the original one followed by a
                // line break.
                Assert.Equal("kaputt" + Environment.NewLine, Assert.Throws<Exception>(() => ExHandlerFunctions.HandleException(ex, "T", ExHandler.enuExHandling.ExThrow)).Message);
                // ExIgnore must neither throw nor show a box. No Ui is running at this point, so a
                // modal box would block the test.
                ExHandlerFunctions.HandleException(ex, "T", ExHandler.enuExHandling.ExIgnore);
                string sSeen = null;
                using (Ui ui = new Ui(Ui.Click("OK", s => sSeen = s)))
                {
                    new ExHandler().HandleException(ex, ExHandler.enuExHandling.ExShow);
                }
                // The shown box has SD-Win as its caption and the message still ends with its line
                // break.
                Assert.Equal("SD-Win|kaputt" + Environment.NewLine + "|OK", sSeen);
                ExHandler oLog = new ExHandler { FileName = ws["fehler.txt"] };
                oLog.WriteException(ex);
                // The second write goes to the same file, and the log must still hold the first
                // exception's type, so later entries add to the log rather than replace it.
                oLog.WriteException(new Exception("zweiter"));
                string sLog = File.ReadAllText(ws["fehler.txt"]);
                Assert.Contains("Typ: InvalidOperationException", sLog);
                Assert.Contains("zweiter", sLog);
            }
        }

        [Fact]
        public void SDMessageBoxExtendedShowsTextAndButtonsInEachStyleAndReturnsTheClick()
        {
            // Every animation style is shown in turn, each with a fresh Ui.
            foreach (SDMessageBoxExtended.AnimateStyle style in Enum.GetValues(typeof(SDMessageBoxExtended.AnimateStyle)))
            {
                string sSeen = null, sDefault = null;
                // Answered only once the box has its full height, with room for text and buttons,
                // and its animation has ended.
                using (Ui ui = new Ui(f =>
                {
                    // Returning false keeps the step queued for the next tick, about 100 ms later.
                    // _timer is read as a static field of SDMessageBoxExtended.
                    if (f.ClientSize.Height < 100 || Ui.Get<Timer>(typeof(SDMessageBoxExtended), "_timer").Enabled)
                        return false;
                    // No default button is given, so focus must sit on Ja, as asserted below.
                    sDefault = f.ActiveControl.Text;
                    return Ui.Click("Nein", s => sSeen = s)(f);
                }))
                {
                    Assert.Equal(DialogResult.No, SDMessageBoxExtended.Show("Löschen ?", "Frage", MessageBoxButtons.YesNo, MessageBoxIcon.Question, style));
                }
                Assert.Equal("Frage||Löschen ?|||||Nein|Ja", sSeen);
                Assert.Equal("Ja", sDefault);
            }
            using (Form frmOwner = new Form())
            using (Ui ui = new Ui(Ui.Click("Wiederholen")))
            {
                frmOwner.Show();
                // The overload that takes an owner form maps the clicked Wiederholen button to
                // Retry.
                Assert.Equal(DialogResult.Retry, SDMessageBoxExtended.Show(frmOwner, null, "Fehler", "Titel", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1));
            }
            string sCaption = null, sFocused = null;
            // Three steps, one for each box below in order: read the caption and click OK, record
            // the focused button and click Nein, then close the third box without any button.
            using (Ui ui = new Ui(f => { sCaption = f.Text; return Ui.Click("OK")(f); }, f => { sFocused = f.ActiveControl.Text; return Ui.Click("Nein")(f); }, f => { f.Close(); return true; }))
            {
                SDMessageBoxExtended.Show("Hallo");
                SDMessageBoxExtended.Show("Wirklich?", "Frage", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                // Closed without a button, the box has no answer, not the one before.
                Assert.Equal(DialogResult.None, SDMessageBoxExtended.Show("Noch einmal?", "Frage", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2));
            }
            // Show with only a text gives the box an empty caption.
            Assert.Equal("", sCaption);
            // With Button2 as the default, focus lands on Nein.
            Assert.Equal("Nein", sFocused);
        }

        [Fact]
        public void SendDataMessageRunsToItsEnd()
        {
            // The message is sent to the test's own process. The test passes as long as the call
            // returns without throwing.
            MessageHelper.SendDataMessage(Process.GetCurrentProcess(), "Hallo über WM_COPYDATA");
        }
    }
}
