/*
 * Asks a POP3 server to start TLS with STLS and checks the single reply line; switching the stream
 * to TLS is left to the caller.
 */
using Rensalio.Mail.Common;

namespace Rensalio.Mail.Pop3
{
    /// <summary>
    /// Switches the session to use TLS encryption.
    /// http://www.faqs.org/rfcs/rfc2595.html.
    /// </summary>
    public static class StlsCommand
    {
        public static void Send (Pop3Connection connection) {

          connection.Append(STLS + CrLF);
          connection.Flush();

          ByteString rsp = connection.ReadLine();

          // Only a '-' prefix is treated as an error; any other reply returns normally.
          if(rsp.StartWith(Minus)){
           
            throw new MailException("Server returns an error.", rsp);

          }
        }       
        #region private 

     
        private static readonly ByteString STLS = new ByteString("STLS");
        private static readonly ByteString CrLF = new ByteString("\r\n");
        private static readonly ByteString Minus = new ByteString("-");
        #endregion
    }
}
