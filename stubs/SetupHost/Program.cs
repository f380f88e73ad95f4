// Stand-in for the Windows setup that runs an assembly's installer classes as its custom actions (the setup
// can't be had here, and Mono's installutil sets no Context and never calls Uninstall). It does the setup's
// part and no more: makes each [RunInstaller(true)] installer of the assembly, gives it a Context with the
// /name=value arguments (the setup passes /targ=[TARGETDIR]), runs Install and then OnAfterInstall, or
// Uninstall and then OnAfterUninstall, as the setup framework raises them.
//   SetupHost.exe /install|/uninstall <installer assembly> [/targ=<folder>]
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;

namespace SetupHost
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 2 || (args[0] != "/install" && args[0] != "/uninstall"))
            {
                Console.Error.WriteLine("usage: SetupHost.exe /install|/uninstall <installer assembly> [/targ=<folder>]");
                return 2;
            }
            bool install = args[0] == "/install";
            try
            {
                foreach (Type type in Assembly.LoadFrom(args[1]).GetTypes())
                {
                    RunInstallerAttribute run = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
                    if (run == null || !run.RunInstaller || !typeof(Installer).IsAssignableFrom(type))
                        continue;

                    Installer installer = (Installer)Activator.CreateInstance(type);
                    installer.Context = new InstallContext();
                    for (int i = 2; i < args.Length; i++)
                    {
                        int split = args[i].IndexOf('=');
                        if (args[i].StartsWith("/") && split > 1)
                            installer.Context.Parameters[args[i].Substring(1, split - 1)] = args[i].Substring(split + 1);
                    }
                    IDictionary state = new Hashtable();
                    if (install)
                        installer.Install(state);
                    else
                        installer.Uninstall(state);
                    // Mono's Installer.Install and Uninstall raise no After step: raise it as the setup framework does.
                    typeof(Installer).GetMethod(install ? "OnAfterInstall" : "OnAfterUninstall", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(installer, new object[] { state });
                    Console.WriteLine((install ? "Installed: " : "Uninstalled: ") + type.FullName);
                }
                return 0;
            }
            catch (Exception ex)
            {
                Exception cause = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                Console.Error.WriteLine("Setup failed: " + cause.Message);
                return 1;
            }
        }
    }
}
