// Stand-in for the teach pendant program: opens the view wrapper named on the command line.
using System;
using System.Windows.Forms;
using ABB.Robotics.Tps.Taf;

namespace PendantHost
{
    internal static class Program
    {
        /// <summary>
        /// Usage: PendantHost.exe wrapper-assembly-file wrapper-type-name [launch-context]
        /// e.g. PendantHost.exe TpsViewLaserEqu.gtpu.dll ABB.Robotics.SDK.Views.MainScreen
        /// The launch context, as the controller hands it when a RAPID program opens the view, is
        /// the view's install data and then its new context.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: PendantHost.exe <wrapper assembly file> <wrapper type name> [<launch context>]");
                return 2;
            }
            Application.EnableVisualStyles();
            PendantWindow window = new PendantWindow();
            object cookie;
            object context = args.Length > 2 ? args[2] : null;
            if (!window.LaunchView(args[0], args[1], context, false, out cookie))
            {
                Console.Error.WriteLine("cannot open " + args[1] + " from " + args[0]);
                return 1;
            }
            if (context != null)
                (cookie as ITpsViewContext)?.NewContext(context);
            Application.Run(window);
            return 0;
        }
    }
}
