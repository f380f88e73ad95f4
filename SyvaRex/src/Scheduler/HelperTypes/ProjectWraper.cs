using System;
using System.IO;

namespace SyvaRex.Scheduler.HelperTypes
{
    public sealed class ProjectWraper
    {
        public string FullProjectPath
        {
            get { return _fullProject; }
            set { _fullProject = value; }
        }

        Guid _projectId;

        public Guid ProjectId
        {
            get { return _projectId; }
            set { _projectId = value; }
        }

        string _fullProject = "";

        public override string ToString()
        {
            return Path.GetFileName(_fullProject);
        }
    }
}
