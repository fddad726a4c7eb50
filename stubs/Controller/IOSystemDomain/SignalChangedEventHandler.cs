// Stand-in for the robot controller's PC API: handler of an IO signal change.
namespace ABB.Robotics.Controllers.IOSystemDomain
{
    public delegate void SignalChangedEventHandler(object sender, SignalChangedEventArgs e);
}
