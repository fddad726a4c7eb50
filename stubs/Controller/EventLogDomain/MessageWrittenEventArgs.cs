// Stand-in for the robot controller's PC API: arguments of a message written to the event log.
using System;

namespace ABB.Robotics.Controllers.EventLogDomain
{
    public class MessageWrittenEventArgs : EventArgs
    {
        private readonly EventLogMessage _message;

        internal MessageWrittenEventArgs(EventLogMessage message)
        {
            _message = message;
        }

        public EventLogMessage Message
        {
            get { return _message; }
        }
    }
}
