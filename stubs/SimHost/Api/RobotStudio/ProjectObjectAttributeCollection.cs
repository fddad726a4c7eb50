// Stand-in for the simulation host's station model: the named values stored on a project object.
using System.Collections.Generic;

namespace ABB.Robotics.RobotStudio
{
    public class ProjectObjectAttributeCollection
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[string key]
        {
            get => values.TryGetValue(key, out object v) ? v : null;
            set => values[key] = value;
        }

        public void Add(string key, object value) => values[key] = value;
        public bool Remove(string key) => values.Remove(key);
        public bool ContainsAttributeKey(string key) => values.ContainsKey(key);
    }
}
