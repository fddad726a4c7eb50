// Stand-in for the simulation host: the motion signals a controller offers to the data recorder.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum BuiltInDataRecorderMotionSignal
    {
        FinePointReached,
        TargetChanged,
        TCPPositionXInCurrentWorkObject,
        TCPPositionYInCurrentWorkObject,
        TCPPositionZInCurrentWorkObject,
        TCPOrientationQ1InCurrentWorkObject,
        TCPOrientationQ2InCurrentWorkObject,
        TCPOrientationQ3InCurrentWorkObject,
        TCPOrientationQ4InCurrentWorkObject,
        TCPSpeedInCurrentWorkObject,
        OrientationSpeedInCurrentWorkObject
    }
}
