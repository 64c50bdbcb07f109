/*
 * Gives the executing assembly's version as a short string and handles an exception according to a
 * handling mode: rethrow it, show it through ZallaFen, or let it pass.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using ZallaFen;

namespace SDPdfHelper
{
   /// <summary>
   /// version gehalten in Assemblyfile !
   /// </summary>
   public static class AssemblyInfoHelper
   {
      /// <summary>
      /// Holt die Version aus dem Assemblyfile
      /// </summary>
      public static string AssemblyVersion
      {
         get
         {
            string sResult;
            try
            {
               Version version = Assembly.GetExecutingAssembly().GetName().Version;
               sResult = version.Major + "." + version.Minor + "." + version.Build;
            }
            catch
            {
               sResult = "?.?.?";
            }
            return sResult;
         }
      }


      public static void HandleException(Exception ex, ExHandler.enuExHandling handling, string title, bool mbAdvancedMessages)
      {
         // A null exception does nothing in every mode.
         if (ex != null)
         {
            switch (handling)
            {
               // ExInternal and ExIgnore return without reporting anything, so the caller carries
               // on as if no error occurred.
               case ExHandler.enuExHandling.ExInternal:
                  break;
               case ExHandler.enuExHandling.ExThrow:
                  // Only the message goes into the new exception; the original's type, stack trace
                  // and inner exception are not kept.
                  throw new Exception(ex.Message);
               case ExHandler.enuExHandling.ExShow:
                  ZallaFen.ExHandlerFunctions.ShowException(ex, title, mbAdvancedMessages);
                  break;
               case ExHandler.enuExHandling.ExIgnore:
                  ex = null;
                  break;
            }
         }
      }
   }
}
