// Stand-in for the simulation host's station model: the state of a virtual controller.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum SystemState
    {
        Unknown, Starting, Motoroff, Motoron, Stopped
    }
}
