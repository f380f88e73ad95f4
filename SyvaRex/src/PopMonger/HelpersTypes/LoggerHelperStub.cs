/*
 * An empty internal class holding no state, with only a parameterless constructor.
 */
using Rensalio.Common;

namespace SyvaRex.PopMonger.HelpersTypes
{
    class LoggerHelperStub
    {
        public LoggerHelperStub()
        {
        }
    }
}
