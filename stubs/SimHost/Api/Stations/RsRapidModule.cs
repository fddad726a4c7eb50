// Stand-in for the simulation host's station model: a RAPID module of a task.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsRapidModule : ProjectObject
    {
    }
}
