using System;

namespace Rensalio.Common
{

    /// <summary>
    /// Represents the method that will handle the State Changed event of a <see cref="SchedulerEventArgs"/>.
    /// </summary>
    /// 

    public delegate void SchedulerEventHandler(Object sender, SchedulerEventArgs e);

}
