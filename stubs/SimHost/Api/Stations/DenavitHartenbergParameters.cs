// Stand-in for the simulation host's station model: one joint's modified Denavit-Hartenberg row (link twist and length before the joint, joint offset and angle).
namespace ABB.Robotics.RobotStudio.Stations
{
    public struct DenavitHartenbergParameters
    {
        /// <summary>Link length along the previous x axis (metres).</summary>
        public double A { get; set; }
        /// <summary>Link twist about the previous x axis (radians).</summary>
        public double Alpha { get; set; }
        /// <summary>Joint offset along the joint's z axis (metres).</summary>
        public double D { get; set; }
        /// <summary>Joint angle at zero joint value (radians).</summary>
        public double Theta { get; set; }
    }
}
