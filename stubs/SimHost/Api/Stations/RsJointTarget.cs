// Stand-in for the simulation host's station model: a jointtarget declaration: robot and external axis values.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsJointTarget : RsDataDeclaration
    {
        RobotAxisValues robotAxes = new RobotAxisValues();
        ExternalAxisValues externalAxes = new ExternalAxisValues();

        public RsJointTarget() : base("jointtarget") { }

        /// <summary>The robot axes; in radians when inSiUnit, else degrees.</summary>
        public RobotAxisValues GetRobotAxes(bool inSiUnit) => JointUnits.Robot(robotAxes, inSiUnit, false);
        public void SetRobotAxes(RobotAxisValues values, bool inSiUnit) { robotAxes = JointUnits.Robot(values, inSiUnit, true); }
        public ExternalAxisValues GetExternalAxes(bool inSiUnit) => JointUnits.External(externalAxes, inSiUnit, false);
        public void SetExternalAxes(ExternalAxisValues values, bool inSiUnit) { externalAxes = JointUnits.External(values, inSiUnit, true); }

        internal override string RapidValue =>
            "[" + RapidText.Degrees(robotAxes.GetAxisValues()) + "," + RapidText.ExtAxes(GetExternalAxes(false)) + "]";
    }
}
