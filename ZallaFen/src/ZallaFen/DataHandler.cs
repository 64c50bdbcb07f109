using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
using DevExpress.Utils;
using MySql.Data.Types;

namespace ZallaFen
{
    /// <summary>
    /// Static helpers that turn loosely typed values into typed ones, check them against ranges,
    /// and build SQL literal text for each supported database.
    /// </summary>
    public class DataHandler : DataTypes
    {
        public const string cFormatCurrency = "#,##0.00";
        /// <summary>
        /// Used as the fallback "no date" value; converting it gives today's date at midnight.
        /// </summary>
        public const string mcDateNull = "00:00:00";

        private const string cCryptoKey = "CRYPTO_KEY_PLACEHOLDER";

        public enum SupportedDatabases : int {
            Access = 1,
            MSSQL = 2,
            MySQL = 3,
            Oracle = 4,
            PostgreSQL = 5,
            SQLAzure = 6
        }

        public static string IsNullCondition(string TableField, SupportedDatabases DataBaseType) {
            string IsNullCondition = ""; string[] sArr;
            // An unlisted database type or an exception leaves the result as "", and callers get
            // that empty text.
            try {
                switch (DataBaseType) {
                    case SupportedDatabases.Access:
                        IsNullCondition = "IIF(" + TableField + " Is NULL,'',"+ TableField +")";
                        break;
                    case SupportedDatabases.MSSQL:
                    case SupportedDatabases.SQLAzure:
                        IsNullCondition = "ISNULL(" + TableField + ", '')";
                        break;
                    case SupportedDatabases.MySQL:  
                        if (TableField.StartsWith("`")) {
                            IsNullCondition = "IFNULL(" + TableField + ", '')";
                        } else if (TableField.Contains(".")) {
                            // Only the first two dot-separated parts are used: "t.f" becomes
                            // t.`f`, and anything after a second dot is dropped. A name already
                            // starting with a backtick is passed through as is.
                            sArr = TableField.Split(".".ToCharArray());
                            IsNullCondition = "IFNULL(" + sArr[0] + ".`" + sArr[1] + "`, '')";
                        } else {
                            IsNullCondition = "IFNULL(`" + TableField + "`, '')";
                        }
                        break;
                    case SupportedDatabases.Oracle:
                        IsNullCondition = "NVL(" + TableField + ", '')";
                        break;
                    case SupportedDatabases.PostgreSQL:
                        IsNullCondition = "CASE WHEN " + TableField + " IS NULL THEN '' ELSE " + TableField + " END";
                        break;
                }
            }
            catch { }
            return IsNullCondition;
        }

        public static string IsNullCondition(string TableField, string TableField2, SupportedDatabases DataBaseType) {
            string IsNullCondition = ""; string[] sArr;
            try {
                switch (DataBaseType) {
                    case SupportedDatabases.Access:
                        IsNullCondition = "IIF(" + TableField + " Is NULL," + TableField2 + "," + TableField + ")";
                        break;
                    case SupportedDatabases.MSSQL:
                    case SupportedDatabases.SQLAzure:
                        IsNullCondition = "ISNULL(" + TableField + ", " + TableField2 + ")";
                        break;
                    case SupportedDatabases.MySQL:
                        if (TableField.StartsWith("`")) {
                            IsNullCondition = "IFNULL(" + TableField + ", " + TableField2 + ")";
                        } else if (TableField.Contains(".")) {
                            sArr = TableField.Split(".".ToCharArray());
                            IsNullCondition = "IFNULL(" + sArr[0] + ".`" + sArr[1] + "`, " + TableField2 + ")";
                        } else {
                            IsNullCondition = "IFNULL(`" + TableField + "`, " + TableField2 + ")";
                        }
                        break;
                    case SupportedDatabases.Oracle:
                        IsNullCondition = "NVL(" + TableField + ", " + TableField2 + ")";
                        break;
                    case SupportedDatabases.PostgreSQL:
                        IsNullCondition = "CASE WHEN " + TableField + " IS NULL THEN " + TableField2 + " ELSE " + TableField + " END";
                        break;
                }
            } catch { }
            return IsNullCondition;
        }

        public static string IsNumericCondition(string TableField, SupportedDatabases DataBaseType) {
            string str = "";
            try {
                switch (DataBaseType) {
                    case SupportedDatabases.Access:
                    case SupportedDatabases.MSSQL:
                    case SupportedDatabases.Oracle:
                    case SupportedDatabases.SQLAzure:
                        str = "IsNumeric(" + TableField + ")";
                        break;
                    case SupportedDatabases.MySQL:
                        // This pattern and the PostgreSQL one accept only unsigned digit runs, so
                        // signs and decimal points do not match.
                        str = TableField + " REGEXP('(^[0-9]+$)')";
                        break;
                    case SupportedDatabases.PostgreSQL:
                        str = "CAST(" + TableField + " AS TEXT) ~ '(^[0-9]+$)'";
                        break;
                }
            } catch {}
            return str;
        }

        public static bool CBoolean(Object vVal) {
            bool bRet; string[] saAffirmative; int i;
            try {
                // Only a real bool goes through Convert. Any other value, strings included, is
                // compared case-insensitively against the word list, so "TRUE" and 1 give true
                // while 2 gives false. A null value throws and ends up false.
                if (IsBoolean(vVal)) {
                    bRet = Convert.ToBoolean(vVal);
                } else {
                    saAffirmative = new string[] { "1", "ja", "on", "oui", "true", "yes" };
                    for (i = 0; i < saAffirmative.Length; i++) {
                        if (String.Compare(vVal.ToString(), saAffirmative[i], true) == 0) {
                            bRet = true;
                            return bRet;
                        }
                    }
                    bRet = false;
                }
            } catch { bRet = false; }
            return bRet;
        }

        /// <summary>
        /// Returns the value as a DateTime, or today at midnight when it is not a date.
        /// </summary>
        public static DateTime CDate(Object vVal) {
            if (IsDate(vVal)) {
                return Convert.ToDateTime(vVal);
            } else {
                // Converting a time-only string yields the current date at midnight, so the
                // fallback is today at 00:00, not DateTime.MinValue.
                return Convert.ToDateTime(mcDateNull);
            }
        }

        public static string FDate(Object vVal) {
            if (IsDate(vVal)) {
                return Convert.ToDateTime(vVal).ToShortDateString();
            } else {
                return "";
            }
        }

        /// <summary>
        /// Cuts the time off, so the result is always midnight of the value's day.
        /// </summary>
        public static DateTime CDateOnly(Object vVal) {
            if (IsDate(vVal)) {
                DateTime dVal = CDate(vVal);
                return new DateTime(dVal.Year, dVal.Month, dVal.Day, 0, 0, 0);
            } else {
                return Convert.ToDateTime(mcDateNull);
            }
        }

        public static bool CheckValue(Object vVal, enuSDTypeCodes iTypeCode, Object vMin, Object vMax, ExHandler.enuExHandling OnEx) {
            return CheckValue(vVal, iTypeCode, vMin, vMax, OnEx, "");
        }

        public static bool CheckValue(Object vVal, enuSDTypeCodes iTypeCode, Object vMin, Object vMax, ExHandler.enuExHandling OnEx, string fieldname) {
            ExHandler oExHndl = new ExHandler();
            try {
                switch (iTypeCode) {
                    case enuSDTypeCodes.TypeBoolean:
                        if (!IsBoolean(vVal)) {
                            oExHndl.ThrowException(ExHandler.enuMsgNoPs.ErrInvalidValue, fieldname + CString(vVal), "");
                        }
                        break;
                    case enuSDTypeCodes.TypeString:
                        IsBetween(vVal, iTypeCode, vMin, vMax, ExHandler.enuExHandling.ExThrow, fieldname);
                        break;
                    case enuSDTypeCodes.TypeInt16:
                    case enuSDTypeCodes.TypeInt32:
                    case enuSDTypeCodes.TypeInt64:
                    case enuSDTypeCodes.TypeSingle:
                    case enuSDTypeCodes.TypeDouble:
                    case enuSDTypeCodes.TypeDecimal:
                        IsBetween(vVal, iTypeCode, vMin, vMax, ExHandler.enuExHandling.ExThrow, fieldname);
                        break;
                    case enuSDTypeCodes.TypeDateTime:
                    case enuSDTypeCodes.TypeDateOrNull:
                    case enuSDTypeCodes.TypeTime:
                    case enuSDTypeCodes.TypeDate:
                    case enuSDTypeCodes.TypeDateTimeOrNull:
                        // Date types with an empty string skip the range check, so empty dates
                        // count as valid. A null vVal throws here and is handled by OnEx.
                        if (!string.IsNullOrEmpty(vVal.ToString())) {
                            IsBetween(vVal, iTypeCode, vMin, vMax, ExHandler.enuExHandling.ExThrow, fieldname);
                        }
                        break;
                }
                return true;
            } catch (Exception e) {
                oExHndl.HandleException(e, OnEx);
                return false;
            }
        }

        public static bool CheckWeek(Object year, Object week, ExHandler.enuExHandling OnEx, string fieldname) {
            ExHandler oExHndl = new ExHandler();
            try {
                // ExThrow sends an out-of-range year to this method's catch, where OnEx decides
                // what happens. Years run from 1899 to 9999.
                IsBetween(year, enuSDTypeCodes.TypeInt32, 1899, 9999, ExHandler.enuExHandling.ExThrow, fieldname);
                CultureInfo oDK = CultureInfo.CurrentCulture;
                Calendar oCal = oDK.Calendar;
                DateTime d = new DateTime(Convert.ToInt32(year), 12, 31);
                // iMax is the week number .NET gives December 31 under the current culture's week
                // rule and first weekday, so the upper bound changes with culture settings.
                int iMax = oCal.GetWeekOfYear(d, oDK.DateTimeFormat.CalendarWeekRule, oDK.DateTimeFormat.FirstDayOfWeek);
                // Week 53 is accepted for a year whose last day falls in week 52; in that case
                // weeks 1 to 53 all pass.
                if (CInt(week) == 53 && iMax == 52) {
                    return true;
                }
                IsBetween(week, enuSDTypeCodes.TypeInt32, 1, iMax, ExHandler.enuExHandling.ExThrow, fieldname);
                return true;
            } catch (Exception e) {
                oExHndl.HandleException(e, OnEx);
                return false;
            }
        }

        public static bool CheckMailAdress(Object val, ExHandler.enuExHandling OnEx, string fieldname) {
            ExHandler oExHndl = new ExHandler();
            try {
                // The result is not checked. Whether an empty value stops here depends on how OnEx
                // is handled; if it goes on, the pattern rejects it anyway.
                CheckValue(val, enuSDTypeCodes.TypeString, 1, null, OnEx, fieldname);
                // Requires a local part of dot-separated word or hyphen segments, one "@", and a
                // domain with at least one dot whose last label has only word characters.
                if (!System.Text.RegularExpressions.Regex.IsMatch(Convert.ToString(val), @"^([\w-]+\.)*?[\w-]+@[\w-]+\.([\w-]+\.)*?[\w]+$")) {
                    string errMsg = "Falsches Email-Format";
                    if (!string.IsNullOrEmpty(fieldname)) { errMsg += " in Feld " + fieldname; }
                    throw new Exception(errMsg);
                }
                return true;
            } catch (Exception e) {
                oExHndl.HandleException(e, OnEx);
                return false;
            }
        }

        public static string DecryptString(string sVal) {
            return EncryptString(sVal);
        }

        /// <summary>
        /// Encryption and decryption are the same XOR with the key character at the same position,
        /// which is why DecryptString only forwards here. The key is indexed by the text's own
        /// position, so the loop runs no further than the key is long, and the catch returns
        /// whatever was built up to the first failing index. A null input throws before the try.
        /// </summary>
        public static string EncryptString(string sVal) {
            StringBuilder oString = new StringBuilder(sVal.Length);
            try {
                int iAND, iCode;
                char[] cString = sVal.ToCharArray();
                char[] cCrypto = cCryptoKey.ToCharArray();
                for (int i = 0; i < cString.Length; i++) {
                    iAND = cCrypto[i];
                    iCode = cString[i];
                    // A character is kept unchanged when it equals the key character (XOR would
                    // give 0) or when XOR would give '|', so the output never gains a NUL or a '|'
                    // from the key.
                    if (iAND == iCode || (iAND ^ iCode) == '|') {
                        oString.Append(Convert.ToChar(iCode));
                    } else {
                        oString.Append(Convert.ToChar(iAND ^ iCode));
                    }
                }
            } catch { }
            return oString.ToString();
        }

        public static string CPhoneNumber(string phoneNumber) {
            try {
                // Keeps digits only: "+41 44-123 45 67" gives "41441234567". A null input throws
                // inside the try and is returned unchanged.
                return Regex.Replace(phoneNumber, @"\D", "");
            } catch { return phoneNumber; }
        }

        public static bool IsBetween(Object vVal, enuSDTypeCodes iTypeCode, Object vMin, Object vMax, ExHandler.enuExHandling OnEx) {
            return IsBetween(vVal, iTypeCode, vMin, vMax, OnEx, "");
        }

        public static bool IsBetween(Object vVal, enuSDTypeCodes iTypeCode, Object vMin, Object vMax, ExHandler.enuExHandling OnEx, String fieldname) {
            ExHandler oExHndl = new ExHandler();
            string sMessage;
            try {
                sMessage = fieldname + "=" + CString(vVal);
                switch (iTypeCode) {
                    case enuSDTypeCodes.TypeString:
                        // An empty string with a positive minimum is reported as required, not as
                        // out of range. That check has to come before the length check, which
                        // would also catch it.
                        if (CInt(vMin) > 0 && vVal.ToString().Length == 0) {
                            oExHndl.ThrowException(ExHandler.enuMsgNoPs.ErrRequired, fieldname, "");
                        }
                        if (CInt(vMin) > 0 && vVal.ToString().Length < CInt(vMin)) {
                            oExHndl.ThrowException(ExHandler.enuMsgNoPs.ErrValueNotInRange, sMessage, "");
                        }
                        // A null or non-numeric vMax becomes 0 through CInt, and 0 means no upper
                        // length limit. The same applies to vMin.
                        if (CInt(vMax) > 0 && vVal.ToString().Length > CInt(vMax)) {
                            oExHndl.ThrowException(ExHandler.enuMsgNoPs.ErrValueTooLong, fieldname, vMax.ToString());
                        }
                        break;
                    case enuSDTypeCodes.TypeInt16:
                    case enuSDTypeCodes.TypeInt32:
                    case enuSDTypeCodes.TypeInt64:
                    case enuSDTypeCodes.TypeSingle:
                    case enuSDTypeCodes.TypeDouble:
                    case enuSDTypeCodes.TypeDecimal:
                        // Returns early only when the value and both bounds count as empty. An
                        // empty value with any bound set reaches the IsNumeric check and fails.
                        if (ObjectUtilities.IsNullOrEmpty(vVal) && ObjectUtilities.IsNullOrEmpty(vMin) && ObjectUtilities.IsNullOrEmpty(vMax)) { return true; }
                        if (!IsNumeric(vVal)) {
                            oExHndl.ThrowException(ExHandler.enuMsgNoPs.ErrValueNotNumeric, sMessage, "");
                        }
                        // Bounds are compared as doubles through CNum, and a bound that is not
                        // numeric is skipped, so null means open-ended.
                        if (IsNumeric(vMin) && CNum(vVal) < CNum(vMin)) {
                            oExHndl.ThrowException(ExHandler.enuMsgNoPs.ErrValueNotInRange, sMessage, "");
                        }
                        if (IsNumeric(vMax) && CNum(vVal) > CNum(vMax)) {
                            oExHndl.ThrowException(ExHandler.enuMsgNoPs.ErrValueNotInRange, sMessage, "");
                        }
                        // Unlisted type codes pass without checks and return true.
                        break;
                    case enuSDTypeCodes.TypeDateTime:
                    case enuSDTypeCodes.TypeDate:
                        if (!IsDate(vVal)) {
                            oExHndl.ThrowException(ExHandler.enuMsgNoPs.ErrInvalidDate, sMessage, "");
                        }
                        if (IsDate(vMin) && Convert.ToDateTime(vVal) < Convert.ToDateTime(vMin)) {
                            oExHndl.ThrowException(ExHandler.enuMsgNoPs.ErrValueNotInRange, sMessage, "");
                        }
                        if (IsDate(vMax) && Convert.ToDateTime(vVal) > Convert.ToDateTime(vMax)) {
                            oExHndl.ThrowException(ExHandler.enuMsgNoPs.ErrValueNotInRange, sMessage, "");
                        }
                        break;
                    case enuSDTypeCodes.TypeDateOrNull:
                    case enuSDTypeCodes.TypeDateTimeOrNull:
                        if (!string.IsNullOrEmpty(CString(vVal))) {
                            // ExThrow makes a failure of the inner call land in this method's
                            // catch, so OnEx is applied once, here.
                            IsBetween(vVal, enuSDTypeCodes.TypeDate, vMin, vMax, ExHandler.enuExHandling.ExThrow, fieldname);
                        }
                        break;
                    case enuSDTypeCodes.TypeTime:
                        if (!IsTime(vVal)) {
                            oExHndl.ThrowException(ExHandler.enuMsgNoPs.ErrInvalidTime, sMessage, "");
                        }
                        // Time strings convert to today's date, so these comparisons compare only
                        // the time of day.
                        if (IsTime(vMin) && Convert.ToDateTime(vVal) < Convert.ToDateTime(vMin)) {
                            oExHndl.ThrowException(ExHandler.enuMsgNoPs.ErrValueNotInRange, sMessage, "");
                        }
                        if (IsTime(vMax) && Convert.ToDateTime(vVal) > Convert.ToDateTime(vMax)) {
                            oExHndl.ThrowException(ExHandler.enuMsgNoPs.ErrValueNotInRange, sMessage, "");
                        }
                        break;
                }
                return true;
            } catch (Exception e) {
                oExHndl.HandleException(e, OnEx);
                return false;
            }
        }

        public static decimal CDecimal(Object vVal) {
            if (!IsNumeric(vVal)) {
                return 0;
            }
            // Non-numeric values give 0 rather than throwing.
            return Convert.ToDecimal(vVal);
        }

        public static double CDouble(Object vVal) {
            if (IsNumeric(vVal)) {
                // IsNumeric has already accepted the value with only "€" removed; the other strips
                // apply only to that same text.
                var sVal = vVal.ToString().Replace("€", "").Replace("M", "").Replace("F", "").Replace("D", "");
                if (!double.IsNaN(Convert.ToDouble(sVal))) {
                    double nVal = 0;
                    // Text without a comma is parsed invariantly, so "1.5" is 1.5 even where "."
                    // is the group sign. Text with a comma uses the current culture, where
                    // "1.234,5" is 1234.5 in a comma-decimal culture.
                    if (!sVal.Contains(",")) {
                        nVal = double.Parse(sVal, System.Globalization.CultureInfo.InvariantCulture);                            
                    } else {
                        nVal = Convert.ToDouble(sVal);
                    }
                    return nVal;
                }
                return 0;
            }
            return 0;
        }

        public static float CFloat(Object vVal) {
            if (!IsNumeric(vVal)) {
                return 0;
            }
            return Convert.ToSingle(vVal);
        }

        public static int CInt(Object vVal) {
            if (!IsNumeric(vVal)) {
                return 0;
            }
            // Convert.ToInt32 rounds a boxed floating value half to even: 2.5 gives 2, 3.5 gives
            // 4.
            return Convert.ToInt32(vVal);
        }

        public static long CLong(Object vVal) {
            if (!IsNumeric(vVal)) {
                return 0;
            }
            return Convert.ToInt64(vVal);
        }

        public static uint CUInt(object val) {
            try {
                if (val == null) { return 0; }
                // Negative, fractional or too-large text throws and is mapped to 0.
                return Convert.ToUInt32(val.ToString());
            } catch {
                return 0;
            }
        }

        public static ulong CUInt64(object val) {
            try {
                if (val == null) { return 0; }
                if (!IsNumeric(val)) {
                    // Non-numeric values map through CBoolean, so "yes" or true give 1 and
                    // anything else 0.
                    return Convert.ToUInt64(CBoolean(val));
                }
                return Convert.ToUInt64(val.ToString());
            } catch {
                return 0;
            }
        }

        public static double CNum(Object vVal) {
            if (!IsNumeric(vVal)) {
                return 0;
            }
            return Convert.ToDouble(vVal);
        }

        public static string CString(Object vVal) {
            try {
                // DBNull and null both become "", so callers never get a null string from here.
                if (Convert.IsDBNull(vVal)) {
                    return "";
                } else if (vVal == null) {
                    return "";
                } else {
                    return vVal.ToString();
                }
            } catch {
                return "";
            }
        }

        public static string CSqlDate(Object vVal, SupportedDatabases database) {
            DateTime dVal; string sReturn;
            try {
                if (IsDate(vVal)) {
                    dVal = Convert.ToDateTime(vVal);
                    switch (database) {
                        case SupportedDatabases.Access:
                            sReturn = "#" + dVal.Month.ToString("00") + "/" + dVal.Day.ToString("00") + "/" + dVal.Year + "#";
                            break;
                        case SupportedDatabases.MySQL:
                            sReturn = "'" + dVal.Year + "-" + dVal.Month.ToString("00") + "-" + dVal.Day.ToString("00") + "'";
                            break;
                        case SupportedDatabases.SQLAzure:
                            sReturn = "'" + dVal.Month.ToString("00") + "/" + dVal.Day.ToString("00") + "/" + dVal.Year + "'";
                            break;
                        default:
                            // MSSQL, Oracle and PostgreSQL get the current culture's short date,
                            // so the literal follows the machine's regional settings.
                            sReturn = "'" + dVal.ToShortDateString() + "'";
                            break;
                    }
                } else {
                    // The unquoted word null is returned so the result can be spliced into SQL
                    // text as is.
                    sReturn = "null";
                }
            } catch { sReturn = "null"; }
            return sReturn;
        }

        public static object CMySqlDateTime(object vVal) {
            try {
                if (IsDate(vVal)) {
                    DateTime dVal = Convert.ToDateTime(vVal);
                    // Milliseconds are dropped; the value keeps whole seconds only.
                    MySqlDateTime mDate = new MySqlDateTime(dVal.Year, dVal.Month, dVal.Day, dVal.Hour, dVal.Minute, dVal.Second, 0);
                    return mDate;
                } else {
                    return DBNull.Value;
                }
            } catch { return DBNull.Value; }
        }

        public static string CSqlDateTime(Object vVal, SupportedDatabases database) {
            DateTime dVal; string sReturn;
            try {
                if (IsDate(vVal)) {
                    dVal = Convert.ToDateTime(vVal);
                    switch (database) {
                        case SupportedDatabases.Access:
                            sReturn = "#" + dVal.Month.ToString("00") + "/" + dVal.Day.ToString("00") + "/" + dVal.Year + " " + dVal.Hour.ToString("00") + ":" + dVal.Minute.ToString("00") + ":" + dVal.Second.ToString("00") + "#";
                            break;
                        case SupportedDatabases.MySQL:
                            sReturn = "'" + dVal.Year + "-" + dVal.Month.ToString("00") + "-" + dVal.Day.ToString("00") + " " + dVal.Hour.ToString("00") + ":" + dVal.Minute.ToString("00") + ":" + dVal.Second.ToString("00") + "'";
                            break;
                        case SupportedDatabases.SQLAzure:
                            sReturn = "'" + dVal.Month.ToString("00") + "/" + dVal.Day.ToString("00") + "/" + dVal.Year + " " + dVal.Hour.ToString("00") + ":" + dVal.Minute.ToString("00") + ":" + dVal.Second.ToString("00") + "'";
                            break;
                        default:
                            sReturn = "'" + dVal.ToShortDateString() + " " + dVal.Hour.ToString("00") + ":" + dVal.Minute.ToString("00") + ":" + dVal.Second.ToString("00") + "'";
                            break;
                    }
                } else {
                    sReturn = "null";
                }
            } catch { sReturn = "null"; }
            return sReturn;
        }

        public static string EscapeSqlField(string sField, SupportedDatabases database) {
            string rField;
            if (database == SupportedDatabases.MySQL) {
                // "t.f" becomes t.`f` here and t.[f] otherwise. Only the first two dot-separated
                // parts are kept.
                if (sField.Contains(".")) {
                    var sArr = sField.Split(".".ToCharArray());
                    rField = sArr[0] + ".`" + sArr[1] + "`";
                } else {
                    rField = "`" + sField + "`";
                }
            } else { 
                // Everything else should work with []
                if (sField.Contains(".")) {
                    var sArr = sField.Split(".".ToCharArray());
                    rField = sArr[0] + ".[" + sArr[1] + "]";
                } else {
                    rField = "[" + sField + "]";
                }
            }
            return rField;
        }

        public static object CSqlBool(Object val, SupportedDatabases database) {
            if (CBoolean(val)) {
                // Access stores true as -1, the other databases as 1. Both branches return a boxed
                // int.
                return database == SupportedDatabases.Access ? -1 : (object) 1;
            } else {
                return 0;
            }
        }

        public static string CSqlString(Object vVal, SupportedDatabases database) {
            try {
                // CString maps null and DBNull to "", so null input yields the literal ''.
                string sVal = CString(vVal).Replace("'", "''");
                if (database == SupportedDatabases.MySQL) {
                    // MySQL treats a backslash as an escape inside string literals by default, so
                    // it is doubled after the quotes are doubled.
                    sVal = sVal.Replace(@"\", @"\\");
                }
                return string.Format("'{0}'", sVal);
            } catch { return "''"; }
        }

        public static string CSqlPathString(Object vVal, SupportedDatabases database) {
            try {
                string sVal = CString(vVal).Replace("'", "''");
                if (database == SupportedDatabases.MySQL) {
                    sVal = sVal.Replace(@"\", @"\\");
                }
                return string.Format("'{0}'", sVal);
            } catch { return "''"; }
        }

        public static Object CSqlVal(Object vVal, enuSDTypeCodes iTypeCode) {
            // With no database given, Access formats apply: #MM/dd/yyyy# dates and -1 for true.
            return CSqlVal(vVal, iTypeCode, SupportedDatabases.Access);
        }

        public static Object CSqlVal(Object vVal, enuSDTypeCodes iTypeCode, SupportedDatabases database) {
            string sVal; DateTime dVal;
            switch (iTypeCode) {
                case enuSDTypeCodes.TypeBoolean:
                // TypeUInt64 is written as a boolean 1/0 (-1 on Access) and never as a number.
                case enuSDTypeCodes.TypeUInt64:
                    return CSqlBool(vVal, database);
                case enuSDTypeCodes.TypeString:
                case enuSDTypeCodes.TypeUcaseString:
                    sVal = "";
                    if (vVal != null) {
                        sVal = vVal.ToString().Replace("'", "''");
                    }
                    if (database == SupportedDatabases.MySQL && sVal.Contains(@"\")) {
                        sVal = sVal.Replace(@"\", @"\\");
                    }
                    sVal = string.Format("'{0}'", sVal);
                    return sVal;
                case enuSDTypeCodes.TypeInt16:
                case enuSDTypeCodes.TypeInt32:
                case enuSDTypeCodes.TypeInt64:
                case enuSDTypeCodes.TypeSingle:
                case enuSDTypeCodes.TypeDouble:
                case enuSDTypeCodes.TypeDecimal:
                    return CSqlNum(vVal);
                case enuSDTypeCodes.TypeDateOrNull:
                case enuSDTypeCodes.TypeDate:
                    return CSqlDate(vVal, database);
                case enuSDTypeCodes.TypeTime:
                    if (IsDate(vVal)) {
                        dVal = Convert.ToDateTime(vVal);
                        // Only the time of day is written, as 'HH:mm:ss'; the date part is
                        // dropped.
                        return string.Format("'{0:00}:{1:00}:{2:00}'", dVal.Hour, dVal.Minute, dVal.Second);
                    } else {
                        return "null";
                    }
                case enuSDTypeCodes.TypeDateTime:
                case enuSDTypeCodes.TypeDateTimeOrNull:
                    return CSqlDateTime(vVal, database);
                default:
                    if (database == SupportedDatabases.MySQL) {
                        // A byte array's ToString gives its type name, so on MySQL byte arrays
                        // become the NULL literal. Other databases get the object back unchanged.
                        return vVal.ToString().Replace("System.Byte[]", "NULL");
                    } else {
                        return vVal;
                    }
            }
        }

        public static string CSqlNum(Object vVal) {
            try {
                double num = CDouble(vVal);
                // Default ToString adds no group separators, so swapping the culture's decimal
                // sign for "." gives SQL number text. Under a comma culture 1234.5 prints "1234,5"
                // and becomes "1234.5". Values that are not numeric come out as "0" through
                // CDouble.
                return num.ToString().Replace(SysDecimalSign, ".");
            } catch {
                return "0";
            }
        }

        public static Object CVal(Object vVal, enuSDTypeCodes iTypeCode) {
            switch (iTypeCode) {
                case enuSDTypeCodes.TypeBoolean:
                    return CBoolean(vVal);
                case enuSDTypeCodes.TypeUcaseString:
                    return CString(vVal).ToUpper();
                case enuSDTypeCodes.TypeInt16:
                case enuSDTypeCodes.TypeInt32:
                case enuSDTypeCodes.TypeInt64:
                    return CInt(vVal);
                case enuSDTypeCodes.TypeSingle:
                case enuSDTypeCodes.TypeDouble:
                case enuSDTypeCodes.TypeDecimal:
                    // Single and Decimal also come back as double, not as their own types.
                    return CDouble(vVal);
                case enuSDTypeCodes.TypeDateOrNull:
                case enuSDTypeCodes.TypeDate:
                    return CDate(vVal);
                case enuSDTypeCodes.TypeUInt64:
                    if (IsBoolean(vVal)) {
                        // Returns a boxed int for both branches, so callers always get an int and
                        // never a bool or ulong.
                        return CBoolean(vVal) ? 1 : 0;
                    } else {
                        return CInt(vVal);
                    }
                default:
                    return CString(vVal);
            }
        }

        public static string CJaNein(Object val) {
            if (CBoolean(val)) {
                return "Ja";
            } else {
                return "Nein";
            }
        }

        public static string CYesNo(Object val) {
            if (CBoolean(val)) {
                return "Yes";
            } else {
                return "No";
            }
        }

        public static string FormatValue(Object vVal, enuSDTypeCodes iTypeCode) {
            switch (iTypeCode) {
                case enuSDTypeCodes.TypeSingle:
                case enuSDTypeCodes.TypeDouble:
                case enuSDTypeCodes.TypeDecimal:
                    return FormatValue(vVal, cFormatCurrency);
                case enuSDTypeCodes.TypeDate:
                    return FormatValue(vVal, "d");
                case enuSDTypeCodes.TypeDateOrNull:
                    if (IsDate(vVal)) {
                        // Only when the value is a date does this go on to the "d" short-date
                        // format; anything else gives "".
                        return FormatValue(vVal, enuSDTypeCodes.TypeDate);
                    } else {
                        return "";
                    }
                case enuSDTypeCodes.TypeTime:
                    return FormatValue(vVal, "HH:mm");
                default:
                    return CString(vVal);
            }
        }

        public static string FormatValue(Object vVal, string Format) {
            try {
                // An empty format returns the raw text before the null check is reached.
                if (Format.Length == 0) { return vVal.ToString(); }
                if (vVal == null) { return ""; }
                if (vVal.ToString() == "") { return vVal.ToString(); }
                if (String.Compare(Format, "shortdate", true) == 0) { return FormatValue(vVal, "d"); }
                // "d" and "t" go through CDate, so a value that is not a date is formatted from
                // CDate's fallback.
                if (String.Compare(Format, "d") == 0 || String.Compare(Format, "t") == 0) { return CDate(vVal).ToString(Format); }
                // Numeric text is converted first so numeric format strings apply to strings too;
                // "1234.5" with cFormatCurrency gives "1,234.50" under an English culture.
                if (IsNumeric(vVal)) { return Convert.ToDouble(vVal).ToString(Format); }
                return String.Format("{0:" + Format + "}", vVal);
            } catch { return vVal.ToString(); }
        }

        public static string FormatPrice(double dVal, int iNumberOfDecimals) {
            string sRet;
            try {
                // A comma between digit placeholders enables grouping by the culture's group
                // sizes, so these patterns all group by threes. 1234.5 with 3 decimals gives
                // "1,234.500" under an English culture. Counts outside 0 to 5 fall back to two
                // decimals.
                switch (iNumberOfDecimals)
                {
                    case 0:
                        sRet = dVal.ToString("#0");
                        break;
                    case 1:
                        sRet = dVal.ToString("#,#0.0");
                        break;
                    case 2:
                        sRet = dVal.ToString(cFormatCurrency);
                        break;
                    case 3:
                        sRet = dVal.ToString("#,###0.000");
                        break;
                    case 4:
                        sRet = dVal.ToString("#,####0.0000");
                        break;
                    case 5:
                        sRet = dVal.ToString("#,#####0.00000");
                        break;
                    default:
                        sRet = dVal.ToString(cFormatCurrency);
                        break;
                }
            } catch {
                sRet = dVal.ToString();
            }
            return sRet;
        }

        public static bool IsBoolean(object vVal) {
            try {
                // Only a real bool counts; the strings "true" or "1" do not.
                return vVal is bool;
            } catch { return false; }
        }

        public static bool IsDate(object vVal) {
            bool b = false;
            try {
                if (vVal != null) {
                    DateTime oTime = Convert.ToDateTime(vVal);
                    // AddDays(-1) throws for DateTime.MinValue, so that value is reported as not a
                    // date. Numbers and other types that Convert.ToDateTime cannot cast also
                    // return false.
                    oTime = oTime.AddDays(-1);
                    b = true;
                }
            } catch { }
            return b;
        }

        public static bool IsMeasureMinutes(string Measure) {
            if (string.IsNullOrEmpty(Measure)) { return false; }
            string[] sAff = { "min", "minuten", "min.", "m", "m." };
            for (int i = 0; i < sAff.Length; i++) {
                // The input is lowercased and compared case-sensitively to lowercase entries, so
                // "MIN" and "Min" both match.
                if (string.Compare(Measure.ToLower(), sAff[i], false) == 0) {
                    return true;
                }
            }
            return false;
        }

        public static bool IsMeasureHours(string Measure) {
            if (string.IsNullOrEmpty(Measure)) { return false; }
            string[] sAff = { "std", "stunden", "std.", "h", "h.", "stdn", "stdn." };
            for (int i = 0; i < sAff.Length; i++) {
                if (string.Compare(Measure.ToLower(), sAff[i], false) == 0) {
                    return true;
                }
            }
            return false;
        }

        public static bool IsMeasureDays(string Measure) {
            if (string.IsNullOrEmpty(Measure)) { return false; }
            string[] sAff = { "tag", "tg", "tg.", "d", "d.", "day" };
            for (int i = 0; i < sAff.Length; i++) {
                if (string.Compare(Measure.ToLower(), sAff[i], false) == 0) {
                    return true;
                }
            }
            return false;
        }

        public static bool IsDateTime(object vVal) {
            bool b = false;
            try {
                if (IsDate(vVal)) {
                    // A date-time whose time is midnight has no time part.
                    if (Convert.ToDateTime(vVal).ToString().IndexOf(mcDateNull) == -1) { 
                        b = true;

                    }
                }
            } catch { }
            return b;
        }

        public static bool IsTime(object vVal) {
            bool b = false;
            try {
                string[] sArr = vVal.ToString().Split(":".ToCharArray());
                if ((sArr.Length >= 2) && (sArr.Length <= 3)) {
                    // ExIgnore turns each failed part check into false. Hours must be 0 to 23;
                    // minutes and seconds are allowed 0 to 60 inclusive. "12:30" and "12:30:15"
                    // pass; "24:00" and "12" fail.
                    if (IsBetween(sArr[0], enuSDTypeCodes.TypeInt16, 0, 23, ExHandler.enuExHandling.ExIgnore)
                     && IsBetween(sArr[1], enuSDTypeCodes.TypeInt16, 0, 60, ExHandler.enuExHandling.ExIgnore)) {
                        if (sArr.Length == 2) {
                            b = true;
                        } else {
                            b = IsBetween(sArr[2], enuSDTypeCodes.TypeInt16, 0, 60, ExHandler.enuExHandling.ExIgnore);
                        }
                    }
                }
            } catch { }
            return b;
        }

        public static bool IsNumeric(object vVal) {
            try {
                // Conversion uses the current culture and only "€" is stripped, so "1.234,5 €"
                // counts as numeric in a comma-decimal culture. Null and "" return false.
                string sVal = vVal.ToString().Replace("€", "");
                Convert.ToDouble(sVal);
                return true;
            } catch {
                return false;
            }
        }

        public static bool IsInteger(object vVal) {
            try {
                string sVal = vVal.ToString().Replace("€", "");
                Convert.ToInt32(sVal);
                return true;
            } catch {
                return false;
            }
        }

        public static bool IsLong(object vVal) {
            try {
                string sVal = vVal.ToString().Replace("€", "");
                Convert.ToInt64(sVal);
                return true;
            } catch {
                return false;
            }
        }

        public static bool IsNumericType(enuSDTypeCodes type) {
            switch (type) {
                case enuSDTypeCodes.TypeInt16:
                case enuSDTypeCodes.TypeInt32:
                case enuSDTypeCodes.TypeInt64:
                case enuSDTypeCodes.TypeUInt64:
                case enuSDTypeCodes.TypeSingle:
                case enuSDTypeCodes.TypeDouble:
                case enuSDTypeCodes.TypeDecimal:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsNumericType(Type type) {
            // Matches on Type.Name, so a nullable type (named "Nullable`1") is not numeric.
            switch (type.Name.ToUpper()) {
                case "DECIMAL": 
                case "INT16": 
                case "UINT16":
                case "UINT64":
                case "INT32": 
                case "INT64":
                case "SINGLE":
                case "DOUBLE":
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsValidMD5(string candidate) {
            // Accepts exactly 32 hex digits in either case, with no separators.
            if (string.IsNullOrEmpty(candidate)) { return false; }
            Regex isValidMd5Hash = new Regex(@"^([a-fA-F0-9]){32}$");
            return isValidMd5Hash.IsMatch(candidate);
        }

        public static string GetMD5Hash(string TextToHash) {
            // Null or empty text gives "" and no hash.
            if (TextToHash == null || TextToHash.Length == 0) { return String.Empty; }
            MD5 oMD5 = new MD5CryptoServiceProvider(); byte[] bInit = Encoding.Default.GetBytes(TextToHash);
            // BitConverter.ToString yields uppercase hex pairs joined by hyphens, 47 characters
            // for 16 bytes. Encoding.Default is platform dependent, so hashes of non-ASCII text
            // follow that encoding.
            return BitConverter.ToString(oMD5.ComputeHash(bInit));
        }

        public static String GetEnumName(Type type, object value) {
            try {
                // Enum.GetName returns null for an undefined value; "" comes back only when the
                // call throws.
                return System.Enum.GetName(type, value);
            } catch {
                return "";
            }
        }

        public static enuSDTypeCodes CSystem2SDType(Type iType) {
            switch (iType.Name.ToUpper()) {
                case "BOOLEAN":
                    return enuSDTypeCodes.TypeBoolean;
                case "DATETIME":
                // A MySqlDateTime maps to TypeDate, so its time part is not carried by the type
                // code.
                case "MYSQLDATETIME":
                    return enuSDTypeCodes.TypeDate;
                case "DECIMAL":
                    return enuSDTypeCodes.TypeDecimal;
                case "INT16":
                case "UINT16":
                    return enuSDTypeCodes.TypeInt16;
                case "INT32":
                    return enuSDTypeCodes.TypeInt32;
                case "INT64":
                    return enuSDTypeCodes.TypeInt64;
                case "UINT64":
                    return enuSDTypeCodes.TypeUInt64;
                case "SINGLE":
                    return enuSDTypeCodes.TypeSingle;
                case "DOUBLE":
                    return enuSDTypeCodes.TypeDouble;
                case "STRING":
                    return enuSDTypeCodes.TypeString;
                default:
                    return enuSDTypeCodes.TypeObject;
            }
        }

        public static enuSDTypeCodes CSystem2SDType(FormatType iType) {
            switch (iType.ToString().ToUpper()) {
                case "NONE":
                    // FormatType.None is mapped to TypeBoolean, and any other unlisted format to
                    // TypeObject.
                    return enuSDTypeCodes.TypeBoolean;
                case "DATETIME":
                    return enuSDTypeCodes.TypeDate;
                case "NUMERIC":
                    return enuSDTypeCodes.TypeDecimal;
                case "STRING":
                    return enuSDTypeCodes.TypeString;
                default:
                    return enuSDTypeCodes.TypeObject;
            }
        }

        public static DbType CSDType2DbType(enuSDTypeCodes iType) {
            switch (iType) {
                case enuSDTypeCodes.TypeBoolean:
                    return DbType.Boolean;
                case enuSDTypeCodes.TypeInt16:
                    return DbType.Int16;
                case enuSDTypeCodes.TypeInt32:
                    return DbType.Int32;
                case enuSDTypeCodes.TypeInt64:
                    return DbType.Int64;
                case enuSDTypeCodes.TypeSingle:
                    return DbType.Single;
                case enuSDTypeCodes.TypeDouble:
                    return DbType.Double;
                case enuSDTypeCodes.TypeDecimal:
                    return DbType.Decimal;
                case enuSDTypeCodes.TypeDateTime:
                case enuSDTypeCodes.TypeDateTimeOrNull:
                    return DbType.DateTime;
                case enuSDTypeCodes.TypeString:
                case enuSDTypeCodes.TypeUcaseString:
                case enuSDTypeCodes.TypeMemo:
                case enuSDTypeCodes.TypeEncryptedString:
                    return DbType.AnsiString;
                case enuSDTypeCodes.TypeTime:
                    return DbType.Time;
                case enuSDTypeCodes.TypeDateOrNull:
                case enuSDTypeCodes.TypeDate:
                    return DbType.Date;
                case enuSDTypeCodes.TypeObject:
                    return DbType.Object;
                case enuSDTypeCodes.TypeUInt64:
                    return DbType.UInt64;
                default:
                    return DbType.AnsiString;
            }
        }

        /// <summary>
        /// These codes and CInt2SDType must stay exact inverses; a code added to one table needs
        /// the matching case in the other. Unlisted types give 0, and 0 maps back to TypeObject.
        /// </summary>
        public static int CSDType2Int(enuSDTypeCodes iType) {
            switch (iType) {
                case enuSDTypeCodes.TypeBoolean:
                    return 1;
                case enuSDTypeCodes.TypeInt16:
                    return 7;
                case enuSDTypeCodes.TypeInt32:
                    return 9;
                case enuSDTypeCodes.TypeInt64:
                    return 10;
                case enuSDTypeCodes.TypeSingle:
                    return 11;
                case enuSDTypeCodes.TypeDouble:
                    return 12;
                case enuSDTypeCodes.TypeDecimal:
                    return 13;
                case enuSDTypeCodes.TypeDateTime:
                    return 14;
                case enuSDTypeCodes.TypeString:
                    return 18;
                case enuSDTypeCodes.TypeUcaseString:
                    return 24;
                case enuSDTypeCodes.TypeDateOrNull:
                    return 25;
                case enuSDTypeCodes.TypeTime:
                    return 26;
                case enuSDTypeCodes.TypeDate:
                    return 27;
                case enuSDTypeCodes.TypeMemo:
                    return 28;
                case enuSDTypeCodes.TypeDateTimeOrNull:
                    return 29;
                case enuSDTypeCodes.TypeEncryptedString:
                    return 36;
                case enuSDTypeCodes.TypeUInt64:
                    return 8;
                default:
                    return 0;
            }
        }

        public static enuSDTypeCodes CInt2SDType(int iType) {
            switch (iType) {
                case 1:
                    return enuSDTypeCodes.TypeBoolean;
                case 7:
                    return enuSDTypeCodes.TypeInt16;
                case 8:
                    return enuSDTypeCodes.TypeUInt64;
                case 9:
                    return enuSDTypeCodes.TypeInt32;
                case 10:
                    return enuSDTypeCodes.TypeInt64;
                case 11:
                    return enuSDTypeCodes.TypeSingle;
                case 12:
                    return enuSDTypeCodes.TypeDouble;
                case 13:
                    return enuSDTypeCodes.TypeDecimal;
                case 14:
                    return enuSDTypeCodes.TypeDateTime;
                case 18:
                    return enuSDTypeCodes.TypeString;
                case 24:
                    return enuSDTypeCodes.TypeUcaseString;
                case 25:
                    return enuSDTypeCodes.TypeDateOrNull;
                case 26:
                    return enuSDTypeCodes.TypeTime;
                case 27:
                    return enuSDTypeCodes.TypeDate;
                case 28:
                    return enuSDTypeCodes.TypeMemo;
                case 29:
                    return enuSDTypeCodes.TypeDateTimeOrNull;
                case 36:
                    return enuSDTypeCodes.TypeEncryptedString;
                default:
                    return enuSDTypeCodes.TypeObject;
            }
        }

        public static float NegateValue(object value) {
            // The result is never positive: 3 and -3 both give -3. The value passes through float,
            // so precision beyond float is lost.
            return Convert.ToSingle(Math.Abs(CDouble(value)) * -1);
        }

        public static float PositiveValue(object value) {
            return Convert.ToSingle(Math.Abs(CDouble(value)));
        }

        /// <summary>
        /// Formats 1.1F in the current culture and strips the 1s, leaving only the decimal
        /// separator, e.g. "1,1" gives ",".
        /// </summary>
        public static string SysDecimalSign {
            get {
                string tmp = Convert.ToString(1.1F);
                return tmp.Replace("1", "");
            }
        }

        public static string Zero2Space(Object vVal) {
            // Only the exact text "0" is blanked. A double 0.0 prints "0" and is blanked; a
            // decimal 0.00m prints "0.00" and is kept.
            if (String.Compare(CString(vVal), "0", false) == 0) {
                return "";
            }
            return CString(vVal);
        }

    }

}
