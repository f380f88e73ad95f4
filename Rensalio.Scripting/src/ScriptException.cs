using System;
using System.Runtime.Serialization;
using System.Security;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rensalio.Scripting
{
    /// <summary>
    /// This class describes a compiler exception
    /// </summary>
    [Serializable]
    public class ScriptException : ApplicationException
    {
        List<CompileError> _errors = new List<CompileError>();

        /// <summary>
        /// Parameterless constructor
        /// </summary>
        public ScriptException() : base()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Error message</param>
        public ScriptException(String message) : base(message)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="ex">Previous exceptions</param>
        public ScriptException(String message, Exception ex) :
            base(message, ex)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="line">Line number</param>
        /// <param name="column">Possition on the line</param>
        /// <param name="errorText">Error text</param>
        public ScriptException(String message, Int64 line, Int64 column, String errorText) : base(message)
        {
            // Add the specific error information for this exception.
            _errors.Add(new CompileError(column, line, errorText));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="errors">Array of the errors</param>
        public ScriptException(String message, CompileError[] errors) : base(message)
        {
            _errors.AddRange(errors);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="line">Line number</param>
        /// <param name="column">Possition on the line</param>
        /// <param name="errorText">Error text</param>
        /// <param name="innerException">Previous exceptions</param>
        public ScriptException(String message, Int64 line, Int64 column,
            String errorText, Exception innerException) : base(message, innerException)
        {
            _errors.Add(new CompileError(column, line, errorText));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="errors">Array of errors</param>
        /// <param name="innerException">Previous exceptions</param>
        public ScriptException(String message, CompileError[] errors,
            Exception innerException) : base(message, innerException) 
        {
            _errors.AddRange(errors);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected ScriptException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            List<CompileError> errors = (List<CompileError>)info.GetValue("Errors", typeof(List<CompileError>));
            if (errors != null)
                _errors = errors;
        }

        /// <summary>
        /// Stores the exception data, including the error list
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Errors", _errors, typeof(List<CompileError>));
        }

        
        /// <summary>
        /// Returns array of errors
        /// </summary>
        public ReadOnlyCollection<CompileError> Errors { get { return new ReadOnlyCollection<CompileError>(_errors); } }
    }
}
