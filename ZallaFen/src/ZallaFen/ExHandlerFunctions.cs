/*
 * Turns an exception into display text, shows a message in a warning message box, or appends an
 * exception report to a text file. The shorter ShowException overloads fill in OK buttons or a
 * null owner and end in ShowException(owner,msg,title,btn); the Exception overloads build their
 * text with ExMessage first. HandleException chooses by enuExHandling: ExThrow throws a new
 * Exception carrying the formatted text, ExShow shows it, and any other value does nothing. Both
 * dialog and file paths set Cursor.Current to Default and restore the saved cursor in finally.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace ZallaFen
{
	public static class ExHandlerFunctions
	{
		#region public static methods
		public static DialogResult ShowException(Exception ex,string title)
		{
			return ExHandlerFunctions.ShowException(ExHandlerFunctions.ExMessage(ex,false),title,MessageBoxButtons.OK);
		}

		public static DialogResult ShowException(IWin32Window owner,Exception ex,string title)
		{
			return ExHandlerFunctions.ShowException(owner,ExHandlerFunctions.ExMessage(ex,false),title,MessageBoxButtons.OK);
		}

		public static DialogResult ShowException(Exception ex,string title,bool mbAdvancedMessages)
		{
			return ExHandlerFunctions.ShowException(ExHandlerFunctions.ExMessage(ex,mbAdvancedMessages),title,MessageBoxButtons.OK);
		}

		public static DialogResult ShowException(IWin32Window owner,Exception ex,string title,bool mbAdvancedMessages)
		{
			return ExHandlerFunctions.ShowException(owner,ExHandlerFunctions.ExMessage(ex,mbAdvancedMessages),title,MessageBoxButtons.OK);
		}

		public static DialogResult ShowException(string msg,string title)
		{
			return ExHandlerFunctions.ShowException(msg,title,MessageBoxButtons.OK);
		}

		public static DialogResult ShowException(IWin32Window owner,string msg,string title)
		{
			return ExHandlerFunctions.ShowException(owner,msg,title,MessageBoxButtons.OK);
		}

		public static string WriteException(Exception ex, string fileName)
		{
			string sPath=fileName;
			// Saved so that a cursor set by the caller, such as a wait cursor, comes back after
			// the dialog even when writing fails.
			Cursor oldCursor=Cursor.Current;
			try
			{
				Cursor.Current=Cursors.Default;
				// Without a file name the user picks one; if that result is also null or empty,
				// nothing is written and that value is returned.
				if (string.IsNullOrEmpty(sPath))
					sPath=Routines.FileSaveDialog("Textdatei (*.txt)|*.txt");
				if (!string.IsNullOrEmpty(sPath))
				{
					// Opened in append mode, so repeated reports to the same file pile up, each
					// ending with the dashed separator line.
					using (StreamWriter sw=new StreamWriter(sPath,true,System.Text.Encoding.Default))
					{
						sw.AutoFlush=true;
						sw.Write(ExMessage(ex,true));
						sw.WriteLine("-------------------------------------");
					}
				}
			}
			catch {}
			finally
			{
				Cursor.Current=oldCursor;
			}

			// The path actually used is returned so the caller can keep writing to the chosen
			// file; write errors are caught above, so a returned path does not prove the report
			// was written.
			return sPath;
		}

		public static string WriteException(Exception ex)
		{
			return WriteException(ex,"");
		}

		public static DialogResult ShowException(string msg,string title,MessageBoxButtons btn)
		{
			return ExHandlerFunctions.ShowException(null,msg,title,btn);
		}

		public static DialogResult ShowException(IWin32Window owner, string msg,string title,MessageBoxButtons btn)
		{
			Cursor oldCursor=Cursor.Current;

			try
			{
				Cursor.Current=Cursors.Default;
				DialogResult res=DialogResult.None;
				// A null owner selects the SDMessageBox overload that takes no parent window.
				if (owner==null)
					res=SDMessageBox.Show(msg,title,btn,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
				else 
					res=SDMessageBox.Show(owner,msg,title,btn,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
				return res;
			}
			catch
			{
				// A failure while showing the box yields None, the same value res starts with.
				return DialogResult.None;
			}
			finally
			{
				Cursor.Current=oldCursor;
			}
		}
		#endregion
		#region public methods
		public static void HandleException(Exception ex,string title,ExHandler.enuExHandling iFct)
		{
			ExHandlerFunctions.HandleException(ex,title,false,iFct);
		}

		public static void HandleException(Exception ex,string title,bool mbAdvancedMessages,ExHandler.enuExHandling iFct)
		{
			// A null exception is ignored whatever iFct asks for.
			if (ex!=null)
			{
				switch (iFct)
				{
					case ExHandler.enuExHandling.ExThrow:
						// Only the formatted text travels on; the original exception is not
						// attached as an inner exception.
						throw new Exception(ExHandlerFunctions.ExMessage(ex,mbAdvancedMessages));
					case ExHandler.enuExHandling.ExShow:
						ExHandlerFunctions.ShowException(ex,title,mbAdvancedMessages);
						break;
				}
			}
		}

		public static string ExMessage(Exception ex,bool mbAdvancedMessages)
		{
			// Built before the try, so a null ex throws here rather than being caught below.
			StringBuilder sb=new StringBuilder(ex.Message);
			try 
			{
				if (mbAdvancedMessages)
				{
					sb.Append(Environment.NewLine);
					sb.Append(Environment.NewLine);
					sb.Append("Quellobjekt: ");sb.Append(ex.Source);sb.Append(Environment.NewLine);
					// TargetSite can be null, which throws here; the catch then falls back to the
					// plain message.
					sb.Append("Methode: ");sb.Append(ex.TargetSite.Name);sb.Append(Environment.NewLine);
					sb.Append("Typ: ");sb.Append(ex.GetType().Name);sb.Append(Environment.NewLine);
					sb.Append("StackTrace: ");sb.Append(ex.StackTrace);sb.Append(Environment.NewLine);
					sb.Append("HelpLink: ");sb.Append(ex.HelpLink);
					// For an exception with no inner exception GetBaseException returns the
					// exception itself, so this line repeats Message.
					Exception exBase=ex.GetBaseException();
					if (exBase!=null)
					{
						sb.Append(Environment.NewLine);
						sb.Append("Basisausnahme: ");sb.Append(exBase.Message);
					}
				}
			}
			catch 
			{
				sb=new StringBuilder(ex.Message);
			}
			sb.Append(Environment.NewLine);

			return sb.ToString();
		}
		#endregion
	}
}
