// Stand-in for the simulation host: where a pick in the 3D view snaps to.
using System;

namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    [Flags]
    public enum SnapMode
    {
        None = 0,
        Closest = 1,
        Vertices = 2,
        Points = 4,
        PhysicalCurve = 8
    }
}
