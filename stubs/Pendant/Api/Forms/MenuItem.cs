// Stand-in for the teach pendant's command bar item: a button on the bar.
using System.Drawing;

namespace ABB.Robotics.Tps.Windows.Forms
{
    public class MenuItem : System.Windows.Forms.Button
    {
        public bool Checked { get; set; }

        public bool DockToRight { get; set; }

        public Image ImageSelected { get; set; }

        public int Index { get; set; }

        public bool Pressed { get; set; }

        public bool Toggle { get; set; }
    }
}
