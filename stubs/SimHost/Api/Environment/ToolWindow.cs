// Stand-in for the simulation host: a tool window, docked at a side of the main window.
using System.Windows.Forms;

namespace ABB.Robotics.RobotStudio.Environment
{
    public class ToolWindow : Window
    {
        public ToolWindow(string id, Control control, string caption) : base(id, control, caption) { }
    }
}
