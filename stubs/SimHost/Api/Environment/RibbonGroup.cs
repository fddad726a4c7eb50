// Stand-in for the simulation host: a group of commands on a ribbon tab.
namespace ABB.Robotics.RobotStudio.Environment
{
    public class RibbonGroup
    {
        public RibbonGroup(string id, string caption)
        {
            Id = id;
            Caption = caption;
        }

        public string Id { get; }
        public string Caption { get; set; }
        public CommandBarControlCollection Controls { get; } = new CommandBarControlCollection();
    }
}
