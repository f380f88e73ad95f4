// Stand-in for the Windows Script Host's VBScript engine (COM coclass "VBScript"),
// which WshScriptEngine creates for .vbs scripts. There is no COM under Mono and no
// VBScript interpreter here: the stand-in accepts the engine calls and reports through
// the script site that VBScript is not available, so the run ends in a ScriptException.
// Compiled into Rensalio.Scripting (IActiveScript is internal there).
using System;
using System.Runtime.InteropServices.ComTypes;

namespace Rensalio.Scripting.Interop
{
    /// <summary>
    /// VBScript engine stand-in: every script parse reports "not available"
    /// </summary>
    internal class VBScript : IActiveScript, IActiveScriptParse
    {
        public const string NotAvailable = "VBScript is not available on this system.";

        private IActiveScriptSite _site = null;
        private SCRIPTSTATE _state = SCRIPTSTATE.SCRIPTSTATE_UNINITIALIZED;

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
            _state = ss;
            if (_site != null)
                _site.OnStateChange((uint)ss);
        }

        public void GetScriptState(out SCRIPTSTATE pssState)
        {
            pssState = _state;
        }

        public void Close()
        {
            _state = SCRIPTSTATE.SCRIPTSTATE_CLOSED;
            _site = null;
        }

        public void AddNamedItem(string pstrName, SCRIPTITEM dwFlags)
        {
        }

        public void AddTypeLib(Guid rguidTypeLib, int dwMajor, int dwMinor, int dwFlags)
        {
            throw new NotSupportedException(NotAvailable);
        }

        public void GetScriptDispatch(string pstrItemName, out object ppdisp)
        {
            throw new NotSupportedException(NotAvailable);
        }

        public void GetCurrentScriptThreadID(out int pstidThread)
        {
            throw new NotSupportedException(NotAvailable);
        }

        public void GetScriptThreadID(int dwWin32ThreadId, out int pstidThread)
        {
            throw new NotSupportedException(NotAvailable);
        }

        public void GetScriptThreadState(int stidThread, out SCRIPTTHREADSTATE pstsState)
        {
            throw new NotSupportedException(NotAvailable);
        }

        public void InterruptScriptThread(int stidThread, EXCEPINFO pexcepinfo, int dwFlags)
        {
            throw new NotSupportedException(NotAvailable);
        }

        public void Clone(out IActiveScript ppscript)
        {
            throw new NotSupportedException(NotAvailable);
        }

        #endregion

        #region IActiveScriptParse Members

        public void InitNew()
        {
            _state = SCRIPTSTATE.SCRIPTSTATE_INITIALIZED;
        }

        public void AddScriptlet(string defaultName, string code, string itemName, string subItemName,
            string eventName, string delimiter, int sourceContextCookie, uint startingLineNumber,
            uint flags, out string name, out EXCEPINFO info)
        {
            throw new NotSupportedException(NotAvailable);
        }

        public void ParseScriptText(string code, string itemName, IntPtr context, string delimiter,
            int sourceContextCookie, uint startingLineNumber, uint flags, IntPtr pvarResult, out EXCEPINFO info)
        {
            ActiveScriptError error = new ActiveScriptError("VBScript", NotAvailable, startingLineNumber, 0, null);
            error.GetExceptionInfo(out info);
            if (_site != null)
                _site.OnScriptError(error);
        }

        #endregion
    }
}
