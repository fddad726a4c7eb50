// Stand-in for the simulation host: severity of an output-log message.
namespace ABB.Robotics.RobotStudio
{
    public enum LogMessageSeverity
    {
        Information,
        Warning,
        Error
    }
}
