using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Authentication;
using System.Text;
using Rensalio.Common.Log;
using Rensalio.Mail;
using Rensalio.Mail.Auth;
using Rensalio.Mail.Mime;
using Rensalio.Mail.Smtp;
using Rensalio.Tests.Shared;
using Xunit;
using Xunit.Abstractions;

namespace Rensalio.Mail.Tests
{
    public class Scratch
    {
        ITestOutputHelper _out;
        public Scratch(ITestOutputHelper o) { _out = o; }

        [Fact]
        public void Gen()
        {
            MailMessage msg = new MailMessage();
            msg.BodyEncoding = Encoding.UTF8;
            msg.HeadersEncoding = Encoding.UTF8;
            msg.Subject = "Test subject";
            msg.From.Clear();
            msg.From.Add(new MailAddress("sender@localhost", "Sender"));
            msg.TO.Clear();
            msg.TO.Add(new MailAddress("a@localhost"));
            msg.BodyText = "Grüße aus Köln\r\n.dot line\r\nend";
            string s = (string)msg.Generate(true);
            _out.WriteLine(s);
            MailMessage back = new MailMessage();
            back.Parse(new ByteString(Encoding.UTF8.GetBytes(s)));
            _out.WriteLine("subject=" + back.Subject + " from=" + back.From[0] + " body=" + back.BodyText);
        }
    }
}
