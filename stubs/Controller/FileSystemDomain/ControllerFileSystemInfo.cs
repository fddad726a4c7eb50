// Stand-in for the robot controller's PC API: a file or directory on the controller.
namespace ABB.Robotics.Controllers.FileSystemDomain
{
    public class ControllerFileSystemInfo
    {
        private readonly string _name;
        private readonly string _fullName;

        internal ControllerFileSystemInfo(string name, string fullName)
        {
            _name = name;
            _fullName = fullName;
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>The extension with its dot, e.g. ".mod".</summary>
        public string Extension
        {
            get { return System.IO.Path.GetExtension(_name); }
        }

        public string FullName
        {
            get { return _fullName; }
        }
    }
}
