// Stand-in for the teach pendant's GTPU namespace: the views import it but use none of its types.
namespace ABB.Robotics.GTPU
{
    internal static class NamespaceMarker
    {
    }
}
