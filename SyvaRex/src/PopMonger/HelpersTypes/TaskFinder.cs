/*
 * Makes a task's name unique in its mailbox's task list by adding asterisks until no task there
 * has the same name.
 */
using System.Collections.ObjectModel;
using Rensalio.PopMonger;

namespace SyvaRex.PopMonger.HelpersTypes
{
    class TaskFinder
    {
        public static bool ContainName(ReadOnlyCollection<CheckMailTask> coll, CheckMailTask task)
        {
            for (int i = 0; i < coll.Count; i++)
            {
                if (coll[i].Name == task.Name)
                {
                    return true;
                }
            }
            return false;
        }

        public static void ChangeName(CheckMailTask task)
        {
            var tasks = task.Mailbox.Tasks;

            while (ContainName(tasks, task))
            {
                // For example, if "Check" and "Check*" both exist, the name becomes "Check**"
                // after two passes.
                task.Name += "*";
            }
        }
    }
}
