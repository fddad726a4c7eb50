// Stand-in for the robot controller's PC API: what kind of program change happened.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public enum ProgramChangeType
    {
        Changed
    }
}
