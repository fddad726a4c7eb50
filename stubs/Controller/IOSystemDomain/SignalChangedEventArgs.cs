// Stand-in for the robot controller's PC API: arguments of an IO signal change.
using System;

namespace ABB.Robotics.Controllers.IOSystemDomain
{
    public class SignalChangedEventArgs : EventArgs
    {
        private readonly float _value;

        internal SignalChangedEventArgs(float value)
        {
            _value = value;
        }

        public float NewValue
        {
            get { return _value; }
        }
    }
}
