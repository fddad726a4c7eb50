// Stand-in for the simulation host: a separator line between command-bar items.
using System.Windows.Forms;

namespace ABB.Robotics.RobotStudio.Environment
{
    public class CommandBarSeparator : CommandBarControl
    {
        public CommandBarSeparator() : base(string.Empty, string.Empty) { }

        public override ToolStripItem CreateItem() => new ToolStripSeparator { Tag = this };
    }
}
