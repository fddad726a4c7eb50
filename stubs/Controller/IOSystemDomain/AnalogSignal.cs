// Stand-in for the robot controller's PC API: an analog IO signal.
namespace ABB.Robotics.Controllers.IOSystemDomain
{
    public class AnalogSignal : Signal
    {
        internal AnalogSignal(IOSystem io, string name, string kind, float value)
            : base(io, name, kind, value)
        {
        }
    }
}
