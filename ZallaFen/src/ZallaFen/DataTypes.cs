namespace ZallaFen
{
    /// <summary>
    /// Type codes of the data fields; DataHandler maps them to system, database and stored int
    /// types.
    /// </summary>
    public class DataTypes
    {
        public enum enuSDTypeCodes
        {
            TypeObject,
            TypeBoolean,
            TypeInt16,
            TypeInt32,
            TypeInt64,
            TypeUInt64,
            TypeSingle,
            TypeDouble,
            TypeDecimal,
            TypeDateTime,
            TypeDateTimeOrNull,
            TypeDate,
            TypeDateOrNull,
            TypeTime,
            TypeString,
            TypeUcaseString,
            TypeMemo,
            TypeEncryptedString
        }
    }
}
