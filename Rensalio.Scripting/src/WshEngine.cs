/*
 * Runs VBScript or JScript through the Windows Active Scripting COM interfaces. The constructor
 * creates the engine object, attaches a WshScriptSite and calls InitNew; Prepare turns the
 * template's frames into source text. Run hands the registered objects to the site, adds them as
 * global named items, parses the text and moves the engine through the connected and initialized
 * states. The engine reports errors to the site through OnScriptError instead of throwing, so Run
 * checks the site afterwards and raises ScriptException with the stored description, line and
 * position. Dispose closes the COM engine.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Rensalio.Scripting.Interop;
using Rensalio.Common;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Rensalio.Scripting
{

    /// <summary>
    /// Scipting engine for the wsh sript type
    /// </summary>
    public class WshScriptEngine : IScriptEngine, IDisposable
    {
        IActiveScript _activeScript = null;
        IActiveScriptParse _activeScriptParse = null;
        WshScriptSite _site = null;
        /// <summary>
        /// Registered objects; Run copies them to the site, which hands them back to the engine by
        /// name in GetItemInfo.
        /// </summary>
        Dictionary<string, object> _objects = new Dictionary<string, object>();
        ReadOnlyCollection<ScriptFrame> _frames = null;
        /// <summary>
        /// Source text built by Prepare and parsed by Run; Prepare replaces it each time.
        /// </summary>
        StringBuilder userCode = new StringBuilder();
        string _textBlockFormatter = null;
        /// <summary>
        /// Set by the first Dispose, so Close is attempted only once.
        /// </summary>
        bool _disposed = false;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="scriptType">Script type: "VBScript" or "JScript"</param>
        public WshScriptEngine(string scriptType)
        {

            // A null type throws NullReferenceException; other strings match case-insensitively
            // through their invariant upper-case form, and anything but VBScript or JScript throws
            // NotImplementedException.
            if (scriptType == null) 
                throw new NullReferenceException("scriptType can't be null");

            switch (scriptType.ToUpper(CultureInfo.InvariantCulture))
            {
                case "VBSCRIPT":
                    _activeScript = new VBScript() as IActiveScript;
                    break;
                case "JSCRIPT":
                    _activeScript = new JScript() as IActiveScript;
                    break;
                default:
                    throw new NotImplementedException("Script type:" + scriptType + " is not implemented");
            }

            _site = new WshScriptSite();
            // The site is attached before InitNew so the engine can call back for named items and
            // errors.
            _activeScript.SetScriptSite(_site);

            _activeScriptParse = _activeScript as IActiveScriptParse;
            // InitNew readies the engine for the ParseScriptText call in Run.
            _activeScriptParse.InitNew();

        }

        /// <summary>
        /// Run the script. User should Prepare script before running.
        /// </summary>
        public override void Run()
        {
            try
            {
              
                // The site gets its own copy at each Run, so objects registered later are not
                // visible to the engine until the next Run.
                _site.RegisterExternalObjects(_objects);

                foreach (KeyValuePair<string, object> kv in _objects)
                {
                    // SCRIPTITEM_GLOBALMEMBERS lets the script use the object's members without
                    // naming the object; the engine fetches the object itself through GetItemInfo.
                    _activeScript.AddNamedItem(kv.Key,
                        SCRIPTITEM.SCRIPTITEM_ISVISIBLE | SCRIPTITEM.SCRIPTITEM_GLOBALMEMBERS);
                }

                // Clears errors left by an earlier Run so they are not reported again.
                _site.ClearErrors();

                System.Runtime.InteropServices.ComTypes.EXCEPINFO exepInfo;
                _activeScriptParse.ParseScriptText(userCode.ToString(), "", IntPtr.Zero, "", 0, 0, 0, IntPtr.Zero, out exepInfo);


                // The parsed code runs when the engine enters the connected state; it is then set
                // back to initialized.
                _activeScript.SetScriptState(SCRIPTSTATE.SCRIPTSTATE_CONNECTED);
                _activeScript.SetScriptState(SCRIPTSTATE.SCRIPTSTATE_INITIALIZED);
                // Parse and runtime errors arrive only through the site's OnScriptError, so they
                // are checked after both state changes.
                if (_site.IsError)
                    throw new ScriptException(_site.ErrDescription,
                        _site.ErrLine,
                        _site.ErrCharacterPosition,
                        "");

                
            }
            catch (ScriptException) {
                // ScriptException passes through unchanged, keeping its line and position.
                throw;
            }
            catch (Exception ex)
            {
                // HandleScriptException always throws, so the exception leaving here is a
                // ScriptException carrying the site's last error data with the original as
                // InnerException.
                HandleScriptException(ex);
                throw;
            }
         
        }

        /// <summary>
        /// If the site recorded no error since ClearErrors, the description is "" and line and
        /// position are 0.
        /// </summary>
        private void HandleScriptException(Exception e)
        {
            throw new ScriptException(_site.ErrDescription,
                        _site.ErrLine,
                        _site.ErrCharacterPosition,
                        "",
                        e);
        }

        /// <summary>
        /// Prepare script for executing (compile, etc)
        /// </summary>
        /// <param name="script">Script code</param>
        public override void Prepare(string script)
        {
            // Same frame handling as the PHP engine: script frames verbatim, text frames formatted
            // line by line or replaced by a newline when TextBlockFormatter is empty.
            userCode = new StringBuilder();
            _frames = ScriptFrame.GetFrameCollection(script, "<?", "?>");
            foreach (ScriptFrame s in _frames)
            {
                if (s.FrameType == ScriptFrameType.Script)
                    userCode.Append(s.Data);
                else if (TextBlockFormatter != "")
                {
                    // Splitting on "\n" leaves any '\r' at the end of each piece, and a trailing
                    // "\n" yields a final empty piece that is formatted too.
                    string[] strs = System.Text.RegularExpressions.Regex.Split(s.Data, "\n");
                    foreach (string str in strs)
                        userCode.AppendFormat(TextBlockFormatter, str);
                }
                else userCode.AppendLine();
            }
        }

        /// <summary>
        /// Register the external object
        /// </summary>
        /// <param name="name">The name the object would have in the script</param>
        /// <param name="obj">Object</param>
        public override void RegisterExternalObject(string name, object obj)
        {
            _objects[name] = obj;
        }

       

        /// <summary>
        /// Dispose engine
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);   
        }

        /// <summary>
        /// Errors from Close are swallowed, and both interface references are dropped so the COM
        /// objects can be released; the finalizer takes the same path.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (_activeScript != null)
                {
                    try {
                        _activeScript.Close();
                    }
                    catch { }
                }
                _activeScript = null;
                _activeScriptParse = null;
                
            }
            _disposed = true;

        }

        ~WshScriptEngine()
        {
            Dispose(false);
        }

        /// <summary>
        /// This method creates creator
        /// </summary>
        /// <param name="type">Engine type. Avalaible now: jscript, vbscript</param>
        /// <returns>An instance of the creator</returns>
        public static IFactoryCreator<IScriptEngine> GetCreator(string type)
        {
            return new EngineCreator(type);
        }

        /// <summary>
        /// The type string goes straight to the constructor, so an unsupported type fails when
        /// Create is called.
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
                return new WshScriptEngine(_type);
            }

            #endregion
        }
    }

    /// <summary>
    /// Callback object the engine calls to fetch named items and to report errors; it keeps only
    /// the most recent error.
    /// </summary>
    class WshScriptSite : IActiveScriptSite
    {
        string _errDescription;
        uint _errLine;
        uint _errCharPos;
        bool _wasError;
        Dictionary<string, object> _objects = new Dictionary<string, object>();

        public WshScriptSite() { }

        public void RegisterExternalObjects(Dictionary<string, object> objects)
        {
            _objects = new Dictionary<string, object>(objects);
        }

        #region IActiveScriptSite Members

        public void GetLCID(out uint id)
        {
            id = 0;
        }

        public void GetItemInfo(string pstrName, uint dwReturnMask, out object item, IntPtr ppti)
        {
            item = null;
            // Unknown names leave item null; when the engine asks for type information (ppti not
            // zero), the ITypeInfo of the object's runtime type is written there.
            if (_objects.ContainsKey(pstrName))
            {
                item =  _objects[pstrName];
                if (ppti != IntPtr.Zero)
                    Marshal.WriteIntPtr(ppti,
                        Marshal.GetITypeInfoForType(item.GetType()));
            }
        }
        
        
        public void GetDocVersionString(out string v)
        {
            v = "";
        }

        public void OnScriptTerminate(ref object result, ref
                System.Runtime.InteropServices.ComTypes.EXCEPINFO info)
        {
            
        }

        public void OnStateChange(uint state)
        {
           
        }

        /// <summary>
        /// Overwrites any earlier error, so after a run only the last reported error is kept;
        /// nothing is thrown back into the engine.
        /// </summary>
        public void OnScriptError(object err)
        {
            IActiveScriptError scriptError = err as IActiveScriptError;
            System.Runtime.InteropServices.ComTypes.EXCEPINFO info;
            scriptError.GetExceptionInfo(out info);

            int ctxt;
            uint line;
            int charpos;

            // Only the line and character position are kept; the source context in ctxt is not
            // used.
            scriptError.GetSourcePosition(out ctxt, out line, out charpos);
            _errDescription = info.bstrDescription;
            _errLine = line;
            _errCharPos = (uint)charpos;
            _wasError = true;
        }

        public void OnEnterScript()
        {
            
        }

        public void OnLeaveScript()
        {
           
        }

        #endregion

        /// <summary>
        /// Resets all four values so IsError reflects only errors reported after this call.
        /// </summary>
        public void ClearErrors()
        {
            _errDescription = "";
            _errLine = 0;
            _errCharPos = 0;
            _wasError = false;
        }

        public string ErrDescription { get { return _errDescription; } }
        public uint ErrLine { get { return _errLine; } }
        public uint ErrCharacterPosition { get { return _errCharPos; } }
        public bool IsError { get { return _wasError; } }
    }
}
