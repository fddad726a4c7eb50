// Stand-in for the teach pendant's frame line styles of a group box.
namespace ABB.Robotics.Tps.Windows.Forms
{
    public enum LineStyle
    {
        Flat,
        ABB_Group,
        Engraved,
        FourSides,
        Line1,
        Rectangle
    }
}
