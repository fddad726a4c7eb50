// Stand-in for the simulation host: a bar of command items (toolbar or quick-access bar).
namespace ABB.Robotics.RobotStudio.Environment
{
    public class CommandBar
    {
        public CommandBarControlCollection Controls { get; } = new CommandBarControlCollection();
    }
}
