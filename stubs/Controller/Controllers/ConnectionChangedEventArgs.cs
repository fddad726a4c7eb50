// Stand-in for the robot controller's PC API: arguments of a change of the connection to the controller.
using System;

namespace ABB.Robotics.Controllers
{
    public class ConnectionChangedEventArgs : EventArgs
    {
        private readonly bool _connected;

        internal ConnectionChangedEventArgs(bool connected)
        {
            _connected = connected;
        }

        public bool Connected
        {
            get { return _connected; }
        }
    }
}
