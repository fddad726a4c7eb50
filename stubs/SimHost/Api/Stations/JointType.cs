// Stand-in for the simulation host's station model: the kind of a mechanism joint.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum JointType
    {
        Revolute, Prismatic, Linear = Prismatic
    }
}
