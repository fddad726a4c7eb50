// Stand-in for the simulation host: a command has been executed.
using System;

namespace ABB.Robotics.RobotStudio.Environment
{
    public class ExecutedCommandEventArgs : EventArgs
    {
        public ExecutedCommandEventArgs(CommandBarControl control) { Control = control; }

        public CommandBarControl Control { get; }
    }
}
