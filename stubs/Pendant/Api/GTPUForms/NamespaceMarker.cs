// Stand-in for the teach pendant's GTPU forms namespace: the views import it but use none of its types.
namespace ABB.Robotics.GTPU.Windows.Forms
{
    internal static class NamespaceMarker
    {
    }
}
