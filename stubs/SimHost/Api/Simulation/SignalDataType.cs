// Stand-in for the simulation host: the value type of a recorded signal.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum SignalDataType
    {
        Real,
        Integer,
        Boolean,
        String
    }
}
