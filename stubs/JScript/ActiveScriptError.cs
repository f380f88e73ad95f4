// Stand-in for the error object (IActiveScriptError) that the Windows Script Host's
// JScript/VBScript COM engines hand to IActiveScriptSite.OnScriptError. There is no
// COM under Mono; the stand-in engines (JScript.cs, VBScript.cs) report through it.
// Compiled into Rensalio.Scripting (its Interop interfaces are internal).
using System;
using System.Runtime.InteropServices.ComTypes;

namespace Rensalio.Scripting.Interop
{
    /// <summary>
    /// One script error as the engine reports it to the site
    /// </summary>
    internal class ActiveScriptError : IActiveScriptError
    {
        // the engines' generic "script error" scode (0x80020101)
        private const int SCRIPT_E_REPORTED = unchecked((int)0x80020101);

        private string _source;
        private string _description;
        private uint _line;
        private int _column;
        private string _lineText;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="source">Error source, e.g. "JScript compilation error"</param>
        /// <param name="description">Error text</param>
        /// <param name="line">Zero-based line number, as the script engines report it</param>
        /// <param name="column">Zero-based character position on the line</param>
        /// <param name="lineText">Text of the line, may be null</param>
        public ActiveScriptError(string source, string description, uint line, int column, string lineText)
        {
            _source = source;
            _description = description;
            _line = line;
            _column = column;
            _lineText = lineText;
        }

        #region IActiveScriptError Members

        public void GetExceptionInfo(out EXCEPINFO pexcepinfo)
        {
            pexcepinfo = new EXCEPINFO();
            pexcepinfo.bstrSource = _source;
            pexcepinfo.bstrDescription = _description;
            pexcepinfo.scode = SCRIPT_E_REPORTED;
        }

        public void GetSourcePosition(out int dwSourceContext, out uint pulLineNumber, out int plCharacterPosition)
        {
            dwSourceContext = 0;
            pulLineNumber = _line;
            plCharacterPosition = _column;
        }

        public void GetSourceLineText(out string pbstrSourceLine)
        {
            pbstrSourceLine = _lineText;
        }

        #endregion
    }
}
