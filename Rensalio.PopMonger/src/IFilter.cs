using System;
using Rensalio.Common;
using Rensalio.Mail.Mime;

namespace Rensalio.PopMonger
{
    /// <summary>
    /// If message hit one of rules, we will handle through list of actions
    /// </summary>
    public interface IFilter : IFactoryCreator<IFilter>, ICloneable
    {
        string Name { get; set; }
        ISite Site { get; set; }

        void Load(string str);
        bool Pass(MailMessage msg);

        string GetHint();
    }
}
