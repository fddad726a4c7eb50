// Stand-in for the simulation host's station model: the parameter range of an edge (its parameter is the arc length).
namespace ABB.Robotics.RobotStudio.Stations
{
    public struct ParameterRange
    {
        public ParameterRange(double start, double end) { Start = start; End = end; }

        public double Start { get; set; }
        public double End { get; set; }
    }
}
