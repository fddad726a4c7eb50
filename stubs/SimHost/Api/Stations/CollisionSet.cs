// Stand-in for the simulation host's station model: two groups of objects checked against each other.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class CollisionSet : ProjectObject
    {
        public CollisionObjectCollection FirstGroup { get; } = new CollisionObjectCollection();
        public CollisionObjectCollection SecondGroup { get; } = new CollisionObjectCollection();
        public double NearMissDistance { get; set; }
    }
}
