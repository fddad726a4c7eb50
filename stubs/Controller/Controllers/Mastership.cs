// Stand-in for the robot controller's PC API: write access to the controller, held by one connection at a time until disposed.
using System;

namespace ABB.Robotics.Controllers
{
    public sealed class Mastership : IDisposable
    {
        private readonly Controller _controller;
        private bool _released;

        private Mastership(Controller controller)
        {
            _controller = controller;
        }

        /// <summary>Requests may nest on one connection; another connection's request fails while it is held.</summary>
        public static Mastership Request(Controller controller)
        {
            ControllerSystem system = controller.Sys;
            lock (system)
            {
                if (system.Master != null && system.Master != controller)
                {
                    throw new GeneralException("Mastership is held by another client");
                }
                system.Master = controller;
                system.MasterCount++;
            }
            return new Mastership(controller);
        }

        public void Release()
        {
            ControllerSystem system = _controller.Sys;
            lock (system)
            {
                if (_released)
                {
                    return;
                }
                _released = true;
                if (--system.MasterCount == 0)
                {
                    system.Master = null;
                }
            }
        }

        public void Dispose()
        {
            Release();
        }
    }
}
