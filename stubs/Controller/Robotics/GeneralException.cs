// Stand-in for the robot controller's PC API: base error of the controller library.
using System;

namespace ABB.Robotics
{
    public class GeneralException : SystemException
    {
        public GeneralException(string message) : base(message) { }
        public GeneralException(string message, Exception inner) : base(message, inner) { }
    }
}
