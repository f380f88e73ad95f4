using System;

namespace Rensalio.Scripting
{
    /// <summary>
    /// Base class for the scripting engines
    /// </summary>
    public abstract class IScriptEngine
    {
        string _textBlockFormatter = String.Empty;
        string _beginDelimeter = "<?";
        string _endDelimeter = "?>";
        
        /// <summary>
        /// Prepare the script to executing
        /// </summary>
        /// <param name="script">Script code</param>
        public abstract void Prepare(string script);

        /// <summary>
        /// Run the script. You should Prepare the script before.
        /// </summary>
        public abstract void Run();

        /// <summary>
        /// Register an external object
        /// </summary>
        /// <param name="name">The name of an object in the script hilled by a developer.</param>
        /// <param name="obj">The pointer to external object</param>
        public abstract void RegisterExternalObject(string name, object obj);

        /// <summary>
        /// Get or set the formatter of the text blocks. Forexample if we set TextBlockFormatter to "result+=\"{0}\";" then each string of the text block will be wrapped with "result+=\"...{s}\";" and after that this code will be added to main code
        /// </summary>
        public string TextBlockFormatter
        {
            get
            {
                return _textBlockFormatter;
            }
            set
            {
                _textBlockFormatter = value;
            }
        }

        /// <summary>
        /// Get or set the begin delimiter of the script block. It is simple "<?" by default
        /// </summary>
        public string BeginDelimeter
        {
            get { return _beginDelimeter; }
            set { _beginDelimeter = value;}
        }

        /// <summary>
        /// Get or set the end delimiter of the script block. It is simple "?>" by default
        /// </summary>
        public string EndDelimeter
        {
            get { return _endDelimeter; }
            set { _endDelimeter = value; }
        }

    }
}
