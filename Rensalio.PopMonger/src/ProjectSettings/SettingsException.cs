using System;
using System.Runtime.Serialization;

namespace Rensalio.PopMonger.ProjectSettings
{
    /// <summary>
    /// A settings exception that throw if 
    /// something wrong with a XML document
    /// </summary>
    [Serializable()]
    public sealed class SettingsException : ApplicationException
    {
        /// <summary>
        /// Message of settings
        /// </summary>
        private string _msg;
        /// <summary>
        /// A settings exception
        /// </summary>
        public SettingsException()
            : base()
        {
        }
        /// <summary>
        /// A settings exception
        /// </summary>
        /// <param name="msg">Message</param>
        public SettingsException(string msg)
            : base(msg)
        {
        }
        /// <summary>
        /// A settings exception
        /// </summary>
        /// <param name="msg">Message</param>
        /// <param name="innerException">Inner Excepiton</param>
        public SettingsException(string msg, Exception innerException) :
            base(msg, innerException)
        {
        }
        /// <summary>
        /// A settings exception
        /// </summary>
        /// <param name="msgbase">General message</param>
        /// <param name="msg">Infromation</param>
        public SettingsException(string msgbase, string msg) :
            this(msgbase)
        {
            this._msg = msg;
        }
        /// <summary>
        /// A settings exception
        /// </summary>
        /// <param name="info">Serializable inform</param>
        /// <param name="context"> Serializable context</param>
        public SettingsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        /// <summary>
        /// Message about exceptioin
        /// </summary>
        public override string Message
        {
            get
            {
                return this._msg == null ? base.Message : (base.Message + this._msg + Environment.NewLine);
            }
        }
    }
}
