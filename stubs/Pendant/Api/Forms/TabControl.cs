// Stand-in for the teach pendant's tab control: a WinForms tab control.
using System.Windows.Forms;

namespace ABB.Robotics.Tps.Windows.Forms
{
    public class TabControl : System.Windows.Forms.TabControl
    {
        public BorderStyle BorderStyle { get; set; }

        public void RemoveTabPage(int index)
        {
            TabPages.RemoveAt(index);
        }
    }
}
