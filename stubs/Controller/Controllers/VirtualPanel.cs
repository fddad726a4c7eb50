// Stand-in for the robot controller's PC API: the virtual controller's operator panel (mode switch).
using System;

namespace ABB.Robotics.Controllers
{
    public sealed class VirtualPanel : IDisposable
    {
        private readonly Controller _controller;

        private VirtualPanel(Controller controller)
        {
            _controller = controller;
        }

        public static VirtualPanel Attach(Controller controller)
        {
            return new VirtualPanel(controller);
        }

        public void ChangeMode(ControllerOperatingMode mode)
        {
            _controller.Sys.OperatingMode = mode;
        }

        public void Dispose()
        {
        }
    }
}
