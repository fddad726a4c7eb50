// Stand-in for the robot controller's PC API: program or system module.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public enum ModuleType
    {
        Program,
        System
    }
}
