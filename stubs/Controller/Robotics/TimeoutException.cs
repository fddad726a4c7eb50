// Stand-in for the robot controller's PC API: a controller request that did not finish in time.
using System;

namespace ABB.Robotics
{
    public class TimeoutException : Exception
    {
        public TimeoutException(string message) : base(message) { }
    }
}
