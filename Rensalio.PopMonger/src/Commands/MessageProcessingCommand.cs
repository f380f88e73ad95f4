/*
 * Runs one mail message through a list of check-mail tasks, in order. For each enabled task it
 * points the shared mailbox logger at the task's mailbox and checks the task's filters under its
 * filter policy. If the filters pass, or the task has none, it runs each of the task's actions on
 * the message, first giving an action the site and logger if it has none. An ActionException is
 * logged and the next action still runs. A flag on an action stops that task's remaining actions,
 * and a flag on a task stops the remaining tasks.
 */
#region using

using System;
using System.Collections.ObjectModel;

using Rensalio.Common;
using Rensalio.Common.Log;
using Rensalio.Mail.Mime;
using Rensalio.PopMonger.Actions;

#endregion



namespace Rensalio.PopMonger.Commands
{
	#region MessageProcessingCommand

	internal class MessageProcessingCommand : ICommand
	{
		ReadOnlyCollection<CheckMailTask> _tasks;
		MailMessage _message;
		ISite _site;

		public MessageProcessingCommand(ReadOnlyCollection<CheckMailTask> tasks, MailMessage message, ISite site)
		{
			if (tasks == null)
			{
				throw new ArgumentNullException("tasks");
			}
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			_tasks = tasks;
			_message = message;
			_site = site;
		}
		
		#region Rensalio.PopMonger.Commands.ICommand Members

		public void Run()
		{
			MailBoxLoggerService mailBoxLoggerService =
				new MailBoxLoggerService(_site.Provider.GetService(typeof (ILoggerService)) as ILoggerService);
			mailBoxLoggerService.GetLogger().Write(new LogMes("Processing message # " + _message.ActionInfo.NumberInMailBox + " ..."));

			foreach (CheckMailTask task in _tasks)
			{
				if (!task.Enable)
					continue;
				// MailBoxID is set before GetLogger is called, so the logger used for this task
				// writes under the task's own mailbox.
				mailBoxLoggerService.MailBoxID = task.Mailbox.MailboxInfo.MailboxId;
				ILogger logger = mailBoxLoggerService.GetLogger();

				task.Site = _site;

				logger.Write(new LogMes(@"Performing task " + MessageProcessingCommand.QuotedString(task.Name) + "..."));
				// Starts as true so that a task with no filters goes straight to its actions.
				bool res = true;
				if (task.Filters.Count != 0)
				{
					logger.Write(new LogMes(@"Checking filters..."));
					res = task.Filters.Pass(_message, task.FilterPolicy);
					if (res)
					{
						logger.Write(new LogMes(@"Filters executed."));
					}
					else
					{
						logger.Write(new LogMes(@"Filters failed."));
					}
				}
				if (res)
				{
					foreach (IAction action in task.Actions)
					{
						logger.Write(new LogMes(@"Starting action " + MessageProcessingCommand.QuotedString(action.Name) + "..."));
						if (action.Site == null)
						{
							action.Site = _site;
						}

						if (action.LoggerService == null)
						{
							action.LoggerService = mailBoxLoggerService;
						}

						try
						{
							action.Run(_message);
						}
						catch (ActionException ex)
						{
							logger.Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, ex.Message.TrimEnd('\r', '\n')));
						}

						logger.Write(new LogMes(@"Action " + MessageProcessingCommand.QuotedString(action.Name) + @" was ended."));

						PopMongerAction act = action as PopMongerAction;
						// The break leaves only the action loop; the "Task ... was ended" line is
						// still logged and the task-level skip check still runs.
						if (act != null && act.SkipRemainingAction)
						{
							break;
						}
					}
				}
				logger.Write(new LogMes(@"Task " + MessageProcessingCommand.QuotedString(task.Name) + @" was ended."));
				// The skip only applies when the filters passed, so a task whose filters failed
				// never stops the tasks after it.
				if (res && task.SkipRemaningTasks)
				{
					break;
				}
			}
		}

		#endregion

		static private string QuotedString(string str)
		{
			return "\"" + str + "\"";
		}
	}
	#endregion
}
