/*
 * The task contract: ITask reports a TaskState and takes Run, Stop, Pause and Resume, and two
 * delegates handle task name change events that carry TaskNameEventArgs.
 */
namespace Rensalio.Common.Tasks
{
    public delegate void TaskNameChanging(object sender, TaskNameEventArgs e);
    public delegate void TaskNameChanged(object sender, TaskNameEventArgs e);

    public interface ITask
    {
        TaskState State
        { get; }

        void Run();
        void Stop();
        void Pause();
        void Resume();
    }
}
