// Stand-in for the robot controller's PC API: the one controller's state, kept in a system folder on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using ABB.Robotics.Controllers.ConfigurationDomain;
using ABB.Robotics.Controllers.IOSystemDomain;
using ABB.Robotics.Controllers.MotionDomain;
using ABB.Robotics.Controllers.RapidDomain;

namespace ABB.Robotics.Controllers
{
    /// <summary>
    /// The system folder is named by the RC_SYSTEM_DIR environment variable; without it, the
    /// SampleSystem folder beside this assembly is used. It holds HOME/ (the controller's HOME),
    /// RAPID/&lt;task&gt;/*.mod (modules loaded at start), config.cfg (configuration database),
    /// signals.cfg (IO signals) and controller.cfg (name, operating mode, mechanical units).
    /// Every Controller object shares this one state, so a change made through one is seen by all.
    /// </summary>
    internal sealed class ControllerSystem
    {
        public const string DirVariable = "RC_SYSTEM_DIR";
        private static ControllerSystem _current;
        private static readonly object _lock = new object();

        public readonly string Dir;
        public readonly string HomeDir;
        public readonly string TempDir;
        public readonly ConfigStore Config;
        public readonly Dictionary<string, string> Settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly List<Task> Tasks = new List<Task>();
        public readonly List<MechanicalUnit> Units = new List<MechanicalUnit>();
        public readonly IOSystem IO;
        public ExecutionStatus ExecutionStatus = ExecutionStatus.Stopped;
        public ControllerOperatingMode OperatingMode = ControllerOperatingMode.ManualReduced;
        public Controller Master;
        public int MasterCount;

        public static ControllerSystem Current
        {
            get
            {
                lock (_lock)
                {
                    string dir = SystemDir;
                    if (_current == null || !string.Equals(_current.Dir, dir, StringComparison.Ordinal))
                    {
                        _current = new ControllerSystem(dir);
                    }
                    return _current;
                }
            }
        }

        public static string SystemDir
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable(DirVariable);
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ControllerSystem).Assembly.CodeBase).LocalPath), "SampleSystem");
                }
                return Path.GetFullPath(dir);
            }
        }

        private ControllerSystem(string dir)
        {
            Dir = dir;
            HomeDir = Path.Combine(dir, "HOME");
            Directory.CreateDirectory(HomeDir);
            TempDir = Path.Combine(Path.GetTempPath(), "rc_standin_temp");
            Directory.CreateDirectory(TempDir);
            Config = new ConfigStore(Path.Combine(dir, "config.cfg"));
            ReadSettings(Path.Combine(dir, "controller.cfg"));
            string mode;
            if (Settings.TryGetValue("OperatingMode", out mode))
            {
                OperatingMode = (ControllerOperatingMode)Enum.Parse(typeof(ControllerOperatingMode), mode, true);
            }
            string rapidDir = Path.Combine(dir, "RAPID");
            if (Directory.Exists(rapidDir))
            {
                string[] taskDirs = Directory.GetDirectories(rapidDir);
                Array.Sort(taskDirs, StringComparer.Ordinal);
                foreach (string taskDir in taskDirs)
                {
                    Tasks.Add(new Task(this, Path.GetFileName(taskDir), taskDir));
                }
            }
            foreach (KeyValuePair<string, string> setting in Settings)
            {
                // "Unit.ROB_1 = T_ROB1" ties a mechanical unit to the task that moves it.
                if (setting.Key.StartsWith("Unit.", StringComparison.OrdinalIgnoreCase))
                {
                    Units.Add(new MechanicalUnit(this, setting.Key.Substring(5), setting.Value.Trim()));
                }
            }
            IO = new IOSystem(Path.Combine(dir, "signals.cfg"));
        }

        public string Name
        {
            get
            {
                string name;
                return Settings.TryGetValue("Name", out name) ? name : Path.GetFileName(Dir);
            }
        }

        private void ReadSettings(string file)
        {
            if (!File.Exists(file))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string l = line.Trim();
                int eq = l.IndexOf('=');
                if (l.Length == 0 || l.StartsWith("#") || eq < 0)
                {
                    continue;
                }
                Settings[l.Substring(0, eq).Trim()] = l.Substring(eq + 1).Trim();
            }
        }

        public Task FindTask(string name)
        {
            foreach (Task t in Tasks)
            {
                if (string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return t;
                }
            }
            return null;
        }

        public event ExecutionStatusChangedEventHandler ExecutionStatusChanged;

        public void SetExecutionStatus(object sender, ExecutionStatus status)
        {
            if (ExecutionStatus == status)
            {
                return;
            }
            ExecutionStatus = status;
            ExecutionStatusChangedEventHandler handler = ExecutionStatusChanged;
            if (handler != null)
            {
                handler(sender, new ExecutionStatusChangedEventArgs(status));
            }
        }
    }
}
