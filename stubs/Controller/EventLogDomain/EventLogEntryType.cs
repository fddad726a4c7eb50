// Stand-in for the robot controller's PC API: severity of an event log message.
namespace ABB.Robotics.Controllers.EventLogDomain
{
    public enum EventLogEntryType
    {
        Information,
        Warning,
        Error
    }
}
