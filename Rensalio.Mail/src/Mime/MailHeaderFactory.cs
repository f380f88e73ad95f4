/*
 * Maps lower-case header names to creator objects registered once in the static constructor, and
 * builds typed header objects from a name and raw value. Unregistered names fall back to a plain
 * string header.
 */
using System.Collections.Generic;
using Rensalio.Mail.Mime.Headers;

namespace Rensalio.Mail.Mime
{
    public static class MailHeaderFactory
    {
        static MailHeaderFactory()
        {
            _creators = new Dictionary<ByteString, IMailHeaderCreator>();

            Add((ByteString)"subject", new SubjectHeader());
            Add((ByteString)"from", new FromHeader());
            Add((ByteString)"reply-to", new ReplyToHeader());
            Add((ByteString)"to", new ToHeader());
            Add((ByteString)"cc", new CCHeader());
            Add((ByteString)"bcc", new BCCHeader());
            Add((ByteString)"date", new DateHeader());
            Add((ByteString)"content-type", new ContentTypeHeader());
            Add((ByteString)"content-transfer-encoding", new ContentTransferEncodingHeader());
            Add((ByteString)"content-disposition", new ContentDispositionHeader());
            Add((ByteString)"content-location", new ContentLocationHeader());
            Add((ByteString)"content-id", new ContentIDHeader());
        }
        
        public static void Add(ByteString bstr, IMailHeaderCreator creator)
        {
            // Assigning through the indexer replaces any creator already registered for the name,
            // so a later Add overrides a built-in one.
            _creators[bstr] = creator;
        }
        
        public static MailHeader Create(ByteString name, ByteString data)
        {
            // Lookup is by exact ByteString key, as ByteString compares keys, so unmatched names,
            // including other spellings of a registered name, yield a StringHeader.
            if (_creators.ContainsKey(name))
            {
                return _creators[name].Create(data);
            }

            return new StringHeader(name, data);
        }
        
        private static Dictionary<ByteString, IMailHeaderCreator> _creators;
    }
}
