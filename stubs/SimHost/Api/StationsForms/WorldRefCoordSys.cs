// Stand-in for the simulation host: the world frame as a reference frame.
namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    public class WorldRefCoordSys : RefCoordSysItem
    {
        public WorldRefCoordSys() : base("World") { }
        public WorldRefCoordSys(string text) : base(text) { }
    }
}
