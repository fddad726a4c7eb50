// Stand-in for the simulation host: the object a selection change is about.
using System;

namespace ABB.Robotics.RobotStudio
{
    public class SelectionEventArgs : EventArgs
    {
        public SelectionEventArgs(object selectedObject) { SelectedObject = selectedObject; }

        public object SelectedObject { get; }
    }
}
