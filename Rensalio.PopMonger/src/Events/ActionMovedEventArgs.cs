/*
 * Carries the details of an action being moved: the action moved, the action it is moved to, and
 * the check-mail task on each side, all fixed at construction and read-only afterwards.
 */
using System;

namespace Rensalio.PopMonger.Events
{
    public class ActionMovedEventArgs : System.EventArgs
    {
        IAction _actionMoveTo;
        IAction _actionMoved;
        CheckMailTask _taskFilterMoveTo;
        CheckMailTask _taskFilterMoved;

        /// <summary>
        /// Leaves all four values null.
        /// </summary>
        public ActionMovedEventArgs()
        {
        }

        public ActionMovedEventArgs(IAction actionMoveTo, IAction actionMoved, CheckMailTask taskFilterMoveTo, CheckMailTask taskFilterMoved)
        {
            this._actionMoveTo = actionMoveTo;
            this._actionMoved = actionMoved;
            this._taskFilterMoveTo = taskFilterMoveTo;
            this._taskFilterMoved = taskFilterMoved;
        }

        public IAction ActionMoveTo
        {
            get { return _actionMoveTo; }
        }
        public IAction ActionMoved
        {
            get { return _actionMoved; }
        }

        public CheckMailTask TaskMoveTo
        {
            get { return _taskFilterMoveTo; }
        }
        public CheckMailTask TaskMoved
        {
            get { return _taskFilterMoved; }
        }
    }
}
