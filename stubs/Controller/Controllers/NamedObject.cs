// Stand-in for the robot controller's PC API: an object of the controller known by its name.
namespace ABB.Robotics.Controllers
{
    public abstract class NamedObject
    {
        public abstract string Name { get; }
    }
}
