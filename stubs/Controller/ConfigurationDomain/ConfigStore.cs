// Stand-in for the robot controller's PC API: the configuration database file, one "DOMAIN/TYPE/INSTANCE/ATTRIBUTE = value" line per attribute.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ABB.Robotics.Controllers.ConfigurationDomain
{
    internal sealed class ConfigStore
    {
        private readonly string _file;
        private readonly List<KeyValuePair<string, string>> _entries = new List<KeyValuePair<string, string>>();

        public ConfigStore(string file)
        {
            _file = file;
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
                _entries.Add(new KeyValuePair<string, string>(l.Substring(0, eq).Trim(), l.Substring(eq + 1).Trim()));
            }
        }

        /// <summary>
        /// The attribute's value; empty when the instance exists without that attribute. An
        /// instance that is not there at all is an error.
        /// </summary>
        public string Read(string domain, string type, string instance, string attribute)
        {
            string key = domain + "/" + type + "/" + instance + "/" + attribute;
            string prefix = domain + "/" + type + "/" + instance + "/";
            bool instanceFound = false;
            lock (_entries)
            {
                foreach (KeyValuePair<string, string> e in _entries)
                {
                    if (string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase))
                    {
                        return e.Value;
                    }
                    instanceFound |= e.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
                }
            }
            if (!instanceFound)
            {
                throw new GeneralException("No configuration instance " + domain + "/" + type + "/" + instance);
            }
            return string.Empty;
        }

        public void Write(string value, string domain, string type, string instance, string attribute)
        {
            string key = domain + "/" + type + "/" + instance + "/" + attribute;
            lock (_entries)
            {
                int i = _entries.FindIndex(e => string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase));
                if (i >= 0)
                {
                    _entries[i] = new KeyValuePair<string, string>(_entries[i].Key, value);
                }
                else
                {
                    _entries.Add(new KeyValuePair<string, string>(key, value));
                }
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> e in _entries)
                {
                    sb.Append(e.Key).Append(" = ").Append(e.Value).Append('\n');
                }
                File.WriteAllText(_file, sb.ToString());
            }
        }
    }
}
