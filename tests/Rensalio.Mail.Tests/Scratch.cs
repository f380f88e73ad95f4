using System;
using System.Security.Authentication;
using Rensalio.Common.Log;
using Rensalio.Mail.Pop3;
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
        public void DefaultValidation()
        {
            string user = TestMailServer.NewMailbox("popdef");
            Pop3Client client = new Pop3Client();
            client.ReceiveLogger = new Logger();
            client.Host = TestMailServer.Host; client.Port = TestMailServer.Pop3SslPort;
            client.SecuritySettings.SslProtocols = SslProtocols.Ssl3; client.SecuritySettings.CertificateValidationCallback = delegate(object a, System.Security.Cryptography.X509Certificates.X509Certificate c, System.Security.Cryptography.X509Certificates.X509Chain ch, System.Net.Security.SslPolicyErrors er) { _out.WriteLine("errors " + er); foreach (var st in ch.ChainStatus) _out.WriteLine(st.Status + " " + st.StatusInformation); return er == System.Net.Security.SslPolicyErrors.None; };
            client.Credential = new System.Net.NetworkCredential(user, "secret");
            try { _out.WriteLine("connect " + client.Connect()); client.Close(); } catch (Exception e) { _out.WriteLine(e.GetType() + e.Message); }
        }
    }
}
