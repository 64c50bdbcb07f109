/*
 * Lets the user pick a PDF, lists the files embedded in it, and adds, removes, exports or opens
 * those attachments. A path comes in through the file dialog or by drag-and-drop and is kept both
 * in txtPath and in Settings.PdfFilePath. FillList reads the attachments through PDFHelper into
 * ListBoxItem entries that hold each name and its bytes. The edit handlers write the PDF through
 * PDFHelper and then call FillList, so after a successful write the list is reloaded from the
 * file. The drag handlers share fileDragDrop, which is created in frmMain_Load and filled by
 * DragEnter before DragOver and DragDrop read it.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using DevExpress.XtraEditors;
using DevExpress.Utils;

using ZallaFen;
using SDPdfHelper;
using static ZallaFen.ExHandler;
using System.Threading;

namespace SDPdfEmbedder
{
    public partial class frmMain : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Supplies the look-and-feel for every message box and the window icon; the PDF path and
        /// output folder are read and written through members of the Settings type instead.
        /// </summary>
        Settings                                                mclsSettings;
        /// <summary>
        /// Holds the check result that DragEnter computes and that DragOver and DragDrop read; it
        /// is only created in frmMain_Load.
        /// </summary>
        FileDragDropHandler                                     fileDragDrop;

        public frmMain(Settings clsSettings)
        {
            // Controls must exist before anything else touches the form; mclsSettings is read
            // later, by the Load handler and the message boxes.
            InitializeComponent();

            mclsSettings = clsSettings;
        }

        /// <summary>
        /// Accepts exactly one existing .pdf file; on Cancel the path, the settings and the list
        /// all stay as they were.
        /// </summary>
        private void btnChooseFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog OFD = new OpenFileDialog())
            {
                OFD.AddExtension = true;
                OFD.Multiselect = false;
                OFD.CheckFileExists = true;
                OFD.Filter = "PDF Dateien (*.pdf)|*.pdf";

                if (OFD.ShowDialog() == DialogResult.OK)
                {
                    txtPath.Text = OFD.FileName;
                    Settings.PdfFilePath = txtPath.Text;
                    FillList();
                }
            }
        }
        /// <summary>
        /// Rebuilds the list from the PDF on disk. Clearing first means a failed read leaves an
        /// empty list rather than entries from the previously loaded PDF.
        /// </summary>
        private void FillList()
        {
            lstFiles.Items.Clear();
            try
            {
                // ExThrow makes read failures arrive as exceptions, which the catch below shows to
                // the user.
                Dictionary<string, byte[]> dicFiles = PDFHelper.GetEmbeddedFiles(Settings.PdfFilePath, enuExHandling.ExThrow);
                foreach (KeyValuePair<string, byte[]> kvp in dicFiles)
                {
                    // Each dictionary entry becomes one item with the key as Filename and the
                    // bytes as Content; the add and remove handlers later rebuild the attachment
                    // set from these in-memory bytes.
                    lstFiles.Items.Add(new ListBoxItem() { Filename = kvp.Key, Content = kvp.Value });
                }
            }
            catch (Exception ex)
            {
                SDMessageBox.Show(mclsSettings.DefaultUserLookAndFeel, 
                    ex.Message, 
                    Application.ProductName, 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error, 
                    MessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// Does nothing when the list is empty. Every attachment is written into the chosen folder
        /// under the file-name part of its stored name, so "docs\a.txt" becomes
        /// "&lt;folder&gt;\a.txt"; File.WriteAllBytes replaces an existing file, so a later item
        /// with the same file name replaces an earlier one.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            if (lstFiles.ItemCount > 0)
            {
                using (FolderBrowserDialog FBD = new FolderBrowserDialog())
                {
                    FBD.Description = "Ausgabeverzeichnis angeben";
                    FBD.ShowNewFolderButton = true;

                    if (FBD.ShowDialog() == DialogResult.OK)
                    {
                        Settings.OutputDirectory = FBD.SelectedPath;

                        foreach (object obj in lstFiles.Items)
                        {
                            ListBoxItem item = (ListBoxItem)obj;
                            File.WriteAllBytes(Routines.AddSlashToPath(Settings.OutputDirectory) + Path.GetFileName(item.Filename), item.Content);
                        }
                        // Runs only after all items have been written, so the opened folder shows
                        // the complete export.
                        Routines.OpenWithShell(Settings.OutputDirectory);
                    }
                }
            }
        }
        /// <summary>
        /// Acts only when txtPath names an existing file; otherwise the click does nothing. The
        /// chosen paths go to the path-list overload of AddEmbeddedFiles, and the list is reloaded
        /// only when that call returns true.
        /// </summary>
        private void btnAddFile_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtPath.Text) && System.IO.File.Exists(txtPath.Text))
                {
                    Settings.PdfFilePath = txtPath.Text;

                    // This local list shadows the list box field, so inside this method lstFiles
                    // means the chosen paths.
                    List<string> lstFiles = new List<string>();

                    using (OpenFileDialog OFD = new OpenFileDialog())
                    {
                        OFD.AddExtension = true;
                        OFD.Multiselect = true;
                        OFD.CheckFileExists = true;

                        if (OFD.ShowDialog() == DialogResult.OK)
                        {
                            for (int ii = 0; ii < OFD.FileNames.Length; ii++)
                            {
                                lstFiles.Add(OFD.FileNames[ii]);
                            }

                            if (PDFHelper.AddEmbeddedFiles(Settings.PdfFilePath, lstFiles, enuExHandling.ExThrow))
                            {
                                FillList();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SDMessageBox.Show(mclsSettings.DefaultUserLookAndFeel, 
                    ex.Message,
                    Application.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// Acts only for an existing file and only after the user answers Yes; answering No leaves
        /// the PDF untouched.
        /// </summary>
        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtPath.Text) && System.IO.File.Exists(txtPath.Text))
                {
                    Settings.PdfFilePath = txtPath.Text;

                    if (SDMessageBox.Show(mclsSettings.DefaultUserLookAndFeel,
                        "Wollen Sie wirklich alle Anhänge entfernen ?",
                        Application.ProductName,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        if (PDFHelper.RemoveEmbeddedFiles(Settings.PdfFilePath, enuExHandling.ExThrow))
                        {
                            FillList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SDMessageBox.Show(mclsSettings.DefaultUserLookAndFeel, 
                    ex.Message,
                    Application.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);    
            }
        }
        /// <summary>
        /// Sends the complete attachment set, the current items plus the newly chosen files, to the
        /// dictionary overload of AddEmbeddedFiles. Dictionary.Add throws when a new key equals an
        /// existing one, for example a chosen file whose key is "a.txt" while "a.txt" is already
        /// listed; the catch below shows that error and the PDF is not written.
        /// </summary>
        private void btnAddSingleFile_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtPath.Text) && System.IO.File.Exists(txtPath.Text))
                {
                    Settings.PdfFilePath = txtPath.Text;

                    Dictionary<string, Stream> dicData = new Dictionary<string, Stream>();

                    for (int ii = 0; ii < lstFiles.ItemCount; ii++)
                    {
                        ListBoxItem item = (ListBoxItem)lstFiles.Items[ii];
                        // Existing attachments come from the bytes held in the list, not from a
                        // fresh read of the PDF.
                        dicData.Add(item.Filename, new MemoryStream(item.Content));
                    }

                    using (OpenFileDialog OFD = new OpenFileDialog())
                    {
                        OFD.AddExtension = true;
                        OFD.Multiselect = true;
                        OFD.CheckFileExists = true;

                        if (OFD.ShowDialog() == DialogResult.OK)
                        {
                            for (int ii = 0; ii < OFD.FileNames.Length; ii++)
                            {
                                // The key is whatever Routines.FileName returns for the path, and
                                // File.ReadAllBytes loads the whole file into memory.
                                dicData.Add(Routines.FileName(OFD.FileNames[ii], true), new MemoryStream(File.ReadAllBytes(OFD.FileNames[ii])));
                            }

                            if (PDFHelper.AddEmbeddedFiles(Settings.PdfFilePath, dicData, enuExHandling.ExThrow))
                            {
                                FillList();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SDMessageBox.Show(mclsSettings.DefaultUserLookAndFeel, 
                    ex.Message, 
                    Application.ProductName, 
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// Rewrites the PDF with every attachment that is not selected. Example: with three items
        /// and index 1 selected, items 0 and 2 go into dicData and are passed to AddEmbeddedFiles.
        /// </summary>
        private void btnRemoveSingleFile_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtPath.Text) && System.IO.File.Exists(txtPath.Text) && lstFiles.SelectedItems.Count > 0)
                {
                    Settings.PdfFilePath = txtPath.Text;

                    Dictionary<string, Stream> dicData = new Dictionary<string, Stream>();

                    for (int ii = 0; ii < lstFiles.ItemCount; ii++)
                    {
                        if (!lstFiles.SelectedIndices.Contains(ii))
                        {
                            ListBoxItem item = (ListBoxItem)lstFiles.Items[ii];
                            dicData.Add(item.Filename, new MemoryStream(item.Content));
                        }
                    }
                    // Once every item is selected nothing remains, so all attachments are removed
                    // instead of passing an empty set.
                    if (dicData.Count == 0)
                    {
                        PDFHelper.RemoveEmbeddedFiles(Settings.PdfFilePath, enuExHandling.ExThrow);
                    }
                    else
                    {
                        PDFHelper.AddEmbeddedFiles(Settings.PdfFilePath, dicData, enuExHandling.ExThrow);
                    }

                    // Reloads whatever the helper's result was, so the list matches the file after
                    // the call.
                    FillList();
                }
            }
            catch (Exception ex)
            {
                SDMessageBox.Show(mclsSettings.DefaultUserLookAndFeel, 
                    ex.Message,
                    Application.ProductName, 
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Errors here are shown rather than thrown, so the form still opens.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            try
            {
                this.Icon = mclsSettings.AppIcon;

                fileDragDrop = new FileDragDropHandler();
            }
            catch (Exception ex)
            {
                SDMessageBox.Show(mclsSettings.DefaultUserLookAndFeel, 
                    ex.Message,
                    Application.ProductName, 
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// Uses the file name captured in DragEnter instead of reading the drop data again, and
        /// acts only when that check allowed the drop.
        /// </summary>
        private void frmMain_DragDrop(object sender, DragEventArgs e)
        {
            if (fileDragDrop.CanDrop)
            {
                txtPath.Text = fileDragDrop.FileName;
                Settings.PdfFilePath = txtPath.Text;
                FillList();
            }
        }
        /// <summary>
        /// Reset clears the previous drag's result before the new data is checked; GetData returns
        /// null when the dragged data holds no file list.
        /// </summary>
        private void frmMain_DragEnter(object sender, DragEventArgs e)
        {
            fileDragDrop.Reset();
            fileDragDrop.CheckDraggedFiles((string[])e.Data.GetData(DataFormats.FileDrop));
        }
        /// <summary>
        /// The effect is computed from the allowed effects and the current key state, which
        /// reflects pressed modifier keys and mouse buttons.
        /// </summary>
        private void frmMain_DragOver(object sender, DragEventArgs e)
        {
            if (fileDragDrop.CanDrop)
            {
                e.Effect = fileDragDrop.GetDragDropEffect(e.AllowedEffect, e.KeyState);
            }
        }

        /// <summary>
        /// Opens the loaded PDF with the application the shell associates with it.
        /// </summary>
        private void btnShowFile_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtPath.Text) && System.IO.File.Exists(txtPath.Text))
                {
                    Routines.OpenWithShell(txtPath.Text);
                }
            }
            catch (Exception ex)
            {
                SDMessageBox.Show(mclsSettings.DefaultUserLookAndFeel,
                    ex.Message,
                    Application.ProductName, 
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Builds the text from the product name, the product version and fixed contact lines.
        /// </summary>
        private void btnInfo_Click(object sender, EventArgs e)
        {
            string strMessage = Application.ProductName + Environment.NewLine +
                                "Version: " + Application.ProductVersion + Environment.NewLine +
                                "Hersteller: Musterfirma" + Environment.NewLine +
                                "URL: www.musterfirma.example" + Environment.NewLine +
                                "Kontakt: office@musterfirma.example";

            SDMessageBox.Show(mclsSettings.DefaultUserLookAndFeel,
                            strMessage,
                            Application.ProductName,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information,
                            MessageBoxDefaultButton.Button1);
        }

        private void ShowSelectedFile(ListBoxItem item)
        {
            try
            {
                string strFilename = Routines.AddSlashToPath(Path.GetTempPath()) + Application.ProductName;

                if (!Directory.Exists(strFilename))
                {
                    Directory.CreateDirectory(strFilename);
                }

                strFilename = Routines.AddSlashToPath(strFilename) + RoutinesWin32.WindowsUserName;

                if (!Directory.Exists(strFilename))
                {
                    Directory.CreateDirectory(strFilename);
                }

                // The copy is written and opened only when the user folder really exists after the
                // attempt to create it.
                if (Directory.Exists(strFilename))
                {
                    strFilename = Routines.AddSlashToPath(strFilename) + Path.GetFileName(item.Filename);

                    if (File.Exists(strFilename))
                    {
                        // An earlier copy of the same name is deleted before the new bytes are
                        // written.
                        File.Delete(strFilename);
                    }
                    File.WriteAllBytes(strFilename, item.Content);
                    Routines.OpenWithShell(strFilename);
                }
            }
            catch (Exception ex)
            {
                SDMessageBox.Show(mclsSettings.DefaultUserLookAndFeel,
                    ex.Message, 
                    Application.ProductName, 
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
            }
        }
        private void lstFiles_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // A double-click with nothing selected does nothing.
                if (lstFiles.SelectedItem != null)
                {
                    ShowSelectedFile((ListBoxItem)lstFiles.SelectedItem);
                }
            }
            catch (Exception ex)
            {
                SDMessageBox.Show(mclsSettings.DefaultUserLookAndFeel,
                    ex.Message, 
                    Application.ProductName, 
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
            }
        }

        private void frmMain_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Opens the help file at its PDFEmbedder.html page.
            DisplayHelp(this, "PDFEmbedder.html");
        }
        /// <summary>
        /// Aufruf der Hilfe
        /// </summary>
        /// <param name="url">im Format Seite#Bookmark</param>
        private void DisplayHelp(Form frmX, string url)
        {
            try
            {
                string hlpFileLoc = GetHelpFileLocation();

                // An empty url opens the help index. A url without "#" is passed as a keyword; one
                // with "#" first opens the base topic and then, 300 ms later, the full topic with
                // its bookmark. For "Page.html#sec" the two calls use "Page.html" and then
                // "Page.html#sec". The Sleep blocks the UI thread for those 300 ms.
                if (String.Compare(url, "", false) != 0)
                {
                    //Überprüfen, ob Seite mit Bookmarks vorhanden ist
                    if (!url.Contains("#"))
                    {
                        Help.ShowHelp(frmX, hlpFileLoc, url);
                    }
                    else
                    {
                        //open to the base page
                        Help.ShowHelp(frmX, hlpFileLoc, HelpNavigator.Topic, url.Split('#')[0]);
                        //Verzögerung, bevor das Thema geöffnet wird
                        System.Threading.Thread.Sleep(300);
                        //open the topic with its bookmark
                        Help.ShowHelp(frmX, hlpFileLoc, HelpNavigator.Topic, url);
                    }
                }
                else
                {
                    Help.ShowHelp(frmX, hlpFileLoc, HelpNavigator.Index);
                }
            }
            catch (Exception ex)
            {
                // Uses the message box overload without the look-and-feel argument.
                SDMessageBox.Show(ex.Message, Application.ProductName);
            }
        }
        /// <summary>
        /// The help file is the .chm named after the product in the startup folder; for product "X"
        /// that is "&lt;startup folder&gt;\X.chm".
        /// </summary>
        private string GetHelpFileLocation()
        {
            return Routines.AddSlashToPath(Application.StartupPath) + Application.ProductName + ".chm";
        }
    }
}
