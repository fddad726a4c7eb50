// Stand-in for the simulation host's station model: a wobjdata declaration: a user frame and an object frame on it.
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsWorkObject : RsDataDeclaration, IAttachableChild
    {
        public RsWorkObject() : base("wobjdata")
        {
            UserFrame = new Transform(null);
            ObjectFrame = new Transform(() => UserFrame.GlobalMatrix);
        }

        public Transform UserFrame { get; }
        public Transform ObjectFrame { get; }
        public bool RobotHold { get; set; }
        public bool UserFrameProgrammed { get; set; } = true;
        public string UserFrameMechanicalUnit { get; set; } = "";
        /// <summary>The size the frame is drawn with (metres).</summary>
        public double FrameSize { get; set; } = 0.1;

        public ProjectObject Copy()
        {
            RsWorkObject w = new RsWorkObject { Name = Name, ModuleName = ModuleName, StorageType = StorageType, RobotHold = RobotHold, UserFrameProgrammed = UserFrameProgrammed, UserFrameMechanicalUnit = UserFrameMechanicalUnit };
            w.UserFrame.Matrix = UserFrame.Matrix;
            w.ObjectFrame.Matrix = ObjectFrame.Matrix;
            return w;
        }

        internal override string RapidValue =>
            "[" + (RobotHold ? "TRUE" : "FALSE") + "," + (UserFrameProgrammed ? "TRUE" : "FALSE") + ",\"" + UserFrameMechanicalUnit + "\","
            + RapidText.Pose(UserFrame.Matrix) + "," + RapidText.Pose(ObjectFrame.Matrix) + "]";
    }
}
