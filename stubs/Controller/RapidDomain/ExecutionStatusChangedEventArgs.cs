// Stand-in for the robot controller's PC API: arguments of a RAPID execution status change.
using System;

namespace ABB.Robotics.Controllers.RapidDomain
{
    public class ExecutionStatusChangedEventArgs : EventArgs
    {
        private readonly ExecutionStatus _status;

        internal ExecutionStatusChangedEventArgs(ExecutionStatus status)
        {
            _status = status;
        }

        public ExecutionStatus NewStatus
        {
            get { return _status; }
        }
    }
}
