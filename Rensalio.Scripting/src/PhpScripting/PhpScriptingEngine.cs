/*
 * Turns a template script into a PHP file, runs it with php.exe and carries out the actions the
 * script prints. Prepare needs "path" (the PHP directory) and "popmonger" (an IScriptObject)
 * registered first. It writes the message data into a PHP preamble, appends the script frames and
 * keeps the result in _scriptBody. Run writes that body to src.php, starts php.exe and reads its
 * output. Output holding "<br />\n" becomes an error message with a shifted line number; other
 * output is parsed as XML action elements, each passed to the popmonger object, and src.php is
 * deleted afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Rensalio.Common;
using Rensalio.Common.Helpers;
using System.IO;
using System.Diagnostics;
using System.Xml;
using System.Web;
using System.Text.RegularExpressions;


namespace Rensalio.Scripting.PhpScripting
{
    /// <summary>
    /// Scipting engine for the php sript type
    /// </summary>
    public sealed class PhpScriptingEngine : IScriptEngine
    {
        /// <summary>
        /// Executable name, joined to the registered "path" directory both in Prepare's existence
        /// check and in Run.
        /// </summary>
        string _PHPEXE = "php.exe";
        string _PHPPath = "";
        /// <summary>
        /// Registered objects by name; RegisterExternalObjects replaces the whole dictionary, while
        /// RegisterExternalObject adds or overwrites one entry.
        /// </summary>
        Dictionary<string, object> _objects = new Dictionary<string, object>();
        ReadOnlyCollection<ScriptFrame> _frames = null;
        /// <summary>
        /// Complete PHP source produced by Prepare; Run writes it as it is, so calling Run before
        /// Prepare writes an empty file.
        /// </summary>
        string _scriptBody="";
		/// <summary>
		/// Value of DetectLines over the preamble, subtracted from the line PHP reports so that
		/// error lines count from the start of the user's code.
		/// </summary>
		int _sciptStartedPosition;
        /// <summary>
        /// Prepare script for executing (compile, etc)
        /// </summary>
        /// <param name="scriptText">Script code</param>
        public override void Prepare(string scriptText)
        {
            // Check PHP path
            if (!_objects.ContainsKey("path")) 
                throw new ScriptException("Path to php directory not found.");

            // A "path" entry that is not a string throws InvalidCastException here, and Prepare
            // does not wrap it in ScriptException.
            _PHPPath = (string)_objects["path"];

            if (!File.Exists(Path.Combine(_PHPPath, _PHPEXE))) 
                throw new ScriptException("php.exe not found.");            

            StringBuilder result = new StringBuilder();

            // The generated source starts with this resource text; the popmonger assignments
            // follow it, then the user code.
            result.Append(LocaleScriptManager.GetLocalizedString(LocaleScriptManager.PhpObject));
            

            // Bind ScriptObject with popmonger object for php script

            if (!_objects.ContainsKey("popmonger")) 
                throw new ScriptException("popmonger object not found.");
            
            // Only this entry's data is copied into the script; Run casts the same entry again to
            // carry out the printed actions.
            IScriptObject popmonger = (IScriptObject)_objects["popmonger"];
            // Writes the field count, then one rst entry per field keyed by its index as a string,
            // e.g. $popmonger->rst["0"] = "...";.
            result.Append("$popmonger->FieldsCount_m = ");
            result.Append(popmonger.FieldsCount.ToString());
            result.AppendLine(";");


            for (int i = 0; i < popmonger.FieldsCount; i++)
            {
                result.Append("$popmonger->rst[\"");
                result.Append(i.ToString());
                result.Append("\"] = ");
                result.Append("\"");
                // Uri.EscapeDataString percent-encodes quotes, backslashes, '$' and line breaks,
                // so each value stays a one-line PHP double-quoted literal; a null value throws
                // ArgumentNullException.
                result.Append(Uri.EscapeDataString(popmonger.Field(i)));
                result.AppendLine("\";");
            }

            result.Append("$popmonger->MIMEPartsCount_m = ");
            result.Append(popmonger.MIMEPartsCount.ToString());
            result.AppendLine(";");
            // MIME parts follow the same pattern as the fields, stored in MIMEParts_m under string
            // indexes.
            for (int i = 0; i < popmonger.MIMEPartsCount; i++)
            {
                result.Append("$popmonger->MIMEParts_m[\"");
                result.Append(i.ToString());
                result.Append("\"] = ");
                result.Append("\"");
                result.Append(Uri.EscapeDataString(popmonger.MIMEPart(i)));
                result.AppendLine("\";");
            }
            result.Append("$popmonger->mheader = ");
            result.Append("\"");
            // The header is encoded with HttpUtility.UrlEncode, which writes spaces as '+', while
            // the other values use Uri.EscapeDataString, which writes %20.
            result.Append(HttpUtility.UrlEncode(popmonger.HeaderText));
            result.AppendLine("\";");
            result.Append("$popmonger->mbody = ");
            result.Append("\"");
            result.Append(Uri.EscapeDataString(popmonger.BodyText));
            result.AppendLine("\";");
		
			result.Append("$popmonger->FailedAddress = ");
            result.Append("\"");
            result.Append(Uri.EscapeDataString(popmonger.FailedAddress));
            result.AppendLine("\";");

            
            // Split script to frames
            _frames = ScriptFrame.GetFrameCollection(scriptText, "<?", "?>");
            StringBuilder userCode = new StringBuilder();

            // Analize frames and bind text blocks with user code
            foreach (ScriptFrame s in _frames)
            {
                // Script frames go in verbatim without their markers; each text frame becomes one
                // formatted statement per line, or a single newline when TextBlockFormatter is
                // empty.
                if (s.FrameType == ScriptFrameType.Script)
                    userCode.Append(s.Data);
                else if (TextBlockFormatter != "")
                {
                    // Splitting on "\n" leaves any '\r' at the end of each piece, and a text block
                    // ending in "\n" yields a final empty piece that is formatted too.
                    string[] strs = System.Text.RegularExpressions.Regex.Split(s.Data, "\n");
                    foreach (string str in strs)
                        userCode.AppendFormat(TextBlockFormatter, str);
                }
                else userCode.AppendLine();
            }

			//detect position in final script			
			_sciptStartedPosition = DetectLines(result.ToString());
			result.Append(userCode.ToString());
            // End of block
	
            result.Append("?>");
            _scriptBody = result.ToString();
        }

        /// <summary>
        /// Reduces CRLF to LF, counts the pieces after splitting on '\n' and adds one; an empty
        /// string gives 2.
        /// </summary>
        private static int DetectLines(string str)
        {
			string normalized = str.Replace("\r\n","\n");            			
			return normalized.Split('\n').Length + 1;
            
        }

        /// <summary>
        /// Run the script. User should Prepare script before running.
        /// </summary>
        public override void Run()
        {
            // src.php file will be used by php. It is placed into the base directory.
            string path = PathHelper.PathToBaseDirectory();
            // The file name is fixed, so every run uses the same src.php in the base directory;
            // the finally block deletes it.
            path = Path.Combine(path, "src.php");

            try
            {
                File.WriteAllText(path, _scriptBody);

                // forming the arguments for running php.exe
                string arguments = "-q -c " + QuotedString(_PHPPath) + " -f " + QuotedString(path);

                // start php and get the output
                string result;
                // php.exe gets -q, -c with the quoted PHP directory and -f with the quoted src.php
                // path; it runs hidden, in the PHP directory, with standard output redirected so
                // it can be read here.
                using (Process p = new Process())
                {
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.RedirectStandardOutput = true;
                    p.StartInfo.FileName = Path.Combine(_PHPPath, _PHPEXE);
                    p.StartInfo.WorkingDirectory = _PHPPath;
                    p.StartInfo.Arguments = arguments;
                    p.Start();
                    StreamReader sOut = p.StandardOutput;
                    // ReadToEnd returns once php.exe closes its output, so result holds the whole
                    // output before it is examined.
                    result = sOut.ReadToEnd();
                }
				
				// Output containing "<br />\n" is taken as a PHP error report; the plain Exception
				// thrown here is rewrapped as ScriptException by the catch below, keeping the
				// extracted message.
				if (result.Contains("<br />\n"))
				{
					throw new Exception(GetErrorMessage(result,_sciptStartedPosition));
				}
			
                // One root element lets any number of top-level action elements load as a single
                // document; output that is not well-formed XML makes LoadXml throw.
                string normalForXML = "<" + ScriptingHelper.actions + ">" + result + "</" + ScriptingHelper.actions+ ">";

                XmlDocument xdoc = new XmlDocument();
                // With no resolver, DTD or external entity references in the output are not
                // fetched.
                xdoc.XmlResolver = null;

                xdoc.LoadXml(normalForXML);

                XmlNode root = xdoc.SelectSingleNode(ScriptingHelper.actions);
                // Only direct children named action are visited; other elements and text in the
                // output are ignored.
                XmlNodeList actionList = root.SelectNodes(ScriptingHelper.action);

                IScriptObject popmongerObj = (IScriptObject)_objects["popmonger"];

                foreach (XmlNode action in actionList)
                {
                    // Actions without a type attribute are skipped, as are unknown types through
                    // the default case.
                    if (action.Attributes[ScriptingHelper.type] != null)
                    {
                        switch (action.Attributes[ScriptingHelper.type].Value)
                        {
                            case ScriptingHelper.save:
                                {
                                    XmlNode file_name = action.SelectSingleNode(ScriptingHelper.file_name);

                                    // Each child element is optional: a missing one becomes "",
                                    // and a present one is URL-decoded, so '+' turns into a space.
                                    string file_nameStr = file_name != null 
                                        ? HttpUtility.UrlDecode(file_name.InnerText) 
                                        : "";

                                    XmlNode text = action.SelectSingleNode(ScriptingHelper.text_to_save);

                                    string textStr = text != null 
                                        ? HttpUtility.UrlDecode(text.InnerText) 
                                        : "";

                                    XmlNode is_append = action.SelectSingleNode(ScriptingHelper.is_append);

                                    string append_str = is_append != null 
                                        ? HttpUtility.UrlDecode(is_append.InnerText) 
                                        : "";

                                    // An is_append of "0" means overwrite; any other integer, and
                                    // also a missing or non-numeric value, means append.
                                    popmongerObj.SaveToFile(file_nameStr, textStr,
                                        ConvertStringToBool(append_str));

                                }break;
                            // send reads five optional fields, decoded the same way, and passes
                            // them to SendMail in this order.
                            case ScriptingHelper.send:
                                {
                                    XmlNode from_address = action.SelectSingleNode(ScriptingHelper.from_address);

                                    string from_address_str = from_address != null 
                                        ? HttpUtility.UrlDecode(from_address.InnerText) 
                                        : "";

                                    XmlNode to_address = action.SelectSingleNode(ScriptingHelper.to_address);

                                    string to_address_str = to_address != null 
                                        ? HttpUtility.UrlDecode(to_address.InnerText) 
                                        : "";

                                    XmlNode subject = action.SelectSingleNode(ScriptingHelper.subject);
                                    
                                    string subject_str = subject != null 
                                        ? HttpUtility.UrlDecode(subject.InnerText) 
                                        : "";

                                    XmlNode body_text = action.SelectSingleNode(ScriptingHelper.body_text);

                                    string body_text_str = body_text != null 
                                        ? HttpUtility.UrlDecode(body_text.InnerText) 
                                        : "";

                                    XmlNode ex_headers = action.SelectSingleNode(ScriptingHelper.ex_headers);

                                    string ex_headers_str = ex_headers != null 
                                        ? HttpUtility.UrlDecode(ex_headers.InnerText) 
                                        : "";

                                    popmongerObj.SendMail(from_address_str,
                                        to_address_str,
                                        subject_str,
                                        body_text_str,
                                        ex_headers_str);

                                }break;
                            // replywithtext reads from_address, subject and reply_text, each ""
                            // when missing.
                            case ScriptingHelper.replywithtext:
                                {
                                    XmlNode from_address = action.SelectSingleNode(ScriptingHelper.from_address);

                                    string from_address_str = from_address != null ?
                                        HttpUtility.UrlDecode(from_address.InnerText) : "";

                                    XmlNode subject = action.SelectSingleNode(ScriptingHelper.subject);

                                    string subject_str = subject != null ?
                                        HttpUtility.UrlDecode(subject.InnerText) : "";

                                    XmlNode reply_text = action.SelectSingleNode(ScriptingHelper.reply_text);

                                    string reply_text_str = reply_text != null ?
                                        HttpUtility.UrlDecode(reply_text.InnerText) : "";

                                    popmongerObj.ReplyWithText(from_address_str, subject_str,
                                        reply_text_str);
                                }break;
                            // redirect reads only to_address; an empty string is passed if it is
                            // missing.
                            case ScriptingHelper.redirect:
                                {
                                    XmlNode to_address = action.SelectSingleNode(ScriptingHelper.to_address);

                                    string to_address_str = to_address != null ?
                                        HttpUtility.UrlDecode(to_address.InnerText) : "";

                                    popmongerObj.RedirectMessage(to_address_str);

                                }break;
                            // Moves on to the next action node without touching popmonger.
                            default: continue;
                                
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Every failure, including ScriptException from popmonger calls and XML errors, is
                // rewrapped, so callers see one exception type with the original as
                // InnerException.
                throw new ScriptException(ex.Message,ex);

            }
            finally
            {
                // Runs on success and on failure, so src.php does not outlive the call.
                if (File.Exists(path))
                    File.Delete(path);
            }
        }

        /// <summary>
        /// "0" gives false, any other integer such as "1" or "-3" gives true, and "" or text that
        /// Convert.ToInt32 rejects falls through to true.
        /// </summary>
        private bool ConvertStringToBool(string str)
        {
            try
            {
                return Convert.ToBoolean(Convert.ToInt32(str));
            }
            catch (Exception) { }

            return true;
        }

        /// <summary>
        /// The quotes keep paths with spaces as one command-line argument; quotes inside str are
        /// not escaped.
        /// </summary>
        private string QuotedString(string str)
        {
            return "\"" + str + "\"";
        }

        /// <summary>
        /// Register the external object
        /// </summary>
        /// <param name="name">The name the object would have in the script</param>
        /// <param name="obj">Object</param>
        public override void RegisterExternalObject(string name, object obj)
        {
            // Registering a name again replaces the earlier object.
            _objects[name] = obj;
        }

        /// <summary>
        /// Register the external objects
        /// </summary>
        /// <param name="objects">Dictionary of the object with thier names(keys)</param>
        public void RegisterExternalObjects(Dictionary<string, object> objects)
        {
            // Copies the entries, so later changes to the caller's dictionary do not reach the
            // engine; objects registered earlier are dropped.
            _objects = new Dictionary<string, object>(objects);
        }

        /// <summary>
        /// Create accepts only CommonStringHelper.phpscript; any other type fails when Create is
        /// called, not when the creator is built.
        /// </summary>
        private class EngineCreator : IFactoryCreator<IScriptEngine>
        {
            string _type = "";

            public EngineCreator(string type)
            {
                _type = type;
            }
            #region IFactoryCreator<IScriptCompiler> Members

            public IScriptEngine Create()
            {
                if (_type == CommonStringHelper.phpscript)
                    return new PhpScriptingEngine();

                throw new ScriptException("Engine isn't supported: " + _type);
            }

            #endregion
        }
        /// <summary>
        /// This method creates creator
        /// </summary>
        /// <param name="type">Engine type. Avalaible now: phpscript</param>
        /// <returns>An instance of the creator</returns>
        public static IFactoryCreator<IScriptEngine> GetCreator(string type)
        {
            // Each call returns a new creator, and each Create call returns a new engine.
            return new EngineCreator(type);
        }

        private string GetErrorMessage(string error,int scriptStartLine)
        {
            StringBuilder str = new StringBuilder();
            string boldValue = "";
 
            // \D+ matches any non-digit, newlines included, and is greedy, so the match ends at
            // the last "</b>" before the first digit after the opening tag.
            string errText = @"<b>\D+</b>";
            Regex r = new Regex(errText);

            if (r.IsMatch(error))
            {
               boldValue = r.Match(error).Value;
               str.Append(RemoveBold(boldValue)+" ");
            }

            // Picks the text after the first closing bold tag, keeping its leading ':'.
            errText = @"</b>:\D+<b>";
            r = new Regex(errText);

            if (r.IsMatch(error))
            {              
               boldValue = r.Match(error).Value;
               str.Append(RemoveBold(boldValue));
            }

            // The first bold run holding only digits is taken as the line number PHP reports.
            errText = @"<b>\d+</b>";
            r = new Regex(errText);

            if (r.IsMatch(error))
            {

                boldValue = r.Match(error).Value;
                int lineNum = 0;
                if (Int32.TryParse(RemoveBold(boldValue), out lineNum))
                {
					// Turns the line in src.php into a line counted from the start of the user
					// code.
					lineNum -= scriptStartLine;
                    str.Append(" on line " + lineNum);
                }
                else
                {
                    // TryParse fails only when the digits overflow Int32; the raw digits are used
                    // then.
                    str.Append(" on line " + RemoveBold(boldValue));
                }                
            }
            
            return str.ToString();
        }

        /// <summary>
        /// Removes every bold tag in str, not just the outer pair.
        /// </summary>
        private static string RemoveBold(string str)
        {
            string res = str.Replace("<b>","");
            res = res.Replace("</b>","");
            return res;
        }
    }
}
