// Stand-in for the simulation host: tags of the controller signal sources.
namespace ABB.Robotics.RobotStudio.Stations
{
    public static class BuiltInControllerSourceSignals
    {
        public const string MotionSignalTag = "Controller.Motion";
    }
}
