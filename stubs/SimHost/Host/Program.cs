// Stand-in for the simulation host: the program. Usage: SimHost.exe <station file> [--exit]
using System;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;

namespace SimHost
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: SimHost.exe <station file> [--exit]");
                return 2;
            }
            bool exitAfterStart = Array.IndexOf(args, "--exit") > 0;
            Application.EnableVisualStyles();
            // Every log message also goes to the console.
            Logger.MessageAdded += (s, m) => Console.WriteLine(m.ToString());

            var start = new HostStart();
            try
            {
                start.Run(args[0]);
            }
            catch (Exception ex)
            {
                Logger.AddMessage(new LogMessage("Start failed: " + ex, "SimHost", LogMessageSeverity.Error));
                if (exitAfterStart) return 1;
            }

            HostMainWindow window = UIEnvironment.MainWindow;
            if (exitAfterStart)
            {
                window.Shown += (s, e) => window.BeginInvoke(new Action(window.Close));
            }
            Application.Run(window);
            return start.AddIn == null ? 1 : 0;
        }
    }
}
