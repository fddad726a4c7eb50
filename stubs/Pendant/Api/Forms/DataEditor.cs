// Stand-in for the teach pendant's data value field: a text field.
namespace ABB.Robotics.Tps.Windows.Forms
{
    public class DataEditor : TextBox
    {
    }
}
