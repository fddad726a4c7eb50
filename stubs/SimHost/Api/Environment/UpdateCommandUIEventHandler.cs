// Stand-in for the simulation host: handler that sets a command's state.
namespace ABB.Robotics.RobotStudio.Environment
{
    public delegate void UpdateCommandUIEventHandler(object sender, UpdateCommandUIEventArgs e);
}
