// Stand-in for the teach pendant's horizontal title alignment of a group box.
namespace ABB.Robotics.Tps.Windows.Forms
{
    public enum HorAlign
    {
        Left,
        ABB_Left
    }
}
