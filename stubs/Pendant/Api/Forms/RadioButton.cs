// Stand-in for the teach pendant's radio button: a WinForms radio button.
namespace ABB.Robotics.Tps.Windows.Forms
{
    public class RadioButton : System.Windows.Forms.RadioButton
    {
    }
}
