// Stand-in for the teach pendant's list of its own standard views.
namespace ABB.Robotics.Tps.Taf
{
    public enum FpStandardView
    {
        RapidEditor
    }
}
