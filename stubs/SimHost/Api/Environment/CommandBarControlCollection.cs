// Stand-in for the simulation host: the items of a command bar, ribbon group or popup, by index or id.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ABB.Robotics.RobotStudio.Environment
{
    public class CommandBarControlCollection : IEnumerable<CommandBarControl>
    {
        readonly List<CommandBarControl> items = new List<CommandBarControl>();

        /// <summary>Raised when items are added or removed, so that a shown bar is rebuilt.</summary>
        public event EventHandler Changed;

        public int Count => items.Count;

        public CommandBarControl this[int index] => items[index];

        /// <summary>The item with this id, or null.</summary>
        public CommandBarControl this[string id] => items.Find(c => c.Id == id);

        public bool Contains(string id) => this[id] != null;

        public bool Contains(CommandBarControl control) => items.Contains(control);

        public void Add(CommandBarControl control)
        {
            items.Add(control);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Remove(CommandBarControl control)
        {
            if (items.Remove(control)) Changed?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerator<CommandBarControl> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
