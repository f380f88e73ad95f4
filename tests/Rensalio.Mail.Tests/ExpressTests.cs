using System;
using System.Net;
using ExpressServer;
using Rensalio.Mail.Express;
using Rensalio.Mail.Mime;
using Xunit;

namespace Rensalio.Mail.Tests
{
    /// <summary>
    /// ExpressSender against the Express service stand-in (stubs/ExpressServer), whose fixed host is reached
    /// through the standard proxy setting pointed at 127.0.0.1.
    /// </summary>
    public class ExpressTests : IDisposable
    {
        private readonly ExpressMailServer _server = new ExpressMailServer("secret");
        private readonly IWebProxy _oldProxy = WebRequest.DefaultWebProxy;

        public ExpressTests()
        {
            _server.Start();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + _server.Port + "/", true);
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = _oldProxy;
            _server.Stop();
        }

        private static MailMessage Message()
        {
            return MailTestHelper.Parse("From: sender@localhost\r\nTo: reader@localhost\r\nSubject: Express test\r\n\r\nHello over Express.\r\n");
        }

        [Fact]
        public void SendPostsToFromHeadersAndBody()
        {
            ExpressSender sender = new ExpressSender();
            sender.Login = "sender@localhost";
            sender.Password = "secret";

            Assert.True(sender.Send(Message()));

            ExpressMessage got = Assert.Single(_server.Messages);
            Assert.Equal("sender@localhost", got.Account);
            Assert.Equal("reader@localhost", got.To);
            Assert.Equal("sender@localhost", got.From);
            Assert.Contains("Subject: Express test", got.Headers);
            Assert.Contains("Hello over Express.", got.Body);
        }

        [Fact]
        public void RefusedLoginSendsNothing()
        {
            ExpressSender sender = new ExpressSender();
            sender.Login = "sender@localhost";
            sender.Password = "wrong";

            Assert.False(sender.Send(Message()));
            Assert.Empty(_server.Messages);
        }
    }
}
