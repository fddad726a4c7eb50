// Stand-in for the teach pendant's text alignment of a button.
namespace ABB.Robotics.Tps.Windows.Forms
{
    public enum ContentAlignmentABB
    {
        TopLeft,
        MiddleLeft,
        MiddleCenter,
        ABB_TopLeft
    }
}
