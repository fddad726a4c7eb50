// Stand-in for the robot controller's PC API: the controller's IO signals, listed in signals.cfg as "name kind value" lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace ABB.Robotics.Controllers.IOSystemDomain
{
    public class IOSystem : IDisposable
    {
        private readonly string _file;
        private readonly List<Signal> _signals = new List<Signal>();

        internal IOSystem(string file)
        {
            _file = file;
            if (!File.Exists(file))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2 || parts[0].StartsWith("#"))
                {
                    continue;
                }
                float value = parts.Length > 2 ? float.Parse(parts[2], CultureInfo.InvariantCulture) : 0;
                string kind = parts[1].ToUpperInvariant();
                Signal s;
                if (kind == "DI" || kind == "DO")
                {
                    s = new DigitalSignal(this, parts[0], kind, value);
                }
                else if (kind == "GI" || kind == "GO")
                {
                    s = new GroupSignal(this, parts[0], kind, value);
                }
                else
                {
                    s = new AnalogSignal(this, parts[0], kind, value);
                }
                _signals.Add(s);
            }
        }

        /// <summary>Null when there is no such signal.</summary>
        public Signal GetSignal(string name)
        {
            foreach (Signal s in _signals)
            {
                if (string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return s;
                }
            }
            return null;
        }

        internal void Save()
        {
            lock (_signals)
            {
                StringBuilder sb = new StringBuilder();
                foreach (Signal s in _signals)
                {
                    sb.Append(s.Name).Append(' ').Append(s.Kind).Append(' ')
                        .Append(s.Value.ToString(CultureInfo.InvariantCulture)).Append('\n');
                }
                File.WriteAllText(_file, sb.ToString());
            }
        }

        public void Dispose()
        {
        }
    }
}
