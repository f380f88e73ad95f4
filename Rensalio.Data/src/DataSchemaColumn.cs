/*
 * Describes one column as two name and type pairs: the original pair as read from the source, and
 * the current pair that callers may change. With originalField true both pairs start equal;
 * otherwise the original pair stays an empty string and String, which DataSchema.UpdateSchema
 * later replaces by copying the current pair into it.
 */
using System;

namespace Rensalio.Data
{
    public sealed class DataSchemaColumn
    {
        private string _fieldNameOriginal = String.Empty;
        private Type _fieldTypeOriginal = typeof(String);
        private string _fieldNameNew = String.Empty;
        private Type _fieldTypeNew = typeof(String);
        /// <summary>
        /// Both arguments must be non-null; new DataSchemaColumn("Qty") gives Name "Qty" and
        /// FieldType String but an empty NameOriginal.
        /// </summary>
        public DataSchemaColumn(string fieldName, Type fieldType, bool originalField)
        {
            if (fieldName == null || fieldType == null)
            {
                throw new ArgumentNullException();
            }
            _fieldNameNew = fieldName;
            _fieldTypeNew = fieldType;
            if (originalField)
            {
                _fieldNameOriginal = fieldName;
                _fieldTypeOriginal = fieldType;
            }
        }
        public DataSchemaColumn(string fieldName): this(fieldName, typeof(String), false) { }
        #region Public properties
        /// <summary>
        /// Every setter rejects null, and the fields start non-null, so no name or type is ever
        /// null.
        /// </summary>
        public string NameOriginal
        {
            get
            {
                return _fieldNameOriginal;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _fieldNameOriginal = value;
            }
        }
        public Type FieldTypeOriginal
        {
            get
            {
                return _fieldTypeOriginal;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _fieldTypeOriginal = value;
            }
        }
        public string Name
        {
            get
            {
                return _fieldNameNew;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _fieldNameNew = value;
            }
        }
        public Type FieldType
        {
            get
            {
                return _fieldTypeNew;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _fieldTypeNew = value;
            }
        }
        #endregion
    }
}
