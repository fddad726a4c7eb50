// Stand-in for the simulation host's station model: a robtarget declaration: a TCP pose relative to its work object, a configuration and external axes.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsRobTarget : RsDataDeclaration
    {
        ExternalAxisValues externalAxes = new ExternalAxisValues();

        public RsRobTarget() : base("robtarget")
        {
            Frame = new Transform(null);
        }

        /// <summary>The pose relative to the work object's object frame.</summary>
        public Transform Frame { get; }
        public ConfigurationData ConfigurationData { get; set; } = new ConfigurationData();
        public ConfigurationStatus ConfigurationStatus { get; set; } = ConfigurationStatus.Uninitialized;

        /// <summary>The external axes; in radians/metres when inSiUnit, else degrees/millimetres as RAPID shows them.</summary>
        public ExternalAxisValues GetExternalAxes(bool inSiUnit) => JointUnits.External(externalAxes, inSiUnit, false);
        public void SetExternalAxes(ExternalAxisValues values, bool inSiUnit) { externalAxes = JointUnits.External(values, inSiUnit, true); }

        internal override string RapidValue
        {
            get
            {
                ConfigurationData c = ConfigurationData;
                return "[" + RapidText.Pos(Frame.Matrix.Translation) + "," + RapidText.Orient(Frame.Matrix.Quaternion) + ",["
                    + c.Cf1 + "," + c.Cf4 + "," + c.Cf6 + "," + c.Cfx + "]," + RapidText.ExtAxes(GetExternalAxes(false)) + "]";
            }
        }
    }
}
