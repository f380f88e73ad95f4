/*
 * Declares a write-only ContentLink URI and a get-only ContentStream property; the class has no
 * fields behind either.
 */
namespace Rensalio.Mail.Mime
{
    using System;
    using System.IO;

    public class LinkedResource
    {
        public Uri ContentLink
        {
            set
            {
            }
        }

        public Stream ContentStream
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
    }
}
