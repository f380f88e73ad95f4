/*
 * Checks in the background whether a mail server accepts a connection, and logs each step. A
 * ServerTest gets a host, port, SSL protocols and a service provider, then runs as a
 * BackgroundWorker. OnDoWork takes a logger from the provider, connects, upgrades to SSL if asked,
 * and puts true or false in the result that the completion handler receives. The base class holds
 * the connection settings and the shared log-message helpers.
 */
using System;
using System.Security.Authentication;
using System.ComponentModel;
using Rensalio.Mail;
using Rensalio.Common;
using Rensalio.Common.Log;

namespace SyvaRex.Settings.HelpersTypes
{
  class BaseBackgroundWorker : System.ComponentModel.BackgroundWorker
  {
    protected IServiceProvider _serviceProvider;
    protected string _host = string.Empty;
    protected int _port = 0;
    protected SslProtocols _ssl = SslProtocols.None;

    protected void WriteToLog(ILogger logger, Exception ex)
    {
      // Only the exception text is written as an error marked for the log file; the status helpers
      // below pass just a message.
      logger.Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, ex.Message));
    }

    protected void ConnectionFailed(ILogger logger)
    {
      logger.Write(new LogMes("Connection failed."));
    }

    protected void ConnectionSuccess(ILogger logger)
    {
      logger.Write(new LogMes("Connection success."));
    }

    protected void ConnectionTo(ILogger logger, string host)
    {
      logger.Write(new LogMes("Connecting to " + host +"..."));
    }

    protected void ConnectionClosed(ILogger logger)
    {
      logger.Write(new LogMes("Connection closed."));
    }

  }

  sealed class ServerTest: BaseBackgroundWorker
  {
    public ServerTest(): base()
    {
      WorkerReportsProgress = true;
      WorkerSupportsCancellation = true;
    }

    public ServerTest(string host, int port, SslProtocols ssl, IServiceProvider serviceProvider): this()
    {
      _host = host;
      _port = port;
      _ssl = ssl;
      _serviceProvider = serviceProvider;
    }

    private Rensalio.Common.Log.ILoggerService GetILoggerService()
    {
      return _serviceProvider.GetService(typeof(Rensalio.Common.Log.ILoggerService)) as Rensalio.Common.Log.ILoggerService;
    }

    protected override void  OnDoWork(DoWorkEventArgs e)
    {
      MailConnection mailConnection = new MailConnection();
      // The provider must supply a logger service, because its logger receives every message
      // below.
      mailConnection.MailConnectionLog = GetILoggerService().GetLogger();
      mailConnection.SecuritySettings.SslProtocols = _ssl;

      bool result = false;
      bool connected = false;
      try
      {
        ConnectionTo(mailConnection.MailConnectionLog, _host);
        mailConnection.Connect(_host, _port);
        connected = true;
        // For any protocol other than None, a plain connection is opened first and then upgraded
        // with StartSsl using the same host name.
        if (_ssl != SslProtocols.None)
        {
          mailConnection.StartSsl(_host);
        }
        result = true;
        ConnectionSuccess(mailConnection.MailConnectionLog);
      }
      catch (Exception ex)
      {
        result = false;
        WriteToLog(mailConnection.MailConnectionLog, ex);
        ConnectionFailed(mailConnection.MailConnectionLog);
      }
      finally
      {
        if (connected) {
          mailConnection.Close();
        }
        ConnectionClosed(mailConnection.MailConnectionLog);
      }
      // True only if Connect and any requested SSL upgrade both finished without an exception.
      e.Result = result;
    }
  }
}
