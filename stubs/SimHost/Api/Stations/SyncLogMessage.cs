// Stand-in for the simulation host's station model: a message of a synchronization to the controller.
using System.Collections.Generic;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class SyncLogMessage
    {
        public SyncLogMessage(SyncLogSeverity severity, string id, params string[] arguments)
        {
            Severity = severity;
            Id = id;
            StringArguments = new List<string>(arguments);
        }

        public SyncLogSeverity Severity { get; }
        /// <summary>What was synchronized ("Module/Name").</summary>
        public string Id { get; }
        public List<string> StringArguments { get; }
    }
}
