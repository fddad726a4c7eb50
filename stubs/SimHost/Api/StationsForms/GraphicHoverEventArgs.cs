// Stand-in for the simulation host: the object under the pointer in the 3D view.
using System;

namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    public class GraphicHoverEventArgs : EventArgs
    {
        public GraphicHoverEventArgs(object hoverObject) { HoverObject = hoverObject; }

        public object HoverObject { get; }
    }
}
