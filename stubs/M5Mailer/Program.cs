// Stand-in for M5Mailer.exe, the separate Rensalio Mailer program that 006 RunMailerAction runs
// with "-s <project>" (the Mailer itself can't be had here). It records each start: one line with
// its working folder and its arguments, appended to M5Mailer.args.txt beside the exe.
using System;
using System.IO;

namespace M5Mailer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string record = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "M5Mailer.args.txt");
            string line = Environment.CurrentDirectory + "\t" + string.Join("\t", args);
            File.AppendAllText(record, line + Environment.NewLine);
            return 0;
        }
    }
}
