// Stand-in for the simulation host's station model: a loaddata value (mass, centre of gravity, axes of moment, inertia).
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsLoadData : RsDataDeclaration
    {
        public RsLoadData(double mass, Vector3 centerOfGravity, Quaternion axesOfMoment, Vector3 inertia) : base("loaddata")
        {
            Mass = mass;
            CenterOfGravity = centerOfGravity;
            AxesOfMoment = axesOfMoment;
            Inertia = inertia;
        }

        public double Mass { get; set; }
        public Vector3 CenterOfGravity { get; set; }
        public Quaternion AxesOfMoment { get; set; }
        public Vector3 Inertia { get; set; }

        internal override string RapidValue =>
            "[" + RapidText.Num(Mass) + "," + RapidText.Pos(CenterOfGravity) + "," + RapidText.Orient(AxesOfMoment) + ","
            + RapidText.Num(Inertia.x) + "," + RapidText.Num(Inertia.y) + "," + RapidText.Num(Inertia.z) + "]";
    }
}
