/*
 * Exposes a System.IServiceProvider through which services can be looked up.
 */
using System;

namespace Rensalio.Common
{
    public interface ISite
    {
        IServiceProvider Provider { get; }
    }
}
