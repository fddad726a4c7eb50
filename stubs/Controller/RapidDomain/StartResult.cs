// Stand-in for the robot controller's PC API: outcome of starting RAPID or calling a routine.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public enum StartResult
    {
        Ok,
        NotMoveCompleted,
        IllegalWhenMotorsOn,
        Error
    }
}
