// Stand-in for the simulation host's station model: the motion type of a move instruction or template.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum MotionType
    {
        None, Joint, Linear, Circular, NotSpecified, MultiMove, Coordinated, Any
    }
}
