// Stand-in for the simulation host's station model: the objects on one side of a collision set.
using System.Collections;
using System.Collections.Generic;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class CollisionObjectCollection : IEnumerable<GraphicComponent>
    {
        readonly List<GraphicComponent> items = new List<GraphicComponent>();

        public int Count => items.Count;
        public GraphicComponent this[int index] => items[index];
        public void Add(GraphicComponent item) { if (!items.Contains(item)) items.Add(item); }
        public bool Remove(GraphicComponent item) => items.Remove(item);
        public IEnumerator<GraphicComponent> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
