// Stand-in for the teach pendant's assembly loader: loads an assembly from the views' folder.
using System;
using System.IO;
using System.Reflection;

namespace ABB.Robotics.Taf.Base
{
    public static class TafAssembly
    {
        public static Assembly Load(string fileName)
        {
            string folder = Path.GetDirectoryName(new Uri(typeof(TafAssembly).Assembly.CodeBase).LocalPath);
            return Assembly.LoadFrom(Path.Combine(folder, fileName));
        }
    }
}
