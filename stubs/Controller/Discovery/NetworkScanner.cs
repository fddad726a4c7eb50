// Stand-in for the robot controller's PC API: finds controllers; here the one stand-in controller, a virtual one.
namespace ABB.Robotics.Controllers.Discovery
{
    public class NetworkScanner
    {
        private ControllerInfo[] _found = new ControllerInfo[0];

        public void Scan()
        {
            _found = new ControllerInfo[] { new ControllerInfo(ControllerSystem.SystemDir) };
        }

        public ControllerInfo[] GetControllers(NetworkScannerSearchCriterias criteria)
        {
            return criteria == NetworkScannerSearchCriterias.Real ? new ControllerInfo[0] : _found;
        }
    }
}
