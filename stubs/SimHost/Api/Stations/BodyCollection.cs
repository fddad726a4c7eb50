// Stand-in for the simulation host's station model: the bodies of a part.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class BodyCollection : ProjectObjectCollection<Body>
    {
        public BodyCollection(ProjectObject owner) : base(owner) { }
    }
}
