// Stand-in for the simulation host: a local frame (robot base, target) as a reference frame.
namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    public class LocalRefCoordSys : RefCoordSysItem
    {
        public LocalRefCoordSys() : base("Local") { }
        public LocalRefCoordSys(string text) : base(text) { }
    }
}
