// Stand-in for the teach pendant's label: a WinForms label whose text is its Title.
using System.Drawing;

namespace ABB.Robotics.Tps.Windows.Forms
{
    public class TpsLabel : System.Windows.Forms.Label
    {
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public bool Multiline { get; set; }

        public ContentAlignment TextAlignment
        {
            get { return TextAlign; }
            set { TextAlign = value; }
        }
    }
}
