/*
 * Stores headers in a PowerCollections multi-dictionary keyed by name, so one name can hold
 * several headers. Add builds a typed header through MailHeaderFactory. The constructor flag
 * decides whether equal values may repeat under one name.
 */
using System.IO;
using Rensalio.Mail.Mime;
using Rensalio.Mail;

namespace Rensalio.Mail.Mime
{
    /// <summary>
    /// This class represents collection of MailHeader objects.
    /// </summary>
    public class MailHeaderCollection : Wintellect.PowerCollections.MultiDictionary<string, MailHeader>
    {
        public MailHeaderCollection(bool allowDuplicateValues) : base(allowDuplicateValues)
        {
        }

        /// <summary>
        /// Adds new header to collection.
        /// </summary>
        /// <param name="name">Header name.</param>
        /// <param name="value">Header value.</param>
        public void Add(ByteString name, ByteString value)
        {
            //create header 
            base.Add(name,MailHeaderFactory.Create(name,value));
        }


    }
}
