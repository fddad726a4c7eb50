// Stand-in for the teach pendant's vertical alignment of a group box.
namespace ABB.Robotics.Tps.Windows.Forms
{
    public enum VerAlign
    {
        Top,
        Center,
        Middle,
        ABB_Center
    }
}
