// Stand-in for the simulation host: what the licence service tells about a feature.
using System;

namespace ABB.Robotics.RobotStudio
{
    public class LicenseInformation
    {
        public string Feature { get; set; }
        public DateTime ExpirationDate { get; set; }
    }
}
