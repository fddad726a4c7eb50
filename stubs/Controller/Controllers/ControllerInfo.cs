// Stand-in for the robot controller's PC API: a controller found by the network scanner.
using System.IO;

namespace ABB.Robotics.Controllers
{
    public class ControllerInfo
    {
        private readonly DirectoryInfo _baseDirectory;

        internal ControllerInfo(string baseDirectory)
        {
            _baseDirectory = new DirectoryInfo(baseDirectory);
        }

        /// <summary>The system folder of a virtual controller.</summary>
        public DirectoryInfo BaseDirectory
        {
            get { return _baseDirectory; }
        }
    }
}
