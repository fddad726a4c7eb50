// Stand-in for the simulation host: the user coordinate system as a reference frame.
namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    public class UcsRefCoordSys : RefCoordSysItem
    {
        public UcsRefCoordSys() : base("UCS") { }
        public UcsRefCoordSys(string text) : base(text) { }
    }
}
