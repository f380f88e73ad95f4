using System;
using System.Security;
using System.Security.Cryptography;


namespace Rensalio.PopMonger.MailBodys.HelperClass
{
    /// <summary>
    /// MailBody for the actions
    /// </summary>
    public sealed class MailBody
    {
        /// <summary>
        /// Plain body variable
        /// </summary>
        private string _plainBody = string.Empty;
        /// <summary>
        /// Html body variable
        /// </summary>
        private string _htmlBody = string.Empty;
        /// <summary>
        /// Body name that want to have to identificate this body
        /// </summary>
        private string   _name    = string.Empty;
        /// <summary>
        /// Body id
        /// </summary>
        private Guid     _bodyID  = Guid.NewGuid();        

        #region Public Properties
        /// <summary>
        /// Gets or sets HTML body
        /// </summary>
        public String HtmlBody        
        {
            get
            {
                return _htmlBody;
            }
            set
            {
                _htmlBody = value;
            }
        }
        /// <summary>
        /// Gets or sets Plain Body
        /// </summary>
        public String PlainBody
        {
            get
            {
                return _plainBody;
            }
            set
            {
                _plainBody = value;
            }
        }
        /// <summary>
        /// Gets or sets Body ID
        /// </summary>
         public Guid BodyID     
        {
            get
            {
                return _bodyID;
            }
            set
            {
                _bodyID = value;
            }
        }
        /// <summary>
        /// Gets or sets Body name
        /// </summary>
         public String Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        /// <summary>
        /// Return to a string the name of this mail body
        /// </summary>
        /// <returns></returns>
         public override string ToString()
         {
             return _name;
         }
        #endregion


    }
}
