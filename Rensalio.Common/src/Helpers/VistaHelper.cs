using System;
using System.Security.Principal;


namespace Rensalio.Common.Helpers
{
 
	public static class VistaHelper
	{


        /// <summary>
        /// Checks wether the application is running on Vista or later
        /// </summary>
        public static bool IsRunningVistaOrLater()
        {
            return Environment.OSVersion.Version.Major > 5;
        }

        /// <summary>
        /// Checks wether the current user is an administrator
        /// </summary>
        public static bool IsAdministrator()
        {


            WindowsIdentity identity  = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        
        

        }


        /// <summary>
        /// Detects the SID for the current process
        /// </summary>
        public static string DetectSid()
        {
            try
            {


                WindowsIdentity identity =  WindowsIdentity.GetCurrent();
                
                SecurityIdentifier sid = identity.User;
                return sid.Value;
            
            }

            catch (Exception)
            {

                
            
            }

            return "";
        }

	}



}
