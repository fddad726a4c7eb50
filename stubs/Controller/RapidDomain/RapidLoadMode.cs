// Stand-in for the robot controller's PC API: whether a loaded module or program may replace one of the same name.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public enum RapidLoadMode
    {
        Add,
        Replace
    }
}
