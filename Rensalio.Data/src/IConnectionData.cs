/*
 * Declares the settings a connection exposes: a read-write connection string and a read-write
 * special-fields flag.
 */
using System;

namespace Rensalio.Data
{
    public interface IConnectionData
    {
        string ConnectionString
        {
            get;
            set;
        }

        Boolean IsHaveSpecialFields
        {
            get;
            set;
        }
    }
}
