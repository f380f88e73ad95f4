// Stand-in for the Windows Script Host's JScript engine (COM coclass "JScript"), which
// WshScriptEngine creates for .js scripts. There is no COM under Mono: this engine keeps
// the IActiveScript/IActiveScriptParse call order (site, named items, parse, state
// change) and runs the script with Jint. Named items come from the site's GetItemInfo
// and become globals (SCRIPTITEM_ISVISIBLE: the item under its name; SCRIPTITEM_GLOBALMEMBERS:
// its public properties and methods as well). Errors go to the site's OnScriptError with
// a zero-based line, as the COM engines report them.
// Compiled into Rensalio.Scripting (IActiveScript is internal there).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using Acornima;
using Acornima.Ast;
using Jint;
using Jint.Native;
using Jint.Runtime;

namespace Rensalio.Scripting.Interop
{
    /// <summary>
    /// JScript engine stand-in running on Jint
    /// </summary>
    internal class JScript : IActiveScript, IActiveScriptParse
    {
        private const uint SCRIPTINFO_IUNKNOWN = 0x00000001;
        private const string CompilationError = "Microsoft JScript compilation error";
        private const string RuntimeError = "Microsoft JScript runtime error";

        private IActiveScriptSite _site = null;
        private SCRIPTSTATE _state = SCRIPTSTATE.SCRIPTSTATE_UNINITIALIZED;
        private Engine _engine = null;
        private Dictionary<string, SCRIPTITEM> _items = new Dictionary<string, SCRIPTITEM>();
        private List<Prepared<Script>> _pending = new List<Prepared<Script>>();
        private List<string> _pendingText = new List<string>();

        #region IActiveScript Members

        public void SetScriptSite(IActiveScriptSite pass)
        {
            _site = pass;
        }

        public void GetScriptSite(Guid reffId, out object ppvObject)
        {
            ppvObject = _site;
        }

        public void SetScriptState(SCRIPTSTATE ss)
        {
            switch (ss)
            {
                case SCRIPTSTATE.SCRIPTSTATE_STARTED:
                case SCRIPTSTATE.SCRIPTSTATE_CONNECTED:
                    _state = ss;
                    RunPending();
                    break;
                case SCRIPTSTATE.SCRIPTSTATE_INITIALIZED:
                    // back to loaded-not-run: code that is not persistent and its globals are dropped
                    _state = ss;
                    _engine = null;
                    _pending.Clear();
                    _pendingText.Clear();
                    break;
                case SCRIPTSTATE.SCRIPTSTATE_CLOSED:
                    Close();
                    return;
                default:
                    _state = ss;
                    break;
            }
            if (_site != null)
                _site.OnStateChange((uint)_state);
        }

        public void GetScriptState(out SCRIPTSTATE pssState)
        {
            pssState = _state;
        }

        public void Close()
        {
            _state = SCRIPTSTATE.SCRIPTSTATE_CLOSED;
            _engine = null;
            _pending.Clear();
            _pendingText.Clear();
            _items.Clear();
            _site = null;
        }

        public void AddNamedItem(string pstrName, SCRIPTITEM dwFlags)
        {
            _items[pstrName] = dwFlags;
        }

        public void AddTypeLib(Guid rguidTypeLib, int dwMajor, int dwMinor, int dwFlags)
        {
            throw new NotSupportedException("Type libraries are not available in this JScript engine.");
        }

        public void GetScriptDispatch(string pstrItemName, out object ppdisp)
        {
            throw new NotSupportedException("Script dispatch is not available in this JScript engine.");
        }

        public void GetCurrentScriptThreadID(out int pstidThread)
        {
            throw new NotSupportedException("Script threads are not available in this JScript engine.");
        }

        public void GetScriptThreadID(int dwWin32ThreadId, out int pstidThread)
        {
            throw new NotSupportedException("Script threads are not available in this JScript engine.");
        }

        public void GetScriptThreadState(int stidThread, out SCRIPTTHREADSTATE pstsState)
        {
            throw new NotSupportedException("Script threads are not available in this JScript engine.");
        }

        public void InterruptScriptThread(int stidThread, EXCEPINFO pexcepinfo, int dwFlags)
        {
            throw new NotSupportedException("Script threads are not available in this JScript engine.");
        }

        public void Clone(out IActiveScript ppscript)
        {
            throw new NotSupportedException("Cloning is not available in this JScript engine.");
        }

        #endregion

        #region IActiveScriptParse Members

        public void InitNew()
        {
            _state = SCRIPTSTATE.SCRIPTSTATE_INITIALIZED;
            _engine = null;
            _pending.Clear();
            _pendingText.Clear();
        }

        public void AddScriptlet(string defaultName, string code, string itemName, string subItemName,
            string eventName, string delimiter, int sourceContextCookie, uint startingLineNumber,
            uint flags, out string name, out EXCEPINFO info)
        {
            throw new NotSupportedException("Scriptlets are not available in this JScript engine.");
        }

        public void ParseScriptText(string code, string itemName, IntPtr context, string delimiter,
            int sourceContextCookie, uint startingLineNumber, uint flags, IntPtr pvarResult, out EXCEPINFO info)
        {
            info = new EXCEPINFO();
            Prepared<Script> script;
            try
            {
                script = Engine.PrepareScript(code ?? "");
            }
            catch (ScriptPreparationException prep)
            {
                // Jint hands on the parser's error; Acornima lines are 1-based, columns 0-based
                ParseErrorException ex = prep.InnerException as ParseErrorException;
                if (ex == null)
                {
                    ReportError(CompilationError, prep.Message, startingLineNumber, 0, null, out info);
                    return;
                }
                uint line = startingLineNumber + (uint)Math.Max(ex.LineNumber - 1, 0);
                ReportError(CompilationError, ex.Description, line, ex.Column, LineText(code, ex.LineNumber), out info);
                return;
            }

            _pending.Add(script);
            _pendingText.Add(code);
            if (_state == SCRIPTSTATE.SCRIPTSTATE_STARTED || _state == SCRIPTSTATE.SCRIPTSTATE_CONNECTED)
                RunPending();
        }

        #endregion

        private void RunPending()
        {
            if (_engine == null)
                _engine = CreateEngine();

            while (_pending.Count > 0)
            {
                Prepared<Script> script = _pending[0];
                string text = _pendingText[0];
                _pending.RemoveAt(0);
                _pendingText.RemoveAt(0);

                if (_site != null)
                    _site.OnEnterScript();
                try
                {
                    _engine.Execute(in script);
                }
                catch (JavaScriptException ex)
                {
                    int line = ex.Location.Start.Line;
                    EXCEPINFO info;
                    ReportError(RuntimeError, ex.Message, (uint)Math.Max(line - 1, 0), ex.Location.Start.Column,
                        LineText(text, line), out info);
                }
                catch (Exception ex)
                {
                    // an exception of a host object (or of the interpreter) ends the script as a runtime error
                    Exception inner = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                    EXCEPINFO info;
                    ReportError(RuntimeError, inner.Message, 0, 0, null, out info);
                }
                finally
                {
                    if (_site != null)
                        _site.OnLeaveScript();
                }
            }
        }

        private Engine CreateEngine()
        {
            Engine engine = new Engine();
            if (_site == null)
                return engine;

            foreach (KeyValuePair<string, SCRIPTITEM> kv in _items)
            {
                object item;
                _site.GetItemInfo(kv.Key, SCRIPTINFO_IUNKNOWN, out item, IntPtr.Zero);
                if (item == null)
                    continue;

                if ((kv.Value & SCRIPTITEM.SCRIPTITEM_ISVISIBLE) != 0)
                    engine.SetValue(kv.Key, item);

                if ((kv.Value & SCRIPTITEM.SCRIPTITEM_GLOBALMEMBERS) != 0)
                    AddGlobalMembers(engine, item);
            }
            return engine;
        }

        // The public properties and methods of the item become global names that forward to it
        private static void AddGlobalMembers(Engine engine, object item)
        {
            List<string> properties = new List<string>();
            List<string> methods = new List<string>();
            foreach (PropertyInfo p in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.GetIndexParameters().Length == 0 && !properties.Contains(p.Name))
                    properties.Add(p.Name);
            }
            foreach (MethodInfo m in item.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!m.IsSpecialName && m.DeclaringType != typeof(object) && !methods.Contains(m.Name))
                    methods.Add(m.Name);
            }

            StringBuilder binder = new StringBuilder();
            binder.Append("(function (o, props, meths) {");
            binder.Append("props.forEach(function (p) { Object.defineProperty(globalThis, p, { get: function () { return o[p]; }, configurable: true }); });");
            binder.Append("meths.forEach(function (m) { globalThis[m] = function () { return o[m].apply(o, arguments); }; });");
            binder.Append("})");

            JsValue bind = engine.Evaluate(binder.ToString());
            engine.Invoke(bind, item, JsArray(engine, properties), JsArray(engine, methods));
        }

        private static JsValue JsArray(Engine engine, List<string> names)
        {
            StringBuilder json = new StringBuilder("[");
            for (int i = 0; i < names.Count; i++)
            {
                if (i > 0)
                    json.Append(",");
                json.Append("\"").Append(names[i]).Append("\"");
            }
            json.Append("]");
            return engine.Evaluate(json.ToString());
        }

        private void ReportError(string source, string description, uint line, int column, string lineText, out EXCEPINFO info)
        {
            ActiveScriptError error = new ActiveScriptError(source, description, line, column, lineText);
            error.GetExceptionInfo(out info);
            if (_site != null)
                _site.OnScriptError(error);
        }

        private static string LineText(string code, int oneBasedLine)
        {
            if (code == null || oneBasedLine < 1)
                return null;
            string[] lines = code.Replace("\r\n", "\n").Split('\n');
            return oneBasedLine <= lines.Length ? lines[oneBasedLine - 1] : null;
        }
    }
}
