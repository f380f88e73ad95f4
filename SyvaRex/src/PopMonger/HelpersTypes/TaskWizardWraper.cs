/*
 * Carries a task wizard's working state between steps: the task and confirmation task being built,
 * the originals given for editing, the wizard type, the page just left and the movement type. The
 * two Counterpart methods compare each working task with its original through their Save results,
 * and IsCounterPart combines them, returning true when something differs. Copy makes a new wrapper
 * that shares the same task objects.
 */
using SyvaRex.PopMonger.Wizards;
using Rensalio.PopMonger;
using System;

namespace SyvaRex.PopMonger.HelpersTypes
{
    public class TaskWizardWraper
    {
        private readonly bool _edit;
        /// <summary>
        /// The originals are fixed at construction; the working Task and ConfirmationTask are
        /// compared against them.
        /// </summary>
        private readonly CheckMailTask _editedTask;
        private readonly CheckMailTask _editedConfirmationTask;
        private string _fromPage;
        private MovementType _moveMovementType;
        private CheckMailTask _task;
        private CheckMailTask _confirmationTask;

        public TaskWizardWraper(bool forEdit, CheckMailTask editedTask, CheckMailTask editedConfirmationTask)
        {
            _edit = forEdit;
            _editedTask = editedTask;
            _editedConfirmationTask = editedConfirmationTask;
        }

        public CheckMailTask Task
        {
            get { return _task; }
            set
            {
                // Only null fails this test, so a null task throws, while ConfirmationTask below
                // accepts null.
                if (value is CheckMailTask == false)
                {
                    throw new ArgumentNullException();
                }
                _task = value;
            }
        }

        public GuiWizardTaskType GuiWizardTaskType { get; set; }

        public bool IsForEdit
        {
            get { return _edit; }
        }

        public CheckMailTask ConfirmationTask
        {
            get { return _confirmationTask; }
            set
            {
                _confirmationTask = value;
            }
        }

        public string FromPage
        {
            get { return _fromPage; }
            set
            {
                _fromPage = value;
            }
        }

        public CheckMailTask EditedTask
        {
            get { return _editedTask; }
        }

        public CheckMailTask EditedConfirmationTask
        {
            get { return _editedConfirmationTask; }
        }

        public MovementType MovType
        {
            get { return _moveMovementType; }
            set { _moveMovementType = value; }
        }
        /// <summary>
        /// Two nulls count as matching, exactly one null as differing; otherwise the tasks match
        /// when their Save results are equal under ==.
        /// </summary>
        public bool IsTasksCounterpart()
        {
            if (_task == null && _editedTask == null)
                return true;
            if (_task == null || _editedTask == null)
                return false;

            return (_task.Save() == _editedTask.Save());
        }
        public bool IsConfirmationTasksCounterpart()
        {
            if (_confirmationTask == null && _editedConfirmationTask == null)
                return true;
            if (_confirmationTask == null || _editedConfirmationTask == null)
                return false;

            return (_confirmationTask.Save() == _editedConfirmationTask.Save());
        }
        public TaskWizardWraper Copy()
        {

            // The initializer writes the private _task field directly, skipping the Task setter's
            // null check, so a wrapper with no task can still be copied; the task objects are
            // shared, not cloned.
            return new TaskWizardWraper(_edit, _editedTask, _editedConfirmationTask) { MovType = _moveMovementType,
                FromPage = _fromPage, _task = _task, ConfirmationTask = _confirmationTask, GuiWizardTaskType = GuiWizardTaskType};
        }

        public bool IsConfirmationStep()
        {
            return (GuiWizardTaskType == GuiWizardTaskType.SubscribeConfirmation);
        }

        /// <summary>
        /// Returns true when the working state differs from the originals. On a
        /// SubscribeConfirmation step either pair may differ, otherwise only the main task counts;
        /// with equal main tasks and differing confirmation tasks, the result is true only on that
        /// step.
        /// </summary>
        public bool IsCounterPart()
        {
            if (IsConfirmationStep())
                return (!IsTasksCounterpart() || !IsConfirmationTasksCounterpart());
            return !IsTasksCounterpart();
        }
    }
}
