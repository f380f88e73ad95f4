/*
 * Holds the list of schema columns that a mapper builds; UpdateSchema drops columns whose Name is
 * empty and makes every remaining column's current name and type its original ones.
 */
using System;
using System.Collections.Generic;

namespace Rensalio.Data
{
    public sealed class DataSchema
    {    
        private List<DataSchemaColumn> _currentColumns = new List<DataSchemaColumn>();
        
        public List<DataSchemaColumn> Columns
        {
            get { return _currentColumns; }
        }
        internal void UpdateSchema()
        {
            // Iterating over a copy lets columns be removed from the list inside the loop.
            foreach (DataSchemaColumn item in _currentColumns.ToArray())
            {
                if (String.IsNullOrEmpty(item.Name))
                {
                    _currentColumns.Remove(item);
                }
                else
                {
                    item.NameOriginal = item.Name;
                    item.FieldTypeOriginal = item.FieldType;
                }
            }
        }

    }
}
