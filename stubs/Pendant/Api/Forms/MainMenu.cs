// Stand-in for the teach pendant's command bar at the foot of a view; it shows only when it holds items.
using System.Windows.Forms;

namespace ABB.Robotics.Tps.Windows.Forms
{
    public class MainMenu : FlowLayoutPanel
    {
        public MainMenu()
        {
            Dock = DockStyle.Bottom;
            Height = 44;
            Visible = false;
        }

        public ControlCollection MenuItems
        {
            get { return Controls; }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.Height = 38;
            // Five 128-wide items fill the 640-wide bar exactly, so items sit without margins.
            e.Control.Margin = Padding.Empty;
            Visible = true;
        }
    }
}
