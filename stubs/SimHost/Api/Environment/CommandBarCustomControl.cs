// Stand-in for the simulation host: a WinForms control placed in a command bar.
using System.Windows.Forms;

namespace ABB.Robotics.RobotStudio.Environment
{
    public class CommandBarCustomControl : CommandBarControl
    {
        public CommandBarCustomControl(string id, Control control) : base(id, string.Empty)
        {
            Control = control;
        }

        public Control Control { get; }

        public override ToolStripItem CreateItem() => new ToolStripControlHost(Control) { Tag = this, Name = Id, ToolTipText = HelpText };
    }
}
