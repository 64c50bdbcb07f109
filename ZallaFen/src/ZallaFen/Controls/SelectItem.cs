/*
 * Describes one selectable field: its name, a display caption, a numeric type code, an optional
 * table of allowed values and an is-null flag. All values are fixed at construction and exposed
 * through read-only properties. Constructors without a type code store the string type code from
 * DataHandler.CSDType2Int. Constructors without UseIsNull leave it false, and those without a
 * table leave PossibleValues null. ToString returns the caption, so lists that show items by
 * ToString display the caption.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace ZallaFen.Controls
{
	public class SelectItem : object
	{
		protected string msFieldname;
		protected string msCaption;
		protected int miTypeCode;
		protected bool mbUseIsnull;
		/// <summary>
		/// Null means the field has no fixed list of allowed values.
		/// </summary>
		DataTable mdtPossibleValues;

		public SelectItem(string Fieldname, string Caption): base()
		{
			msFieldname = Fieldname;
			msCaption = Caption;
			// Without an explicit type code, the field is treated as a string field.
			miTypeCode = DataHandler.CSDType2Int(DataTypes.enuSDTypeCodes.TypeString);
			mdtPossibleValues = null;
		}//public SelectItem(...)

		public SelectItem(string Fieldname, string Caption, bool UseIsNull): base()
		{
			msFieldname = Fieldname;
			msCaption = Caption;
			miTypeCode = DataHandler.CSDType2Int(DataTypes.enuSDTypeCodes.TypeString);
			mdtPossibleValues = null;
			mbUseIsnull = UseIsNull;
		}//public SelectItem(...)

		public SelectItem(string Fieldname, string Caption, int TypeCode): base()
		{
			msFieldname = Fieldname;
			msCaption = Caption;
			miTypeCode = TypeCode;
			mdtPossibleValues = null;
		}//public SelectItem(...)
		
		public SelectItem(string Fieldname, string Caption, int TypeCode, bool UseIsNull): base()
		{
			msFieldname = Fieldname;
			msCaption = Caption;
			miTypeCode = TypeCode;
			mdtPossibleValues = null;
			mbUseIsnull = UseIsNull;
		}//public SelectItem(...)
		
		public SelectItem(string Fieldname, string Caption, int TypeCode, DataTable possibleValues): base()
		{
			msFieldname = Fieldname;
			msCaption = Caption;
			miTypeCode = TypeCode;
			mdtPossibleValues = possibleValues;
		}
		
		public SelectItem(string Fieldname, string Caption, int TypeCode, DataTable possibleValues, bool UseIsNull): base()
		{
			msFieldname = Fieldname;
			msCaption = Caption;
			miTypeCode = TypeCode;
			mdtPossibleValues = possibleValues;
			mbUseIsnull = UseIsNull;
		}
		
		public string Fieldname
		{
			get {return msFieldname;}
		}

		public string Caption
		{
			get {return msCaption;}
		}
		
		public int TypeCode
		{
			get {return miTypeCode;}
		}

		public DataTable PossibleValues
		{
			get { return mdtPossibleValues;}
		}
		
		public bool UseIsNull
		{
			get { return mbUseIsnull;}
		}
		
		/// <summary>
		/// An item with a null or empty caption falls back to object.ToString, which returns the
		/// type's full name.
		/// </summary>
		public override string ToString()
		{
			if (!string.IsNullOrEmpty(msCaption))
				return msCaption;
			else 
				return base.ToString();
		}
	}
}
