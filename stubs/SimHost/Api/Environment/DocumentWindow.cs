// Stand-in for the simulation host: a document window, shown in the main window's document area.
using System.Windows.Forms;

namespace ABB.Robotics.RobotStudio.Environment
{
    public class DocumentWindow : Window
    {
        public DocumentWindow(string id, Control control, string caption) : base(id, control, caption) { }
    }
}
