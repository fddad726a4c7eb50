using System;
using System.IO;
using System.Reflection;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.RapidDomain;
using Xunit;

namespace Tests.Views
{
    /// <summary>
    /// The views' tests work on a fresh copy of the sample controller system and run alone, as the
    /// controller folder is a process-wide setting and the views keep static controller handles.
    /// </summary>
    [CollectionDefinition("Views", DisableParallelization = true)]
    public class ViewsCollection : ICollectionFixture<ViewsFixture>
    {
    }

    public class ViewsFixture : IDisposable
    {
        private readonly string _before = Environment.GetEnvironmentVariable("RC_SYSTEM_DIR");

        public ViewsFixture()
        {
            Environment.SetEnvironmentVariable("MONO_IOMAP", "all");
            Reset();
        }

        /// <summary>Points the controller at a new copy of the sample system and drops cached handles.</summary>
        public static void Reset(string calibDataFrom = null, string calibDataTo = null)
        {
            string sample = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Controller).Assembly.CodeBase).LocalPath), "SampleSystem");
            string dir = Path.Combine(Path.GetTempPath(), "views_rc_" + Guid.NewGuid().ToString("N"));
            Copy(sample, dir);
            if (calibDataFrom != null)
            {
                string mod = Path.Combine(dir, "RAPID", "T_ROB1", "CalibData.mod");
                File.WriteAllText(mod, File.ReadAllText(mod).Replace(calibDataFrom, calibDataTo));
            }
            Environment.SetEnvironmentVariable("RC_SYSTEM_DIR", dir);
            TpsView_Calibration.SDKWrapper.Destroy();
            TpsView_Calibration.FileSysHandle.Dispose();
            TpsView_Calibration.CalibrationHelper.Dispose();
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from))
                File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from))
                Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }

        public static RapidData Data(string module, string name)
        {
            return new Controller().Rapid.GetTask("T_ROB1").GetRapidData(module, name);
        }

        public static void Set(string module, string name, string literal)
        {
            RapidData data = Data(module, name);
            IRapidData value = data.Value;
            value.FillFromString(literal);
            data.Value = value;
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>Presses the view's command bar item of that field (an enabled one, on screen).</summary>
        public static void Click(object o, string button)
        {
            PathView.PathViewTests.Press((System.Windows.Forms.Control)o, button);
        }

        public void Dispose()
        {
            TpsView_Calibration.SDKWrapper.Destroy();
            Environment.SetEnvironmentVariable("RC_SYSTEM_DIR", _before);
        }
    }
}
