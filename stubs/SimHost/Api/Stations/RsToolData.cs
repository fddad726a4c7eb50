// Stand-in for the simulation host's station model: a tooldata declaration: the TCP frame on the robot's flange (or fixed in the world).
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsToolData : RsDataDeclaration
    {
        public RsToolData() : base("tooldata")
        {
            Frame = new Transform(() => RobotHold && Mechanism != null ? Mechanism.FlangeGlobalMatrix : Math.Matrix4.Identity);
        }

        /// <summary>The TCP relative to the flange (robot-held) or to the world (stationary).</summary>
        public Transform Frame { get; }
        public bool RobotHold { get; set; } = true;
        public RsLoadData LoadData { get; set; } = new RsLoadData(1, new Math.Vector3(0, 0, 0.001), Math.Quaternion.Identity, new Math.Vector3(0, 0, 0));

        /// <summary>The robot whose flange holds the tool.</summary>
        internal Mechanism Mechanism => (Parent as RsTask)?.Mechanism;

        internal override string RapidValue =>
            "[" + (RobotHold ? "TRUE" : "FALSE") + "," + RapidText.Pose(Frame.Matrix) + "," + LoadData.RapidValue + "]";
    }
}
