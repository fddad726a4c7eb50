// Stand-in for the robot controller's PC API: the kind of a RAPID task.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public enum TaskType
    {
        Normal,
        Static,
        SemiStatic
    }
}
