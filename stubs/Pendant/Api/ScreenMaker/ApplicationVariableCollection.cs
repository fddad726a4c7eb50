// Stand-in for the screen builder's set of application variables of one screen, by name.
using System.Collections.Generic;

namespace ABB.Robotics.ScreenMaker.Base
{
    public class ApplicationVariableCollection
    {
        private readonly Dictionary<string, IApplicationVariable> _variables = new Dictionary<string, IApplicationVariable>();

        public int Count
        {
            get { return _variables.Count; }
        }

        public IApplicationVariable this[string name]
        {
            get { return _variables[name]; }
        }

        public void Add(string name, IApplicationVariable variable)
        {
            _variables.Add(name, variable);
        }

        internal bool TryGet(string name, out IApplicationVariable variable)
        {
            return _variables.TryGetValue(name, out variable);
        }
    }
}
