// Stand-in for the simulation host: a command button was clicked or executed.
using System;

namespace ABB.Robotics.RobotStudio.Environment
{
    public class ExecuteCommandEventArgs : EventArgs
    {
        public ExecuteCommandEventArgs(string id) { Id = id; }

        public string Id { get; }
    }
}
