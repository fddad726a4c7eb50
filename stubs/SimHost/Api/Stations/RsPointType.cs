// Stand-in for the simulation host's station model: the kind of point an instruction argument takes.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum RsPointType
    {
        None, ToPoint, ToJointPoint, CircPoint, ViaPoint, MovePoint, TCPPoint, CircularPoint, Cartesian, Joint, Abs, Rel, Ext
    }
}
