/*
 * Holds the ByteString given at construction and returns it through Text; null is rejected with
 * ArgumentNullException, so Text is never null.
 */
namespace Rensalio.Mail.Common
{
    using System;

    public sealed class ByteStringUtility
    {
        private ByteString _bstr = new ByteString("");

        public ByteStringUtility(ByteString bstr)
        {
            if (bstr == null)
            {
                throw new ArgumentNullException();
            }
            this._bstr = bstr;
        }

        public ByteString Text
        {
            get
            {
                return this._bstr;
            }
        }
    }
}
