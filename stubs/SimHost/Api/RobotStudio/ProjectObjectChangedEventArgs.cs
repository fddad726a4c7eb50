// Stand-in for the simulation host's station model: what changed on a project object.
using System;

namespace ABB.Robotics.RobotStudio
{
    public class ProjectObjectChangedEventArgs : EventArgs
    {
        public ProjectObjectChangedEventArgs(ProjectObject changedObject, ProjectObjectChangeType changeType)
        {
            ChangedObject = changedObject;
            ChangeType = changeType;
        }

        public ProjectObject ChangedObject { get; }
        public ProjectObjectChangeType ChangeType { get; }
    }
}
