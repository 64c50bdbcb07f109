/*
 * Drives the main form frmMain through its buttons, its list and its window handlers, then checks
 * the real PDF file, the listed names and the paths sent to xdg-open. Each test makes a fresh
 * Workspace and a PDF from Pdfs.Make, opens the form with Open, and presses buttons through Click.
 * Click's Ui timer answers the file, folder and message dialogs a click opens, taking the steps in
 * the order given. Private fields and handlers are reached by reflection through Ui.Get and
 * Ui.Call. Results are read back with Pdfs.Attachments and Listed, and sorted wherever the test
 * does not fix the attachment order.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SDPdfEmbedder;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main window "PDF Dateien", its buttons clicked as a user clicks them.
    /// </summary>
    public class MainWindowTests
    {
        /// <summary>
        /// Shows the form and, given a path, puts it both in the path box and in the static
        /// Settings.PdfFilePath before calling the private FillList. With null the form starts
        /// without a file.
        /// </summary>
        private static frmMain Open(string sPdf)
        {
            frmMain frm = new frmMain(new Settings());
            frm.Show();
            if (sPdf != null)
            {
                Ui.Get<TextEdit>(frm, "txtPath").Text = sPdf;
                Settings.PdfFilePath = sPdf;
                Ui.Call(frm, "FillList");
            }
            return frm;
        }

        /// <summary>
        /// The Ui must exist before the click, because a dialog opened by the click is modal and
        /// blocks PerformClick until it closes. The timer keeps ticking inside the dialog's message
        /// loop and answers it. Done then proves that each step found its window, so a leftover
        /// step means a dialog never appeared.
        /// </summary>
        private static void Click(frmMain frm, string sButton, params Func<Form, bool>[] steps)
        {
            using (Ui ui = new Ui(steps))
            {
                Ui.Get<SimpleButton>(frm, sButton).PerformClick();
                Assert.True(ui.Done);
            }
        }

        private static string[] Listed(frmMain frm)
        {
            return Ui.Get<ListBoxControl>(frm, "lstFiles").Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        /// <summary>
        /// The form starts without a file, so the chosen PDF can reach the path box and the list
        /// only through the file dialog.
        /// </summary>
        [Fact]
        public void ChoosingAPdfListsItsAttachments()
        {
            using (Workspace ws = new Workspace())
            using (frmMain frm = Open(null))
            {
                string sPdf = Pdfs.Make(ws["doc.pdf"], 1, "a.txt", "b.txt");
                Click(frm, "btnChooseFile", Ui.OpenFiles(sPdf));
                Assert.Equal(sPdf, Ui.Get<TextEdit>(frm, "txtPath").Text);
                // Sorted because this test does not rely on the order in which names come out of
                // the PDF.
                Assert.Equal(new[] { "a.txt", "b.txt" }, Listed(frm).OrderBy(s => s));
            }
        }

        /// <summary>
        /// A good PDF is loaded first, so the empty list at the end shows that loading the damaged
        /// file cleared the old names.
        /// </summary>
        [Fact]
        public void ADamagedPdfShowsItsErrorAndLeavesTheListEmpty()
        {
            using (Workspace ws = new Workspace())
            using (frmMain frm = Open(Pdfs.Make(ws["doc.pdf"], 1, "a.txt")))
            {
                File.WriteAllText(ws["bad.pdf"], "kein PDF");
                string sSeen = null;
                // The Ui is set up before FillList runs, because the error box FillList shows is
                // modal and would block this call.
                using (Ui ui = new Ui(Ui.Click("OK", s => sSeen = s)))
                {
                    Ui.Get<TextEdit>(frm, "txtPath").Text = ws["bad.pdf"];
                    Settings.PdfFilePath = ws["bad.pdf"];
                    Ui.Call(frm, "FillList");
                    Assert.True(ui.Done);
                }
                // TextOf puts the caption first, so this prefix checks that the error box has the
                // program name as its caption.
                Assert.StartsWith("SDPdfEmbedder|", sSeen);
                Assert.Empty(Listed(frm));
            }
        }

        [Fact]
        public void ExportWritesTheListedAttachmentsAndOpensTheFolder()
        {
            using (Workspace ws = new Workspace())
            using (frmMain frm = Open(Pdfs.Make(ws["doc.pdf"], 1, "a.txt", "b.txt")))
            {
                // FullName gives the absolute path that the opened-folder log is compared against.
                string sOut = Directory.CreateDirectory(ws["out"]).FullName;
                Click(frm, "btnExport", Ui.ChooseFolder(sOut));
                // Pdfs.Make fills each attachment with "Inhalt " followed by its name, so this
                // content shows the file came out of the PDF.
                Assert.Equal("Inhalt b.txt", File.ReadAllText(Path.Combine(sOut, "b.txt")));
                Assert.Equal(2, Directory.GetFiles(sOut).Length);
                // Opened waits for the xdg-open script to log the folder, because that script runs
                // as a separate process.
                Assert.Equal(new[] { sOut }, ws.Opened());
            }
        }

        [Fact]
        public void AddAllReplacesTheAttachmentsWithTheChosenFiles()
        {
            using (Workspace ws = new Workspace())
            using (frmMain frm = Open(Pdfs.Make(ws["doc.pdf"], 1, "alt.txt")))
            {
                File.WriteAllText(ws["a.txt"], "A");
                File.WriteAllText(ws["b.txt"], "B");
                // Both paths are quoted together in one name box to select two files. Afterwards
                // alt.txt must be gone from both the PDF and the list.
                Click(frm, "btnAddFile", Ui.OpenFiles(ws["a.txt"], ws["b.txt"]));
                Assert.Equal(new[] { "a.txt", "b.txt" }, Pdfs.Attachments(ws["doc.pdf"]).Keys.OrderBy(s => s));
                Assert.Equal(new[] { "a.txt", "b.txt" }, Listed(frm).OrderBy(s => s));
            }
        }

        [Fact]
        public void AddKeepsTheAttachmentsAndAddsTheChosenFile()
        {
            using (Workspace ws = new Workspace())
            using (frmMain frm = Open(Pdfs.Make(ws["doc.pdf"], 1, "alt.txt")))
            {
                File.WriteAllText(ws["neu.txt"], "N");
                Click(frm, "btnAddSingleFile", Ui.OpenFiles(ws["neu.txt"]));
                Assert.Equal(new[] { "alt.txt", "neu.txt" }, Pdfs.Attachments(ws["doc.pdf"]).Keys.OrderBy(s => s));
                // The unchanged content shows alt.txt was kept as it was, not rewritten.
                Assert.Equal("Inhalt alt.txt", Encoding.UTF8.GetString(Pdfs.Attachments(ws["doc.pdf"])["alt.txt"]));
            }
        }

        [Fact]
        public void AddingANameThatIsAttachedAlreadyIsReportedAndChangesNothing()
        {
            using (Workspace ws = new Workspace())
            using (frmMain frm = Open(Pdfs.Make(ws["doc.pdf"], 1, "a.txt")))
            {
                File.WriteAllText(ws["a.txt"], "neu");
                // The second step answers the box that reports the duplicate name. Click's Done
                // check proves that box was shown.
                Click(frm, "btnAddSingleFile", Ui.OpenFiles(ws["a.txt"]), Ui.Click("OK"));
                // The file on disk holds "neu", so finding the old content proves the attachment
                // was left alone.
                Assert.Equal("Inhalt a.txt", Encoding.UTF8.GetString(Pdfs.Attachments(ws["doc.pdf"])["a.txt"]));
            }
        }

        [Fact]
        public void RemoveTakesOutTheSelectedAttachment()
        {
            using (Workspace ws = new Workspace())
            using (frmMain frm = Open(Pdfs.Make(ws["doc.pdf"], 1, "a.txt", "b.txt")))
            {
                ListBoxControl lst = Ui.Get<ListBoxControl>(frm, "lstFiles");
                // The index is looked up because the list order of a.txt and b.txt is not fixed.
                lst.SelectedIndex = Listed(frm).ToList().IndexOf("a.txt");
                Click(frm, "btnRemoveSingleFile");
                Assert.Equal(new[] { "b.txt" }, Pdfs.Attachments(ws["doc.pdf"]).Keys);
                // The selection now covers every attachment: all go.
                lst.SelectedIndex = 0;
                Click(frm, "btnRemoveSingleFile");
                Assert.Empty(Pdfs.Attachments(ws["doc.pdf"]));
                Assert.Empty(Listed(frm));
            }
        }

        [Fact]
        public void RemoveAllAsksAndActsOnTheAnswer()
        {
            // Two pages let the last checks show that removing every attachment leaves the
            // document's pages in place.
            using (Workspace ws = new Workspace())
            using (frmMain frm = Open(Pdfs.Make(ws["doc.pdf"], 2, "a.txt", "b.txt")))
            {
                string sSeen = null;
                // Answering No first: the question must be shown and both attachments must stay.
                Click(frm, "btnRemoveAll", Ui.Click("No", s => sSeen = s));
                Assert.Contains("Wollen Sie wirklich alle Anhänge entfernen ?", sSeen);
                Assert.Equal(2, Pdfs.Attachments(ws["doc.pdf"]).Count);
                Click(frm, "btnRemoveAll", Ui.Click("Yes"));
                Assert.Empty(Pdfs.Attachments(ws["doc.pdf"]));
                Assert.Equal(2, Pdfs.Pages(ws["doc.pdf"]));
                Assert.Empty(Listed(frm));
            }
        }

        [Fact]
        public void ShowOpensThePdf()
        {
            using (Workspace ws = new Workspace())
            using (frmMain frm = Open(Pdfs.Make(ws["doc.pdf"], 1)))
            {
                // With no dialog steps given, Click only asserts an empty queue. The PDF's own
                // path must then appear in the open log.
                Click(frm, "btnShowFile");
                Assert.Equal(new[] { ws["doc.pdf"] }, ws.Opened());
            }
        }

        [Fact]
        public void DoubleClickOpensTheAttachmentFromThePerUserTempFolder()
        {
            using (Workspace ws = new Workspace())
            using (frmMain frm = Open(Pdfs.Make(ws["doc.pdf"], 1, "a.txt")))
            {
                ListBoxControl lst = Ui.Get<ListBoxControl>(frm, "lstFiles");
                lst.SelectedIndex = 0;
                // The private handler is invoked by reflection with the list as sender and the
                // first item selected.
                Ui.Call(frm, "lstFiles_DoubleClick", lst, EventArgs.Empty);
                // The attachment is expected in a per-user folder under the system temp path.
                string sExpected = Path.Combine(Path.GetTempPath(), "SDPdfEmbedder", Environment.UserName, "a.txt");
                // GetFullPath normalises each logged path so it compares equal to the combined
                // one.
                Assert.Equal(new[] { sExpected }, ws.Opened().Select(Path.GetFullPath));
                Assert.Equal("Inhalt a.txt", File.ReadAllText(sExpected));
            }
        }

        [Fact]
        public void DraggingAPdfOntoTheWindowLoadsItAndOtherFilesAreRefused()
        {
            using (Workspace ws = new Workspace())
            using (frmMain frm = Open(null))
            {
                string sPdf = Pdfs.Make(ws["doc.pdf"], 1, "a.txt");
                File.WriteAllText(ws["a.txt"], "A");
                // The text file is dropped first, so its refusal is checked while no PDF is loaded
                // yet.
                foreach (string sFile in new[] { ws["a.txt"], sPdf })
                {
                    // Both Copy and Move are allowed here. The handlers must choose Copy for a PDF
                    // and None for any other file.
                    DragEventArgs e = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { sFile }), 0, 10, 10, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
                    Ui.Call(frm, "frmMain_DragEnter", frm, e);
                    Ui.Call(frm, "frmMain_DragOver", frm, e);
                    Assert.Equal(sFile == sPdf ? DragDropEffects.Copy : DragDropEffects.None, e.Effect);
                    Ui.Call(frm, "frmMain_DragDrop", frm, e);
                    Assert.Equal(sFile == sPdf ? new[] { "a.txt" } : new string[0], Listed(frm));
                }
                Assert.Equal(sPdf, Ui.Get<TextEdit>(frm, "txtPath").Text);
            }
        }

        [Fact]
        public void InfoShowsProductNameAndVersion()
        {
            using (frmMain frm = Open(null))
            {
                string sSeen = null;
                Click(frm, "btnInfo", Ui.Click("OK", s => sSeen = s));
                // The version follows the product name after a line break.
                Assert.Contains("SDPdfEmbedder" + Environment.NewLine + "Version: 1.0.0", sSeen);
            }
        }

        [Fact]
        public void F1OpensTheHelpFileThatLiesBesideTheProgram()
        {
            using (Workspace ws = new Workspace())
            using (frmMain frm = Open(null))
            {
                // ProcessCmdKey is called directly with an empty Message and F1 as the key data.
                Ui.Call(frm, "ProcessCmdKey", new Message(), Keys.F1);
                // Workspace points MONO_HELP_VIEWER at its logging script, so the help request
                // ends up in the same log as other opened paths.
                Assert.EndsWith("SDPdfEmbedder.chm::/PDFEmbedder.html", ws.Opened().Single());
                string sChm = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SDPdfEmbedder.chm");
                // The help page named in the URL is searched for as ASCII text inside the help
                // file beside the test binaries.
                Assert.Contains("PDFEmbedder.html", Encoding.ASCII.GetString(File.ReadAllBytes(sChm)));
            }
        }
    }
}
