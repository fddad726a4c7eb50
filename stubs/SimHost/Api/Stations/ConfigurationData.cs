// Stand-in for the simulation host's station model: a robot configuration (cf1, cf4, cf6, cfx), with the joint values it was taken from; a value type (its default is [0,0,0,0]).
namespace ABB.Robotics.RobotStudio.Stations
{
    public struct ConfigurationData
    {
        double[] jointValues;

        public ConfigurationData() { }

        public ConfigurationData(int cf1, int cf4, int cf6, int cfx)
        {
            Cf1 = cf1; Cf4 = cf4; Cf6 = cf6; Cfx = cfx;
        }

        internal ConfigurationData(int cf1, int cf4, int cf6, int cfx, double[] jointValues) : this(cf1, cf4, cf6, cfx)
        {
            this.jointValues = (double[])jointValues.Clone();
        }

        public int Cf1 { get; set; }
        public int Cf4 { get; set; }
        public int Cf6 { get; set; }
        public int Cfx { get; set; }

        /// <summary>The joint values (radians) of the solution this configuration describes; none when set by hand.</summary>
        public double[] GetJointValues() => jointValues == null ? new double[0] : (double[])jointValues.Clone();

        /// <summary>Sets cf1, cf4, cf6 and cfx from the list (in that order).</summary>
        public static void SetConfigurationData(ref ConfigurationData data, int[] values)
        {
            data.Cf1 = values[0]; data.Cf4 = values[1]; data.Cf6 = values[2]; data.Cfx = values[3];
        }

        public override string ToString() => "[" + Cf1 + "," + Cf4 + "," + Cf6 + "," + Cfx + "]";
    }
}
