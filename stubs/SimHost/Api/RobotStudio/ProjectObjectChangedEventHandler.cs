// Stand-in for the simulation host's station model: the handler of ProjectObject.ProjectObjectChanged.
namespace ABB.Robotics.RobotStudio
{
    public delegate void ProjectObjectChangedEventHandler(object sender, ProjectObjectChangedEventArgs e);
}
