/*
 * Exposes one incoming message, a list of string fields and a set of send options to scripts
 * through COM, with read-only views of the message plus calls that redirect it, reply to its
 * senders, send new mail or write text to a file. Each sending call resolves IAdvanceMailService
 * through the site's provider, hands a message over with the stored send options, and then blocks
 * until the mail service's command broker reaches the Stopped state. All four constructor
 * arguments are required.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

using Rensalio.PopMonger.Send;
using Rensalio.PopMonger.Actions;
using Rensalio.Mail.Mime;
using Rensalio.Mail;
using System.Collections.Generic;
using Rensalio.Scripting;
using Rensalio.PopMonger.ProjectSettings;
using Rensalio.Common;

namespace Rensalio.PopMonger
{
	/// <summary>
	/// AutoDual makes the class interface dual, so scripts can call these members late-bound by
	/// name as well as early-bound.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class ScriptObject : IScriptObject
	{
		public ScriptObject(MailMessage msg, ISite site, List<string> fields, SendOption sendOptions)
		{
			if (msg == null || site == null || fields == null || sendOptions == null)
				throw new ScriptException("params");

			_msg = msg;
			_site = site;
			_fields = fields;
			_sendOptions= sendOptions;
		}

		/// <summary>
		/// Get MessageText
		/// </summary>
		public string MessageText
		{
			get
			{
				return _msg.RawMessageData;
			}
		}

		/// <summary>
		/// Get Body Text
		/// </summary>
		public string BodyText
		{
			get
			{
				return _msg.BodyText;
			}
		}

		/// <summary>
		/// Get Header Text
		/// </summary>
		public string HeaderText
		{
			get
			{
				return _msg.HeadersAsText;
			}
		}

		/// <summary>
		/// Get Header Value By Key
		/// </summary>
		public string HeaderField(string headerName)
		{            
			// The name is lowercased before lookup, so "Subject" and "SUBJECT" hit the same key;
			// only the first matching header's value is returned, and "" when there is none.
			foreach (MailHeader mh in _msg.Headers[headerName.ToLower()])
				return mh.Value;

			return "";
		}

		/// <summary>
		/// Get FailedAddress
		/// </summary>
		public string FailedAddress
		{
			get
			{
				return _msg.FailedAddress;
			}
		}

		/// <summary>
		/// Get MIMEPartsCount
		/// </summary>
		public int MIMEPartsCount
		{
			get
			{
				return _msg.AlternativeView.Count;
			}
		}

		/// <summary>
		/// Get fields Count
		/// </summary>
		public int FieldsCount
		{
			get
			{                
				return _fields.Count;
			}
		}

		/// <summary>
		/// Get Field By Index
		/// </summary>
		public string Field(int i)
		{
			// The index is zero-based up to FieldsCount - 1; anything outside makes the list throw
			// ArgumentOutOfRangeException.
			return _fields[i];
		}

		/// <summary>
		/// Get MIME Part
		/// </summary>
		public string MIMEPart(int number)
		{
			// number indexes the message's AlternativeView parts, so valid values run from 0 to
			// MIMEPartsCount - 1.
			return _msg.AlternativeView[number].DataText;
		}

		/// <summary>
		/// Redirect Message On address
		/// </summary>
		public void RedirectMessage(string address)
		{
            if (string.IsNullOrEmpty(address))
				throw new ScriptException("address");
			
			IAdvanceMailService advancedMailSender = _site.Provider.GetService(typeof(IAdvanceMailService)) as IAdvanceMailService;
			
			if (advancedMailSender == null)
				throw new ScriptException("Sender Service not available");

			// store mail data

			List<MailAddress> mailList = new List<MailAddress>();
			// The original message is sent unchanged, with this single address passed as the
			// explicit recipient list.
			mailList.Add(new MailAddress(address));

			advancedMailSender.SendMessage(_msg, _sendOptions, mailList);

			// Returns once the broker is already Stopped or another thread pulses SyncStop, the
			// same wait the other senders use.
			lock (advancedMailSender.CommandBrokerService.SyncStop)
			{
				if (advancedMailSender.CommandBrokerService.State != TaskState.Stopped)
					System.Threading.Monitor.Wait(advancedMailSender.CommandBrokerService.SyncStop);
			}
		}

        public void SendMail(string from_address, string to_address, string subject_text, string body_text, string ex_headers)
        {
            // The subject may be empty here while sender, recipient and body may not; ex_headers
            // may be null.
            if (string.IsNullOrEmpty(from_address)
                || string.IsNullOrEmpty(to_address)
                || string.IsNullOrEmpty(body_text))
                throw new ScriptException("Invalid Params.");

            IAdvanceMailService mailSender = _site.Provider.GetService(typeof(IAdvanceMailService)) as IAdvanceMailService;

            if (mailSender == null)
                throw new ScriptException("Sender Service not available");

            MailMessage mail = new MailMessage();

            mail.BodyEncoding = Encoding.Default;
            mail.HeadersEncoding = Encoding.Default;

            mail.Subject = subject_text;
            mail.From.Clear();
            mail.From.Add(new MailAddress(from_address));
            mail.TO.Clear();
            mail.TO.Add(new MailAddress(to_address));

            mail.BodyText = body_text;

            // Extra headers come one "Name: value" a line.
            foreach (string header in (ex_headers ?? "").Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Split at the first colon only, so "X-Tag: a:b" gives name "x-tag" and value
                // "a:b"; lines with no colon are dropped, and blank lines were already removed
                // above.
                string[] nameValue = header.Split(new char[] { ':' }, 2);
                if (nameValue.Length == 2)
                    mail.Headers.Add(nameValue[0].Trim().ToLower(), nameValue[1].Trim());
            }

            mailSender.SendMessage(mail, _sendOptions, null);

            lock (mailSender.CommandBrokerService.SyncStop)
            {
                if (mailSender.CommandBrokerService.State != TaskState.Stopped)
                    System.Threading.Monitor.Wait(mailSender.CommandBrokerService.SyncStop);
            }
        }
        public void ReplyWithText(string from_address, string subject, string reply_text)
		{
            // Unlike SendMail, the subject is required here too.
            if (string.IsNullOrEmpty(from_address)
                || string.IsNullOrEmpty(subject)
				|| string.IsNullOrEmpty(reply_text))
				throw new ScriptException("params");

			IAdvanceMailService advancedMailSender = _site.Provider.GetService(typeof(IAdvanceMailService)) as IAdvanceMailService;

			if (advancedMailSender == null)
				throw new ScriptException("Sender Service");
            
			MailMessage replymsg = new MailMessage();

			replymsg.BodyEncoding = Encoding.Default;
            replymsg.HeadersEncoding = Encoding.Default;

            replymsg.Subject = subject;
            replymsg.From.Clear();
            replymsg.From.Add(new MailAddress(from_address));

            replymsg.TO.Clear();
            // The reply goes to every address in the incoming message's From list.
            replymsg.TO.AddRange(_msg.From);

			replymsg.BodyText = reply_text;

			advancedMailSender.SendMessage(replymsg, _sendOptions, null);

			lock (advancedMailSender.CommandBrokerService.SyncStop)
			{
				if (advancedMailSender.CommandBrokerService.State != TaskState.Stopped)
					System.Threading.Monitor.Wait(advancedMailSender.CommandBrokerService.SyncStop);
			}
		}

		/// <summary>
		/// Save To File Text
		/// </summary>
		/// <param name="file_name">File Name</param>
		/// <param name="text_to_save">Text To Save</param>
		/// <param name="IsAppend">Is Append - true : false</param>
		public void SaveToFile(string file_name, string text_to_save, bool IsAppend)
		{
			if (string.IsNullOrEmpty(file_name))
				throw new ScriptException("Empty file_name.");						

			// The StreamWriter uses its default UTF-8 encoding, and disposing it also closes fs.
			using (System.IO.FileStream fs = System.IO.File.Open(file_name, System.IO.FileMode.OpenOrCreate))
			{
				using (System.IO.StreamWriter w = new System.IO.StreamWriter(fs))
				{
					// OpenOrCreate keeps existing content, so without this truncation a shorter
					// text would leave the old tail: writing "xy" over "abcdef" would give
					// "xycdef".
					if (!IsAppend)
						fs.SetLength(0);

					// Appending moves to the end of the file before the writer's buffered text is
					// flushed out.
					fs.Position = (IsAppend) ? fs.Length : 0;
					
					w.Write(text_to_save);
					w.Flush();
				}
			}
		}

        private ISite _site;
		private SendOption _sendOptions;
		private MailMessage _msg = new MailMessage();
		private List<string> _fields = new List<string>();
	}
}
