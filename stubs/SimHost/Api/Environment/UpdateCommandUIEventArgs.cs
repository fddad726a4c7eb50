// Stand-in for the simulation host: asks for a command's current enabled and checked state.
using System;

namespace ABB.Robotics.RobotStudio.Environment
{
    public class UpdateCommandUIEventArgs : EventArgs
    {
        public UpdateCommandUIEventArgs(string id, bool enabled, bool isChecked)
        {
            Id = id;
            Enabled = enabled;
            Checked = isChecked;
        }

        public string Id { get; }
        public bool Enabled { get; set; }
        public bool Checked { get; set; }
    }
}
