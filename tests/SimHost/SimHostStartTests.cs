/*
 * Copies each sample station and its controller system into a temporary folder of its own, opens
 * the station through HostStart, then loads the add-in assembly from the test's output folder. The
 * test then checks that the add-in can activate but is not yet activated, that a warning was
 * logged by the load, and that the ribbon tabs and windows counted before the load are unchanged.
 */
using System;
using System.IO;
using System.Linq;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using Xunit;
using HostStart = SimHost.HostStart;

namespace Tests.SimHost
{
    /// <summary>Job S1: the simulation host program opens each sample station and starts the add-in.</summary>
    public class SimHostStartTests
    {
        // A copy of the sample station and its controller system, as the controller writes into its system folder.
        static string CopySampleStation(string station, string system)
        {
            // CodeBase is a URI, so it goes through Uri.LocalPath to give the folder of the built
            // assembly, where the sample station and system are found.
            string output = Path.GetDirectoryName(new Uri(typeof(HostStart).Assembly.CodeBase).LocalPath);
            string dir = Path.Combine(Path.GetTempPath(), "simhost_tests_" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(Path.Combine(output, system), "*", SearchOption.AllDirectories))
            {
                // Strips the source system folder plus one separator, so
                // output/SampleSystem/RAPID/a.mod lands at dir/SampleSystem/RAPID/a.mod.
                string target = Path.Combine(dir, system, file.Substring(Path.Combine(output, system).Length + 1));
                // File.Copy does not create folders, so each file's parent is made first.
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            File.Copy(Path.Combine(output, station + ".xml"), Path.Combine(dir, station + ".xml"));
            return Path.Combine(dir, station + ".xml");
        }

        [Theory]
        [InlineData("SampleStation", "SampleSystem")]
        [InlineData("SampleStation2", "SampleSystem2")]
        public void Start_AddInLoads_CanActivate_ActivationStopsAtLicenceCheck(string sample, string system)
        {
            var start = new HostStart();
            HostStart.CreateWindows();
            string station = CopySampleStation(sample, system);
            start.OpenStation(station);
            // Counts are taken before the load so the assertions below see only what loading
            // added.
            int tabs = UIEnvironment.RibbonTabs.Count, windows = UIEnvironment.Windows.Count, logged = Logger.Messages.Count;

            start.LoadAddIn(Path.Combine(Path.GetDirectoryName(new Uri(typeof(HostStart).Assembly.CodeBase).LocalPath), HostStart.AddInAssembly));

            Assert.Equal("ProcessPac.MainClass", start.AddIn.GetType().FullName);
            Assert.True(start.CanActivate, start.CanActivateReason);
            Assert.False(start.Activated);
            // Only messages logged after the snapshot are searched.
            Assert.Contains(Logger.Messages.Skip(logged), m => m.Severity == LogMessageSeverity.Warning && m.Text.EndsWith("Cutting_PowerPac 5.14"));
            // Refused before anything is built: no ribbon tab, no tool window.
            Assert.Equal(tabs, UIEnvironment.RibbonTabs.Count);
            Assert.Equal(windows, UIEnvironment.Windows.Count);
            // The folder is removed only when every assertion above has passed.
            Directory.Delete(Path.GetDirectoryName(station), true);
        }
    }
}
