/*
 * The test mail servers that tests/servers/start.sh runs on 127.0.0.1 (dovecot POP3/IMAP and an
 * aiosmtpd SMTP server): their ports, and the test users' Maildirs under /tmp/pm-mail.
 * Any user name logs in with Password. Each test makes its own user with NewMailbox.
 * Include it with <Compile Include="../Shared/TestMailServer.cs" />.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Rensalio.Tests.Shared
{
    public static class TestMailServer
    {
        public const string Host = "127.0.0.1";
        public const string Password = "secret";
        /// <summary>POP3, STLS offered.</summary>
        public const int Pop3Port = 10110;
        /// <summary>POP3 over implicit SSL.</summary>
        public const int Pop3SslPort = 10995;
        /// <summary>IMAP, STARTTLS offered.</summary>
        public const int ImapPort = 10143;
        /// <summary>IMAP over implicit SSL.</summary>
        public const int ImapSslPort = 10993;
        /// <summary>SMTP, STARTTLS offered, AUTH optional.</summary>
        public const int SmtpPort = 10025;
        /// <summary>SMTP over implicit SSL.</summary>
        public const int SmtpSslPort = 10465;
        /// <summary>The servers' self-signed certificate (PEM).</summary>
        public const string CertificateFile = "/tmp/pm-test/cert.pem";
        public const string MailRoot = "/tmp/pm-mail";
        /// <summary>The system user that owns the Maildirs (dovecot's mail uid).</summary>
        public const string MailOwner = "vmail";

        private static int _counter;

        /// <summary>
        /// Makes a fresh user with an empty Maildir and returns its name (also the local part of
        /// its address: name@localhost).
        /// </summary>
        public static string NewMailbox(string prefix)
        {
            StringBuilder name = new StringBuilder();
            foreach (char c in (prefix ?? "").ToLowerInvariant())
            {
                if ((c >= 'a' && c <= 'z') || (c >= '0' && c <= '9'))
                    name.Append(c);
            }
            if (name.Length == 0)
                name.Append("user");
            name.Append('-').Append(Guid.NewGuid().ToString("N").Substring(0, 12));
            string user = name.ToString();

            string home = Path.Combine(MailRoot, user);
            string maildir = Path.Combine(home, "Maildir");
            Directory.CreateDirectory(Path.Combine(maildir, "cur"));
            Directory.CreateDirectory(Path.Combine(maildir, "new"));
            Directory.CreateDirectory(Path.Combine(maildir, "tmp"));
            Chown(home, true);
            return user;
        }

        /// <summary>Drops a message into the user's Maildir/new.</summary>
        public static void Deliver(string user, string eml)
        {
            string maildir = Path.Combine(Path.Combine(MailRoot, user), "Maildir");
            long ticks = DateTime.UtcNow.Ticks;
            string name = string.Format("{0}.M{1:D6}P{2}Q{3}.pmtest",
                ticks / TimeSpan.TicksPerSecond, (ticks % TimeSpan.TicksPerSecond) / 10,
                Process.GetCurrentProcess().Id, Interlocked.Increment(ref _counter));
            string tmp = Path.Combine(Path.Combine(maildir, "tmp"), name);
            File.WriteAllBytes(tmp, Encoding.UTF8.GetBytes(eml));
            Chown(tmp, false);
            File.Move(tmp, Path.Combine(Path.Combine(maildir, "new"), name));
        }

        /// <summary>Number of messages in the user's Maildir (new and cur).</summary>
        public static int Count(string user)
        {
            return Files(user).Count;
        }

        /// <summary>The texts of the messages in the user's Maildir, oldest first.</summary>
        public static string[] Messages(string user)
        {
            List<string> files = Files(user);
            string[] texts = new string[files.Count];
            for (int i = 0; i < files.Count; i++)
                texts[i] = Encoding.UTF8.GetString(File.ReadAllBytes(files[i]));
            return texts;
        }

        private static List<string> Files(string user)
        {
            string maildir = Path.Combine(Path.Combine(MailRoot, user), "Maildir");
            List<string> files = new List<string>();
            foreach (string sub in new string[] { "new", "cur" })
            {
                string dir = Path.Combine(maildir, sub);
                if (Directory.Exists(dir))
                    files.AddRange(Directory.GetFiles(dir));
            }
            // Maildir names start with the delivery time, so the name order is the arrival order.
            files.Sort(delegate(string a, string b)
            {
                return string.CompareOrdinal(Path.GetFileName(a), Path.GetFileName(b));
            });
            return files;
        }

        private static void Chown(string path, bool recursive)
        {
            ProcessStartInfo info = new ProcessStartInfo("chown",
                (recursive ? "-R " : "") + MailOwner + ":" + MailOwner + " \"" + path + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardError = true;
            using (Process p = Process.Start(info))
            {
                string error = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new InvalidOperationException("chown " + path + " failed (run tests as root after tests/servers/start.sh): " + error);
            }
        }
    }
}
