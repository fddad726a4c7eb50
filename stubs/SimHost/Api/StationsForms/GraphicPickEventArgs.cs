// Stand-in for the simulation host: what was picked in the 3D view, and where.
using System;
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    public class GraphicPickEventArgs : EventArgs
    {
        public GraphicPickEventArgs(object pickedObject, Vector3 pickedPosition)
        {
            PickedObject = pickedObject;
            PickedPosition = pickedPosition;
        }

        /// <summary>The picked station object (part, face, edge, target ...), or null.</summary>
        public object PickedObject { get; }

        /// <summary>The picked point, world coordinates in metres.</summary>
        public Vector3 PickedPosition { get; }
    }
}
