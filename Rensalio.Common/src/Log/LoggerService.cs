/*
 * Gives remote callers, by reference, the one Logger created with this service.
 */
using System;

namespace Rensalio.Common.Log
{
    public class LoggerService : MarshalByRefObject, ILoggerService
    {
        private Logger _logger = new Logger();

        public ILogger GetLogger()
        {
            return _logger;
        }
    }
}
