namespace PdfSharp.Pdf
{
   using System;
   using PdfSharp.Pdf.Advanced;

   /// <summary>
   /// Extension methods for PdfDictionary.
   /// </summary>
   public static class PdfDictionaryExtensions
   {
      /// <summary>
      /// True only for an image XObject; a null dictionary gives false.
      /// </summary>
      public static bool IsImage(this PdfDictionary dictionary)
      {
         return dictionary != null && dictionary.Elements.GetString("/Type") == "/XObject" && dictionary.Elements.GetString("/Subtype") == "/Image";
      }
   }

   /// <summary>
   /// Gives all object types indirect a general method for inherited checkings.
   /// </summary>
   public static class PdfItemExtensions
   {
      /// <summary>
      /// Returns the value of this item, and dereferences it if it is a reference.
      /// Returns the item itself if item is null.
      /// </summary>
      public static PdfItem Get(this PdfItem item)
      {
         // Follows chains of references until it reaches a direct object, so a reference to a
         // reference is fully resolved.
         if (item != null && IsReference(item))
            return ((PdfReference)item).Value.Get();
         return item;
      }
      /// <summary>
      /// Determines whether item is a PdfBoolean.
      /// Returns false if item is null.
      /// </summary>
      public static bool IsBoolean(this PdfItem item)
      {
         // The "is" test is false for null, so all of these checks are null-safe.
         return item is PdfBoolean;
      }
      /// <summary>
      /// Determines whether item is a PdfDate.
      /// Returns false if item is null.
      /// </summary>
      public static bool IsDate(this PdfItem item)
      {
         return item is PdfDate;
      }
      /// <summary>
      /// Determines whether item is a PdfLiteral.
      /// Returns false if item is null.
      /// </summary>
      public static bool IsLiteral(this PdfItem item)
      {
         return item is PdfLiteral;
      }
      /// <summary>
      /// Determines whether item is a PdfName.
      /// Returns false if item is null.
      /// </summary>
      public static bool IsName(this PdfItem item)
      {
         return item is PdfName;
      }
      /// <summary>
      /// Determines whether item is a PdfDictionary.
      /// Returns false if item is null.
      /// </summary>
      public static bool IsDictionary(this PdfItem item)
      {
         return item is PdfDictionary;
      }
      /// <summary>
      /// Determines whether item is a PdfNull.
      /// Returns false if item is null.
      /// </summary>
      public static bool IsNull(this PdfItem item)
      {
         return item is PdfNull;
      }
      /// <summary>
      /// Determines whether item is a PdfInteger.
      /// Returns false if item is null.
      /// </summary>
      public static bool IsNumber(this PdfItem item)
      {
         // This matches any PdfNumber, not only integers.
         return item is PdfNumber;
      }
      /// <summary>
      /// Determines whether item is a PdfObject.
      /// Returns false if item is null.
      /// </summary>
      public static bool IsObject(this PdfItem item)
      {
         return item is PdfObject;
      }
      /// <summary>
      /// Determines whether item is a PdfArray.
      /// Returns false if item is null.
      /// </summary>
      public static bool IsArray(this PdfItem item)
      {
         return item is PdfArray;
      }
      /// <summary>
      /// Determines whether item is a PdfRectangle.
      /// Returns false if item is null.
      /// </summary>
      public static bool IsRectangle(this PdfItem item)
      {
         return item is PdfRectangle;
      }
      /// <summary>
      /// Determines whether item is a PdfReference.
      /// Returns false if item is null.
      /// </summary>
      public static bool IsReference(this PdfItem item)
      {
         return item is PdfReference;
      }
      /// <summary>
      /// Determines whether item is a PdfString.
      /// Returns false if item is null.
      /// </summary>
      public static bool IsString(this PdfItem item)
      {
         return item is PdfString;
      }
   }
}
