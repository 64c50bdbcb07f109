using System;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.Resources;
using System.Reflection;

namespace ZallaFen
{
	/// <summary>
	/// Wraps message dialogs, exception raising and logging with a per-instance title, owner window
	/// and detail level; the static work is in ExHandlerFunctions.
	/// </summary>
	public class ExHandler
	{
		#region constructors
		public ExHandler()
		{
		}

		/// <summary>
		/// A non-zero handle makes ShowException(string,...) parent the box to that window through
		/// RoutinesWin32.WindowWrapper.
		/// </summary>
		public ExHandler(System.IntPtr owner)
		{
			mOwnerHandle=owner;
		}

		public ExHandler(string sDialogTitle)
		{
			msDialogTitle=sDialogTitle;
		}
		#endregion

		#region properties
		public string DialogTitle
		{
			get
			{
				return msDialogTitle;
			}
			set
			{
				msDialogTitle=value;
			}
		}

		/// <summary>
		/// Log file for WriteException; if empty, the first write asks for a path and keeps the one
		/// chosen here.
		/// </summary>
		public string FileName
		{
			get
			{
				return msFileName;
			}
			set
			{
				msFileName=value;
			}
		}

		public IntPtr Owner
		{
			get
			{
				return mOwnerHandle;
			}
			set
			{
				mOwnerHandle=value;
			}
		}

		public bool AdvancedErrorMessages
		{
			get
			{
				return mbAdvancedErrorMessages;
			}
			set
			{
				mbAdvancedErrorMessages=value;
			}
		}

		/// <summary>
		/// Prefix for the message resource names; when unset it is the simple name of the executing
		/// assembly, the text before the first comma of its full name.
		/// </summary>
		public string BaseName
		{
			get
			{
				if (string.IsNullOrEmpty(msBaseName))
				{
					string name=Assembly.GetExecutingAssembly().FullName;
					return name.Substring(0,name.IndexOf(","));
				}
				else
					return msBaseName;
			}
			set
			{
				msBaseName=value;
			}
		}
		#endregion

		#region public methods
		/// <summary>
		/// Falls back to the title "SD-Win" when DialogTitle is empty; ExIgnore and ExInternal do
		/// nothing here, nor does a null exception.
		/// </summary>
		public void HandleException(Exception ex,enuExHandling iFct)
		{
			string sDialog="SD-Win";
			if (!string.IsNullOrEmpty(DialogTitle))
				sDialog=DialogTitle;
			ExHandlerFunctions.HandleException(ex,sDialog,mbAdvancedErrorMessages,iFct);
		}

		/// <summary>
		/// Only ExThrow and ExShow act; any other value drops the message silently.
		/// </summary>
		public void HandleException(string msg,enuExHandling iFct)
		{
			switch (iFct)
			{
				case enuExHandling.ExThrow:
					throw new Exception(msg);
				case enuExHandling.ExShow:
					ShowException(msg);
					break;
			}
		}

		/// <summary>
		/// Once a path has been picked in the save dialog, later calls append to that same file
		/// without asking again. A cancelled dialog returns empty, so the next call asks again.
		/// </summary>
		public void WriteException(Exception ex)
		{
			string msg=ExHandlerFunctions.WriteException(ex,msFileName);
			if (string.IsNullOrEmpty(msFileName))
				msFileName=msg;
		}

		public void ThrowException(enuMsgNoPs iErrNoPs)
		{
			ThrowException(iErrNoPs,"","");
		}

		public void ThrowException(enuMsgNoPs iErrNoPs,object vParam1)
		{
			ThrowException(iErrNoPs,vParam1,"");
		}

		/// <summary>
		/// Missing parameters are passed as "" so the $1/$2 replacement in ExMessagePs never meets
		/// a null.
		/// </summary>
		public void ThrowException(enuMsgNoPs iErrNoPs,object vParam1,
			object vParam2)
		{
			throw new Exception(ExMessagePs(iErrNoPs,vParam1,vParam2));
		}

		public DialogResult ShowException(Exception ex)
		{
			return ShowException(ExMessage(ex),MessageBoxButtons.OK);
		}

		public DialogResult ShowException(IWin32Window owner,Exception ex)
		{
			return ShowException(owner,ExMessage(ex),MessageBoxButtons.OK);
		}

		/// <summary>
		/// The flag here overrides AdvancedErrorMessages for this one call only.
		/// </summary>
		public DialogResult ShowException(Exception ex,bool mbAdvancedMessages)
		{
			return ShowException(ExHandlerFunctions.ExMessage(ex,mbAdvancedMessages),MessageBoxButtons.OK);
		}

		public DialogResult ShowException(Exception ex,MessageBoxButtons btn)
		{
			return ShowException(ExMessage(ex),btn);
		}

		public DialogResult ShowException(string msg)
		{
			return ShowException(msg,MessageBoxButtons.OK);
		}

		public DialogResult ShowException(string msg,MessageBoxButtons btn)
		{
			string sDialog="SD-Win";
			if (!string.IsNullOrEmpty(DialogTitle))
				sDialog=DialogTitle;

			// IntPtr.Zero means no owner, and the box is shown without a parent.
			if (Owner!=IntPtr.Zero)
				return ExHandlerFunctions.ShowException(new RoutinesWin32.WindowWrapper(Owner),
					msg,sDialog,btn);
			else
				return ExHandlerFunctions.ShowException(msg,sDialog,btn);

		}

		public DialogResult ShowException(IWin32Window owner,string msg,MessageBoxButtons btn)
		{
			string sDialog="SD-Win";
			if (!string.IsNullOrEmpty(DialogTitle))
				sDialog=DialogTitle;
			return ExHandlerFunctions.ShowException(owner,msg,sDialog,btn);
		}

		/// <summary>
		/// Turns a message number into a resource key and fills in the placeholders. The range
		/// picks the prefix: from 2000 it is I, from 1000 it is Q, below that it is E, with the
		/// remainder padded to three digits. Example: 1100 gives "Q100", 2010 gives "I010", 5 gives
		/// "E005".
		/// </summary>
		public string ExMessagePs(enuMsgNoPs iMsgNoPs,object vParam1,object vParam2)
		{
			try
			{
				// All enum values stay below 65536, so converting to UInt16 does not overflow.
				uint lErrNo=Convert.ToUInt16(iMsgNoPs);
				string sKeyPrefix,sKeyNo;
				if (lErrNo>=2000)
				{
					sKeyNo=(lErrNo-2000).ToString("000");
					sKeyPrefix="I"+sKeyNo;
				}
				else if (lErrNo>=1000)
				{
					sKeyNo=(lErrNo-1000).ToString("000");
					sKeyPrefix="Q"+sKeyNo;
				}
				else
				{
					sKeyNo=lErrNo.ToString("000");
					sKeyPrefix="E"+sKeyNo;
				}
				string sMessage,msg;
				// handle individual messages separately, to avoid getting a "message not found" error
				if (String.Compare(sKeyPrefix,"E888",false)==0)
					msg=vParam1.ToString();
				else
					msg=ResourceManager.GetString(sKeyPrefix);
				// A key with no resource entry gives this fixed English text rather than null.
				if (msg==null)
					return "No error description available !";
				sMessage=msg;
				/* Platzhalter für ersten Parameter */
				sMessage=sMessage.Replace("$1",vParam1.ToString());
				/* Platzhalter für zweiten Parameter */
				sMessage=sMessage.Replace("$2",vParam2.ToString());
				/* Zeilenumbruch */
				sMessage=sMessage.Replace("|","\n");
				/* Rückgabe fertige Fehlermeldung */
				return sMessage;
			}
			catch (Exception ex)
			{
				return ex.Message;
			}

		}

		/// <summary>
		/// Created lazily on first use and then cached.
		/// </summary>
		private ResourceManager ResourceManager
		{
			get
			{
				try
				{
					if (mResourceManager==null)
					{
						mResourceManager=new ResourceManager(BaseName+".SDExMessagesCE",Assembly.GetExecutingAssembly());
						// The lookup forces the resource set to load now, so a missing
						// "SDExMessagesCE" surfaces here. The catch below then switches to
						// "SDExMessages".
						mResourceManager.GetString("E888");
					}
					return mResourceManager;
				}
				catch (MissingManifestResourceException)
				{
					// The fallback manager is not probed, so a missing resource set would only
					// show up at the first real lookup.
					mResourceManager=new ResourceManager(BaseName+".SDExMessages",Assembly.GetExecutingAssembly());
					return mResourceManager;
				}
				catch (Exception ex)
				{
					throw new Exception(ex.Message);
				}

			}
		}
		#endregion

		#region private methods
		private string ExMessage(Exception ex)
		{
			return ExHandlerFunctions.ExMessage(ex,AdvancedErrorMessages);
		}
		#endregion

		#region info and question methods
		/// <summary>
		/// Unlike ShowException this tests DialogTitle against "" only, and it shows the
		/// Information icon with no owner window.
		/// </summary>
		public void DlgInfo(enuMsgNoPs iInfoNoPs,object vParam1,object vParam2)
		{
			string sDialog="SD-Win";
			if (DialogTitle!="")
				sDialog=DialogTitle;
			SDMessageBox.Show(ExMessagePs(iInfoNoPs,vParam1,vParam2),sDialog,
				MessageBoxButtons.OK,MessageBoxIcon.Information,
				MessageBoxDefaultButton.Button1);
		}

		/// <summary>
		/// Asks with the record id as $1, offering Yes/No only.
		/// </summary>
		public DialogResult DlgDeleteRecord(string id)
		{
			return DlgQuestion(enuMsgNoPs.QstDeleteRecord,id,"",false);
		}

		public DialogResult DlgFirstSaveChanges()
		{
			return DlgQuestion(enuMsgNoPs.QstFirstSaveChanges,"","",false);
		}

		public DialogResult DlgSaveChanges()
		{
			// The only shortcut with a Cancel button, so callers must handle DialogResult.Cancel.
			return DlgQuestion(enuMsgNoPs.QstSaveChanges,"","",true);
		}

		public DialogResult DlgStartProcess()
		{
			return DlgQuestion(enuMsgNoPs.QstStartProcess,"","",false);
		}

		/// <summary>
		/// Returns Yes when the file does not exist, so callers may write straight away. Any error
		/// from File.Exists is swallowed and also yields Yes.
		/// </summary>
		public DialogResult DlgOverwriteFile(string path)
		{
			DialogResult dResult=DialogResult.Yes;
			try
			{
				if (System.IO.File.Exists(path))
					dResult=DlgQuestion(enuMsgNoPs.QstOverwriteFile,path,"",false);
			}
			catch {}

			return dResult;
		}

		/// <summary>
		/// Yes is the default button in both layouts.
		/// </summary>
		public DialogResult DlgQuestion(enuMsgNoPs iQstNoPs,object vParam1,
			object vParam2,bool bCancelButton)
		{
			string sDialog="SD-Win";
			MessageBoxButtons btn;
			if (bCancelButton)
				btn=MessageBoxButtons.YesNoCancel;
			else
				btn=MessageBoxButtons.YesNo;
			if (DialogTitle!="")
				sDialog=DialogTitle;
			return SDMessageBox.Show(ExMessagePs(iQstNoPs,vParam1,vParam2),sDialog,btn,
				MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
		}
		#endregion
		/// <summary>
		/// Values are spread like flags, but HandleException compares them for equality, so
		/// combined values match no case.
		/// </summary>
		public enum enuExHandling
		{
			ExThrow=2,
			ExShow=4,
			ExIgnore=0,
			ExInternal = 1024
		}

		/// <summary>
		/// Values match the E/Q/I constants below. ExMessagePs maps their ranges (below 1000, 1000
		/// to 1999, 2000 and up) to resource key prefixes, so a new entry must stay within its
		/// range.
		/// </summary>
		public enum enuMsgNoPs : uint
		{
			// --- error messages (in project execption messages) ---------------
			// common error messages
			ErrRequired=E01,								// Pflichtfeld

			ErrItemNotFound=E05,
			ErrItemAlreadyExists=E06,						// Artikel schon vorhanden
			ErrNoItemSelected=E07,
			ErrNoFieldsAssigned=E08,

			// data errors
			ErrInvalidValue=E09,							// Ungültiger Wert
			ErrValueNotNumeric=E10,							// Wert ist nicht numerisch
			ErrValueTooLong=E11, 							// Wert ist zu lang
			ErrValueNotInRange=E12,							// Wert ist nicht im gültigen Bereich
			ErrInvalidDate=E13,								// Ungültiges Datum
			ErrOnlyDateOrEmptyAllowed=E14, 
			ErrInvalidTime=E15,

			// datatable errors
			ErrCirculationLoop=E20, 
			ErrCalcualtion=E21,
			ErrStructure=E22,
			ErrStructureArticleHasSubItems=E23,
			ErrCantDeleteLine=E24,
			// other errors
			ErrRecordDoesNotExist=E101,						// Satz existiert nicht
			ErrRecordAlreadyExists=E102,					// Satz existiert bereits
			ErrNoRecordFound=E103,							// Keinen Satz gefunden; Filter überprüfen !
			ErrEOF=E104,									// Datenbankfehler aufgetreten 
			ErrChangingValueOfPrimaryKey=E105,				// Primärschlüssel darf nicht geändert werden !
			ErrFirstDeleteRelations=E106,					// Erstes Löschen der Verknüpfungen !<br>Andere Datensätze sind zu diesem Datensatz vorhanden !
			ErrRecordObstructed=E108,						// Datensatz in Veränderung
			ErrRecordCanNotBeDeleted=E109,
			ErrCantUpdateRecord=E110,						// Datensatzänderungen können nicht gespeichert werden !<br>Datensatz nicht mehr vorhanden ? 
	    // print function
			ErrFirstPrintRecord=E120,
			// file functions
			ErrFileNotFound=E200,							// Datei nicht vorhanden
			ErrWorngFileformat=E201,						// Falsches Dateiformat
			ErrDateiExistiertBereits=E203,					// Datei existiert bereits
			ErrFileCorrupted=E204,
			// sonstige Fehler
			ErrCanceledByUser=E300,							// Abbruch durch Anwender  
			ErrTimeout=E301,								// Zeitüberschreitung einer Datenbankabfrage
			// Individueller Fehler (Fehlermeldung aus $1)
			ErrIndividual=E888,
			ErrForbidden=E990,								// Zugriff verweigert !
			ErrLogin=E991,
			// $1 zusätzliche Lizenzen benötigt
			ErrFurtherLicencesNeeded=E992,
			// Testzeit abgelaufen. Bitte neue Freischaltung anfordern !
			ErrDemoTimeExpired=E993,
			// --- questions (in project execption messages) --------------------
			// Änderungen speichern ?
			QstSaveChanges=Q01,
			// Vorzeitiges Beenden des Programms ?
			QstCancelProcess=Q02,
			// Vorgang starten ?
			QstStartProcess=Q03,
			// Jetzt Datensatz speichern (notwendige Voraussetzung um Unterdatensätze, wie etwa Aufträge zu erfassen) ?
			QstFirstSaveChanges=Q04,
			// Position löschen ?
			QstDeleteLine=Q20,
			// Alle Positionen löschen ?
			QstDeleteAllLines=Q21,
			// Sollen alle Sätze, die im Warenkorb liegen in die Tabelle $1 eingetragen werden ?
			QstAddToBasket=Q50,
			// Soll der Warenkorb wirklich geleert werden (alle Sätze werden gelöscht) ?
			QstDeleteBasket=Q52,
			// Sollen alle Sätze gespeichert werden, die im Warenkorb liegen unter $1 ?
			QstSaveBasket=Q54,
			// Soll der Datensatz mit der ID $1 wirklich gelöscht werden ?
			QstDeleteRecord=Q100,
			// Sollen alle im Filter angezeigten Sätze wirklich gelöscht werden ?
			QstDeleteRecords=Q101,
			// Soll der ausgewählte Stammdatensatz mitsamt allen Unterdatensätzen 
			// in eine andere Datenbank kopiert werden ?
			QstCopyRecord=Q102,
			// Datensatz mit der ID $1 löschen ?<br>Soll der Datensatz mitsamt allen Unterdatensätzen gelöscht werden ?
			QstDeleteRecordInclRelations=Q103,
			// Soll die Verknüpfung mit der ID $1 wirklich gelöscht werden ?
			QstDeleteRelation=Q104,
			// Soll die Verbindung mit der Datenbank neu aufgebaut werden ?
			QstReconnectDatabase=Q110,
			// Soll die markierte Datei $1 wirklich gelöscht werden ?
			QstDeleteFile=Q200,
			// Soll die Datei $1 in $2 umbenannt werden ?
			QstRenameFile=Q201,
			// Soll die Datei $1 überschrieben werden ?
			QstOverwriteFile=Q202,
			// Mit Druck beginnen ?
			QstPrintoutOk=Q300,
			// Möchten Sie das Programm beenden ?
			QstExitProgram=Q350,
			// --- informations (in project execption messages) -----------------
			// Programm muss neu gestartet werden !
			InfoRestartProgram=I01,
			// Zum Löschen ist ein Freischaltcode erforderlich !
			InfoUnlockKeyNecessary=I02,
			// Operation erfolgreich ausgeführt
			InfoSuccess=I10,
			// Bitte dekadische Einschränkung vorsehen !<br>Zu viele Sätze !
			InfoTooMuchResults=I11,
			// Es sind keine neuen Nachrichten vorhanden
			InfoNoNewMessages=I20,
			// Datenbank existiert nicht !<br>Neue Datenbank anlegen ?
			InfoFirstOpenDatabase=I100,
			// Datei wurde erfolgreich angelegt !
			InfoFileCreated=I200,
		}

		#region private constants

		// error messages
		private const uint E01=1;				// Pflichtfeld
	
	    private const uint E05=5;
	    private const uint E06=6;				// Artikel schon vorhanden
	    private const uint E07=7;
	    private const uint E08=8;
	
		// data errors
		private const uint E09=9;				// Ungültiger Wert
		private const uint E10=10;				// Wert ist nicht numerisch
		private const uint E11=11; 				// Wert ist zu lang
		private const uint E12=12;				// Wert ist nicht im gültigen Bereich
		private const uint E13=13;				// Ungültiges Datum
		private const uint E14=14;
		private const uint E15=15;
		
		// datatable errors
		private const uint E20=20;
		private const uint E21=21;
		private const uint E22=22;
		private const uint E23=23;
		private const uint E24=24;

		// other errors
		private const uint E101=101;				// Satz existiert nicht
		private const uint E102=102;				// Satz existiert bereits
		private const uint E103=103;				// Keinen Satz gefunden; Filter überprüfen !
		private const uint E104=104;				// Datenbankfehler aufgetreten 
		private const uint E105=105;				// Primärschlüssel darf nicht geändert werden !
		private const uint E106=106;				// Erstes Löschen der Verknüpfungen !<br>Andere Datensätze sind zu diesem Datensatz vorhanden !
		private const uint E108=108;				// Datensatz in Veränderung
		private const uint E109=109;
		private const uint E110=110;				// Datensatzänderungen können nicht gespeichert werden !<br>Datensatz nicht mehr vorhanden ? 

		// print function
		private const uint E120=120;

		// file functions
		private const uint E200=200;				// Datei nicht vorhanden
		private const uint E201=201;				// Falsches Dateiformat
		private const uint E203=203;				// Datei existiert bereits
		private const uint E204=204;

	    // sonstige Fehler
		private const uint E300=300;				// Abbruch durch Anwender  
		private const uint E301=301;				// Zeitüberschreitung einer Datenbankabfrage
		
		// Individueller Fehler (Fehlermeldung aus $1)
		private const uint E888=888;
	
		private const uint E990=990;				// Zugriff verweigert !
		private const uint E991=991;
		
			// $1 zusätzliche Lizenzen benötigt
		private const uint E992=992;
		
			// Testzeit abgelaufen. Bitte neue Freischaltung anfordern !
		private const uint E993=993;

		// --- questions (in project execption messages) --------------------
		
			// Änderungen speichern ?
		private const uint Q01=1001;
		
			// Vorzeitiges Beenden des Programms ?
		private const uint Q02=1002;
		
			// Vorgang starten ?
		private const uint Q03=1003;
		
			// Jetzt Datensatz speichern (notwendige Voraussetzung um Unterdatensätze, wie etwa Aufträge zu erfassen) ?
		private const uint Q04=1004;
	
		// Position löschen ?
		private const uint Q20=1020;
		
			// Alle Positionen löschen ?
		private const uint Q21=1021;
		
			// Sollen alle Sätze, die im Warenkorb liegen in die Tabelle $1 eingetragen werden ?
		private const uint Q50=1050;
		
			// Soll der Warenkorb wirklich geleert werden (alle Sätze werden gelöscht) ?
		private const uint Q52=1052;
		
			// Sollen alle Sätze gespeichert werden, die im Warenkorb liegen unter $1 ?
		private const uint Q54=1054;

			// Soll der Datensatz mit der ID $1 wirklich gelöscht werden ?
		private const uint Q100=1100;
		
			// Sollen alle im Filter angezeigten Sätze wirklich gelöscht werden ?
		private const uint Q101=1101;
		
			// Soll der ausgewählte Stammdatensatz mitsamt allen Unterdatensätzen 
			// in eine andere Datenbank kopiert werden ?
		private const uint Q102=1102;
		
			// Datensatz mit der ID $1 löschen ?<br>Soll der Datensatz mitsamt allen Unterdatensätzen gelöscht werden ?
		private const uint Q103=1103;
		
			// Soll die Verknüpfung mit der ID $1 wirklich gelöscht werden ?
		private const uint Q104=1104;
		
			// Soll die Verbindung mit der Datenbank neu aufgebaut werden ?
		private const uint Q110=1110;

			// Soll die markierte Datei $1 wirklich gelöscht werden ?
		private const uint Q200=1200;
		
			// Soll die Datei $1 in $2 umbenannt werden ?
		private const uint Q201=1201;
		
			// Soll die Datei $1 überschrieben werden ?
		private const uint Q202=1202;

			// Mit Druck beginnen ?
		private const uint Q300=1300;
		
			// Möchten Sie das Programm beenden ?
		private const uint Q350=1350;

		// --- informations (in project execption messages) -----------------
		
			// Programm muss neu gestartet werden !
		private const uint I01=2001;
		
			// Zum Löschen ist ein Freischaltcode erforderlich !
		private const uint I02=2002;
	
	    // Operation erfolgreich ausgeführt
		private const uint I10=2010;
		
			// Bitte dekadische Einschränkung vorsehen !<br>Zu viele Sätze !
		private const uint I11=2011;
	
	    // Es sind keine neuen Nachrichten vorhanden
		private const uint I20=2020;

		// Datenbank existiert nicht !<br>Neue Datenbank anlegen ?
		private const uint I100=2100;
	
		// Datei wurde erfolgreich angelegt !
		private const uint I200=2200;
		#endregion

		#region private members
		private bool mbAdvancedErrorMessages;
		private ResourceManager mResourceManager;
		private string msDialogTitle="";
		private string msBaseName="";
		private string msFileName="";
		private IntPtr mOwnerHandle=System.IntPtr.Zero;
		/// <summary>
		/// Type names for callers to compare against exception types; they are not used within this
		/// class.
		/// </summary>
		public const string cSqlCeException="SqlCeException";
		public const string cSqlException="SqlException";
		#endregion
	}
}
