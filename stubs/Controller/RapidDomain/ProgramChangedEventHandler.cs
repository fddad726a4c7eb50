// Stand-in for the robot controller's PC API: handler of a task's program change.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public delegate void ProgramChangedEventHandler(object sender, ProgramChangedEventArgs e);
}
