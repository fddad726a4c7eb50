// Stand-in for the simulation host: the signals the station offers to the data recorder.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class BuiltInDataRecorderSignals
    {
        public ControllerDataRecorderSignals ControllerSignals { get; } = new ControllerDataRecorderSignals();
    }
}
