using System;
using System.Diagnostics;

namespace Rensalio.Scripting
{
    /// <summary>
    /// This class descibes a compile error
    /// </summary>
    [Serializable]
    public class CompileError
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Int64 _column;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Int64 _line;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String _errorText;

        /// <summary>
        /// Parameterless constructor
        /// </summary>
        public CompileError() { }

        /// <summary>
        /// Initializes a new instance of CompileError
        /// </summary>
        /// <param name="column"></param>
        /// <param name="line"></param>
        /// <param name="errorText"></param>
        public CompileError(Int64 column, Int64 line, String errorText)
        {
            _column = column;
            _line = line;
            _errorText = errorText;
        }
        /// <summary>
        /// Gets or sets the column on which the error line began in the source code.
        /// </summary>
        public Int64 Column { get { return _column; } set { _column = value; } }
        /// <summary>
        /// Gets or sets the line in the source code where the error occurred.
        /// </summary>
        public Int64 Line { get { return _line; } set { _line = value; } }
        /// <summary>
        /// Gets or sets the text of the error message.
        /// </summary>
        public String ErrorText { get { return _errorText; } set { _errorText = value; } }


    }
}
