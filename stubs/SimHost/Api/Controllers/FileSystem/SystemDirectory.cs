// Stand-in for the simulation host: the folder of a virtual controller's system, shared with the controller stand-in.
using System.IO;

namespace ABB.Robotics.RobotStudio.Controllers.FileSystem
{
    public static class SystemDirectory
    {
        /// <summary>The variable through which the controller stand-in finds its system folder.</summary>
        public const string Variable = "RC_SYSTEM_DIR";

        /// <summary>Resolves the folder against the station file's folder and makes it the controller stand-in's system.</summary>
        public static string Open(string baseDirectory, string systemPath)
        {
            string dir = Path.GetFullPath(Path.Combine(baseDirectory, systemPath));
            System.Environment.SetEnvironmentVariable(Variable, dir);
            return dir;
        }
    }
}
