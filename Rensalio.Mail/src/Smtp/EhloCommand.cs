/*
 * Sends the SMTP greeting command and records what the server advertises. Send tries EHLO first
 * and falls back to HELO only when the EHLO reply does not start with 250. DetectServerInfo reads
 * the reply lines and sets the pipelining, STARTTLS and authentication flags on the shared
 * SmtpServerInfo. It only ever sets these flags and never clears them.
 */
using System;
using Rensalio.Mail.Pop3;
using Rensalio.Mail;
namespace Rensalio.Mail.Smtp
{
    public static class EhloCommand
    {
        private static readonly ByteString EHLO = (ByteString)"EHLO ";
        private static readonly ByteString HELO = (ByteString)"HELO ";
        /// <summary>
        /// Send 'EHLO' and 'HELO' (only if 'EHLO' is not supported by server) commands.
        /// </summary>
        /// <param name="conn">Smtp connection to use.</param>
        /// <param name="domain">Local domainn name.</param>
        /// <param name="info">Server info to fill.</param>
        public static void Send(SmtpConnection conn, ByteString domain, SmtpServerInfo info)
        {
            conn.Append(EHLO);
            conn.Append(new ByteString((byte[])domain));
            conn.Append(POP3Helper.CrLf);
            conn.Flush();

            if(!DetectServerInfo(conn, info)) {

                conn.Append(HELO);
                conn.Append(new ByteString((byte[])domain));
                conn.Append(POP3Helper.CrLf);

                conn.Flush();

                // The HELO result is not checked; a rejected HELO leaves the flags as they were.
                DetectServerInfo(conn, info);
            }
        }

        private static bool DetectServerInfo(SmtpConnection conn, SmtpServerInfo info) {

            ByteString buff = conn.ReadLine();

            if (!buff.StartWith(SmtpResponseCode._250)) {

                return false;

            }

            // A space at index 3, as in "250 ok", marks a one-line reply; it returns true without
            // scanning that line for capabilities.
            if (buff.Length > 3 && buff[3] == ' ') {

                return true;

            }

            // Continuation lines carry '-' at index 3; the loop scans each line and stops after
            // the one with a space there. For example, "250-PIPELINING" then "250 AUTH LOGIN
            // PLAIN" sets pipelining and ORs Login and Plain into AuthType.
            do {

                buff = conn.ReadLine();

                // A non-250 line partway through returns false, which sends Send on to HELO even
                // if some flags were already set.
                if (!buff.StartWith(SmtpResponseCode._250)) {

                    return false;

                }

                if (buff.Contains(POP3Helper.respPipeling)) {

                    info.IsPipeliningSupported = true;

                }
                if (buff.Contains(POP3Helper.respStartTLS))
                {

                    info.IsTlsSupported = true;

                }
                if (buff.Contains(POP3Helper.respAuth)) {

                    if (buff.IndexOf(POP3Helper.authCramMd5) > -1) {

                        info.AuthType |= Rensalio.Mail.Auth.AuthType.CramMd5;

                    }
                    if (buff.IndexOf(POP3Helper.authKrb4) > -1) {

                        info.AuthType |= Rensalio.Mail.Auth.AuthType.Krb4;

                    }
                    if (buff.IndexOf(POP3Helper.authKrb5) > -1) {

                        info.AuthType |= Rensalio.Mail.Auth.AuthType.Krb5;

                    }
                    if (buff.IndexOf(POP3Helper.authLogin) > -1) {

                        info.AuthType |= Rensalio.Mail.Auth.AuthType.Login;

                    }
                    if (buff.IndexOf(POP3Helper.authPlain) > -1) {

                        info.AuthType |= Rensalio.Mail.Auth.AuthType.Plain;

                    }
                }


            } while (buff[3] != ' ');

            return true;

        }
    }
}
