// Stand-in for the simulation host's station model: the result of a collision check between two objects.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum CollisionType
    {
        None, NearMiss, Collision
    }
}
