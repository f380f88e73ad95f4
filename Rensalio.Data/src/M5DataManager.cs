/*
 * Wraps one mapper that its own DataMaperFactory builds from a configuration XML string, and
 * forwards loading, saving and schema work to it. Table, Schema and SupportedActions read straight
 * from that mapper; they, like LoadData, Update, UpdateSchema and Refresh, throw
 * ArgumentNullException while no mapper exists.
 */
using System;
using System.Data;
using Rensalio.Common;

namespace Rensalio.Data
{
    public class M5DataManager
    {
        #region Private field

        private IM5DataMaper _dataMapper;
        private DataMaperFactory _adapterFactory = new DataMaperFactory();

        #endregion

        #region Private methods
        /// <summary>
        /// A null string is rejected here, before it reaches the factory.
        /// </summary>
        private void Create(string xmlString)
        {
            if (xmlString == null)
            {
                throw new ArgumentNullException();
            }
            _dataMapper = _adapterFactory.Create(xmlString);
        }
        private void LoadData()
        {
            if (_dataMapper == null)
            {
                throw new ArgumentNullException();
            }
            _dataMapper.Load();
        }
        private void LoadSpecialFields()
        {
        }
        private void Update()
        {
            if (_dataMapper == null)
            {
                throw new ArgumentNullException();
            }
            _dataMapper.Update();
        }
        private void UpdateSchema()
        {
            if (_dataMapper == null)
            {
                throw new ArgumentNullException();
            }
            _dataMapper.UpdateSchema();
        }
        /// <summary>
        /// Refreshing is a full Load, which in both mappers shown clears the table and schema and
        /// rebuilds them.
        /// </summary>
        private void Refresh()
        {
            if (_dataMapper == null)
            {
                throw new ArgumentNullException();
            }
            _dataMapper.Load();
        }
        #endregion

        #region Public properties
        public DataTable Table
        {
            get
            {
                if (_dataMapper == null)
                {
                    throw new ArgumentNullException();
                }
                // The mapper's own table is returned, not a copy, so edits made to it are what the
                // mapper's Update writes.
                return _dataMapper.Table;
            }
        }

        public DataSchema Schema
        {
            get
            {
                if (_dataMapper == null)
                {
                    throw new ArgumentNullException();
                }
                return _dataMapper.Schema;
            }
        }

        /// <summary>
        /// Exposes this manager's factory so callers can read its AvailiableAdapters keys.
        /// </summary>
        public DataMaperFactory DataMaperFactory
        {
            get { return _adapterFactory; }
        }

        public SupportedActions SupportedActions
        {
            get
            {
                if (_dataMapper == null)
                {
                    throw new ArgumentNullException();
                }
                return _dataMapper.SupportedActions;
            }
        }

        #endregion

    }
}
