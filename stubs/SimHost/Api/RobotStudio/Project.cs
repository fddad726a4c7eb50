// Stand-in for the simulation host: the open document (a station) and its undo context.
using System;
using System.IO;

namespace ABB.Robotics.RobotStudio
{
    public class Project : ProjectObject
    {
        static Project activeProject;

        public static event EventHandler ActiveProjectChanged;

        public static ProjectUndoContext UndoContext { get; } = new ProjectUndoContext();

        /// <summary>The open project; the host program sets it after opening a station file.</summary>
        public static Project ActiveProject
        {
            get => activeProject;
            set
            {
                if (ReferenceEquals(activeProject, value)) return;
                activeProject = value;
                UndoContext.Clear();
                ActiveProjectChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        /// <summary>The file the project was opened from; null when never saved.</summary>
        public FileInfo FileInfo { get; set; }
    }
}
