/*
 * Holds SMTP reply codes as ByteString constants. The one-digit entries stand for whole reply
 * classes, such as "2" for any 2xx reply. The rest are full three-digit codes; 334 and 235 are the
 * ones SmtpClient passes to its auth providers.
 */
namespace Rensalio.Mail.Smtp
{
    using Rensalio.Mail.Common;

    public static class SmtpResponseCode
    {
        public static readonly ByteString _2xx = (ByteString) "2";
        public static readonly ByteString _4xx = (ByteString) "4";
        public static readonly ByteString _5xx = (ByteString) "5";
        public static readonly ByteString _250 = (ByteString) "250";
        public static readonly ByteString _220 = (ByteString) "220";
        public static readonly ByteString _354 = (ByteString) "354";
        public static readonly ByteString _554 = (ByteString) "554";
        public static readonly ByteString _334 = (ByteString) "334";
        public static readonly ByteString _235 = (ByteString) "235";
        public static readonly ByteString _221 = (ByteString) "221";
    }
}
