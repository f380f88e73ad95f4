/*
 * Forwards a mail message to a list of addresses through one outgoing server taken from the
 * application settings. Load fills the address list, skip flag, server id and display name from an
 * action XML fragment, and Save writes those values back, reusing the inherited _xmlDoc as scratch
 * space. Run checks the licence and resolves the server id through FindOutBound. It then copies
 * that server's connection settings into a SendOption, hands the message to the advanced mail
 * service, and blocks on the command broker's SyncStop monitor until the broker reports Stopped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using Rensalio.PopMonger.ProjectSettings;
using System.Threading;
using Rensalio.Common;
using Rensalio.Common.Log;
using Rensalio.Common.LicenceManager;
using Rensalio.Mail;
using Rensalio.Mail.Mime;
using Rensalio.PopMonger.Send;
using Rensalio.ProjectSettings;
using Rensalio.ProjectSettings.Bounds;
using System.Text;

namespace Rensalio.PopMonger.Actions
{
  [DebuggerDisplay("Redirect action")]
  public sealed class RedirectAction : PopMongerAction
  {
    #region fields

    /// <summary>
    /// Display name; Load replaces it with the stored description or the default redirect name, and
    /// ToString returns it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]private string _name = "Redirect";
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<string> _redirect = new List<string>();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Guid _outBoundId = Guid.NewGuid();
    #endregion


    public RedirectAction(){}
    #region properties

    public override PopMongerActionType Type
    {
      get { return PopMongerActionType.Redirect; }
    }    
    /// <summary>
    /// Returns the live list, so callers add or remove recipients directly on it.
    /// </summary>
    public List<string> Redirect
    {
      get { return _redirect; }
    }
    public Guid OutBoundId
    {
      get { return _outBoundId; }
      set { _outBoundId = value; }
    }
    #endregion

    /// <summary>
    /// Gives a blank instance with the default name and no recipients, unlike Clone, which copies
    /// the current settings.
    /// </summary>
    public override IAction Create()
    {
      return new RedirectAction();
    }

    #region IAction members

    /// <summary>
    /// Only null is rejected; an empty name is accepted.
    /// </summary>
    public override string Name
    {
      get { return _name; }
      set
      {
        if (value == null)
          throw new ArgumentNullException();
        _name = value;
      }
    }

    /// <summary>
    /// Rejects null or empty input. The address list is cleared only when a redirect list element
    /// exists, so without one the current recipients are kept. The skip flag goes through
    /// Convert.ToInt32, so "1" gives true, while "0" or a missing element gives false.
    /// </summary>
    public override void Load(string str)
    {
      if (String.IsNullOrEmpty(str))
        throw new ArgumentNullException();
      try
      {
        _xmlDoc.LoadXml(str);
        XmlNode actionNode = _xmlDoc.SelectSingleNode(SettingsHelper.l8_action);
        XmlNode rl = actionNode.SelectSingleNode(SettingsHelper.l9_redirect_list);
        if (rl != null)
        {
          XmlNodeList rn = rl.SelectNodes(SettingsHelper.l9_redirect_to);
          _redirect.Clear();
          if (rn != null)
          {
            foreach (XmlNode n in rn)
            {
              _redirect.Add(n.InnerText);
            }
          }
        }
        rl = actionNode.SelectSingleNode(SettingsHelper.l9_skip_remaining);
        _skipRemainingAction = (rl != null) && Convert.ToBoolean(Convert.ToInt32(rl.InnerText));
        rl = actionNode.SelectSingleNode(SettingsHelper.l9_mailserver_id);
        _outBoundId = (rl == null) ? Guid.Empty : HelperAction.CreateGuid(rl.InnerText);
        rl = actionNode.SelectSingleNode(SettingsHelper.l7_description);
        _name = (rl == null) ? SettingsHelper.default_RedirectActionName : rl.InnerText;
      }
      catch (XmlException)
      {
        throw;
      }
    }

    /// <summary>
    /// Scans the pool in order and returns the first entry whose Id equals guid. It returns null
    /// when the settings service is missing or is not an ApplicationSettingService, when its
    /// settings are null, or when no entry matches.
    /// </summary>
    private OutBound FindOutBound(Guid guid)
    {
      ApplicationSettingService ass = _site.Provider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;
      if (ass == null)
        return null;

      ApplicationSettings settings = ass.ApplicationSettings;

      if (settings == null)
        return null;

      for (int i = 0; i < settings.OutBoundPool.Count; i++)
      {
        if (guid == settings.OutBoundPool[i].Id)
          return settings.OutBoundPool[i];
      }
      return null;
    }

    /// <summary>
    /// Clears the shared document first, so repeated saves do not stack action elements. The
    /// redirect list element is written even when it is empty, and the skip flag is stored as "0"
    /// or "1" via Convert.ToInt32(bool), which is the form Load parses.
    /// </summary>
    public override string Save()
    {
      _xmlDoc.RemoveAll();
      XmlElement ac = _xmlDoc.CreateElement(SettingsHelper.l8_action);
      XmlAttribute attr = _xmlDoc.CreateAttribute("type");
      attr.Value = SettingsHelper.action_redirect;
      ac.Attributes.Append(attr);

      XmlElement rl = _xmlDoc.CreateElement(SettingsHelper.l9_redirect_list);
      for (int i = 0; i < _redirect.Count; i++)
      {
        XmlElement rt = _xmlDoc.CreateElement(SettingsHelper.l9_redirect_to);
        rt.InnerText = _redirect[i];
        rl.AppendChild(rt);
      }
      ac.AppendChild(rl);

      XmlElement de = _xmlDoc.CreateElement(SettingsHelper.l5_description);
      de.InnerText = _name;
      ac.AppendChild(de);

      rl = _xmlDoc.CreateElement(SettingsHelper.l9_skip_remaining);
      rl.InnerText = Convert.ToInt32(_skipRemainingAction).ToString();
      ac.AppendChild(rl);

      rl = _xmlDoc.CreateElement(SettingsHelper.l9_mailserver_id);
      rl.InnerText = _outBoundId.ToString();
      ac.AppendChild(rl);

      _xmlDoc.AppendChild(ac);
      return _xmlDoc.InnerXml;
    }

    // Prepare
    public override void Prepare()
    {
    }

    /// <summary>
    /// Returns false after logging an error when the licence check fails or the server id does not
    /// resolve. Otherwise it returns true once the message has been handed over and the wait has
    /// ended, without reporting the send outcome.
    /// </summary>
    public override bool Run(MailMessage msg)
    {
      ILicenceService licServ = _site.Provider.GetService(typeof(ILicenceService)) as ILicenceService;
      IAdvanceMailService ams = _site.Provider.GetService(typeof(IAdvanceMailService)) as IAdvanceMailService;
      ILogger log = LoggerService.GetLogger();
      // Sending is refused only when both conditions hold: the registration is not PM4Gold and the
      // mailer registration is M4Free. Either a Gold licence or a non-free mailer lets it through.
      if ((licServ.GetRegisterType() != RegisterType.PM4Gold) && (licServ.GetRegisterMailerType() == RegisterMailerType.M4Free))
      {
        log.Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, "Outgoing email is available in PopMonger Gold or with the registered version of Rensalio Mailer v.4"));
        return false;
      }

      OutBound outBound = FindOutBound(_outBoundId);
      if (outBound == null)
      {
        log.Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, "The message wasn't redirected. Mail server not found."));
        return false;
      }

      List<MailAddress> addressList = new List<MailAddress>();
      for (int i = 0; i < _redirect.Count; i++)
      {
        addressList.Add(new MailAddress(_redirect[i]));
      }

      // Body and headers are switched to Encoding.Default before sending, overriding whatever
      // encoding the message had.
      msg.BodyEncoding = Encoding.Default;
      msg.HeadersEncoding = Encoding.Default;
      SendOption sendOption = new SendOption();
      sendOption.Port = outBound.Port;
      sendOption.Server = outBound.Server;
      sendOption.Credential = outBound.Credential;
      sendOption.AuthType = outBound.AuthType;
      sendOption.SecuritySettings = outBound.SecuritySettings;
      sendOption.LoggerService = LoggerService;
      sendOption.SendOptionType = SettingsHelper.TypeConverter(outBound.Type);
      ams.SendMessage(msg, sendOption, addressList);
      // The state check and Monitor.Wait use the same lock, so a broker that is already Stopped
      // returns at once. Otherwise Wait releases the lock and blocks this thread until SyncStop is
      // pulsed.
      lock (ams.CommandBrokerService.SyncStop)
      {
        if (ams.CommandBrokerService.State != TaskState.Stopped)
          Monitor.Wait(ams.CommandBrokerService.SyncStop);
      }
      return true;
    }
    #endregion

    #region object constructor overload

    /// <summary>
    /// The recipient strings are copied into the clone's own list and the XML document is
    /// deep-cloned, so editing the clone leaves this instance untouched; the site is shared by
    /// reference.
    /// </summary>
    public override object Clone()
    {
      RedirectAction clone = new RedirectAction();

      clone._outBoundId = _outBoundId;
      clone._name = _name;
      clone._redirect.AddRange(_redirect);
      clone._site = _site;
      clone._skipRemainingAction = _skipRemainingAction;
      clone._xmlDoc = (XmlDocument)_xmlDoc.Clone();

      return clone;
    }

    public override string ToString()
    {
      return _name;
    }
    #endregion


    public override string GetHint()
    {
      StringBuilder result = new StringBuilder();
      result.Append("Redirect message to: ");
      for (int i = 0; i < _redirect.Count; i++)
      {
        result.Append(_redirect[i]);
        if (i != _redirect.Count - 1)
          result.Append(", ");
      }
      return result.ToString();
    }
  }
}
