// Stand-in for the simulation host's station model: the six external axis values (9E9 for an axis not in use).
namespace ABB.Robotics.RobotStudio.Stations
{
    public class ExternalAxisValues
    {
        public const double NotUsed = 9E9;

        public ExternalAxisValues() { }
        public ExternalAxisValues(double[] values)
        {
            Eax_a = values[0]; Eax_b = values[1]; Eax_c = values[2]; Eax_d = values[3]; Eax_e = values[4]; Eax_f = values[5];
        }

        public double Eax_a { get; set; } = NotUsed;
        public double Eax_b { get; set; } = NotUsed;
        public double Eax_c { get; set; } = NotUsed;
        public double Eax_d { get; set; } = NotUsed;
        public double Eax_e { get; set; } = NotUsed;
        public double Eax_f { get; set; } = NotUsed;

        public double[] GetAxisValues() => new[] { Eax_a, Eax_b, Eax_c, Eax_d, Eax_e, Eax_f };
    }
}
