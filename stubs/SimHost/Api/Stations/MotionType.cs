// Stand-in for the simulation host's station model: the motion type of a move instruction or template.
namespace ABB.Robotics.RobotStudio.Stations
{
    // Joint, linear and circular are 0, 1 and 2: the add-in compares the motion type's int with these.
    public enum MotionType
    {
        Joint, Linear, Circular, None, NotSpecified, MultiMove, Coordinated, Any
    }
}
