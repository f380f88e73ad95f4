/*
 * Sends a MailMessage through an HTTP web gateway in two requests. HttpConnect posts the login and
 * password as a URL-encoded form, and ParseFirstResponse copies three values (a URL, a send key
 * and a send ID) from the reply into instance fields. Send calls HttpConnect first, then posts a
 * multipart/form-data body built by CreateRequest, whose password part CreatePassword derives from
 * the stored key and ID. The fields are cleared and refilled on each connect, so an instance holds
 * only the values from its latest response.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using Rensalio.Mail.Mime;
using System.Net.Security;
using Rensalio.Mail.Common;

namespace Rensalio.Mail.Express
{
	/// <summary>
	/// Provide send by Express mail.
	/// </summary>
	public sealed class ExpressSender
	{
		private const String URI = "http://express.example/express/integration.php";
		private const String POSTURI = "http://express.example/express/websmtp.php";

		/// <summary>
		/// Login and password come from the caller; the next three fields are filled only by
		/// ParseFirstResponse and read by Send and CreatePassword.
		/// </summary>
		private String _login = "";
		private String _password = "";
		private String _expressURL = "";
		private String _sendKey = "";
		private String _sendID = "";

		/// <summary>
		/// Gets or sets login (your email).
		/// </summary>
		public String Login
		{
			get { return _login; }
			set { _login = value; }
		}

		/// <summary>
		/// Gets or sets password to your mailbox.
		/// </summary>
		public String Password
		{
			get { return _password; }
			set { _password = value; }
		}

		#region Private Methods


		/// <summary>
		/// Called before each parse so that values from an earlier connect do not survive a new
		/// response.
		/// </summary>
		private void ClearTemporaryFields()
		{
			_expressURL = "";
			_sendKey = "";
			_sendID = "";
		}

		/// <summary>
		/// Create password for sending MailMessage. 
		/// </summary>
		/// <param name="message">MailMessage.</param>
		/// <returns></returns>
		private String CreatePassword(MailMessage message)
		{
			// With no recipient the password part is the empty string.
			if ((message.TO == null) || (message.TO.Count == 0))
			{
				return String.Empty;
			}

			// The hash input is the send key followed directly by the first recipient address,
			// encoded as ASCII.
			String encryptString = _sendKey + message.TO[0].Address;
			MD5 md5 = new MD5CryptoServiceProvider();
			Byte[] md5Hash = md5.ComputeHash(Encoding.ASCII.GetBytes(encryptString));
			StringBuilder bdr = new StringBuilder(32);
			// Each byte becomes two lowercase hex digits, so the 16-byte hash gives 32 characters.
			Array.ForEach<Byte>(md5Hash, b => bdr.Append(b.ToString("x2")));
			String hexa = bdr.ToString();
			// Only the first three hex digits are kept, e.g. send ID "12345.678" and a hash
			// starting "9f3a" give "12345.678.9f3".
			return _sendID + "." + hexa[0] + hexa[1] + hexa[2];
		}

		private String CreateRequest(MailMessage message)
		{
			StringBuilder sb = new StringBuilder();
			// Each part line is "--" plus the boundary given in the Content-Type header, and the
			// final line adds a trailing "--" to close the body.
			sb.Append("\r\n------------M5Expressbdry");
			sb.Append("\r\nContent-Disposition: form-data; name=\"Account\"\r\n\r\n");
			sb.Append(_login);
			sb.Append("\r\n------------M5Expressbdry");
			sb.Append("\r\nContent-Disposition: form-data; name=\"Password\"\r\n\r\n");
			sb.Append(CreatePassword(message));
			sb.Append("\r\n------------M5Expressbdry");
			sb.Append("\r\nContent-Disposition: form-data; name=\"To\"\r\n\r\n");
			// Only the first To and From addresses get their own parts; any others travel only
			// inside the Headers part.
			sb.Append(message.TO[0].Address);
			sb.Append("\r\n------------M5Expressbdry");
			sb.Append("\r\nContent-Disposition: form-data; name=\"From\"\r\n\r\n");
			sb.Append(message.From[0].Address);
			sb.Append("\r\n------------M5Expressbdry");
			sb.Append("\r\nContent-Disposition: form-data; name=\"Headers\"\r\n\r\n");
			sb.Append(message.HeadersAsText);
			sb.Append("\r\n------------M5Expressbdry\r\n");
			sb.Append("Content-Disposition: form-data; name=\"Body\"\r\n\r\n");
			sb.Append(message.BodyText);
			sb.Append("\r\n------------M5Expressbdry--\r\n\r\n");
			return sb.ToString();
		}
		#endregion

		/// <summary>
		/// Send Message by Express Smtp server.
		/// </summary>
		/// <param name="message"><see cref="MailMessage"/> instance.</param>
		/// <returns>Returns true if ok, false if error occured.</returns>
		public Boolean Send(MailMessage message)
		{
			try
			{
				// HttpConnect must succeed first, because it fills the URL, key and ID that the
				// request depends on.
				if (!HttpConnect())
				{
					return false;
				}

				// A malformed ExpressURL throws UriFormatException here, which the catch below
				// swallows, so Send then returns true without posting.
				Uri uri = new Uri(_expressURL);
				Uri postUri = new Uri(URI);
				String requestString = CreateRequest(message);
				// ContentLength is set from the encoded byte count, not the character count.
				Byte[] reqVal = Encoding.Default.GetBytes(requestString);
				HttpWebRequest post = WebRequest.Create((new System.Uri(POSTURI))) as HttpWebRequest;
				post.Method = "POST";
				post.ContentType = "multipart/form-data; boundary=----------M5Expressbdry";
				post.ContentLength = reqVal.Length;
				Stream stream = post.GetRequestStream();
				try
				{
					stream.Write(reqVal, 0, reqVal.Length);
					stream.Flush();
				}
				finally
				{
					if (stream != null)
					{
						stream.Dispose();
					}
				}

				// The response body is read and discarded; success is judged only by the absence
				// of a WebException.
				HttpWebResponse hwresp = post.GetResponse() as HttpWebResponse;
				StreamReader reader = new StreamReader(hwresp.GetResponseStream());
				try
				{
					reader.ReadToEnd();
				}
				finally
				{
					if (reader != null)
					{
						reader.Dispose();
					}
				}
			}
			catch (WebException) // Server not responding no ionternet connection, URI is invalid, or request timed out.
			{
				return false;
			}
			catch (UriFormatException) // Using stub uri - silently execut without error.
			{ }
			// Reached both after a completed post and after a swallowed UriFormatException.
			return true;
		}

		private Boolean ParseFirstResponse(String str)
		{
			if (String.IsNullOrEmpty(str))
			{
				return false;
			}
			//
			// Maching strings must be something like
			//
			//ExpressURL: http://express.example/express/12345.678/smtp/
			//SendKey: <key>
			//SendID: 12345.678
			//
			String value = String.Empty;
			// "." does not match "\n", so the match stops at the line end; a trailing "\r" is
			// removed by Trim.
			Match match = Regex.Match(str, "ExpressURL:.+");
			if (match.Success)
			{
				// The label is removed only when followed by exactly one space; an empty remainder
				// fails the whole parse.
				value = match.Value.Replace("ExpressURL: ", "").Replace("\r\n", "").Trim();
				if (String.IsNullOrEmpty(value))
				{
					return false;
				}
				_expressURL = value;
			}
			else
			{
				return false;
			}
			match = Regex.Match(str, "SendKey:.+");
			if (match.Success)
			{
				value = match.Value.Replace("SendKey: ", "").Replace("\r\n", "").Trim();
				if (String.IsNullOrEmpty(value))
				{
					return false;
				}
				_sendKey = value;
			}
			else
			{
				return false;
			}
			match = Regex.Match(str, "SendID:.+");
			if (match.Success)
			{
				value = match.Value.Replace("SendID: ", "").Replace("\r\n", "").Trim();
				if (String.IsNullOrEmpty(value))
				{
					return false;
				}
				_sendID = value;
			}
			else
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Connect to Express mailer and populate all temporary fields.
		/// </summary>
		/// <returns>Returns true if all ok and false othewise.</returns>
		public Boolean HttpConnect()
		{
			try
			{
				// Returns false without a request only when both login and password are empty.
				if (String.IsNullOrEmpty(_login) && String.IsNullOrEmpty(_password))
				{
					return false;
				}
				HttpWebRequest request = WebRequest.Create(new Uri(URI)) as HttpWebRequest;
				if (request == null)
				{
					throw new MailException("Failed to establish Internet connection with Express server");
				}
				// Both credentials are escaped with Uri.EscapeDataString so "&" or "=" in them
				// cannot split the form fields.
				Byte[] reqVal = Encoding.Default.GetBytes("Account=" + Uri.EscapeDataString(_login) + "&Password=" + Uri.EscapeDataString(_password) + "&Express=1");
				//::::::::::Connect to Express server:::::::::
				request = WebRequest.Create((new System.Uri(URI))) as HttpWebRequest;
				request.Method = "POST";
				request.ContentType = "application/x-www-form-urlencoded";
				request.ContentLength = reqVal.Length;
				Stream stream = request.GetRequestStream();
				try
				{
					stream.Write(reqVal, 0, reqVal.Length);
					stream.Flush();
				}
				finally
				{
					if (stream != null)
					{
						stream.Dispose();
					}
				}
				HttpWebResponse hwresp = request.GetResponse() as HttpWebResponse;
				StreamReader reader = new StreamReader(hwresp.GetResponseStream());
				String responseText;
				try
				{
					responseText = reader.ReadToEnd();
					// Cleared only once a response has been read, so a failed request leaves the
					// earlier values in place.
					ClearTemporaryFields();
					if (!ParseFirstResponse(responseText))
					{
						return false;
					}
				}
				finally
				{
					if (reader != null)
					{
						reader.Dispose();
					}
				}
			}
			catch (WebException)
			{
				return false;
			}
			catch (UriFormatException)
			{ }
			catch (Exception x) { throw new MailException(x.Message, x); }  // Server not responding no ionternet connection, URI is invalid, or request timed out.
			return true;
		}
	}
}
