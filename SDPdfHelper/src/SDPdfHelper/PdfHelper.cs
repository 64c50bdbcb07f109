/*
 * Wraps PdfSharp to merge PDF files, build a PDF from images, pull images out of pages, and add,
 * remove or read embedded files. Each public method shows a wait form, does its work inside a try
 * block and closes the form. Failures go to AssemblyInfoHelper.HandleException with either the
 * caller's handling mode or a fixed one, and unless that mode rethrows, the method returns false
 * or whatever collection was filled so far. Every document it saves gets the same author, creator
 * and producer entries from AddInfo. Image extraction walks each page's XObject resources and
 * hands each image dictionary to GetImage, which picks a decoder by the stream's filter.
 */
namespace SDPdfHelper
{
   using System;
   using System.Collections.Generic;
   using System.IO;
   using System.Linq;
   using System.Drawing;
   using System.Drawing.Imaging;
   using PdfSharp.Pdf;
   using PdfSharp.Pdf.IO;
   using PdfSharp.Pdf.Advanced;
   using PdfSharp.Pdf.Filters;
   using ZallaFen;

   /// <summary>
   /// PDFHelper
   /// </summary>
   [System.Runtime.InteropServices.Guid("588E149B-25D7-4E5B-AB75-A4EB9AD22F95")]
   public static class PDFHelper
   {
      #region private Funcitons
      /// <summary>
      /// Gives text such as "PDFHelper 1.2.3", used as the title of the wait form and error dialogs
      /// and as the document author in AddInfo.
      /// </summary>
      private static string GetCaption()
      {
         return string.Format("PDFHelper {0}", AssemblyInfoHelper.AssemblyVersion);
      }
      #endregion

      #region richtige PDFfunctions
      /// <summary>
      /// Merged zwei PDF-Dateien zu einer neuen PDF-Datei
      /// </summary>
      /// <param name="sMasterFile">Master Datei</param>
      /// <param name="sChildFile">einzufügende Datei</param>
      /// <param name="sNewFile">neue Datei</param>
      public static bool MergeFiles(string sMasterFile, string sChildFile, string sNewFile)
      {
         bool bResult = false;
         try
         {
            // Every public method shows this form first and closes it both in its catch and after
            // it, so on a failure CloseForm runs twice.
            WaitForm.ShowWaitForm(GetCaption(), "generiere Datei ...");
            // Starts empty; the pages of each input are appended to it in call order, master
            // first, then child.
            PdfSharp.Pdf.PdfDocument pdfResult = new PdfSharp.Pdf.PdfDocument();
            // The child is read only after the master's pages were added, which puts the master
            // pages first.
            if (AddFileToPdf(ref pdfResult, sMasterFile) && AddFileToPdf(ref pdfResult, sChildFile))
            {
               AddInfo(pdfResult);
               pdfResult.Save(sNewFile);
               bResult = true;
            }
         }
         catch (Exception ex)
         {
            // ExShow is fixed here, so errors are shown in a dialog and never reach the caller,
            // who only sees false.
            WaitForm.CloseForm();
            AssemblyInfoHelper.HandleException(ex, ExHandler.enuExHandling.ExShow, GetCaption(), true);
         }
         WaitForm.CloseForm();
         return bResult;
      }

      /// <summary>
      /// Merged beliebig viele PDF-Dateien zu einer neuen PDF-Datei
      /// </summary>
      /// <param name="sFiles">Liste mit den PDF-Dateien</param>
      /// <param name="sNewFile">neue Datei</param>
      public static bool MergeFiles(List<string> sFiles, string sNewFile)
      {
         bool bResult = false;
         try
         {
            WaitForm.ShowWaitForm(GetCaption(), "generiere Datei ...");
            PdfSharp.Pdf.PdfDocument pdfResult = new PdfSharp.Pdf.PdfDocument();
            for (int i = 0; i < sFiles.Count; i++)
            {
               // Each call overwrites bResult and the loop stops at the first false, so the last
               // file read decides the value checked below.
               bResult = AddFileToPdf(ref pdfResult, sFiles[i]);
               if (!bResult)
                  break;
            }
            // An empty list never enters the loop, so bResult stays false and no file is written.
            if (bResult)
            {
               AddInfo(pdfResult);
               pdfResult.Save(sNewFile);
            }
         }
         catch (Exception ex)
         {
            // A failing file throws out of the loop, so the result of the file before it is reset.
            bResult = false;
            WaitForm.CloseForm();
            AssemblyInfoHelper.HandleException(ex, ExHandler.enuExHandling.ExShow, GetCaption(), true);
         }
         WaitForm.CloseForm();
         return bResult;
      }

      /// <summary>
      /// Appends every page of sFileName to the end of pdfResult, after the pages from earlier
      /// calls.
      /// </summary>
      private static bool AddFileToPdf(ref PdfSharp.Pdf.PdfDocument pdfResult, string sFileName)
      {
         bool bResult = false;
         try
         {
            // Import is the PdfSharp open mode whose pages may be added to another document.
            PdfSharp.Pdf.PdfDocument pdf = PdfSharp.Pdf.IO.PdfReader.Open(sFileName, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
            // This is set on every call, so a merged result carries the PDF version of the file
            // read last.
            pdfResult.Version = pdf.Version;
            int count = pdf.PageCount;
            for (int idx = 0; idx < count; idx++)
            {
               // Get the page from the external document...
               PdfSharp.Pdf.PdfPage page = pdf.Pages[idx];
               // ...and add it to the output document.
               pdfResult.AddPage(page);
            }
            bResult = true;
         }
         catch (Exception ex)
         {
            // With ExThrow, HandleException rethrows only the message, so the caller's
            // catch reports it and the false return below is reached only when no exception comes
            // back.
            AssemblyInfoHelper.HandleException(ex, ExHandler.enuExHandling.ExThrow, GetCaption(), true);
         }
         return bResult;
      }
      #endregion Merge Funktions

      #region PDF-Functions
      /// <summary>
      /// It is from http://www.codeproject.com/Articles/33189/Import-Images-to-a-PDF-Document
      /// </summary>
      /// <param name="images">(image)</param>
      /// <param name="bFullPageSize">should be the picture to the page matched</param>
      public static bool GenerateFile(string sFileName, List<Image> images, ExHandler.enuExHandling onEx, bool bFullPageSize = false)
      {
         bool bResult = false;
         try
         {
            WaitForm.ShowWaitForm(GetCaption(), "generiere Datei ...");
            PdfDocument doc = new PdfDocument();
            // The document starts without pages, so page i is the one added for image i.
            for (int i = 0; i < images.Count; i++)
            {
               doc.Pages.Add(new PdfPage());
               PdfSharp.Drawing.XGraphics graph = PdfSharp.Drawing.XGraphics.FromPdfPage(doc.Pages[i]);
               // Saving to PNG in memory turns any GDI+ image into lossless data that XImage can
               // read.
               MemoryStream msImage = new MemoryStream();
               images[i].Save(msImage, ImageFormat.Png);
               var image = PdfSharp.Drawing.XImage.FromStream(msImage);
               if (!bFullPageSize)
               {
                  // The image is drawn at the top-left corner at the size XImage reports, with no
                  // scaling to the page.
                  graph.DrawImage(image, 0, 0);
               }
               else
               {
                  // The image is stretched to the page's full width and height, and its aspect
                  // ratio is not kept.
                  graph.DrawImage(image, 0, 0, doc.Pages[i].Width, doc.Pages[i].Height);
               }
            }
            AddInfo(doc);
            doc.Save(sFileName);
            doc.Close();
            bResult = true;
         }
         catch (Exception ex)
         {
            WaitForm.CloseForm();
            // With onEx set to ExThrow, a new exception holding only the message leaves this
            // method; the other modes return false.
            AssemblyInfoHelper.HandleException(ex, onEx, GetCaption(), true);
         }
         WaitForm.CloseForm();
         return bResult;
      }

      private static void AddInfo(PdfSharp.Pdf.PdfDocument doc)
      {
         // Author must be set first because the Producer entry below reads it, giving for example
         // "PDFsharp und PDFHelper 1.2.3".
         doc.Info.Author = GetCaption();
         doc.Info.Creator = "SDWin";
         doc.Info.Elements.SetString("/Producer", "PDFsharp und " + doc.Info.Author);
      }
      #endregion

      #region Bilder
      /// <summary>
      /// It is from http://www.codeproject.com/Articles/33189/Import-Images-to-a-PDF-Document
      /// </summary>
      /// <param name="sFileName">Name der PDF-Datei</param>
      public static List<Image> ExtractImages(string sFileName, ExHandler.enuExHandling onEx)
      {
         var result = new List<Image>();
         try
         {
            WaitForm.ShowWaitForm(GetCaption(), "lese Datei ...");
            // The file is only read here; nothing is saved back to it.
            PdfDocument doc = PdfReader.Open(sFileName);
            for (int p = 0; p < doc.PageCount; p++)
            {
               PdfPage page = doc.Pages[p];
               PdfDictionary resources = page.Elements.GetDictionary("/Resources");
               // Pages without a /Resources or /XObject dictionary contribute no images.
               if (resources != null)
               {
                  PdfDictionary xObjects = resources.Elements.GetDictionary("/XObject");
                  if (xObjects != null)
                  {
                     ICollection<PdfItem> items = xObjects.Elements.Values;
                     foreach (var item in items)
                     {
                        // Only entries held as indirect references are followed, and all other
                        // entries are skipped.
                        PdfReference reference = item as PdfReference;
                        if (reference != null)
                        {
                           PdfDictionary xObject = reference.Value as PdfDictionary;
                           // IsImage requires /Type /XObject and /Subtype /Image, so form XObjects
                           // and any images drawn inside them are not collected.
                           if (xObject != null && xObject.IsImage())
                           {
                              // An image used on several pages is added once for each page.
                              // GetImage returns null for filters it does not handle, and those
                              // images are skipped.
                              var image = GetImage(xObject);
                              if (image != null)
                                 result.Add(image);
                           }
                        }
                     }
                  }
               }
            }
         }
         catch (Exception ex)
         {
            // On failure, the images read before the error are still returned.
            WaitForm.CloseForm();
            AssemblyInfoHelper.HandleException(ex, onEx, GetCaption(), true);
         }
         WaitForm.CloseForm();
         return result;
      }
      #endregion Bilder

      #region embadded Files
      /// <summary>
      /// Entfernt alle eingebette Dateien aus der PDF-File
      /// </summary>
      /// <param name="sFileName">PDF-Datei</param>
      public static bool RemoveEmbeddedFiles(string sFileName, ExHandler.enuExHandling onEx)
      {
         bool bResult = false;
         try
         {
            WaitForm.ShowWaitForm(GetCaption(), "generiere Datei ...");
            // The copy gets a GUID name in the same folder, so it cannot collide with an existing
            // file, which File.Copy would reject.
            string sTempFileName = Routines.AddSlashToPath(Path.GetDirectoryName(sFileName)) + Guid.NewGuid().ToString() + ".pdf";
            File.Copy(sFileName, sTempFileName);

            // Pages are read from the copy, which leaves sFileName free to be deleted and
            // rewritten below while input is still open.
            PdfSharp.Pdf.PdfDocument input = PdfSharp.Pdf.IO.PdfReader.Open(sTempFileName, PdfDocumentOpenMode.Import);
            PdfSharp.Pdf.PdfDocument output = new PdfSharp.Pdf.PdfDocument();

            int count = input.PageCount;
            // Only pages go into the new document, so document-level catalog entries of the input,
            // including its embedded-file name tree, are not carried over.
            for (int idx = 0; idx < count; idx++)
            {
               // Get the page from the external document...
               PdfSharp.Pdf.PdfPage page = input.Pages[idx];
               // ...and add it to the output document.
               output.AddPage(page);
            }

            AddInfo(output);
            // The original is deleted only once the new document is built, so a file that cannot
            // be opened or copied stays as it was.
            File.Delete(sFileName);
            output.Save(sFileName);
            output.Close();
            input.Close();
            // This is reached only when every step above succeeded; after an earlier exception,
            // the GUID-named copy stays in the folder.
            System.IO.File.Delete(sTempFileName);
            bResult = true;
         }
         catch (Exception ex)
         {
            WaitForm.CloseForm();
            AssemblyInfoHelper.HandleException(ex, onEx, GetCaption(), true);
         }
         WaitForm.CloseForm();
         return bResult;
      }

      /// <summary>
      /// Einbetten von Dateien in eine PDF-Datei
      /// </summary>
      /// <param name="sFileName">PDF-Datei</param>
      /// <param name="Files">Liste der einzubettenden Dateien</param>
      public static bool AddEmbeddedFiles(string sFileName, List<string> Files, ExHandler.enuExHandling onEx)
      {
         bool bResult = false;
         try
         {
            WaitForm.ShowWaitForm(GetCaption(), "generiere Datei ...");
            // The file is opened for modification and saved back to the same path. An attachment
            // that fails throws before Save, so the file on disk stays as it was.
            PdfSharp.Pdf.PdfDocument pdf = PdfSharp.Pdf.IO.PdfReader.Open(sFileName);
            for (int i = 0; i < Files.Count; i++)
            {
               // The attachment name comes from Routines.FileName applied to the path, while the
               // content is read from the full path.
               pdf.AddEmbeddedFile(Routines.FileName(Files[i], true), Files[i]);
            }
            AddInfo(pdf);
            pdf.Save(sFileName);
            pdf.Close();
            bResult = true;
         }
         catch (Exception ex)
         {
            WaitForm.CloseForm();
            AssemblyInfoHelper.HandleException(ex, onEx, GetCaption(), true);
         }
         WaitForm.CloseForm();
         return bResult;
      }

      /// <summary>
      /// Einbetten von Dateien in eine PDF-Datei über Streams
      /// </summary>
      /// <param name="sFileName">PDF-Datei</param>
      /// <param name="Files">Liste der einzubettenden Dateien</param>
      public static bool AddEmbeddedFiles(string sFileName, Dictionary<string, Stream> Files, ExHandler.enuExHandling onEx)
      {
         bool bResult = false;
         try
         {
            WaitForm.ShowWaitForm(GetCaption(), "generiere Datei ...");
            // This follows the same flow as the list overload; the streams are handed to PdfSharp
            // but not closed here, so the caller keeps ownership of them.
            PdfSharp.Pdf.PdfDocument pdf = PdfSharp.Pdf.IO.PdfReader.Open(sFileName);
            // Each key becomes an attachment name, in the dictionary's enumeration order.
            foreach (KeyValuePair<string, Stream> kvp in Files)
            {
               pdf.AddEmbeddedFile(kvp.Key, kvp.Value);
            }
            AddInfo(pdf);
            pdf.Save(sFileName);
            pdf.Close();
            bResult = true;
         }
         catch (Exception ex)
         {
            WaitForm.CloseForm();
            AssemblyInfoHelper.HandleException(ex, onEx, GetCaption(), true);
         }
         WaitForm.CloseForm();
         return bResult;
      }

      /// <summary>
      /// Scans every object of doc in turn and returns the first dictionary that has objectName as
      /// a key, or null. The key must include the leading slash, as in "/EF".
      /// </summary>
      private static PdfObject FindInternalObject(PdfDocument doc, string objectName)
      {
         PdfObject result = null;
         var objects = doc.Internals.GetAllObjects();
         for (int i = 0; i < objects.Length; i++)
         {
            if (objects[i].IsDictionary())
            {
               PdfDictionary dic = (PdfDictionary)objects[i];
               if (dic.Elements.ContainsKey(objectName))
               {
                  result = objects[i];
                  break;
               }
            }
         }
         return result;
      }

      /// <summary>
      /// Gibt die eingebetteten Dateien in der PDF-Datei zurück
      /// </summary>
      /// <param name="sFileName">PDF-Datei</param>
      public static Dictionary<string, byte[]> GetEmbeddedFiles(string sFileName, ExHandler.enuExHandling onEx)
      {
         Dictionary<string, byte[]> embeddedFiles = new Dictionary<string, byte[]>();
         try
         {
            WaitForm.ShowWaitForm(GetCaption(), "lese Datei ...");
            PdfSharp.Pdf.PdfDocument pdfDoc = PdfReader.Open(sFileName);

            PdfDictionary dict = null;
            PdfDictionary ef = null;
            PdfDictionary refDict = null;
            PdfItem fileItem = null;
            if (embeddedFiles.Count == 0)
            {
               // work with all objects
               var objs = pdfDoc.Internals.GetAllObjects();
               for (int i = 0; i < objs.Length; i++)
               {
                  if (objs[i].IsDictionary())
                  {
                     dict = (PdfDictionary)objs[i];
                     if (dict != null)
                     {
                        ef = dict.Elements.GetDictionary("/EF");
                        if (ef != null)
                        {
                           foreach (var kvp in ef.Elements)
                           {
                              // Get dereferences the entry, so an /EF value stored as a reference
                              // yields its stream dictionary.
                              fileItem = kvp.Value.Get();
                              if (fileItem.IsDictionary())
                              {
                                 // The key is the /F string of the file specification. If /F is
                                 // missing or is not a string, this line throws, and the catch
                                 // returns the files collected so far.
                                 string sFile = ((PdfString)dict.Elements["/F"]).Value;
                                 // The first name wins, so a second file with the same name, or a
                                 // second stream in the same /EF such as /UF, is skipped.
                                 if (!embeddedFiles.ContainsKey(sFile))
                                 {
                                    refDict = (PdfDictionary)fileItem;
                                    // Decoded bytes are preferred; when UnfilteredValue is null,
                                    // the raw stored bytes are kept, still in their filter
                                    // encoding.
                                    if (refDict.Stream.UnfilteredValue != null)
                                    {
                                       embeddedFiles.Add(sFile, refDict.Stream.UnfilteredValue);
                                    }
                                    else
                                    {
                                       embeddedFiles.Add(sFile, refDict.Stream.Value);
                                    }
                                 }
                              }
                           }
                        }
                     }
                  }
               }
            }
            pdfDoc.Close();
         }
         catch (Exception ex)
         {
            WaitForm.CloseForm();
            AssemblyInfoHelper.HandleException(ex, onEx, GetCaption(), true);
         }
         WaitForm.CloseForm();
         return embeddedFiles;
      }


      #endregion embedded Files

      #region private/internal Functions
      // Encode and decode image http://www.codeproject.com/Articles/33189/Import-Images-to-a-PDF-Document
      private static Bitmap GetImage(PdfDictionary image)
      {
         System.Drawing.Bitmap bmpResult = null;
         try
         {
            // For a filter array, GetFilter returns the array's text, which the case "[
            // /FlateDecode /DCTDecode ]" must match exactly.
            string filter = GetFilter(image);
            // A missing or unlisted filter matches no case and leaves the result null.
            switch (filter)
            {
               case "/FlateDecode":
                  bmpResult = GetPngImage(image);
                  break;
               case "/DCTDecode":
                  bmpResult = GetJpgImage(image);
                  break;
               case "/CCITTFaxDecode":
               case "/JBIG2Decode":
                  // This is thrown inside the try, so the catch below shows it and the image is
                  // skipped.
                  throw new Exception("Nicht unterstütztes Bildformat !");
               case "[ /FlateDecode /DCTDecode ]":
                  bmpResult = GetZippedImage(image);
                  break;
            }
         }
         catch (Exception ex)
         {
            // ExShow shows the error without throwing, so the caller gets null and goes on.
            AssemblyInfoHelper.HandleException(ex, ExHandler.enuExHandling.ExShow, GetCaption(), true);
         }
         return bmpResult;
      }

      private static string GetFilter(PdfDictionary image)
      {
         return GetValue(image, "Filter");
      }

      /// <summary>
      /// Reads the entry "/" + value as a name; when the entry is not a name, GetName throws and
      /// the entry's ToString text is used instead.
      /// </summary>
      private static string GetValue(PdfDictionary image, string value)
      {
         string sResult = "";
         try
         {
            sResult = image.Elements.GetName("/" + value);
         }
         catch (Exception)
         {
            var item = image.Elements["/" + value];
            sResult = item.ToString();
         }
         return sResult;
      }

      private static System.Drawing.Bitmap GetZippedImage(PdfDictionary image)
      {
         byte[] bytes;
         FlateDecode decoder = new FlateDecode();
         // Removing the Flate layer from the stored bytes leaves JPEG data for GDI+ to decode.
         bytes = decoder.Decode(image.Stream.Value);

         // The stream is not disposed, because a GDI+ Bitmap built from a stream needs that stream
         // open for the bitmap's lifetime.
         Stream stream = new MemoryStream(bytes);

         System.Drawing.Bitmap img = new System.Drawing.Bitmap(stream);

         return img;
      }

      private static System.Drawing.Bitmap GetJpgImage(PdfDictionary image)
      {
         // DCT-encoded stream data is a JPEG file, so the stored bytes go to Bitmap unchanged.
         byte[] bytes = image.Stream.Value;

         Stream stream = new MemoryStream(bytes);

         System.Drawing.Bitmap img = new System.Drawing.Bitmap(stream);

         return img;
      }

      private static System.Drawing.Bitmap GetPngImage(PdfDictionary image)
      {
         // The stream holds raw pixel samples, so the bitmap is built by hand from /Width, /Height
         // and the decoded data size.
         int width = image.Elements.GetInteger("/Width");
         int height = image.Elements.GetInteger("/Height");
         // TryUnfilter decodes the stream in place when PdfSharp can; otherwise the Flate layer is
         // undone here.
         bool bIsUnfiltered = image.Stream.TryUnfilter();

         byte[] bytes;
         if (bIsUnfiltered)
         {
            bytes = image.Stream.Value;
         }
         else
         {
            FlateDecode decoder = new FlateDecode();
            bytes = decoder.Decode(image.Stream.Value);
         }

         int bitsPerComponent = 0;
         // Bits per pixel are guessed from the data size: for 100x50 and 15000 bytes the loop
         // stops at 24 (100*50*24/8 = 15000). If no value up to 64 fits, the switch below reports
         // the format as unknown.
         while (bitsPerComponent <= 64 && ((bytes.Length - (width * height * bitsPerComponent / 8)) != 0))
         {
            bitsPerComponent++;
         }
         PixelFormat pixelFormat;
         switch (bitsPerComponent)
         {
            // Only sizes of 1, 8, 16, 24, 32 and 64 bits have a GDI+ format here; any other size
            // throws, and GetImage shows that error.
            case 1:
               pixelFormat = System.Drawing.Imaging.PixelFormat.Format1bppIndexed;
               break;
            case 8:
               pixelFormat = System.Drawing.Imaging.PixelFormat.Format8bppIndexed;
               break;
            case 16:
               pixelFormat = System.Drawing.Imaging.PixelFormat.Format16bppArgb1555;
               break;
            case 24:
               pixelFormat = System.Drawing.Imaging.PixelFormat.Format24bppRgb;
               break;
            case 32:
               pixelFormat = System.Drawing.Imaging.PixelFormat.Format32bppArgb;
               break;
            case 64:
               pixelFormat = System.Drawing.Imaging.PixelFormat.Format64bppArgb;
               break;
            default:
               throw new Exception("Unknown pixel format " + bitsPerComponent);
         }
         // The whole buffer is reversed, turning rows, pixels and byte order around. The 180
         // degree rotation below puts the rows and pixels back, so in a 24-bit picture RGB becomes
         // BGR, the order GDI+ expects. With one bit a pixel, eight pixels share a byte, so the
         // bits of each byte are reversed as well.
         bytes = bytes.Reverse().ToArray();
         if (bitsPerComponent == 1)
         {
            for (int i = 0; i < bytes.Length; i++)
            {
               int iBits = 0;
               for (int iBit = 0; iBit < 8; iBit++)
               {
                  // Bit iBit of the byte moves to place 7 - iBit, so 0b00000001 becomes
                  // 0b10000000.
                  iBits = (iBits << 1) | ((bytes[i] >> iBit) & 1);
               }
               bytes[i] = (byte)iBits;
            }
         }

         Bitmap imageBitmap = new Bitmap(width, height, pixelFormat);
         BitmapData bitmapData = imageBitmap.LockBits(new Rectangle(0, 0, imageBitmap.Width, imageBitmap.Height), ImageLockMode.WriteOnly, imageBitmap.PixelFormat);

         // This is the number of bytes per source row, rounded up: 100 pixels at 1 bit give 13
         // bytes, and at 24 bits they give 300.
         int rowLength = (int)Math.Ceiling(width * (bitsPerComponent / 8.0d));

         for (int row = 0; row < height; ++row)
         {
            int origIndex = row * rowLength;
            // Stride is the bitmap's row size padded to four bytes, so rows are copied one at a
            // time: 10 pixels at 24 bits are 30 source bytes copied into a 32-byte row.
            int newIndex = row * bitmapData.Stride;
            System.Runtime.InteropServices.Marshal.Copy(bytes, origIndex, new IntPtr(bitmapData.Scan0.ToInt64() + newIndex), rowLength);
         }

         // The bits must be unlocked before RotateFlip can work on the bitmap.
         imageBitmap.UnlockBits(bitmapData);

         imageBitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);


         return imageBitmap;
      }

      #endregion private/internal Functions
   }
}
