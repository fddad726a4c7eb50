// Stand-in for the robot controller's PC API: the controller's operating mode.
namespace ABB.Robotics.Controllers
{
    public enum ControllerOperatingMode
    {
        Init,
        Auto,
        ManualR,
        ManualReduced,
        ManualFull,
        AutoChange,
        ManualFullChange,
        NotApplicable
    }
}
