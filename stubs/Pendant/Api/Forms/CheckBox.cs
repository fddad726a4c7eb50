// Stand-in for the teach pendant's check box: a WinForms check box.
namespace ABB.Robotics.Tps.Windows.Forms
{
    public class CheckBox : System.Windows.Forms.CheckBox
    {
    }
}
