// Start of the Express sending service stand-in for a user's tries: ExpressServer.exe <port> <password>.
// Listens on 127.0.0.1 (reached as the HTTP proxy) and prints each message it accepts, until stopped (Ctrl+C).
using System;
using System.Collections.Generic;
using System.Threading;

namespace ExpressServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: ExpressServer.exe <port> <password>");
                return 2;
            }
            ExpressMailServer server = new ExpressMailServer(args[1]);
            server.Start(int.Parse(args[0]));
            Console.WriteLine("Express stand-in on 127.0.0.1:" + server.Port + "; point the HTTP proxy at http://127.0.0.1:" + server.Port + "/");
            for (int shown = 0; ; Thread.Sleep(500))
            {
                IList<ExpressMessage> messages = server.Messages;
                for (; shown < messages.Count; shown++)
                {
                    Console.WriteLine("Message of " + messages[shown].Account + " from " + messages[shown].From + " to " + messages[shown].To);
                    Console.WriteLine(messages[shown].Headers + "\r\n" + messages[shown].Body);
                }
            }
        }
    }
}
