using System;
using System.Collections.ObjectModel;
using System.Text;
using System.Xml;
using Rensalio.Common;
using Rensalio.Common.Tasks;
using Rensalio.PopMonger.ProjectSettings;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.PopMonger.Interfaces;
using Rensalio.PopMonger.Filters;
using Rensalio.PopMonger.Actions;
using Rensalio.PopMonger.Tasks.Enum;

namespace Rensalio.PopMonger
{
    /// <summary>
    /// Current Task that Check mail use for that 
    /// Mailbox
    /// </summary>
    public class CheckMailTask : ITask, ICloneable,
                                 IHintable, ITaskEditableInformation
    {
        private bool _skipRemaningTasks;
        private TaskWizardType _taskType;
        private FiltersPolicy _filtersPolicy;
        private Mailbox _mailBox;
        private ISite _site = null;
        /// <summary>
        /// Checkmail task
        /// </summary>
        public CheckMailTask()
        {
        }
        #region Propertines
        private bool _enable = true;
        /// <summary>
        /// Enable a current Task: false or true
        /// </summary>
        public bool Enable
        {
            get { return _enable; }
            set { _enable = value; }
        }
        /// <summary>
        /// Gets or sets skip remaining tasks status
        /// </summary>
        public bool SkipRemaningTasks
        {
            get
            {
                return _skipRemaningTasks;
            }
            set
            {
                _skipRemaningTasks = value;
            }
        }
        #endregion

        #region Task infromation

        /// <summary>
        /// Xml document
        /// </summary>
        private XmlDocument _xmlDocument = new XmlDocument();
        /// <summary>
        /// Gets or sets name of task
        /// </summary>
        private string _name = String.Empty;
        /// <summary>
        /// Gets Task ID
        /// </summary>
        private Guid _taskID = Guid.NewGuid();
        /// <summary>
        /// Get sub task id if it need to do new task
        /// </summary>
        private Guid _subTaskID = Guid.Empty;
        /// <summary>
        /// Task state
        /// </summary>
        private TaskState _state = TaskState.Stopped;
        /// <summary>
        /// Full information about task
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return _name;
        }
        /// <summary>
        /// get a current name task
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        /// <summary>
        /// Returns a current state Task
        /// </summary>
        public TaskState State
        {
            get
            {
                return _state;
            }
        }
        #endregion
        #region Inner class
        /// <summary>
        /// All filters collection
        /// </summary>
        private readonly FilterCollection _filters = new FilterCollection();

        /// <summary>
        /// Gets filter collection in task
        /// </summary>
        public FilterCollection Filters
        {
            get
            {
                return _filters;
            }
        }
        /// <summary>
        /// All actions collection
        /// </summary>
        private readonly ActionCollection _actions = new ActionCollection();
        /// <summary>
        /// Gets actions collection in task
        /// </summary>
        public ActionCollection Actions
        {
            get
            {
                return _actions;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets filter pollicy to task
        /// </summary>
        public FiltersPolicy FilterPolicy
        {
            get
            {
                return _filtersPolicy;
            }
            set
            {
                _filtersPolicy = value;
            }
        }
        /// <summary>
        /// Gets or sets owner
        /// </summary>
        public Mailbox Mailbox
        {
            get
            {
                return _mailBox;
            }
            set
            {
                _mailBox = value;
            }
        }
        /// <summary>
        /// Gets or sets task site
        /// </summary>
        public ISite Site
        {
            get
            {
                return _site;
            }
            set
            {
                _site = value;
            }
        }
        /// <summary>
        /// Get or set a task type
        /// </summary>
        public TaskWizardType TaskType
        {
            get
            {
                return _taskType;
            }
            set
            {
                _taskType = value;
            }
        }
        #endregion

        #region Interface

        #region ITask Memebers

        /// <summary>
        /// Current Task
        /// </summary>
        public Guid TaskID
        {
            get
            {
                return _taskID;
            }
            set
            {
                _taskID = value;
            }
        }
        /// <summary>
        /// Gets or sets sub task id
        /// </summary>
        public Guid SubTaskID
        {
            get
            {
                return _subTaskID;
            }
            set
            {
                _subTaskID = value;
            }
        }
        /// <summary>
        /// Not used
        /// </summary>
        public void Run()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
        /// <summary>
        /// Not used
        /// </summary>
        public void Stop()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
        /// <summary>
        /// Not used
        /// </summary>
        public void Pause()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
        /// <summary>
        /// Not used
        /// </summary>
        public void Resume()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
        #endregion

        #region User functions
        /// <summary>
        /// Copy this and give it a new name
        /// </summary>
        /// <returns>Task</returns>
        public CheckMailTask CopyForDuplicate()
        {
            CheckMailTask tmp = Copy();
            tmp._name = @"Duplicate " + _name;
            ChangeName(tmp);
            return tmp;
        }
        /// <summary>
        /// Copy this
        /// </summary>
        /// <returns>Task</returns>
        public CheckMailTask Copy()
        {
            CheckMailTask tmp = (CheckMailTask)this.Clone();
            tmp._taskID = Guid.NewGuid();
            tmp._subTaskID = Guid.Empty;
            return tmp;
        }
        /// <summary>
        /// Changing a duplicate task name
        /// </summary>
        /// <param name="task">Task: this</param>
        private void ChangeName(CheckMailTask task)
        {
            ReadOnlyCollection<CheckMailTask> coll = task.Mailbox.Tasks;
            while (ContainName(coll, task))
            {
                task.Name += "*";
            }
        }
        /// <summary>
        /// Cehck for task name 
        /// </summary>
        /// <param name="coll">Task collection</param>
        /// <param name="task">Current task</param>
        /// <returns></returns>
        private bool ContainName(ReadOnlyCollection<CheckMailTask> coll, CheckMailTask task)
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
        #endregion

        #endregion
        #region Working
        /// <summary>
        /// Save a mailbox and all filters (AND-OR-NOT)
        /// and actions containe in this
        /// </summary>
        public string Save()
        {
            _xmlDocument.RemoveAll();
            XmlElement xmlElement = _xmlDocument.CreateElement(SettingsHelper.l6_task);
            xmlElement.AppendChild(SaveDescription());
            xmlElement.AppendChild(SaveTaskID());
            xmlElement.AppendChild(SaveSubTaskID());
            xmlElement.AppendChild(SaveActive());
            xmlElement.AppendChild(SaveFilterPolicy());
            xmlElement.AppendChild(SaveSkipRemaining());
            xmlElement.AppendChild(SaveTaskType());
            xmlElement.AppendChild(SaveFilters());
            xmlElement.AppendChild(SaveActions());
            _xmlDocument.AppendChild(xmlElement);
            return _xmlDocument.InnerXml;
        }
        /// <summary>
        /// Save task description
        /// </summary>
        /// <returns></returns>
        private XmlElement SaveDescription()
        {
            XmlElement xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_description);
            xmlElement.InnerText = _name;
            return xmlElement;
        }
        /// <summary>
        /// Save Task ID
        /// </summary>
        /// <returns></returns>
        private XmlElement SaveTaskID()
        {
            XmlElement xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_task_id);
            xmlElement.InnerText = _taskID.ToString();
            return xmlElement;
        }
        /// <summary>
        /// Save Sub Task ID
        /// </summary>
        /// <returns></returns>
        private XmlElement SaveSubTaskID()
        {
            XmlElement xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_subtask_id);
            xmlElement.InnerText = _subTaskID.ToString();
            return xmlElement;
        }
        /// <summary>
        /// Save Current State of Task
        /// </summary>
        /// <returns></returns>
        private XmlElement SaveActive()
        {
            XmlElement xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_active);
            xmlElement.InnerText = Convert.ToInt32(_enable).ToString();
            return xmlElement;
        }
        /// <summary>
        /// Save filter policy
        /// </summary>
        /// <returns></returns>
        private XmlElement SaveFilterPolicy()
        {
            XmlElement xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_filter_policy);
            xmlElement.InnerText = (_filtersPolicy == FiltersPolicy.All)
                                       ? true.ToString()
                                       : false.ToString();
            return xmlElement;
        }
        /// <summary>
        /// Save type task
        /// </summary>
        /// <returns></returns>
        private XmlElement SaveTaskType()
        {
            XmlElement xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_task_type);
            xmlElement.InnerText = Convert.ToString(_taskType);
            return xmlElement;
        }
        /// <summary>
        /// Save skip remaining status
        /// </summary>
        /// <returns></returns>
        private XmlElement SaveSkipRemaining()
        {
            XmlElement xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_skip_remaning_task);
            xmlElement.InnerText = SkipRemaningTasks.ToString();
            return xmlElement;
        }
        /// <summary>
        /// Save all fitlers in this task
        /// </summary>
        /// <returns></returns>
        private XmlElement SaveFilters()
        {
            XmlElement xmlElement = _xmlDocument.CreateElement(SettingsHelper.l7_filters);
            for (int i = 0; i < _filters.Count; i++)
            {
                PopMongerFilterComposite filter = _filters[i] as PopMongerFilterComposite;
                if (filter != null)
                {
                    XmlDocument document = new XmlDocument();
                    document.LoadXml(filter.Save());
                    xmlElement.AppendChild(_xmlDocument.ImportNode(document.SelectSingleNode(SettingsHelper.l8_filter), true));
                }
            }
            return xmlElement;
        }
        /// <summary>
        /// Save all actions in this task
        /// </summary>
        /// <returns></returns>
        private XmlElement SaveActions()
        {
            XmlElement xmlElement = _xmlDocument.CreateElement(SettingsHelper.l7_actions);
            for (int i = 0; i < _actions.Count; i++)
            {
                PopMongerAction action = _actions[i] as PopMongerAction;
                if (action != null)
                {
                    XmlDocument document = new XmlDocument();
                    document.LoadXml(action.Save());
                    xmlElement.AppendChild(_xmlDocument.ImportNode(document.SelectSingleNode(SettingsHelper.l8_action), true));
                }
            }
            return xmlElement;
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Clone this task
        /// </summary>
        /// <returns>ICloneable object</returns>
        public Object Clone()
        {
            CheckMailTask task = new CheckMailTask();
            task._taskID = _taskID;
            task._subTaskID = _subTaskID;
            task._name = _name;
            task._skipRemaningTasks = _skipRemaningTasks;
            task._enable = _enable;
            task._state = _state;
            task._site = _site;
            task._mailBox = _mailBox;
            task._filtersPolicy = _filtersPolicy;
            task._taskType = _taskType;
            for (int i = 0; i < _actions.Count; i++)
            {
                task._actions.Add((IAction)_actions[i].Clone());
            }
            for (int i = 0; i < _filters.Count; i++)
            {
                task._filters.Add((IFilter)_filters[i].Clone());
            }
            return task;
        }
        #endregion

        #region IHintable Members
        /// <summary>
        /// Write information to string builder
        /// </summary>
        /// <param name="strb"></param>
        private void GetMainBodyInfromation(StringBuilder strb)
        {
            if (_filters.Count == 0 && _actions.Count == 0)
            {
                strb.Append("There's no filters and actions.");
            }
            else
            {
                for (int i = 0; i < _filters.Count; i++)
                {
                    strb.Append("Filter " + "“" + _filters[i].Name + "”:\r\n");
                    strb.Append(_filters[i].GetHint());
                }
                if (_filters.Count != 0)
                {
                    strb.AppendLine("\r\n");
                }
                for (int i = 0; i < _actions.Count; i++)
                {
                    strb.Append("Action " + "“" + _actions[i].Name + "”:\r\n");
                    strb.AppendLine(_actions[i].GetHint());
                }
            }            
        }
        /// <summary>
        /// Return hint
        /// </summary>
        /// <returns>Hint in string</returns>
        public String GetHint()
        {
            StringBuilder strb = new StringBuilder();
            strb.Append("Task " + "“" + _name + "”:\r\n\r\n");
            GetMainBodyInfromation(strb);
            return
                strb.ToString();
        }
        #endregion

        #region ITaskEditableInformation Members
        /// <summary>
        /// Returns a text that help 
        /// to u understand of function
        /// of a current task
        /// </summary>
        /// <returns>Task infromation</returns>
        public String GetText()
        {
            StringBuilder strb = new StringBuilder();

            strb.Append("You are editing a task " + "“" + _name + "”. A task consists of:\r\n\r\n");
            GetMainBodyInfromation(strb);
            return
                strb.ToString();
        }
        #endregion
    }
}
