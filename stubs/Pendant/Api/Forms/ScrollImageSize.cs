// Stand-in for the teach pendant's list scroll button sizes.
namespace ABB.Robotics.Tps.Windows.Forms
{
    public enum ScrollImageSize
    {
        Small,
        Medium,
        Large,
        Cell,
        Width23
    }
}
