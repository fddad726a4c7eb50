// Stand-in for the simulation host's station model: what happened between two objects of a collision set.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum CollisionEvent
    {
        CollisionStarted, CollisionEnded, NearMissStarted, NearMissEnded
    }
}
