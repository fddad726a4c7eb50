// Stand-in for the teach pendant's view services namespace: the callers import it but use none of its types.
namespace ABB.Robotics.Tps.Taf.Services
{
    internal static class NamespaceMarker
    {
    }
}
