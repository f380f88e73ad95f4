using System;
using System.Text;
using Rensalio.Mail.Mime;
using Rensalio.Mail.Mime.Headers;
using Xunit;

namespace Rensalio.Mail.Tests
{
    /// <summary>
    /// MailMessage parsing and generation.
    /// </summary>
    public class MimeTests
    {
        private static readonly byte[] Attachment = new byte[] { 37, 80, 68, 70, 0, 255, 128, 13, 10, 46, 1 };

        private static readonly string Eml =
            "From: \"Ann Example\" <ann@localhost>\r\n" +
            "To: box@localhost, \"Bob\" <bob@localhost>\r\n" +
            "Subject: =?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes("Grüße")) + "?=\r\n" +
            "MIME-Version: 1.0\r\n" +
            "Content-Type: multipart/mixed; boundary=\"outer\"\r\n" +
            "\r\n" +
            "--outer\r\n" +
            "Content-Type: multipart/alternative; boundary=\"inner\"\r\n" +
            "\r\n" +
            "--inner\r\n" +
            "Content-Type: text/plain; charset=\"utf-8\"\r\n" +
            "Content-Transfer-Encoding: quoted-printable\r\n" +
            "\r\n" +
            "Gr=C3=BC=C3=9Fe, plain\r\n" +
            "--inner\r\n" +
            "Content-Type: text/html; charset=\"utf-8\"\r\n" +
            "Content-Transfer-Encoding: base64\r\n" +
            "\r\n" +
            Convert.ToBase64String(Encoding.UTF8.GetBytes("<p>Grüße, html</p>")) + "\r\n" +
            "--inner--\r\n" +
            "--outer\r\n" +
            "Content-Type: application/octet-stream; name=\"a.bin\"\r\n" +
            "Content-Transfer-Encoding: base64\r\n" +
            "Content-Disposition: attachment; filename=\"a.bin\"\r\n" +
            "\r\n" +
            Convert.ToBase64String(Attachment) + "\r\n" +
            "--outer--\r\n";

        private static void AssertContent(MailMessage msg)
        {
            Assert.Equal("Grüße", msg.Subject);
            Assert.Equal("ann@localhost", msg.From[0].Address);
            Assert.Equal("Ann Example", msg.From[0].ScreenName);
            Assert.Equal(2, msg.TO.Count);
            Assert.Equal("bob@localhost", msg.TO[1].Address);
            Assert.Equal("Grüße, plain", msg.BodyText.TrimEnd('\r', '\n'));
            MimePart[] others = msg.GetsMimeALternativeParts();
            Assert.Single(others);
            Assert.Equal("<p>Grüße, html</p>", others[0].DataText.TrimEnd('\r', '\n'));
            Assert.Single(msg.Attachment);
            Assert.Equal(Attachment, msg.Attachment[0].Data);
            Assert.Equal(MimeMediaTypes.Application, msg.Attachment[0].ContentType.MediaType);
        }

        [Fact]
        public void ParsesAlternativeWithAttachmentAndGeneratesItBack()
        {
            MailMessage msg = MailTestHelper.Parse(Eml);
            AssertContent(msg);

            // As the program does before it sends a received message on.
            msg.HeadersEncoding = Encoding.UTF8;
            MailMessage again = new MailMessage();
            again.Parse(msg.Generate(true));
            AssertContent(again);
        }

        [Fact]
        public void ImagePartBeforeTheTextIsNotTakenForTheBody()
        {
            MailMessage msg = MailTestHelper.Parse(
                "From: ann@localhost\r\nMIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=\"b\"\r\n\r\n" +
                "--b\r\nContent-Type: image/png\r\nContent-Transfer-Encoding: base64\r\n\r\n" + Convert.ToBase64String(Attachment) + "\r\n" +
                "--b\r\nContent-Type: text/plain\r\n\r\nHello\r\n--b--\r\n");

            Assert.Equal("Hello", msg.BodyText.TrimEnd('\r', '\n'));
        }

        [Fact]
        public void QuotedPrintablePartKeepsItsText()
        {
            MimePart part = new MimePart();
            ContentTransferEncodingHeader encoding = new ContentTransferEncodingHeader();
            encoding.TransferEncod = TransferEncoding.QuotedPrintable;
            part.AddHeader(encoding);
            ContentTypeHeader type = new ContentTypeHeader();
            type.MediaType = MimeMediaTypes.Text_plain;
            type.ContentCharSet = "utf-8";
            part.AddHeader(type);
            part.DataText = "Grüße = 100 €";

            Assert.Equal("Grüße = 100 €", part.DataText);
            Assert.DoesNotContain("ü", Encoding.UTF8.GetString(part.RawData));

            // With no Content-Type the part is text/plain.
            MimePart untyped = new MimePart();
            ContentTransferEncodingHeader untypedEncoding = new ContentTransferEncodingHeader();
            untypedEncoding.TransferEncod = TransferEncoding.QuotedPrintable;
            untyped.AddHeader(untypedEncoding);
            untyped.Data = Encoding.ASCII.GetBytes("a = b\r\n");
            Assert.Equal("a = b\r\n", Encoding.ASCII.GetString(untyped.Data));
        }

        [Fact]
        public void EncodedWordsWithAnUnknownCharsetOrAQuestionMarkReadBack()
        {
            Assert.Equal("=?x-unknown?Q?abc?= ok", MimeUtils.DecodeHeaderField("=?x-unknown?Q?abc?= ok"));
            Assert.Equal("Grüße? a_b", MimeUtils.DecodeHeaderField(MimeUtils.QuotedPrintableEncodeHeader("Grüße? a_b", Encoding.UTF8)));
        }
    }
}
