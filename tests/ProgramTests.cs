/*
 * Runs the program's entry point with command lines of key=value arguments, then checks the files
 * written, the messages shown and the paths opened. The local Main reaches the non-public
 * Program.Main by reflection. A Ui started before the call answers each message box, folder dialog
 * or main window the program shows, so the call returns once the main window is closed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SDPdfEmbedder;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program as a user starts it: Program.Main with its command line.
    /// </summary>
    public class ProgramTests
    {
        private static void Main(params string[] args)
        {
            // The args array is wrapped in an object array so it arrives as Main's single string[]
            // parameter instead of being spread across parameters.
            Ui.Call(typeof(frmMain).Assembly.GetType("SDPdfEmbedder.Program"), "Main", new object[] { args });
        }

        [Fact]
        public void StartShowsMainWindowWithItsElevenControls()
        {
            string sTitle = null;
            int iControls = 0;
            // The step records the title and the control count, then closes the window so Main
            // returns.
            using (Ui ui = new Ui(Ui.MainWindow(f => { sTitle = f.Text; iControls = f.Controls.Count; })))
            {
                Main();
                Assert.True(ui.Done);
            }
            Assert.Equal("PDF Dateien", sTitle);
            Assert.Equal(11, iControls);
        }

        [Fact]
        public void AttachEmbedsTheFilesAndOpensThePdf()
        {
            using (Workspace ws = new Workspace())
            {
                string sPdf = Pdfs.Make(ws["doc.pdf"], 1);
                File.WriteAllText(ws["a.txt"], "A");
                File.WriteAllText(ws["b.txt"], "B");
                // This step closes the main window should one appear. Done is not asserted here.
                using (Ui ui = new Ui(Ui.MainWindow(f => { })))
                {
                    Main("File=" + sPdf, "File1=" + ws["a.txt"], "File2=" + ws["b.txt"], "ShowOutputDir=true");
                }
                Assert.Equal(new[] { "a.txt", "b.txt" }, Pdfs.Attachments(sPdf).Keys.OrderBy(k => k));
                Assert.Equal(new[] { sPdf }, ws.Opened());
            }
        }

        [Fact]
        public void ExtractWritesAttachmentsSkipsNamesLeavingTheFolderAndOpensIt()
        {
            using (Workspace ws = new Workspace())
            {
                // Two names try to leave the output folder with .. and either kind of slash. Only
                // a.txt may be written.
                string sPdf = Pdfs.Make(ws["doc.pdf"], 1, "a.txt", "..\\evil.txt", "../evil2.txt");
                string sOut = Directory.CreateDirectory(ws["out"]).FullName;
                string sCurrent = Environment.CurrentDirectory;
                // The current directory is moved to the workspace so that the relative
                // OutputDir=out points at the folder made above. It is restored in finally for the
                // tests that follow.
                Environment.CurrentDirectory = ws.Dir;
                try
                {
                    Main("File=" + sPdf, "OutputDir=out", "ShowOutputDir=true");
                }
                finally
                {
                    Environment.CurrentDirectory = sCurrent;
                }
                Assert.Equal("Inhalt a.txt", File.ReadAllText(Path.Combine(sOut, "a.txt")));
                Assert.Single(Directory.GetFiles(sOut));
                // Neither name that tries to escape may land in the workspace folder above out.
                Assert.False(File.Exists(ws["evil.txt"]) || File.Exists(ws["evil2.txt"]));
                Assert.Equal(new[] { sOut }, ws.Opened());
            }
        }

        [Fact]
        public void ExtractWithoutOutputDirAsksForTheFolder()
        {
            using (Workspace ws = new Workspace())
            {
                string sPdf = Pdfs.Make(ws["doc.pdf"], 1, "a.txt");
                string sOut = Directory.CreateDirectory(ws["out"]).FullName;
                // There is no OutputDir, so the program must ask for a folder, and this step picks
                // out.
                using (Ui ui = new Ui(Ui.ChooseFolder(sOut)))
                {
                    Main("File=" + sPdf);
                }
                Assert.True(File.Exists(Path.Combine(sOut, "a.txt")));
            }
        }

        [Fact]
        public void PdfWithoutAttachmentsGetsAMessageThenTheMainWindow()
        {
            using (Workspace ws = new Workspace())
            {
                string sPdf = Pdfs.Make(ws["doc.pdf"], 1);
                string sSeen = null;
                // The message box comes first and the main window after it, and both must be
                // answered.
                using (Ui ui = new Ui(Ui.Click("OK", s => sSeen = s), Ui.MainWindow(f => { })))
                {
                    Main("File=" + sPdf);
                    Assert.True(ui.Done);
                }
                Assert.Contains("Die Datei (" + sPdf + ") enthält keine integrierten Dateien.", sSeen);
            }
        }

        [Fact]
        public void DamagedPdfShowsTheReadersErrorAndEnds()
        {
            using (Workspace ws = new Workspace())
            {
                File.WriteAllText(ws["bad.pdf"], "kein PDF");
                string sSeen = null;
                using (Ui ui = new Ui(Ui.Click("OK", s => sSeen = s)))
                {
                    Main("File=" + ws["bad.pdf"]);
                    Assert.True(ui.Done);
                }
                Assert.StartsWith("SDPdfEmbedder|", sSeen);
            }
        }
    }
}
