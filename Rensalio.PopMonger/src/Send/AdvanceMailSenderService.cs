/*
 * Front end for outgoing mail. SendMessage sets the timeout, checks every TO recipient with the
 * loop preventor, and queues a MailSendCommand on a command broker, which later does the sending.
 * Start, Stop, Pause and Resume are forwarded to the broker, which the constructor already starts.
 * Close disposes the connection pool and then stops the broker.
 */
using System;
using System.Collections.Generic;
using Rensalio.PopMonger.Commands;
using Rensalio.Mail.Smtp;
using Rensalio.Mail.Mime;
using Rensalio.PopMonger.Send.Command;
using Rensalio.PopMonger.Events;
using Rensalio.PopMonger.ProjectSettings;
using Rensalio.ProjectSettings;
using Rensalio.Mail;
using Rensalio.Common.Log;


namespace Rensalio.PopMonger.Send
{
  /// <summary>
  /// Help to send mail message
  /// </summary>
  public sealed class AdvanceMailSenderService:IDisposable, IAdvanceMailService
  {
    #region Private
    /// <summary>
    /// One SmtpClient is passed to every queued command.
    /// </summary>
    SmtpClient _smtpClient = new SmtpClient();
    CommandBrokerService _commandBrokerService = new CommandBrokerService();
    /// <summary>
    /// A static instance; Close disposes it.
    /// </summary>
    ConnectionPool _connectionPool = ConnectionPool.Instanse;
    /// <summary>
    /// Service Provider
    /// </summary>
    IServiceProvider _serviceProvider;

    LoopPreventor _loopPreventor;


    #endregion

    #region Constructors
    public AdvanceMailSenderService(IServiceProvider serviceProvider)
    {
      _serviceProvider = serviceProvider;
      _commandBrokerService.Start();
      _loopPreventor = new LoopPreventor(serviceProvider);
      
    }

    #endregion

    #region Public
    public IServiceProvider ServiceProvider
    {
      get
      {
        return _serviceProvider;
      }
      set
      {
        _serviceProvider = value;
      }
    }


    public CommandBrokerService CommandBrokerService
    {
      get { return _commandBrokerService; }
    }


    public event  EventHandler<MailMessageEventArgs> MessageSend;
    public event  EventHandler<MailMessageEventArgs> MessagePrepare;


    /// <summary>
    /// Sends the message.
    /// </summary>
    /// <param name="mes">The mail message.</param>
    /// <param name="sendOption">The send option.</param>
    /// <param name="redirectionList">The redirection list.</param>
    public void SendMessage(MailMessage mes,SendOption sendOption, List<MailAddress> redirectionList)
    {
      
      ApplicationSettingService appSettingsService = _serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;

      // Converts seconds to milliseconds, so 30 becomes 30000; this changes the caller's
      // sendOption object.
      sendOption.TimeOut = appSettingsService.ApplicationSettings.OperationTimeOut * 1000;

      for (int i = 0; i < mes.TO.Count; i++)
      {
        // A single forbidden TO recipient drops the whole message; other recipient lists are not
        // checked here.
        if (!LoopPreventor.IsAllowed(mes.TO[i]))
        {
          ILogger logger;  

          
          // Prefers the logger supplied in sendOption, falling back to the provider's logger
          // service.
          if (sendOption.LoggerService != null)
          {
             logger = sendOption.LoggerService.GetLogger();
          }
          else
          {
            logger = (_serviceProvider.GetService(typeof (ILoggerService)) as ILoggerService).GetLogger();
          }

          logger.Write(new LogMes("Forbidden to send by Loop Prevention."));
          // Returns without queueing or throwing, so the caller is not told the message was
          // dropped.
          return;
        }
      }

      // Sending happens later on the broker, not in this call.
      _commandBrokerService.Enqueue(new MailSendCommand(mes, _serviceProvider, _smtpClient, sendOption, redirectionList));
    }

    public void Start()
    {
      _commandBrokerService.Start();
    }
    public void Stop()
    {
      _commandBrokerService.Stop();
    }

    public void Pause()
    {
      _commandBrokerService.Pause();
    }
    public void Resume()
    {
      _commandBrokerService.Resume();
    }

    public void Close()
    {
      _connectionPool.Dispose();
      Dispose();
    }


    public LoopPreventor LoopPreventor
    {
      get { return _loopPreventor; }
    }
    #endregion
    #region IDisposable Members

    public void Dispose()
    {
      // Dispose only stops the broker; the connection pool is disposed by Close.
      _commandBrokerService.Stop();
    }

    #endregion

    #region IAdvanceMailService Members


    public object SyncStop
    {
      // Exposes the broker's SyncStop object.
      get { return _commandBrokerService.SyncStop;}
    }

    #endregion
  }



}
