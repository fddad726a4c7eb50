// Stand-in for the teach pendant's drop-down list: a WinForms combo box.
using System.Windows.Forms;

namespace ABB.Robotics.Tps.Windows.Forms
{
    public class ComboBox : System.Windows.Forms.ComboBox
    {
        public BorderStyle BorderStyle { get; set; }
    }
}
