// Stand-in for the simulation host's station model: an ordered list of station objects owned by one parent.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ABB.Robotics.RobotStudio
{
    public class ProjectObjectCollection<T> : IEnumerable<T> where T : ProjectObject
    {
        readonly List<T> items = new List<T>();
        readonly ProjectObject owner;

        public ProjectObjectCollection(ProjectObject owner) { this.owner = owner; }

        public int Count => items.Count;
        public T this[int index] => items[index];

        /// <summary>The item of that name (case-insensitive, as RAPID names are); null when none.</summary>
        public T this[string name] => items.Find(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));

        public virtual void Add(T item) => Insert(items.Count, item);

        /// <summary>Adds the item right after the other one, or at the end when that is null or not in the list.</summary>
        public void Add(T item, T after)
        {
            int i = after == null ? -1 : items.IndexOf(after);
            Insert(i < 0 ? items.Count : i + 1, item);
        }

        public void Insert(int index, T item)
        {
            items.Insert(index, item);
            item.Parent = owner;
            ProjectObject.RaiseChanged(item, ProjectObjectChangeType.IndexChanged);
        }

        public bool Remove(T item)
        {
            if (!items.Contains(item)) return false;
            ProjectObject.RaiseChanged(item, ProjectObjectChangeType.BeforeDelete);
            items.Remove(item);
            item.Parent = null;
            ProjectObject.RaiseChanged(item, ProjectObjectChangeType.Deleted);
            return true;
        }

        /// <summary>Lists an item found elsewhere (a search result) without taking it over.</summary>
        internal void AddFound(T item) => items.Add(item);

        /// <summary>Removes the item; its children go with it, whether or not they are deleted too.</summary>
        public bool Remove(T item, bool deleteChildren) => Remove(item);

        public bool Contains(T item) => items.Contains(item);
        public bool Contains(string name) => this[name] != null;
        public int IndexOf(T item) => items.IndexOf(item);
        public T[] ToArray() => items.ToArray();
        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
