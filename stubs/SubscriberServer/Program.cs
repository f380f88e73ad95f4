// Start of the Mailer's subscriber server stand-in for a user's tries: SubscriberServer.exe <port> <account> <password>.
// Listens on 127.0.0.1 and prints each subscriber it stores, until stopped (Ctrl+C).
using System;
using System.Collections.Generic;
using System.Threading;

namespace SubscriberServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: SubscriberServer.exe <port> <account> <password>");
                return 2;
            }
            M5SubscriberServer server = new M5SubscriberServer(args[1], args[2]);
            server.Start(int.Parse(args[0]));
            Console.WriteLine("Subscriber server stand-in on " + server.Url + " (the action posts to " + server.Url + "/upload.php)");
            Dictionary<string, string> shown = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (; ; Thread.Sleep(500))
            {
                foreach (KeyValuePair<string, string> subscriber in server.Subscribers)
                {
                    string preference;
                    if (!shown.TryGetValue(subscriber.Key, out preference) || preference != subscriber.Value)
                    {
                        shown[subscriber.Key] = subscriber.Value;
                        Console.WriteLine("Subscriber " + subscriber.Key + " (preference: " + subscriber.Value + ")");
                    }
                }
            }
        }
    }
}
