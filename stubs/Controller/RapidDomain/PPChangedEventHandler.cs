// Stand-in for the robot controller's PC API: handler of a program or motion pointer move.
using System;

namespace ABB.Robotics.Controllers.RapidDomain
{
    public delegate void PPChangedEventHandler(object sender, EventArgs e);
}
