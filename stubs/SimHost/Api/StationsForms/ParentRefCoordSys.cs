// Stand-in for the simulation host: the parent (work object) frame as a reference frame.
namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    public class ParentRefCoordSys : RefCoordSysItem
    {
        public ParentRefCoordSys() : base("Parent") { }
        public ParentRefCoordSys(string text) : base(text) { }
    }
}
