// Stand-in for the robot controller's PC API: a RAPID module of a task, loaded from .mod text; data writes are saved back to its file.
using System;
using System.Collections.Generic;
using System.IO;

namespace ABB.Robotics.Controllers.RapidDomain
{
    public class Module : IDisposable
    {
        private readonly Task _task;
        private string _text;
        private readonly string _file;
        private readonly List<RapidData> _data = new List<RapidData>();
        private readonly List<RapidSymbol> _routines = new List<RapidSymbol>();
        private readonly string _name;
        private readonly string _attributes;

        /// <summary>file is where writes are saved; null keeps the module in memory only.</summary>
        internal Module(Task task, string text, string file)
        {
            _task = task;
            _text = text;
            _file = file;
            RapidModuleParser.Result parsed = RapidModuleParser.Parse(text);
            if (parsed.ModuleName.Length == 0)
            {
                throw new GeneralException("No MODULE header in " + (file ?? "module text"));
            }
            _name = parsed.ModuleName;
            _attributes = parsed.Attributes;
            foreach (RapidModuleParser.Decl d in parsed.Data)
            {
                string value = d.ValueStart >= 0 ? text.Substring(d.ValueStart, d.ValueEnd - d.ValueStart) : null;
                _data.Add(new RapidData(this, d, value));
            }
            foreach (KeyValuePair<string, SymbolTypes> r in parsed.Routines)
            {
                _routines.Add(new RapidSymbol(r.Key, r.Value));
            }
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>System for a module whose header has the SYSMODULE attribute.</summary>
        public ModuleType ModuleType
        {
            get { return IsSystem ? ModuleType.System : ModuleType.Program; }
        }

        public bool IsSystem
        {
            get { return HasAttribute("SYSMODULE"); }
        }

        public bool IsViewOnly
        {
            get { return HasAttribute("VIEWONLY"); }
        }

        public bool IsReadOnly
        {
            get { return HasAttribute("READONLY"); }
        }

        public bool IsNoView
        {
            get { return HasAttribute("NOVIEW"); }
        }

        /// <summary>Module text here is always plain.</summary>
        public bool IsEncoded
        {
            get { return false; }
        }

        private bool HasAttribute(string attribute)
        {
            foreach (string a in _attributes.Trim('(', ')').Split(','))
            {
                if (a.Trim() == attribute)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Symbols of this module of the kinds asked for; dataType and name, when not empty, must match too.</summary>
        public RapidSymbol[] SearchRapidSymbol(RapidSymbolSearchProperties properties, string dataType, string name)
        {
            List<RapidSymbol> found = new List<RapidSymbol>();
            SymbolTypes types = properties.Types;
            bool anyName = string.IsNullOrEmpty(name);
            bool anyType = string.IsNullOrEmpty(dataType);
            if ((types & SymbolTypes.Module) != 0 && anyType && (anyName || string.Equals(_name, name, StringComparison.OrdinalIgnoreCase)))
            {
                found.Add(new RapidSymbol(_name, SymbolTypes.Module));
            }
            foreach (RapidData d in _data)
            {
                bool kind = ((types & d.Type) != 0 && (properties.GlobalSymbols || d.IsLocal))
                    || ((types & SymbolTypes.LocalVariable) != 0 && d.IsLocal);
                if (kind && (anyName || string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase))
                    && (anyType || string.Equals(d.RapidType, dataType, StringComparison.OrdinalIgnoreCase)))
                {
                    found.Add(d);
                }
            }
            foreach (RapidSymbol r in _routines)
            {
                if ((types & r.Type) != 0 && anyType && (anyName || string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase)))
                {
                    found.Add(r);
                }
            }
            return found.ToArray();
        }

        internal Task Task
        {
            get { return _task; }
        }

        internal string FilePath
        {
            get { return _file; }
        }

        internal IList<RapidData> Data
        {
            get { return _data; }
        }

        internal IList<RapidSymbol> Routines
        {
            get { return _routines; }
        }

        internal RapidData FindData(string name)
        {
            foreach (RapidData d in _data)
            {
                if (string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return d;
                }
            }
            return null;
        }

        public RapidData GetRapidData(params string[] path)
        {
            RapidData d = FindData(path[path.Length - 1]);
            if (d == null)
            {
                throw new GeneralException("Data " + path[path.Length - 1] + " not found in module " + _name);
            }
            return d;
        }

        public string GetText()
        {
            lock (this)
            {
                return _text;
            }
        }

        public string GetText(TextRange range)
        {
            string[] lines = GetText().Replace("\r\n", "\n").Split('\n');
            int endRow = range.End.Row < 0 ? lines.Length : System.Math.Min(range.End.Row, lines.Length);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int row = range.Begin.Row; row <= endRow; row++)
            {
                string line = lines[row - 1];
                int from = row == range.Begin.Row ? System.Math.Min(range.Begin.Column - 1, line.Length) : 0;
                int to = row == endRow && range.End.Column >= 0 ? System.Math.Min(range.End.Column, line.Length) : line.Length;
                sb.Append(line, from, System.Math.Max(0, to - from));
                if (row < endRow)
                {
                    sb.Append("\r\n");
                }
            }
            return sb.ToString();
        }

        /// <summary>Puts the new literal into the declaration's text and saves the module file.</summary>
        internal void WriteValue(RapidData data, string value)
        {
            lock (this)
            {
                foreach (RapidModuleParser.Decl d in RapidModuleParser.Parse(_text).Data)
                {
                    if (!string.Equals(d.Name, data.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    if (d.ValueStart >= 0)
                    {
                        _text = _text.Substring(0, d.ValueStart) + value + _text.Substring(d.ValueEnd);
                    }
                    else
                    {
                        _text = _text.Substring(0, d.StatementEnd) + " := " + value + _text.Substring(d.StatementEnd);
                    }
                    break;
                }
                if (_file != null)
                {
                    File.WriteAllText(_file, _text);
                }
            }
        }

        /// <summary>Writes &lt;name&gt;.mod, or &lt;name&gt;.sys for a system module, into the folder.</summary>
        public void SaveToFile(string directory)
        {
            File.WriteAllText(Path.Combine(directory, _name + (IsSystem ? ".sys" : ".mod")), GetText());
        }

        public void Delete()
        {
            _task.RemoveModule(this);
        }

        public void Dispose()
        {
        }
    }
}
