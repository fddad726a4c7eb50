// Stand-in for the simulation host: handler of a selection change.
namespace ABB.Robotics.RobotStudio
{
    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);
}
