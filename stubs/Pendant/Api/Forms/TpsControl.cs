// Stand-in for the teach pendant's control base.
using System.Windows.Forms;

namespace ABB.Robotics.Tps.Windows.Forms
{
    public class TpsControl : UserControl
    {
    }
}
