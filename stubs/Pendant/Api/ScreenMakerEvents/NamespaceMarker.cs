// Stand-in for the screen builder's events namespace: the callers import it but use none of its types.
namespace ABB.Robotics.ScreenMaker.Events
{
    internal static class NamespaceMarker
    {
    }
}
