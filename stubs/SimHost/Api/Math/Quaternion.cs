// Stand-in for the simulation host's quaternion; q1 is the scalar part.
namespace ABB.Robotics.Math
{
    public struct Quaternion
    {
        public double q1;
        public double q2;
        public double q3;
        public double q4;

        public Quaternion(double q1, double q2, double q3, double q4)
        {
            this.q1 = q1; this.q2 = q2; this.q3 = q3; this.q4 = q4;
        }

        public static Quaternion Identity { get { return new Quaternion(1, 0, 0, 0); } }

        public double Dot(Quaternion q)
        {
            return q1 * q.q1 + q2 * q.q2 + q3 * q.q3 + q4 * q.q4;
        }

        public override string ToString()
        {
            return "[" + q1 + "," + q2 + "," + q3 + "," + q4 + "]";
        }
    }
}
