// Stand-in for the simulation host: the ribbon tabs of the main window, by index or id.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ABB.Robotics.RobotStudio.Environment
{
    public class RibbonTabCollection : IEnumerable<RibbonTab>
    {
        readonly List<RibbonTab> items = new List<RibbonTab>();

        public event EventHandler Changed;

        public int Count => items.Count;

        /// <summary>The tab with this id, or null.</summary>
        public RibbonTab this[string id] => items.Find(t => t.Id == id);

        public bool Contains(RibbonTab tab) => items.Contains(tab);

        public void Add(RibbonTab tab)
        {
            items.Add(tab);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Remove(RibbonTab tab)
        {
            if (tab == null || !items.Remove(tab)) return;
            if (UIEnvironment.ActiveRibbonTab == tab) UIEnvironment.ActiveRibbonTab = items.Count > 0 ? items[0] : null;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerator<RibbonTab> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
