// Stand-in for the robot controller's PC API: how RAPID execution is stopped.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public enum StopMode
    {
        Cycle,
        Instruction,
        Immediate
    }
}
