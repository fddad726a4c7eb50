using System;
using System.Collections.Generic;

namespace ProcessPac.WELSAVO
{
    /// <summary>
    /// A list of modules. Module names are RAPID identifiers, so they are compared ignoring case.
    /// </summary>
    public class PpModuleInfoList
    {
        private readonly List<ppModuleInfo> _List = new List<ppModuleInfo>();

        /// <summary>When set, the modules show their file type (.mod or .sys) in lists.</summary>
        public bool ShowModuleType
        {
            set { _List.ForEach(m => m.ShowModuleType = value); }
        }

        public int Count
        {
            get { return _List.Count; }
        }

        public ppModuleInfo this[int index]
        {
            get { return _List[index]; }
        }

        public void Add(ppModuleInfo ModuleInfo)
        {
            _List.Add(ModuleInfo);
        }

        /// <summary>Adds the modules of the other list that this list does not hold yet.</summary>
        public void AddList(PpModuleInfoList Other)
        {
            for (int i = 0; i < Other.Count; i++)
            {
                if (!Contains(Other[i].Name))
                {
                    Add(Other[i]);
                }
            }
        }

        public void Clear()
        {
            _List.Clear();
        }

        /// <summary>Orders the modules by name.</summary>
        public void Sort()
        {
            _List.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
        }

        public bool Contains(string ModuleName)
        {
            return GetByModuleName(ModuleName) != null;
        }

        /// <summary>Null when no module has the name.</summary>
        public ppModuleInfo GetByModuleName(string ModuleName)
        {
            return _List.Find(m => string.Equals(m.Name, ModuleName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
