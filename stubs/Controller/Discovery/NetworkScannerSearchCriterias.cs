// Stand-in for the robot controller's PC API: which controllers a scan returns.
namespace ABB.Robotics.Controllers.Discovery
{
    public enum NetworkScannerSearchCriterias
    {
        All,
        Real,
        Virtual
    }
}
