// Stand-in for the teach pendant's group box: a WinForms group box whose caption is its Title.
using System.Drawing;

namespace ABB.Robotics.Tps.Windows.Forms
{
    public class GroupBox : System.Windows.Forms.GroupBox
    {
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public bool AutoScroll { get; set; }

        public Size AutoScrollMargin { get; set; }

        public HorAlign HorizontalAlign { get; set; }

        public VerAlign VerticalAlign { get; set; }

        public LineStyle LineStyle { get; set; }
    }
}
