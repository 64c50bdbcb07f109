/*
 * Keeps name/value pairs in a single string such as "a=1|b=2", with pairs split by the parameter
 * delimiter and names split from values by "=". Lookups put a delimiter in front of the string so
 * the first pair matches the same "|name=" pattern as the rest, and they put one after it so the
 * last value ends at the string's end. Values are stored as text: FromDataReader and FromDataRow
 * add each column through SetValue, and ToDataRow converts the text back by column type. Errors in
 * GetValue and SetValue are caught, leaving the default or the unchanged string.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;

namespace ZallaFen
{
	public class ParamString
	{
		private string msParamString="";
		private string msParamDelimiter="|";
		private string msFieldDelimiter="=";

		public ParamString(string Params)
		{
			msParamString=Params;
		}

		public string ParamDelimiter
		{
			set {msParamDelimiter=value;}
		}
		public string String
		{
			get {return msParamString;}
			set {msParamString=value;}
		}

		public string StringWithoutFieldNames
		{
			get
			{
				StringBuilder sb=new StringBuilder();
				// Every character of the delimiter acts as a separator, and each value is followed
				// by the delimiter, so the result ends with a trailing one; pieces without "=" are
				// skipped.
				string[] paramStrings=msParamString.Split(msParamDelimiter.ToCharArray());
				foreach (string s in paramStrings)
				{
					int index=s.IndexOf(msFieldDelimiter);
					if (index!=-1)
						sb.Append(s.Substring(index+1,s.Length-(index+1))+msParamDelimiter);
				}
				return sb.ToString();
			}
		}

		public ArrayList Fieldnames
		{
			get
			{
				ArrayList al=new ArrayList();
				string[] paramStrings=msParamString.Split(msParamDelimiter.ToCharArray());
				foreach (string s in paramStrings)
				{
					int index=s.IndexOf(msFieldDelimiter);
					if (index!=-1)
						al.Add(s.Substring(0,index));
				}
				return al;
			}
		}

		public Object GetValue(string Fieldname)
		{
			return GetValue(Fieldname,"");
		}

		public Object GetValue(string Fieldname,object defValue)
		{
			object o=defValue;
			try
			{
				int st=GetStartIndex(Fieldname);
				if (st!=-1)
				{
					// Traced with "a=1|b=2" and "b": st=4, the "=" is at 5, end=7, so the text
					// from 6 to 7 gives "2".
					int ed=msParamString.IndexOf(msFieldDelimiter,st+Fieldname.Length);
					int end=GetEndIndex(ed);
					ed++;
					o=msParamString.Substring(ed,end-ed);
				}
			}
			catch {}
			return o;
		}

		public void SetValue(string Fieldname,Object Value)
		{
			try
			{
				int st=GetStartIndex(Fieldname);
				if (st==-1)
				{
					// Fieldname nicht vorhanden, daher dranhängen !
					if (msParamString.Length==0)
						msParamString=msParamString+Fieldname+msFieldDelimiter+Value;
					else
						msParamString=msParamString+msParamDelimiter+Fieldname+msFieldDelimiter+Value;
				}
				else
				{
					// Fieldname vorhanden, daher austauschen
					int ed=msParamString.IndexOf(msFieldDelimiter,st+Fieldname.Length);
					// With "a=1|b=2" and SetValue("a","9"): ed=1 and end=3, giving "a=" + "9" +
					// "|b=2".
					int end=GetEndIndex(ed);
					string s1=msParamString.Substring(0,ed+1);
					string s2=msParamString.Substring(end);
					msParamString=s1+Value+s2;
				}
			}
			catch {}
		}

		private int GetEndIndex(int Start)
		{
			string s=msParamString+this.msParamDelimiter;
			return s.IndexOf(msParamDelimiter,Start);
		}

		private int GetStartIndex(string Fieldname)
		{
			string s=this.msParamDelimiter+msParamString;
			// In the prefixed string this finds the delimiter just before the name, which is where
			// the name starts in msParamString. A name must be followed directly by "=" to match.
			int iStart=s.IndexOf(msParamDelimiter+Fieldname+msFieldDelimiter);
			return iStart;
		}

		public static ParamString FromDataReader(IDataReader rs)
		{
			ParamString ps=new ParamString("");
			for (int i=0;i<rs.FieldCount;i++)
				ps.SetValue(rs.GetName(i),rs[i]);
			return ps;
		}

		public static ParamString FromDataRow(DataRow dr)
		{
			ParamString ps=new ParamString("");
			for (int i=0;i<dr.Table.Columns.Count;i++)
				ps.SetValue(dr.Table.Columns[i].ColumnName,dr[i]);
			return ps;
		}

		public static void ToDataRow(ParamString ps,ref DataRow dr)
		{
			for (int i=0;i<ps.Fieldnames.Count;i++)
			{
				string fieldName=ps.Fieldnames[i].ToString();
				// Names with no matching column are skipped.
				int idx=dr.Table.Columns.IndexOf(fieldName);
				if (idx>=0)
				{
					DataTypes.enuSDTypeCodes sdType=DataHandler.CSystem2SDType(dr.Table.Columns[idx].DataType);
					// Chosen by the column type's short name; every other type goes through CVal
					// with the type code found above.
					switch (dr.Table.Columns[idx].DataType.Name)
					{
						case "MySqlDateTime":
							dr[idx]=DataHandler.CMySqlDateTime(ps.GetValue(fieldName,""));
							break;
						case "UInt64":
							dr[idx]=DataHandler.CUInt64(ps.GetValue(fieldName,""));
							break;
						default:
							dr[idx]=DataHandler.CVal(ps.GetValue(fieldName,""),sdType);
							break;
					}
				}
			}
		}
	}
}
