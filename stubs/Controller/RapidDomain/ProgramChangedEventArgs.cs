// Stand-in for the robot controller's PC API: arguments of a task's program change.
using System;

namespace ABB.Robotics.Controllers.RapidDomain
{
    public class ProgramChangedEventArgs : EventArgs
    {
        private readonly ProgramChangeType _type;

        private readonly string _name;

        internal ProgramChangedEventArgs(ProgramChangeType type, string name)
        {
            _type = type;
            _name = name;
        }

        /// <summary>The module that changed.</summary>
        public string Name
        {
            get { return _name; }
        }

        public ProgramChangeType ProgramChangeType
        {
            get { return _type; }
        }
    }
}
