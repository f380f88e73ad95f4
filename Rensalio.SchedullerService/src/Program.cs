/*
 * Entry point that hands a single scheduler service instance to the service control manager to
 * run.
 */
using System.ServiceProcess;

namespace Rensalio.SchedullerService
{
    static class Program
    {
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new SchedullerService() 
			};
            ServiceBase.Run(ServicesToRun);
        }
    }
}
