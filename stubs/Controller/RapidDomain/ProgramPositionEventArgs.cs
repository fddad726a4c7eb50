// Stand-in for the robot controller's PC API: arguments of a program pointer move.
using System;

namespace ABB.Robotics.Controllers.RapidDomain
{
    public class ProgramPositionEventArgs : EventArgs
    {
        private readonly ProgramPosition _position;

        internal ProgramPositionEventArgs(ProgramPosition position)
        {
            _position = position;
        }

        public ProgramPosition Position
        {
            get { return _position; }
        }
    }
}
