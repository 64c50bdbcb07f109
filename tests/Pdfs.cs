/*
 * Builds PDF files for the tests and reads them back through the same PDFHelper the program uses.
 * Make first saves a document of blank pages, then embeds each named attachment into the saved
 * file. Each attachment holds "Inhalt " followed by its name in UTF-8, and tests compare against
 * that text.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using PdfSharp.Pdf;
using SDPdfHelper;
using ZallaFen;

namespace Tests
{
    /// <summary>
    /// PDFs for the tests: blank pages, with attachments when asked.
    /// </summary>
    internal static class Pdfs
    {
        public static string Make(string sPath, int iPages, params string[] attachments)
        {
            PdfDocument doc = new PdfDocument();
            for (int i = 0; i < iPages; i++)
                doc.AddPage();
            doc.Save(sPath);
            // A name given twice would make Dictionary.Add throw.
            if (attachments.Length > 0)
            {
                Dictionary<string, Stream> dicFiles = new Dictionary<string, Stream>();
                foreach (string sName in attachments)
                    dicFiles.Add(sName, new MemoryStream(Encoding.UTF8.GetBytes("Inhalt " + sName)));
                PDFHelper.AddEmbeddedFiles(sPath, dicFiles, ExHandler.enuExHandling.ExThrow);
            }
            return sPath;
        }

        public static Dictionary<string, byte[]> Attachments(string sPath)
        {
            return PDFHelper.GetEmbeddedFiles(sPath, ExHandler.enuExHandling.ExThrow);
        }

        public static int Pages(string sPath)
        {
            // Import mode opens the file only to read it here, and just the page count is taken.
            return PdfSharp.Pdf.IO.PdfReader.Open(sPath, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount;
        }
    }
}
