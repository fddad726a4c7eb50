// Stand-in for the simulation host: the pointer rests on a command; a handler may tell why it is disabled.
using System;

namespace ABB.Robotics.RobotStudio.Environment
{
    public class TrackCommandBarControlEventArgs : EventArgs
    {
        public TrackCommandBarControlEventArgs(string id, bool enabled)
        {
            Id = id;
            Enabled = enabled;
        }

        public string Id { get; }
        public bool Enabled { get; }
        public string DisabledReason { get; set; }
    }
}
