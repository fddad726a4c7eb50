// Stand-in for the simulation host: the objects selected in the station.
using System.Collections;
using System.Collections.Generic;

namespace ABB.Robotics.RobotStudio
{
    public class SelectionCollection : IEnumerable
    {
        readonly List<object> items = new List<object>();

        public event SelectionEventHandler ObjectAdded;

        public int Count => items.Count;

        /// <summary>The selected object when exactly one is selected, else null.</summary>
        public object SingleSelectedObject => items.Count == 1 ? items[0] : null;

        public void Add(object item)
        {
            if (item == null || items.Contains(item)) return;
            items.Add(item);
            ObjectAdded?.Invoke(this, new SelectionEventArgs(item));
        }

        public void Remove(object item) => items.Remove(item);

        public void Clear() => items.Clear();

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}
