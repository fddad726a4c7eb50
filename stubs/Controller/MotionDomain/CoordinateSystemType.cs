// Stand-in for the robot controller's PC API: frames a position can be given in.
namespace ABB.Robotics.Controllers.MotionDomain
{
    public enum CoordinateSystemType
    {
        World,
        Base,
        Tool,
        WorkObject
    }
}
