// Stand-in for the robot controller's PC API: handler of a RAPID execution status change.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public delegate void ExecutionStatusChangedEventHandler(object sender, ExecutionStatusChangedEventArgs e);
}
