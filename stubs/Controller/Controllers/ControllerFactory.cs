// Stand-in for the robot controller's PC API: connects to a controller that the scanner found.
namespace ABB.Robotics.Controllers
{
    public static class ControllerFactory
    {
        public static Controller CreateFrom(ControllerInfo info)
        {
            return new Controller();
        }
    }
}
