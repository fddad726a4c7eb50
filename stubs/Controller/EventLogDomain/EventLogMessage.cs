// Stand-in for the robot controller's PC API: one message of the controller's event log.
namespace ABB.Robotics.Controllers.EventLogDomain
{
    public class EventLogMessage
    {
        public int CategoryId { get; internal set; }

        public int Number { get; internal set; }

        public int SequenceNumber { get; internal set; }

        public EventLogEntryType Type { get; internal set; }

        public string Title { get; internal set; }

        public string Body { get; internal set; }
    }
}
