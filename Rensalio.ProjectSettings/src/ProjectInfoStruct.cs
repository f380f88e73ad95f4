using System;

namespace Rensalio.ProjectSettings
{
    /// <summary>
    /// Identity of a project file: its id and where it is stored.
    /// </summary>
    [Serializable]
    public struct ProjectInfoStruct
    {
        public Guid ProjectID;

        public string ProjectPath;

        public ProjectInfoStruct(Guid projectID, string projectPath)
        {
            ProjectID = projectID;
            ProjectPath = projectPath;
        }
    }
}
