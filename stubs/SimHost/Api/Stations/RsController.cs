// Stand-in for the simulation host's station model: the base of a controller in the station.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsController : ProjectObject
    {
        public RsController() { Tasks = new ProjectObjectCollection<RsTask>(this); }

        public ProjectObjectCollection<RsTask> Tasks { get; }
    }
}
