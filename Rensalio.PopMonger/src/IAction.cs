/*
 * Contract for a mail action that is created and cloned, loaded from a string, prepared, run on a
 * MailMessage with a flag returned, and described by a hint.
 */
using System;
using Rensalio.Common;
using Rensalio.Common.Log;
using Rensalio.Mail.Mime;

namespace Rensalio.PopMonger
{
    /// <summary>
    /// To create and clone
    /// </summary>
    public interface IAction : IFactoryCreator<IAction>, ICloneable
    {
        string Name { get; set; }
        ISite Site { get; set; }
        
        ILoggerService LoggerService { get; set; }

        void Load(string str);
        void Prepare();
        bool Run(MailMessage msg);

        string GetHint();
    }
}
