// Stand-in for the robot controller's PC API: a group IO signal (an integer over several bits).
namespace ABB.Robotics.Controllers.IOSystemDomain
{
    public class GroupSignal : Signal
    {
        internal GroupSignal(IOSystem io, string name, string kind, float value)
            : base(io, name, kind, value)
        {
        }
    }
}
