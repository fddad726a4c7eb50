// Stand-in for the robot controller's PC API: a digital IO signal (0 or 1).
namespace ABB.Robotics.Controllers.IOSystemDomain
{
    public class DigitalSignal : Signal
    {
        internal DigitalSignal(IOSystem io, string name, string kind, float value)
            : base(io, name, kind, value)
        {
        }

        public void Set()
        {
            Value = 1;
        }

        public void Reset()
        {
            Value = 0;
        }
    }
}
