// Stand-in for the simulation host: how a recorded signal is read between samples.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum SignalInterpolationType
    {
        PiecewiceConstant,
        Linear
    }
}
