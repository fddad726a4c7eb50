// Stand-in for the teach pendant program: opens the view wrapper named on the command line.
using System;
using System.Windows.Forms;

namespace PendantHost
{
    internal static class Program
    {
        /// <summary>
        /// Usage: PendantHost.exe wrapper-assembly-file wrapper-type-name
        /// e.g. PendantHost.exe TpsViewLaserEqu.gtpu.dll ABB.Robotics.SDK.Views.MainScreen
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: PendantHost.exe <wrapper assembly file> <wrapper type name>");
                return 2;
            }
            Application.EnableVisualStyles();
            PendantWindow window = new PendantWindow();
            object cookie;
            if (!window.LaunchView(args[0], args[1], null, false, out cookie))
            {
                Console.Error.WriteLine("cannot open " + args[1] + " from " + args[0]);
                return 1;
            }
            Application.Run(window);
            return 0;
        }
    }
}
