// Start of the Exchange WebDAV stand-in for a user's tries: WebDavServer.exe <port> <mail folder> <password>.
// Serves <mail folder>/<mailbox>/Inbox/*.eml on 127.0.0.1 until stopped (Ctrl+C).
using System;
using System.Threading;

namespace WebDavServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: WebDavServer.exe <port> <mail folder> <password>");
                return 2;
            }
            ExchangeWebDavServer server = new ExchangeWebDavServer(args[1], args[2]);
            server.Start(int.Parse(args[0]));
            Console.WriteLine("Exchange WebDAV stand-in on http://" + server.Server + "/Exchange/<mailbox>/Inbox/, serving " + args[1] + "/<mailbox>/Inbox/*.eml");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
