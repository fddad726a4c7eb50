// Stand-in for the robot controller's PC API: a RAPID task with its modules; modules load from RAPID/<task>/ in the system folder. RAPID is not executed.
using System;
using System.Collections.Generic;
using System.IO;
using ABB.Robotics.Controllers.MotionDomain;

namespace ABB.Robotics.Controllers.RapidDomain
{
    public class Task : IDisposable
    {
        private readonly ControllerSystem _system;
        private readonly string _name;
        private readonly string _dir;
        private readonly List<Module> _modules = new List<Module>();
        private bool _enabled = true;

        internal Task(ControllerSystem system, string name, string dir)
        {
            _system = system;
            _name = name;
            _dir = dir;
            List<string> files = new List<string>();
            foreach (string pattern in new string[] { "*.mod", "*.sys", "*.modx", "*.sysx" })
            {
                files.AddRange(Directory.GetFiles(dir, pattern));
            }
            files.Sort(StringComparer.Ordinal);
            foreach (string file in files)
            {
                _modules.Add(new Module(this, File.ReadAllText(file), file));
            }
            _predefined = new Module(this, PredefinedDataText(), null);
        }

        /// <summary>The speed and zone data the RAPID language predefines: every task sees them, no module of its own holds them.</summary>
        private readonly Module _predefined;

        private static string PredefinedDataText()
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder("MODULE Predefined(SYSMODULE)\n");
            foreach (int v in new int[] { 5, 10, 20, 30, 40, 50, 60, 80, 100, 150, 200, 300, 400, 500, 600, 800, 1000, 1500, 2000, 2500, 3000, 4000, 5000, 6000, 7000 })
            {
                text.Append("CONST speeddata v" + v + " := [" + v + ",500,5000,1000];\n");
            }
            text.Append("CONST speeddata vmax := [5000,500,5000,1000];\nCONST zonedata fine := [TRUE,0,0,0,0,0,0];\n");
            foreach (int z in new int[] { 0, 1, 5, 10, 15, 20, 30, 40, 50, 60, 80, 100, 150, 200 })
            {
                double p = z == 0 ? 0.3 : z;
                text.Append(FormattableString.Invariant($"CONST zonedata z{z} := [FALSE,{p},{1.5 * p},{1.5 * p},{0.15 * p},{1.5 * p},{0.15 * p}];\n"));
            }
            return text.Append("ENDMODULE\n").ToString();
        }

        public event ProgramChangedEventHandler ProgramChanged;

        public event PPChangedEventHandler MotionPointerChanged;

        public string Name
        {
            get { return _name; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public TaskType TaskType
        {
            get { return TaskType.Normal; }
        }

        public ExecutionState ExecutionState
        {
            get { return _system.ExecutionStatus == ExecutionStatus.Running ? ExecutionState.Started : ExecutionState.Stopped; }
        }

        /// <summary>Nothing runs, so the motion pointer is never set.</summary>
        public ProgramPointer MotionPointer
        {
            get { return new ProgramPointer(string.Empty, string.Empty, new TextPosition(-1, -1)); }
        }

        public Module[] GetModules()
        {
            lock (_modules)
            {
                return _modules.ToArray();
            }
        }

        /// <summary>Null when the task has no such module.</summary>
        public Module GetModule(string name)
        {
            foreach (Module m in GetModules())
            {
                if (string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return m;
                }
            }
            return null;
        }

        /// <summary>path is { module, name } or { name }, the latter searched in every module.</summary>
        public RapidData GetRapidData(params string[] path)
        {
            if (path.Length >= 2)
            {
                Module m = GetModule(path[path.Length - 2]);
                RapidData d = m == null ? null : m.FindData(path[path.Length - 1]);
                if (d == null)
                {
                    throw new GeneralException("RAPID data " + string.Join("/", path) + " not found in task " + _name);
                }
                return d;
            }
            RapidData found = FindData(path[0]);
            if (found == null)
            {
                throw new GeneralException("RAPID data " + path[0] + " not found in task " + _name);
            }
            return found;
        }

        /// <summary>Symbols of the task's modules of the kinds asked for; dataType and name, when not empty, must match too.</summary>
        public RapidSymbol[] SearchRapidSymbol(RapidSymbolSearchProperties properties, string dataType, string name)
        {
            List<RapidSymbol> found = new List<RapidSymbol>();
            foreach (Module m in GetModules())
            {
                found.AddRange(m.SearchRapidSymbol(properties, dataType, name));
            }
            if (properties.Recursive)
            {
                found.AddRange(_predefined.SearchRapidSymbol(properties, dataType, name));
            }
            return found.ToArray();
        }

        /// <summary>Symbols of the task's modules of the kinds asked for whose names match the regular expression.</summary>
        public RapidSymbol[] SearchRapidSymbol(RapidSymbolSearchProperties properties, string namePattern)
        {
            System.Text.RegularExpressions.Regex pattern = new System.Text.RegularExpressions.Regex("^(?:" + namePattern + ")$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return Array.FindAll(SearchRapidSymbol(properties, string.Empty, string.Empty), s => pattern.IsMatch(s.Name));
        }

        internal RapidData FindData(string name)
        {
            foreach (Module m in GetModules())
            {
                RapidData d = m.FindData(name);
                if (d != null)
                {
                    return d;
                }
            }
            return _predefined.FindData(name);
        }

        internal RapidSymbol FindRoutine(string name)
        {
            foreach (Module m in GetModules())
            {
                foreach (RapidSymbol r in m.Routines)
                {
                    if (string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        return r;
                    }
                }
            }
            return null;
        }

        /// <summary>RAPID is not executed: a routine that the task holds reports Ok and nothing changes.</summary>
        public StartResult CallRoutine(string routine)
        {
            if (FindRoutine(routine) == null)
            {
                throw new GeneralException("Routine " + routine + " not found in task " + _name);
            }
            return StartResult.Ok;
        }

        public StartResult CallRoutine(string routine, RegainMode regainMode)
        {
            return CallRoutine(routine);
        }

        /// <summary>The current position of the task's mechanical unit in the named work object (tool0 is the tool).</summary>
        public RobTarget GetRobTarget(string tool, string workObject)
        {
            foreach (MechanicalUnit unit in _system.Units)
            {
                if (string.Equals(unit.Task, _name, StringComparison.OrdinalIgnoreCase))
                {
                    return unit.PositionIn(string.IsNullOrEmpty(workObject) ? unit.WorkObjectName : workObject);
                }
            }
            throw new GeneralException("Task " + _name + " has no mechanical unit");
        }

        /// <summary>
        /// Loads a module file into the task; it is kept in the task's folder of the system.
        /// Replace lets it take the place of a module of the same name.
        /// </summary>
        public void LoadModuleFromFile(string file, RapidLoadMode mode)
        {
            if (!File.Exists(file))
            {
                throw new GeneralException("Module file not found: " + file);
            }
            string text = File.ReadAllText(file);
            string name = RapidModuleParser.Parse(text).ModuleName;
            Module old = GetModule(name);
            if (old != null)
            {
                if (mode != RapidLoadMode.Replace)
                {
                    throw new GeneralException("Module " + name + " is already loaded in task " + _name);
                }
                RemoveModule(old);
            }
            string target = Path.Combine(_dir, Path.GetFileName(file));
            File.WriteAllText(target, text);
            lock (_modules)
            {
                _modules.Add(new Module(this, text, target));
            }
            OnProgramChanged(ProgramChangeType.Changed, name);
        }

        /// <summary>
        /// Loads the modules that a program file (&lt;Program&gt;&lt;Module&gt;file&lt;/Module&gt;...)
        /// lists, from the program file's folder; Replace replaces the modules of the same name.
        /// </summary>
        public void LoadProgramFromFile(string file, RapidLoadMode mode)
        {
            if (!File.Exists(file))
            {
                throw new GeneralException("Program file not found: " + file);
            }
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(file);
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            foreach (System.Xml.XmlNode node in doc.SelectNodes("/Program/Module"))
            {
                LoadModuleFromFile(Path.Combine(dir, node.InnerText.Trim()), mode);
            }
        }

        /// <summary>Writes the program modules and a &lt;folder name&gt;.pgf that lists them into the folder.</summary>
        public void SaveProgramToFile(string directory)
        {
            Directory.CreateDirectory(directory);
            System.Text.StringBuilder pgf = new System.Text.StringBuilder();
            pgf.Append("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>\r\n<Program entry=\"main\">\r\n");
            foreach (Module m in GetModules())
            {
                if (!m.IsSystem)
                {
                    m.SaveToFile(directory);
                    pgf.Append("  <Module>").Append(m.Name).Append(".mod</Module>\r\n");
                }
            }
            pgf.Append("</Program>\r\n");
            string name = Path.GetFileName(Path.GetFullPath(directory).TrimEnd('/', '\\'));
            File.WriteAllText(Path.Combine(directory, name + ".pgf"), pgf.ToString());
        }

        /// <summary>Removes every program module; system modules stay.</summary>
        public void DeleteProgram()
        {
            foreach (Module m in GetModules())
            {
                if (!m.IsSystem)
                {
                    RemoveModule(m);
                }
            }
        }

        /// <summary>Nothing runs, so there is no program pointer to move.</summary>
        public void ResetProgramPointer()
        {
        }

        internal void RemoveModule(Module module)
        {
            lock (_modules)
            {
                _modules.Remove(module);
            }
            if (module.FilePath != null && File.Exists(module.FilePath))
            {
                File.Delete(module.FilePath);
            }
            OnProgramChanged(ProgramChangeType.Changed, module.Name);
        }

        internal void OnProgramChanged(ProgramChangeType type, string module)
        {
            ProgramChangedEventHandler handler = ProgramChanged;
            if (handler != null)
            {
                handler(this, new ProgramChangedEventArgs(type, module));
            }
        }

        public void Dispose()
        {
        }
    }
}
