// Stand-in for the simulation host's station model: the six robot axis values.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RobotAxisValues
    {
        public RobotAxisValues() { }
        public RobotAxisValues(double[] values)
        {
            Rax_1 = values[0]; Rax_2 = values[1]; Rax_3 = values[2]; Rax_4 = values[3]; Rax_5 = values[4]; Rax_6 = values[5];
        }

        public double Rax_1 { get; set; }
        public double Rax_2 { get; set; }
        public double Rax_3 { get; set; }
        public double Rax_4 { get; set; }
        public double Rax_5 { get; set; }
        public double Rax_6 { get; set; }

        public double[] GetAxisValues() => new[] { Rax_1, Rax_2, Rax_3, Rax_4, Rax_5, Rax_6 };
    }
}
