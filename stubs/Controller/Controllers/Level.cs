// Stand-in for the robot controller's PC API: the controller's run level.
namespace ABB.Robotics.Controllers
{
    public enum Level
    {
        Auto
    }
}
