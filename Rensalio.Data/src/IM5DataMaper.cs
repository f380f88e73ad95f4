/*
 * Declares the contract for a mapper between a data source and an in-memory DataTable with a
 * schema, plus a creator that builds a mapper from an XML settings string. SupportedActions tells
 * callers which of Load, Update and UpdateSchema a mapper handles.
 */
using System.Data;

namespace Rensalio.Data
{
    /// <summary>
    /// Rensalio data mapper.
    /// </summary>
    public interface IM5DataMaper
    {
        void Open();
        void Close();
        void Load();
        void LoadPartialSchema();
        void Update();
        void UpdateSchema();
        IConnectionData ConnectionData
        {
            get;
        }

        DataTable Table
        {
            get;
        }
        
        DataSchema Schema
        {
            get;
        }

        SupportedActions SupportedActions
        {
            get;
        }
    }

    /// <summary>
    /// Data mapper creator.
    /// </summary>
    public interface IM5DataMaperCreator
    {
        /// <summary>
        /// The CSV mapper returns itself from this call instead of a new object.
        /// </summary>
        IM5DataMaper Create(string xmlString);
    }
}
