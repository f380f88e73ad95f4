/*
 * Shared string keys and small helpers for the data mappers: adapter type keys, configuration
 * element names, type inference over text values, and bracket or quote wrapping for SQL text.
 * DetectType widens a running type guess one value at a time, and GetColumnType folds it over all
 * rows of a column, which is how ExcelDataMapper types its schema columns.
 */
using System;
using System.Data;
using System.Globalization;

namespace Rensalio.Data
{
    public static class DataBaseHelper
    {
        #region Public constants
        /// <summary>
        /// Keys under which DataMaperFactory registers its mappers; MainDataSetting.Type must equal
        /// one of them exactly, since the dictionary uses the default ordinal comparison.
        /// </summary>
        public const string sqlserver = "sqlserver";
        public const string csvserver = "csvserver";
        public const string excelserver = "excelserver";

        /// <summary>
        /// Element names for the connection XML; worksheet, range, password, firstRowHeader and
        /// readonly are the same names that ExcelConnectionData reads.
        /// </summary>
        public const string connection = "connection";
        public const string type = "type";
        public const string connectionData = "connectionData";
        public const string connectionString = "connectionString";
        public const string selectCommand = "selectCommand";
        public const string updateCommand = "updateCommand";
        public const string insertCommand = "insertCommand";
        public const string deleteCommand = "deleteCommand";
        public const string specialFields = "specialFields";
        public const string delimeter = "delimeter";
        public const string firstRowHeader = "firstRowHeader";
        public const string workSheet = "worksheet";
        public const string range = "range";
        public const string password = "password";
        public const string readOnly = "readonly";
        #endregion

        /// <summary>
        /// Returns the narrowest type, from bool through Int32 and Double to String, that fits both
        /// the previous guess and this field, and a null guess starts fresh. Parsing uses the
        /// current thread culture because no provider is given. For example, null with "1" gives
        /// Int32, then "2.5" gives Double, then "x" gives String, and String stays String.
        /// </summary>
        public static Type DetectType(Type type, string field)
        {
            int parsedInt;
            double parsedDouble;
            bool parsedBool;

            if (type == null)
            {
                if (bool.TryParse(field, out parsedBool))
                    return typeof(bool);
                if (Int32.TryParse(field, NumberStyles.Integer, null, out parsedInt))
                    return typeof(Int32);
                if (double.TryParse(field, NumberStyles.Float, null, out parsedDouble))
                    return typeof(Double);
                return typeof(String);
            }
            // A bool guess moves to Int32 or Double if the field parses as one; if not, control
            // falls past the later checks and ends at String.
            if (type == typeof(bool))
            {
                if (bool.TryParse(field, out parsedBool))
                    return typeof(bool);
                if (Int32.TryParse(field, NumberStyles.Integer, null, out parsedInt))
                    return typeof(Int32);
                if (double.TryParse(field, NumberStyles.Float, null, out parsedDouble))
                    return typeof(Double);
            }
            if (type == typeof(Int32))
            {
                if (Int32.TryParse(field, NumberStyles.Integer, null, out parsedInt))
                    return typeof(Int32);
                if (double.TryParse(field, NumberStyles.Float, null, out parsedDouble))
                    return typeof(Double);
                return typeof(String);
            }
            if (type == typeof(Double))
            {
                if (double.TryParse(field, NumberStyles.Float, null, out parsedDouble))
                    return typeof(Double);
                return typeof(String);
            }
            return typeof(String);
        }
        /// <summary>
        /// An empty cell yields "", which parses as none of the types and turns the column into
        /// String, and a table with no rows leaves the guess null, so string is used.
        /// </summary>
        public static Type GetColumnType(DataTable dataTable, int column)
        {
            Type fieldType = null;
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                fieldType = DetectType(fieldType, dataTable.Rows[i][column].ToString());
            }
            if (fieldType == null)
            {
                fieldType = typeof(string);
            }
            return fieldType;
        }
        /// <summary>
        /// Encloses an identifier in square brackets and doubles any "]", so "a]b" becomes
        /// "[a]]b]"; null or empty gives "[]".
        /// </summary>
        public static string FiledWrap(string str)
        {
            if (String.IsNullOrEmpty(str))
                return "[]";
            return "[" + str.Replace("]", "]]") + "]";
        }
        /// <summary>
        /// Encloses a literal in single quotes and doubles inner quotes, so "O'Neil" becomes
        /// "'O''Neil'"; null or empty gives "''".
        /// </summary>
        public static string ValueWrap(string str)
        {
            if (String.IsNullOrEmpty(str))
                return "''";
            return "'" + str.Replace("'", "''") + "'";
        }

    }
}
