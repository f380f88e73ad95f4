using System;
using System.ComponentModel;

using Rensalio.Common.Log;
using Rensalio.ProjectSettings;
using Rensalio.ProjectSettings.Bounds;
using Rensalio.Mail;
using Rensalio.Mail.Pop3;
using Rensalio.Mail.MapiWebDav;
using Rensalio.Mail.Common;

namespace Rensalio.PopMonger.Mailboxes
{
  /// <summary>
  /// Background Worker for verifying connection to server.
  /// </summary>
  public sealed class ConnectionCheker : BackgroundWorker
  {
    #region Private
    /// <summary>
    /// Mailbox info
    /// </summary>
    MailboxInfo _info;

    /// <summary>
    /// Inbound bound
    /// </summary>
    Inbound _inbound;

    /// <summary>
    /// Service Provider
    /// </summary>
    IServiceProvider _serviceProvider;
    #endregion

    #region Public
    public ConnectionCheker()
    {
      WorkerReportsProgress = true;
      WorkerSupportsCancellation = true;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectionCheker"/> class.
    /// </summary>
    /// <param name="info">Target Mail box information.</param>
    /// <param name="inbound">Inbound option.</param>
    /// <param name="serviceProvider">Service Provider object.</param>
    public ConnectionCheker(MailboxInfo info, Inbound inbound, IServiceProvider serviceProvider):this()
    {
      _info = info;
      _inbound = inbound;
      _serviceProvider = serviceProvider;
    }
    #endregion
    protected override void OnDoWork(DoWorkEventArgs e)
    {
      bool res = false;
      try
      {
        res = Connect();
      }
      catch (Exception ex)
      {
        ILoggerService loggerService = _serviceProvider == null ? null : GetLoggerService();
        if (loggerService != null)
          WriteToLog(loggerService, ex);
      }
      e.Result = res;
    }

    /// <summary>
    /// Connects to inbound.
    /// </summary>
    /// <returns>Result of checking</returns>
    bool Connect()
    {
      Pop3MongerHelper.DetectPtotocol(this._info.Protocol);
      switch (this._info.Protocol)
      {
        case "Pop3": return Pop3Connect();
        case "IMAP": return ImapConnect();
        case "MAPI": return MAPIConnect();
      }
      return false;
    }

    /// <summary>
    /// Gets the logger service.
    /// </summary>
    /// <returns></returns>
    ILoggerService GetLoggerService()
    {
      return _serviceProvider.GetService(typeof (ILoggerService))as ILoggerService ;
    }

    /// <summary>
    /// Gets the time out.
    /// </summary>
    /// <returns></returns>
    protected int GetTimeOut()
    {
      ApplicationSettingService ass = _serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;
      ApplicationSettings aSettings = ass.ApplicationSettings;

      //seconds to milliseconds
      return aSettings.OperationTimeOut*1000;
    }
    /// <summary>
    /// Writes to log.
    /// </summary>
    /// <param name="loggerService">The logger service.</param>
    /// <param name="ex">The ex.</param>
    void WriteToLog(ILoggerService loggerService,Exception ex)
    {
     loggerService.GetLogger().Write(new LogMes(LogMessageType.Error, ex.Message));
    }

    /// <summary>
    /// Pop3s the connect.
    /// </summary>
    /// <returns></returns>
    bool Pop3Connect()
    {
      bool res;
      Pop3Client pop3Client = new Pop3Client();
      ILoggerService loggerService = GetLoggerService();

      pop3Client.ReceiveLogger = loggerService.GetLogger();
      pop3Client.Host = _inbound.Server;
      pop3Client.Port = _inbound.Port;
      pop3Client.Credential = _info.Credential;
      pop3Client.SecuritySettings.SslProtocols =_inbound.SecuritySettings.SslProtocols ;
      
      pop3Client.TimeOut = GetTimeOut();
      
      try
      {
        pop3Client.Connect();
        pop3Client.Close();
        
        res=  true;
      }
      catch( MailException ex)
      {
        WriteToLog(loggerService, ex);
        res = false;
      }

      return res;
    }

    /// <summary>
    /// Imaps the connect.
    /// </summary>
    /// <returns></returns>
    bool ImapConnect()
    {
      bool res;

      IMAPClient imapClient = new IMAPClient();
      ILoggerService loggerService = GetLoggerService();
      imapClient.ReceiveLogger = loggerService.GetLogger();

      imapClient.Host = _inbound.Server;
      imapClient.Port = _inbound.Port;

      // for IMAP Folder
      imapClient.Folder = _info.Folder; 

      imapClient.Credential = _info.Credential;
      imapClient.SecuritySettings.SslProtocols = _inbound.SecuritySettings.SslProtocols;
      imapClient.TimeOut = GetTimeOut();

      
      try
      {
        imapClient.Connect();
        imapClient.Close();
        
        res=  true;
      }
      catch(MailException ex)
      {
        WriteToLog(loggerService, ex);
        res = false;
      }

      return res;
    }
    /// <summary>
    /// MAPI WebDav
    /// </summary>
    /// <returns></returns>
    bool MAPIConnect()
    {
      bool res;
      ILoggerService loggerService = GetLoggerService();

      MAPIClientWebDav mapiClient = new MAPIClientWebDav();
      mapiClient.Server = _info.Credential.Domain;
      mapiClient.MailBox = _info.Credential.UserName;
      mapiClient.Password = _info.Credential.Password;

      mapiClient.ReceiveLogger = loggerService.GetLogger();

      try
      {
        mapiClient.Connect();
        res =  true;
      }
      catch (MailException ex)
      {
        WriteToLog(loggerService, ex);
        res = false;
      }
      finally
      {
        mapiClient.Close();
      }
      return res;
    }
  }
}
