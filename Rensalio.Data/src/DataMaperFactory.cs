/*
 * Builds a data mapper from a configuration XML string: MainDataSetting extracts the type key and
 * the connectionData element, and the creator registered under that key turns the element into a
 * mapper.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Rensalio.Common;
using Rensalio.Data.DataMappers;

namespace Rensalio.Data
{
    public class DataMaperFactory
    {
        private Dictionary<string, IM5DataMaperCreator> _adapters = new Dictionary<string, IM5DataMaperCreator>();
        public DataMaperFactory()
        {
            _adapters.Add(DataBaseHelper.sqlserver, new SqlDataMapper());
            _adapters.Add(DataBaseHelper.csvserver, new CsvDataMapper());
            _adapters.Add(DataBaseHelper.excelserver, new ExcelDataMapper());
        }
        public IM5DataMaper Create(string xmlString)
        {
            MainDataSetting setting = new MainDataSetting(xmlString);
            if (!_adapters.ContainsKey(setting.Type))
            {
                throw new M5DataException("Unknown type of data adapter: " + setting.Type);
            }
            
            // A fresh instance of the registered creator's type is made on each call, because the
            // SQL and Excel creators return themselves from Create, and reusing the registered
            // object would hand out one shared mapper.
            return ((IM5DataMaperCreator)Activator.CreateInstance(_adapters[setting.Type].GetType())).Create(setting.ConectionData);
            
        }
        /// <summary>
        /// Each read copies the registered keys into a new array.
        /// </summary>
        public string[] AvailiableAdapters
        {
            get 
            {
                string[] arr = new string[_adapters.Count];
                _adapters.Keys.CopyTo(arr, 0);
                return arr;
            }
            
        }
    }
}
