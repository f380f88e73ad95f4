using System;
using System.IO;
using System.Runtime.Remoting;
using System.Windows.Forms;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PopMonger.Tests")]

namespace SyvaRex
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application: shows the splash screen while the main
        /// window is built (it closes the splash when it loads), then runs the main window.
        /// An argument, if given, is a project file the main window opens.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            ConfigureRemoting();

            SplashScreen.SplashScreen.ShowSplashScreen();
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Sets up once the remoting client of the scheduler service from PopMonger.exe.config.
        /// </summary>
        internal static void ConfigureRemoting()
        {
            string pathToConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PopMonger.exe.config");
            if (File.Exists(pathToConfig) && RemotingConfiguration.GetRegisteredWellKnownClientTypes().Length == 0)
            {
                RemotingConfiguration.Configure(pathToConfig, false);
            }
        }
    }
}
