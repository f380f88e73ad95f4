using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Rensalio.Mail.Common;
using Rensalio.Mail.Auth;

namespace Rensalio.Mail.Pop3
{
    /// <summary>
    /// Sends the CAPA command to the POP3 server and reads
    /// the list of supported capabilities from the response.
    /// </summary>
    public static class CapaCommand
    {
        public static void Send(Pop3Connection connection, Pop3ServerInfo info)
        {
            // request        
            connection.Append(CAPA);
            connection.Append(POP3Helper.CrLf);

            // send our request to POP3 server
            connection.Flush();
            ByteString newLine;
            newLine = connection.ReadLine();
            // response           
            // check if server has return error response
            if (newLine.StartWith(POP3Helper.Minus))
            {
                throw new MailException("Server return error response.", newLine);
            }
            List<ByteString> unknown = new List<ByteString>();
            ReadOnlyCollection<ByteString> readonly_collection = new ReadOnlyCollection<ByteString>(unknown);
            
            // Since the POP-server supporting Capa-command prepared
            // the multi-line message,  we have to read all
            // these lines until we find the line that contain 
            // Period symbol as the unique content of the line.
            while (true)
            {
                newLine = connection.ReadLine(); // reading the next line

                // if the line is empty we stop reading.                
                if (newLine.Length == 0)
                    return;

                // if Period is the unique content of the current line we should stop reading.
                if (newLine[0] == '.' && newLine.Length == 3)
                    break;
                if ((!info.IsPipeliningSupported) && newLine.Contains(POP3Helper.respPipeling))
                {
                    // notify that the current server supports pipelining option.                    
                    info.IsPipeliningSupported = true;
                }
                else if (!info.IsSASLSupported && newLine.Contains(POP3Helper.respSasl))
                {
                    // notify that the current server supports Sasl option.                    
                    info.IsSASLSupported = true;

                    // the following chek out define what kind of saslTypes are supported by the current POP server
                    if (newLine.Contains(POP3Helper.authCramMd5))
                        info.AuthTypes |= AuthType.CramMd5;

                    if (newLine.Contains(POP3Helper.authKrb4))
                        info.AuthTypes |= AuthType.Krb4;

                    if (newLine.Contains(POP3Helper.authKrb5))
                        info.AuthTypes |= AuthType.Krb5;

                    if (newLine.Contains(POP3Helper.authLogin))
                        info.AuthTypes |= AuthType.Login;

                    if (newLine.Contains(POP3Helper.authPlain))
                        info.AuthTypes |= AuthType.Plain;

                    if (newLine.Contains(POP3Helper.authNtlm))
                        info.AuthTypes |= AuthType.Ntlm;
                }
                else if (!info.IsSTLSSupported && newLine.Contains(POP3Helper.respStls))
                {
                    // notify that the current server supports Stls option.                    
                    info.IsSTLSSupported = true;
                }
                else if (!info.IsAuthRespCodesSupported && newLine.Contains(POP3Helper.respAuthRespCode))
                {
                    // notify that the current server supports AuthRespOptions option.                    
                    info.IsAuthRespCodesSupported = true;
                }
                else if (!info.IsLoginDelaySupported && newLine.Contains(POP3Helper.respLoginDellay))
                {
                    // notify that the current server supports LoginDellay option.                    
                    info.IsLoginDelaySupported = true;
                    try
                    {
                        int spacePosition = newLine.IndexOf(POP3Helper.Space);
                        int lastCrLfPosition = newLine.LastIndexOf(POP3Helper.CrLf);
                        int tempValue;
                        // check if the subsequent string is an integer value and if it is so
                        if (Int32.TryParse(((String) newLine.Substring(spacePosition + 1, lastCrLfPosition - spacePosition - 1)).Split(' ')[0], out tempValue))
                        {
                            // initiaite the LoginDellay with the value returned from server.
                            info.LoginDelay = tempValue;
                            continue;
                        }
                    }
                    catch (InvalidCastException)
                    {
                        throw new MailException("Server return error response", newLine);
                    }
                }
                else if (!info.IsExpireSupported && newLine.Contains(POP3Helper.respExpire))
                {
                    info.IsExpireSupported = true;
                    if (newLine.Contains((ByteString)"NEVER"))
                        info.ExpireTime = -1;
                    else
                    {
                        // parse the expire value
                        int spaceLocation = newLine.IndexOf(POP3Helper.Space);
                        int lastCrLfLocation = newLine.LastIndexOf(POP3Helper.CrLf);
                        int temp;
                        if (Int32.TryParse(((string) newLine.Substring(spaceLocation + 1, lastCrLfLocation - spaceLocation - 1)).Split(' ')[0], out temp))
                        {
                            info.ExpireTime = temp;
                        }
                        else
                        {
                            info.ExpireTime = 0;
                        }                        
			        }
                }
                else if (!info.IsTopSupported &&  newLine.Contains(POP3Helper.respTOP))
                {
                    // notify that the current server supports Top option.                    
                    info.IsTopSupported = true;
                }
                else if (!info.IsUidlSupported && newLine.Contains(POP3Helper.respUidl))
                {
                    // notify that the current server supports Uidl option.                    
                    info.IsUidlSupported = true;
                }
                else if (!info.IsUserSupported && newLine.Contains(POP3Helper.respUser))
                {
                    // notify that the current server supports User option.                    
                    info.IsUserSupported = true;
                }
                else if (!info.IsXMarcoSupported && newLine.Contains(POP3Helper.respXMacro))
                {
                    // notify that the current server supports XMacro option.
                    info.IsXMarcoSupported = true;
                }
                else if (!info.IsXMangleSupported && newLine.Contains(POP3Helper.respXMangle))
                {
                    // notify that the current server supports XMangle option.                    
                    info.IsXMangleSupported = true;
                }
                else if (!info.IsInUseSupported && newLine.Contains(POP3Helper.respInUse))
                {
                    // notify that the current server supports InUse option.                    
                    info.IsInUseSupported = true;
                }
                else if (!info.IsSysTempSupported && newLine.Contains(POP3Helper.respSysTemp))
                {
                    // notify that the current server supports SysTemp option.                    
                    info.IsSysTempSupported = true;
                }
                else if (!info.IsSysPermSupported && newLine.Contains(POP3Helper.respSysPerm))
                {
                    // notify that the current server supports SysPerm option.                    
                    info.IsSysPermSupported = true;
                }
                else
                {
                    unknown.Add(newLine);
                }
            } // end while
            info.UnknownExtensions = readonly_collection;
        } // end Send     

        private static readonly ByteString CAPA = (ByteString)"CAPA";
    } // end class
} // end namespace
