// Stand-in for the simulation host: the groups of a ribbon tab, by index or id.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ABB.Robotics.RobotStudio.Environment
{
    public class RibbonGroupCollection : IEnumerable<RibbonGroup>
    {
        readonly List<RibbonGroup> items = new List<RibbonGroup>();

        public event EventHandler Changed;

        public int Count => items.Count;


        /// <summary>The group with this id, or null.</summary>
        public RibbonGroup this[string id] => items.Find(g => g.Id == id);

        public void Add(RibbonGroup group)
        {
            items.Add(group);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerator<RibbonGroup> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
