// Stand-in for the simulation host: what a pick in the 3D view selects.
using System;

namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    [Flags]
    public enum SelectionModes
    {
        None = 0,
        Face = 1,
        Faces = 2,
        Edge = 4,
        Frame = 8,
        Part = 16
    }
}
