/*
 * Contract the generated Script class implements; Run receives the registered objects.
 */
using System;
namespace Rensalio.Scripting
{
    public interface IScriptProxy
    {
        void Run(Object[] parameters);
    }
}
