// Stand-in for the robot controller's PC API: arguments of a RAPID data value change.
using System;

namespace ABB.Robotics.Controllers.RapidDomain
{
    public class DataValueChangedEventArgs : EventArgs
    {
    }
}
