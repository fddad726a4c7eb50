// Stand-in for the robot controller's PC API: the callers import this namespace but use none of its types.
namespace ABB.Robotics.Controllers.PC.Files
{
    internal static class NamespaceMarker
    {
    }
}
