// Stand-in for the robot controller's PC API: whether a task is started.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public enum ExecutionState
    {
        Stopped,
        Started
    }
}
