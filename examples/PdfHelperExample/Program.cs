/*
 * Merges two PDFs, then writes one image into a new PDF and reads the images back out of that
 * file, printing each one's size. Every path is looked up by name in the arguments with
 * Routines.ValueFromArgs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SDPdfHelper;
using ZallaFen;

namespace PdfHelperExample
{
    /// <summary>
    /// PdfHelperExample.exe Pdf1=a.pdf Pdf2=b.pdf Merged=ab.pdf Image=bild.png ImagePdf=bild.pdf
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            string sMerged = Routines.ValueFromArgs(args, "Merged");
            string sImagePdf = Routines.ValueFromArgs(args, "ImagePdf");

            // The success line is printed only when MergeFiles returns true.
            if (PDFHelper.MergeFiles(Routines.ValueFromArgs(args, "Pdf1"), Routines.ValueFromArgs(args, "Pdf2"), sMerged))
            {
                Console.WriteLine("zusammengeführt: " + sMerged);
            }

            List<Image> lstImages = new List<Image>() { Image.FromFile(Routines.ValueFromArgs(args, "Image")) };
            if (PDFHelper.GenerateFile(sImagePdf, lstImages, ExHandler.enuExHandling.ExThrow))
            {
                Console.WriteLine("aus Bildern erzeugt: " + sImagePdf);
            }

            // Reads the file written just above, so this step must come after GenerateFile.
            foreach (Image img in PDFHelper.ExtractImages(sImagePdf, ExHandler.enuExHandling.ExThrow))
            {
                Console.WriteLine("Bild gelesen: " + img.Width + " x " + img.Height);
            }
        }
    }
}
