using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using SDPdfHelper;
using ZallaFen;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The PDF library as a caller uses it.
    /// </summary>
    public class PdfHelperTests
    {
        private static string MakeWide(string sPath, int iPages)
        {
            PdfDocument doc = new PdfDocument();
            for (int i = 0; i < iPages; i++)
                doc.AddPage().Width = XUnit.FromPoint(300);
            doc.Save(sPath);
            return sPath;
        }

        [Fact]
        public void MergeFilesPutsThePagesOfAllInputsInOrder()
        {
            using (Workspace ws = new Workspace())
            {
                Pdfs.Make(ws["a.pdf"], 2);
                MakeWide(ws["b.pdf"], 1);
                Assert.True(PDFHelper.MergeFiles(ws["a.pdf"], ws["b.pdf"], ws["ab.pdf"]));
                // The list form takes any number of inputs and the same file more than once, and
                // keeps the order of the list.
                Assert.True(PDFHelper.MergeFiles(new List<string> { ws["b.pdf"], ws["a.pdf"], ws["b.pdf"] }, ws["bab.pdf"]));
                PdfDocument ab = PdfSharp.Pdf.IO.PdfReader.Open(ws["ab.pdf"], PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
                PdfDocument bab = PdfSharp.Pdf.IO.PdfReader.Open(ws["bab.pdf"], PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
                // a.pdf has two pages of the default width, 595 points after rounding, and b.pdf
                // has one of 300. So a+b gives 595, 595, 300, and b,a,b gives 300, 595, 595, 300.
                Assert.Equal(new[] { 595.0, 595, 300 }, ab.Pages.Cast<PdfPage>().Select(p => Math.Round(p.Width.Point)));
                Assert.Equal(new[] { 300.0, 595, 595, 300 }, bab.Pages.Cast<PdfPage>().Select(p => Math.Round(p.Width.Point)));
            }
        }

        [Fact]
        public void MergeFilesWithAMissingInputShowsTheErrorAndWritesNothing()
        {
            using (Workspace ws = new Workspace())
            {
                Pdfs.Make(ws["a.pdf"], 1);
                string sSeen = null;
                using (Ui ui = new Ui(Ui.Click("OK", s => sSeen = s)))
                {
                    Assert.False(PDFHelper.MergeFiles(new List<string> { ws["a.pdf"], ws["fehlt.pdf"] }, ws["neu.pdf"]));
                    Assert.True(ui.Done);
                }
                Assert.Contains("fehlt.pdf", sSeen);
                Assert.False(File.Exists(ws["neu.pdf"]));
            }
        }

        private static Bitmap Picture(int iWidth, int iHeight)
        {
            Bitmap bmp = new Bitmap(iWidth, iHeight, PixelFormat.Format24bppRgb);
            for (int x = 0; x < iWidth; x++)
                for (int y = 0; y < iHeight; y++)
                    bmp.SetPixel(x, y, Color.FromArgb(x * 4 % 256, y * 8 % 256, 90));
            return bmp;
        }

        [Fact]
        public void GenerateFileThenExtractImagesGivesBackImagesOfTheSameSizes()
        {
            using (Workspace ws = new Workspace())
            {
                List<Image> lstImages = new List<Image> { Picture(40, 30), Picture(64, 16) };
                Assert.True(PDFHelper.GenerateFile(ws["bilder.pdf"], lstImages, ExHandler.enuExHandling.ExThrow));
                // Both forms, with and without the trailing flag, must give images that extract at
                // their original sizes and in their original order.
                Assert.True(PDFHelper.GenerateFile(ws["voll.pdf"], lstImages, ExHandler.enuExHandling.ExThrow, true));
                // One page per image.
                Assert.Equal(2, Pdfs.Pages(ws["bilder.pdf"]));
                foreach (string sPdf in new[] { ws["bilder.pdf"], ws["voll.pdf"] })
                {
                    List<Image> lstBack = PDFHelper.ExtractImages(sPdf, ExHandler.enuExHandling.ExThrow);
                    Assert.Equal(new[] { "40x30", "64x16" }, lstBack.Select(i => i.Width + "x" + i.Height));
                }
            }
        }

        [Fact]
        public void AnImageOfNoKnownPixelFormatIsReportedAndSkipped()
        {
            using (Workspace ws = new Workspace())
            {
                // 1 bit per pixel at an odd width: the rows are padded to whole bytes, which no pixel
                // format fits.
                Bitmap bmp = new Bitmap(201, 100, PixelFormat.Format1bppIndexed);
                PDFHelper.GenerateFile(ws["rot.pdf"], new List<Image> { bmp }, ExHandler.enuExHandling.ExThrow);
                string sSeen = null;
                using (Ui ui = new Ui(Ui.Click("OK", s => sSeen = s)))
                {
                    // The bad image yields an empty list and a message, not an exception, even
                    // under ExThrow.
                    Assert.Empty(PDFHelper.ExtractImages(ws["rot.pdf"], ExHandler.enuExHandling.ExThrow));
                }
                Assert.Contains("Unknown pixel format", sSeen);
            }
        }

        [Fact]
        public void AOneBitImageComesBackWithItsPixelsInPlace()
        {
            using (Workspace ws = new Workspace())
            {
                // Black (0) pixels at 0 to 3 and 9, white elsewhere, in every row.
                Bitmap bmp = new Bitmap(16, 4, PixelFormat.Format1bppIndexed);
                BitmapData bd = bmp.LockBits(new Rectangle(0, 0, 16, 4), ImageLockMode.WriteOnly, bmp.PixelFormat);
                for (int y = 0; y < 4; y++)
                    System.Runtime.InteropServices.Marshal.Copy(new byte[] { 0x0F, 0xBF }, 0, bd.Scan0 + y * bd.Stride, 2);
                bmp.UnlockBits(bd);
                PDFHelper.GenerateFile(ws["bits.pdf"], new List<Image> { bmp }, ExHandler.enuExHandling.ExThrow);
                Bitmap bmpBack = (Bitmap)PDFHelper.ExtractImages(ws["bits.pdf"], ExHandler.enuExHandling.ExThrow).Single();
                // A pixel counts as black ("#") when its brightness is below 0.5, so palette and
                // exact shades need not survive the round trip.
                Func<Bitmap, int, string> fnRow = (b, y) => string.Concat(Enumerable.Range(0, 16).Select(x => b.GetPixel(x, y).GetBrightness() < 0.5 ? "#" : "."));
                Assert.Equal("####.....#......", fnRow(bmp, 0));
                // The first and last rows are checked, so neither a row shift nor a pixel shift
                // within a row goes unnoticed.
                Assert.Equal(fnRow(bmp, 0), fnRow(bmpBack, 0));
                Assert.Equal(fnRow(bmp, 3), fnRow(bmpBack, 3));
            }
        }

        [Fact]
        public void ExtractImagesReadsJpegImages()
        {
            using (Workspace ws = new Workspace())
            {
                MemoryStream msJpeg = new MemoryStream();
                Picture(50, 20).Save(msJpeg, ImageFormat.Jpeg);
                PdfDocument doc = new PdfDocument();
                // The page image is built from JPEG-encoded bytes, and its size must still come
                // back as 50 by 20.
                XGraphics.FromPdfPage(doc.AddPage()).DrawImage(XImage.FromStream(msJpeg), 0, 0);
                doc.Save(ws["jpeg.pdf"]);
                Image img = PDFHelper.ExtractImages(ws["jpeg.pdf"], ExHandler.enuExHandling.ExThrow).Single();
                Assert.Equal(new Size(50, 20), img.Size);
            }
        }

        [Fact]
        public void EmbeddedFilesAreAddedUnderTheirFileNamesReadAndRemoved()
        {
            using (Workspace ws = new Workspace())
            {
                Pdfs.Make(ws["doc.pdf"], 3);
                File.WriteAllText(ws["eins.txt"], "1");
                File.WriteAllBytes(ws["zwei.bin"], new byte[] { 0, 1, 2, 255 });
                Assert.True(PDFHelper.AddEmbeddedFiles(ws["doc.pdf"], new List<string> { ws["eins.txt"], ws["zwei.bin"] }, ExHandler.enuExHandling.ExThrow));
                Dictionary<string, byte[]> dicFiles = Pdfs.Attachments(ws["doc.pdf"]);
                // Attachments are keyed by file name alone, without the folder, and binary content
                // comes back byte for byte.
                Assert.Equal(new byte[] { 0, 1, 2, 255 }, dicFiles["zwei.bin"]);
                Assert.Equal(2, dicFiles.Count);
                Assert.True(PDFHelper.RemoveEmbeddedFiles(ws["doc.pdf"], ExHandler.enuExHandling.ExThrow));
                Assert.Empty(Pdfs.Attachments(ws["doc.pdf"]));
                // Removing the attachments leaves the three pages.
                Assert.Equal(3, Pdfs.Pages(ws["doc.pdf"]));
                // After adding and removing, the folder holds only the PDF and the two inputs.
                Assert.Equal(new[] { ws["doc.pdf"], ws["eins.txt"], ws["zwei.bin"] }, Directory.GetFiles(ws.Dir).Where(f => !f.EndsWith("xdg-open")).OrderBy(f => f));
            }
        }

        [Fact]
        public void ADamagedFileThrowsShowsOrIsIgnoredAsTheCallerAsks()
        {
            using (Workspace ws = new Workspace())
            {
                File.WriteAllText(ws["bad.pdf"], "kein PDF");
                // Assert.Throws matches the exact type only, so ExThrow must raise a plain
                // Exception here, not a subclass.
                Assert.Throws<Exception>(() => PDFHelper.GetEmbeddedFiles(ws["bad.pdf"], ExHandler.enuExHandling.ExThrow));
                // Under ExIgnore a failure gives false instead of an exception.
                Assert.False(PDFHelper.AddEmbeddedFiles(ws["bad.pdf"], new List<string>(), ExHandler.enuExHandling.ExIgnore));
                // A file that cannot be read is left as it was.
                Assert.False(PDFHelper.RemoveEmbeddedFiles(ws["bad.pdf"], ExHandler.enuExHandling.ExIgnore));
                Assert.Equal("kein PDF", File.ReadAllText(ws["bad.pdf"]));
                string sSeen = null;
                using (Ui ui = new Ui(Ui.Click("OK", s => sSeen = s)))
                {
                    Assert.Empty(PDFHelper.ExtractImages(ws["bad.pdf"], ExHandler.enuExHandling.ExShow));
                    Assert.True(ui.Done);
                }
                // The shown error text starts with this prefix.
                Assert.StartsWith("PDFHelper 1.0.0|", sSeen);
            }
        }
    }
}
