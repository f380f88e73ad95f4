/*
 * Launches an external mailer executable with a project file, waits for it to exit, and stores its
 * own settings as an XML string. Load parses that string into the project path, skip flag, display
 * name and SID, and Save writes the same fields back under a root whose type attribute marks a
 * run-mailer action. Run works in a fixed order. When the site runs as a service, it first copies
 * the mailer's registry settings from the HKEY_USERS subkey named by the SID into the current
 * user's hive. It then takes the mailer folder from application settings, checks that the
 * executable and the project file exist, and starts the process. Clone copies every field and
 * gives the copy its own XmlDocument.
 */
using System;
using System.Text;
using Rensalio.Mail.Mime;
using System.Xml;
using Rensalio.PopMonger.ProjectSettings;
using Rensalio.ProjectSettings;
using Rensalio.Common;
using Rensalio.Common.Helpers;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using Rensalio.Mail.Common;
using Rensalio.Common.Log;

namespace Rensalio.PopMonger.Actions
{
  /// <summary>
  /// Execute new Rensalio project
  /// <seealso cref="Rensalio.PopMonger.Actions.PopMongerAction"/>
  /// </summary>
  public sealed class RunMailerAction:PopMongerAction
  {
    #region Fields
    /// <summary>
    /// Display name, returned by ToString and written by Save as the description element.
    /// </summary>
    private string _name = "";
    private string _projectPath = "";
    /// <summary>
    /// Names the HKEY_USERS subkey that CopyRegKeys reads from; only used when the site reports
    /// running as a service.
    /// </summary>
    private string _sid = "";
    /// <summary>
    /// Registry path to the mailer settings
    /// </summary>
    private const string PATHTOKEY= @"Software\Rensalio Software\Mailer\4.0\General";

    /// <summary>
    /// mailer exe file
    /// </summary>
    private const string MAILEREXE = "M5Mailer.exe";
    #endregion
    #region Properties

    /// <summary>
    /// Gets or sets command line parameter.
    /// </summary>
    /// <value>The project path.</value>
    public string CommandPromt
    {
      // This property reads and writes _projectPath, which Run checks with File.Exists and passes
      // to the mailer; null is rejected but an empty string is accepted.
      get { return _projectPath; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException();
        }
        _projectPath = value;
      }
    }

    /// <summary>
    /// Gets or sets the SID.
    /// </summary>
    /// <value>The SID.</value>
    public string SID
    {
      get { return _sid; }
      // Unlike the other setters, this one accepts null.
      set { _sid = value; }
    }

    /// <summary>
    /// Gets action type 
    /// <see cref="Rensalio.PopMonger.IAction.Type"/>
    /// </summary>
    /// <value></value>
    public override PopMongerActionType Type
    {
      get
      {
        return PopMongerActionType.RunMailer;
      }
    }
    #endregion
    #region Metods
    /// <summary>
    /// Creates a new action instance.
    /// </summary>
    /// <returns>Action</returns>
    public override IAction Create()
    {
      // Returns a fresh instance with empty fields; use Clone to copy the current settings.
      return new RunMailerAction();
    }


    /// <summary>
    /// Gets or sets name of action
    /// </summary>
    /// <value></value>
    public override string Name
    {
      get
      {
        return _name;
      }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException();
        }
        _name = value;
      }
    }
    /// <summary>
    /// Load action from string 
    /// </summary>
    /// <param name="str"> String to load</param>
    /// <exception cref="ArgumentNullException">If param str is empty or null</exception>
    public override void Load(string str)
    {
      // Empty input is rejected the same way as null.
      if (string.IsNullOrEmpty(str))
      {
        throw new ArgumentNullException();
      }
      try
      {
        // With no resolver, external resources referenced by the XML are not fetched.
        _xmlDoc.XmlResolver = null;
        _xmlDoc.LoadXml(str);
        // If the root element is missing, node is null and the next call throws, which the catch
        // below turns into _statusError.
        XmlNode node = _xmlDoc.SelectSingleNode(SettingsHelper.l8_action);

        XmlNode path = node.SelectSingleNode(SettingsHelper.l9_mailer_commandline);
        _projectPath = path == null ? "" : path.InnerText;

        path = node.SelectSingleNode(SettingsHelper.l9_skip_remaining);
        // The flag is stored as integer text: "1" gives true and "0" gives false; non-numeric text
        // throws into the catch.
        _skipRemainingAction = path == null ? false : Convert.ToBoolean(Convert.ToInt32(path.InnerText));

        path = node.SelectSingleNode(SettingsHelper.l7_description);
        // A missing description falls back to a default name constant instead of an empty string.
        _name = path == null ? SettingsHelper.l9_defaultAddSender : path.InnerText;

        path = node.SelectSingleNode(SettingsHelper.l9_sid);
        _sid = path == null ? "" : path.InnerText;
      }
      catch (Exception)
      {
        // The error is not rethrown, so callers must check _statusError; fields assigned before
        // the failure keep their new values.
        _statusError = true;
      }
    }




    /// <summary>
    /// Save current action as string.
    /// </summary>
    /// <returns>Return "" if action not saved </returns>
    public override string Save()
    {

      // Clearing first keeps repeated Save calls from adding a second root element.
      _xmlDoc.RemoveAll();

      XmlElement root = _xmlDoc.CreateElement(SettingsHelper.l8_action);
      XmlAttribute attribute = _xmlDoc.CreateAttribute("type");
      attribute.Value = SettingsHelper.action_run_mailer;

      root.Attributes.Append(attribute);

      XmlElement element = _xmlDoc.CreateElement(SettingsHelper.l5_description);
      element.InnerText = _name;
      root.AppendChild(element);

      XmlElement propject = _xmlDoc.CreateElement(SettingsHelper.l9_mailer_commandline);
      propject.InnerText = _projectPath;
      root.AppendChild(propject);

      element = _xmlDoc.CreateElement(SettingsHelper.l9_skip_remaining);
      // Writes the bool as "1" or "0", the form Load converts back with Convert.ToInt32.
      element.InnerText = Convert.ToInt32(_skipRemainingAction).ToString();
      root.AppendChild(element);

      element = _xmlDoc.CreateElement(SettingsHelper.l9_sid);
      element.InnerText = _sid;
      root.AppendChild(element);

      _xmlDoc.AppendChild(root);

      // Returns the markup string, which Load can read back.
      return _xmlDoc.InnerXml;
    }


    /// <summary>
    /// Prepare run action
    /// </summary>
    public override void Prepare()
    {
    
    }

    /// <summary>
    /// Gets the path.
    /// </summary>
    /// <param name="path">The path.</param>
    /// <returns></returns>
    bool GetPath(out string path)
    {
      // Both services are resolved from the site's provider on every call.
      ILoggerService loggerService = _site.Provider.GetService(typeof(ILoggerService)) as ILoggerService;
      ILogger logger = loggerService.GetLogger();


      ApplicationSettingService ass = _site.Provider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;
      ApplicationSettings aSettings = ass.ApplicationSettings;
      path = aSettings.MailerLocation;
      // A null or empty MailerLocation is logged as an error and makes Run return false.
      if (String.IsNullOrEmpty(path))
      {
        logger.Write(new LogMes(LogMessageType.Error, System.String.Format("Path to Rensalio Mailer not set.")));
        return false;
      }

      // Adding the separator turns "C:\Tools" into "C:\Tools\". Path.Combine then yields
      // "C:\Tools\" plus MAILEREXE, and Path.GetDirectoryName on the trailing-separator form
      // returns "C:\Tools" itself as the working directory.
      path += Path.DirectorySeparatorChar;

      return true;

    }
    /// <summary>
    /// Run action
    /// </summary>
    /// <param name="msg">Mail message</param>
    /// <returns></returns>
    public override bool Run(MailMessage msg)
    {

      ILogger logger = LoggerService.GetLogger();

      // if service
      if (_site  is IServiceDetectSupport)
      {
        if ((_site as IServiceDetectSupport).IsService)
        {
          if (!CopyRegKeys())
          {

            logger.Write(new LogMes(LogMessageType.Error, System.String.Format("Can't copy data for start Rensalio Mailer.")));
            return false;
          
          }
        }
      }

      string mailerPath;
      if (!GetPath(out mailerPath))
          return false;


      // The executable is checked before start, so a missing file is logged rather than surfacing
      // as a start exception.
      if (!File.Exists(Path.Combine(mailerPath, MAILEREXE)))
      {
        logger.Write(new LogMes(LogMessageType.Error, System.String.Format("M5Mailer.exe not found.")));
        return false;
      }
      
      //check projects
      if (!File.Exists(_projectPath))
      {
        logger.Write(new LogMes(LogMessageType.Error, System.String.Format("Project for Mailer not found.")));
        return false;
      }

      try
      {
        using (Process pr = new Process())
        {
          pr.StartInfo.FileName = Path.Combine(mailerPath, MAILEREXE);
          pr.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
          pr.StartInfo.WorkingDirectory = Path.GetDirectoryName(mailerPath);

          if (_projectPath != "")
          {
            // Quoting keeps a project path with spaces as one argument after the -s switch.
            pr.StartInfo.Arguments = "-s \"" + _projectPath + "\"";
          }

          pr.Start();
          // Blocks the calling thread until the mailer exits; the exit code is not inspected, so
          // true means only that the process started and finished.
          pr.WaitForExit();
        }
       
      }
      catch (System.ComponentModel.Win32Exception)
      {
        // Only Win32Exception from Start is caught, and it returns false without logging; other
        // exceptions propagate to the caller.
        return false;
      }
      logger.Write(new LogMes("Mailer executed project."));
      return true;
    }



    /// <summary>
    /// Clones this instance.
    /// </summary>
    /// <returns></returns>
    public override object Clone()
    {
      // _site is shared with the original, while the cloned XmlDocument keeps Save on the copy
      // from touching the original's document.
      return new RunMailerAction { _name = _name,
                                   _projectPath = _projectPath,
                                   _sid = _sid,
                                   _site = _site,
                                  _skipRemainingAction = _skipRemainingAction,
                                   _xmlDoc = (XmlDocument) _xmlDoc.Clone()
                                 };
    }

    
    public override string ToString()
    {
      return _name;
    }


    /// <summary>
    /// Gets string to display in main ui.
    /// </summary>
    /// <returns></returns>
    public override string GetHint()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("Run Rensalio Mailer with project ");
      // The hint shows only the file name part of the project path.
      sb.Append(FileHelper.GetFileName(_projectPath));
      return sb.ToString();
    }
    #endregion
    #region Private Metods

    /// <summary>
    /// Copies client software registry keys from the SID user key to the current user key
    /// </summary>
    /// <returns></returns>
    bool CopyRegKeys()
    {
      try
      {
        // The destination key is opened or created under HKEY_CURRENT_USER with read/write access
        // for the whole subtree.
        RegistryKey destinationKey = Registry.CurrentUser;
        destinationKey = destinationKey.CreateSubKey(PATHTOKEY, RegistryKeyPermissionCheck.ReadWriteSubTree);

        RegistryKey sourceKey = Registry.Users;
        // CreateSubKey opens the source key if it exists, or creates an empty one, in which case
        // nothing is copied.
        sourceKey = sourceKey.CreateSubKey(SID + "\\" + PATHTOKEY);

        // Any exception while opening or copying, such as denied access, makes the method return
        // false.
        RecurseCopyKey(sourceKey, destinationKey);
      }
      catch (Exception)
      {
        return false;
      }

      return true;

    }

    /// <summary>
    /// Copies depth-first: the values of sourceKey first, then each subkey, recursing. Destination
    /// values with the same names are overwritten and others are left in place.
    /// </summary>
    void RecurseCopyKey(RegistryKey sourceKey, RegistryKey destinationKey)
    {

      //copy key member (for Mach5Mailer key)
      foreach (string spNameVales in sourceKey.GetValueNames())
      {
        object spObject = sourceKey.GetValue(spNameVales);
        RegistryValueKind spKind = sourceKey.GetValueKind(spNameVales);
        // Passing the source kind keeps the value's type, so a DWORD stays a DWORD rather than
        // becoming a string.
        destinationKey.SetValue(spNameVales, spObject, spKind);
      }

      //copy sub keys
      foreach (string keyNames in sourceKey.GetSubKeyNames())
      {
        // Source subkeys are opened read-only; destination subkeys are opened or created.
        RegistryKey skey = sourceKey.OpenSubKey(keyNames);
        RegistryKey tkey = destinationKey.CreateSubKey(keyNames);
        RecurseCopyKey(skey, tkey);
      }

    }

    #endregion
  }
}
