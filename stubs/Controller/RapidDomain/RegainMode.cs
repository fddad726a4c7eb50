// Stand-in for the robot controller's PC API: how the robot regains its path on start.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public enum RegainMode
    {
        Regain,
        Clear,
        Continue,
        UserConfirm
    }
}
