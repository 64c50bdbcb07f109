/*
 * Turns command-line arguments into one of two PDF jobs, or else opens the main form. The File,
 * OutputDir and ShowOutputDir arguments fill the shared Settings, and every other argument whose
 * name starts with File names a file to embed. With an existing PDF and at least one such file,
 * those files are embedded into the PDF. With an existing PDF and no such files, the PDF's
 * embedded files are written into an output folder, which is asked for by dialog when none was
 * given. The main form opens unless that extraction found files, and any exception raised in
 * Main's try block ends in a single error box.
 */
using DevExpress.Skins;
using SDPdfHelper;
using ZallaFen;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace SDPdfEmbedder
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Created before the try block so that the catch handler can still use its
            // look-and-feel for the error box.
            Settings clsSettings = new Settings();
            // Only extraction that finds embedded files clears this flag; embedding, an empty or
            // missing PDF path, and a PDF with no attachments all end with the main form.
            bool blnShowForm = true;

                try
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    Settings.PdfFilePath = Routines.ValueFromArgs(args, "File");
                    Settings.OutputDirectory = Routines.ValueFromArgs(args, "OutputDir");
                    string strShowOutputDir = Routines.ValueFromArgs(args, "ShowOutputDir");
                    // The flag is overridden only when the argument has a value, so the default
                    // from Settings stays otherwise.
                    if (!string.IsNullOrEmpty(strShowOutputDir))
                    {
                        Settings.ShowOutputDirectory = DataHandler.CBoolean(strShowOutputDir);
                    }
                    // The plain File argument is not in this list, so File=a.pdf File1=b.txt
                    // yields only b.txt.
                    clsSettings.EmbeddFiles = GetFileListFromArgs(args);
                    if (!string.IsNullOrEmpty(Settings.PdfFilePath))
                    {
                        if (File.Exists(Settings.PdfFilePath))
                        {
                            if (clsSettings.EmbeddFiles.Count > 0)
                            {
                                PDFHelper.AddEmbeddedFiles(Settings.PdfFilePath, clsSettings.EmbeddFiles, ExHandler.enuExHandling.ExThrow);
                                if (Settings.ShowOutputDirectory)
                                {
                                    // After embedding, the shell opens the PDF path itself, not a
                                    // folder.
                                    Routines.OpenWithShell(Settings.PdfFilePath);
                                }
                            }
                            else
                            {
                                // Each key is later used as a file name relative to the output
                                // folder, and its value is written as that file's bytes.
                                Dictionary<string, byte[]> dctEmbeddedFiles = PDFHelper.GetEmbeddedFiles(Settings.PdfFilePath, ExHandler.enuExHandling.ExThrow);
                                if (dctEmbeddedFiles.Count == 0)
                                {
                                    SDMessageBox.Show(clsSettings.DefaultUserLookAndFeel, "Die Datei (" + Settings.PdfFilePath + ") enthält keine integrierten Dateien.");
                                }
                                else
                                {
                                    // The form stays closed even if the folder dialog is cancelled
                                    // next, so a cancel simply ends the program.
                                    blnShowForm = false;
                                    if (string.IsNullOrEmpty(Settings.OutputDirectory))
                                    {
                                        using (FolderBrowserDialog oFolderBrowser = new FolderBrowserDialog())
                                        {
                                            oFolderBrowser.Description = "Ausgabeverzeichnis angeben";
                                            oFolderBrowser.ShowNewFolderButton = true;
                                            // On cancel OutputDirectory stays empty, so the write
                                            // block below is skipped.
                                            if (oFolderBrowser.ShowDialog() == DialogResult.OK)
                                            {
                                                Settings.OutputDirectory = oFolderBrowser.SelectedPath;
                                            }
                                        }
                                    }
                                    if (!string.IsNullOrEmpty(Settings.OutputDirectory))
                                    {
                                        // The full path of the folder is the reference for the
                                        // containment check; each target is made full the same way
                                        // so both sides compare in one form.
                                        // Mono leaves the backslash of a relative folder in the
                                        // full path, so the folder is made full first.
                                        Settings.OutputDirectory = Path.GetFullPath(Settings.OutputDirectory);
                                        // Base path for IsInsideDirectory, which adds a separator
                                        // itself if one is missing.
                                        string strOutputDir = Path.GetFullPath(Routines.AddSlashToPath(Settings.OutputDirectory));
                                        foreach (KeyValuePair<string, byte[]> kvEmbeddedFile in dctEmbeddedFiles)
                                        {
                                            // The key is appended and then resolved, so a key such
                                            // as ..\a.txt under C:\Out resolves to C:\a.txt and
                                            // fails the check below.
                                            string strTargetPath = Path.GetFullPath(Routines.AddSlashToPath(Settings.OutputDirectory) + kvEmbeddedFile.Key);
                                            if (!IsInsideDirectory(strOutputDir, strTargetPath))
                                            {
                                                // Keys that resolve outside the folder, or to the
                                                // folder itself, are dropped without any message.
                                                continue;
                                            }
                                            // Existing files are overwritten; if a key names a
                                            // subfolder that does not exist, the exception ends
                                            // the loop and the remaining files are not written.
                                            File.WriteAllBytes(strTargetPath, kvEmbeddedFile.Value);
                                        }
                                        if (Settings.ShowOutputDirectory)
                                        {
                                            Routines.OpenWithShell(Settings.OutputDirectory);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (blnShowForm)
                    {
                        SkinManager.EnableFormSkins();

                        // The form receives the same settings object, with its embed list already
                        // filled from the arguments.
                        Application.Run(new frmMain(clsSettings));
                    }
                }
                catch (Exception ex)
                {
                    ShowMainException(ex, clsSettings);
                }
        }

        /// <summary>
        /// Adding a separator first stops C:\Out from matching C:\OutX\a.txt; the strict length
        /// test rejects the folder itself; the prefix test ignores case.
        /// </summary>
        private static bool IsInsideDirectory(string strBaseDir, string strFullPath)
        {
            string strBase = strBaseDir;
            if (!strBase.EndsWith(Path.DirectorySeparatorChar.ToString()) && !strBase.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                strBase += Path.DirectorySeparatorChar;
            }
            return strFullPath.Length > strBase.Length && strFullPath.StartsWith(strBase, StringComparison.OrdinalIgnoreCase);
        }

        private static void ShowMainException(Exception ex, Settings clsSettings)
        {
            try
            {
                // If the skinned box itself throws, a plain MessageBox shows the same message
                // instead.
                SDMessageBox.Show(clsSettings.DefaultUserLookAndFeel, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
            }
            catch (Exception)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Reads every argument of the form Name=value whose name is longer than three characters,
        /// starts with File (case-sensitive) and is not exactly File. For example, File2=c:\x.txt
        /// adds c:\x.txt, and Files=y is also taken. Arguments without '=' or starting with '=' are
        /// ignored.
        /// </summary>
        private static List<string> GetFileListFromArgs(string[] args)
        {
            List<string> lstFiles = new List<string>();
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    int iPos = args[i].IndexOf('=');
                    if (iPos > 0)
                    {
                        string strParam = args[i].Substring(0, iPos);
                        // This length check keeps Substring(0, 4) in range.
                        if (strParam.Length > 3)
                        {
                            if (strParam != "File")
                            {
                                if (strParam.Substring(0, 4) == "File")
                                {
                                    lstFiles.Add(args[i].Substring(iPos + 1));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After the error is shown, the files collected so far are still returned.
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            return lstFiles;
        }
    }
}
