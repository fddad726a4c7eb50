// Stand-in for the robot controller's PC API: whether RAPID is running.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public enum ExecutionStatus
    {
        Unknown,
        Ready,
        Stopped,
        Running
    }
}
