/*
 * A service contract that hands out an ILogger through GetLogger.
 */
namespace Rensalio.Common.Log
{
    public interface ILoggerService
    {
        ILogger GetLogger();
    }
}
