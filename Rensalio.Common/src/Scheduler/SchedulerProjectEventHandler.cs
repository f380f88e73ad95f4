namespace Rensalio.Common.Scheduler
{
    /// <summary>
    /// Occurs when new Corresponding <see cref="System.IO.FileSystemInfo"/> object is created.
    /// </summary>
    public delegate void SchedulerProjectEventHandler(object sender, SchedulerProjectEventArgs e);
}
