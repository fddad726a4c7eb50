// Stand-in for the simulation host: the state of its simulator.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum SimulationState
    {
        Stopped,
        Running,
        Paused,
        StoppedAtTime
    }
}
