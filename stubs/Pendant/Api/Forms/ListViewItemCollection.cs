// Stand-in for the teach pendant's list items of a list.
using System.Collections;

namespace ABB.Robotics.Tps.Windows.Forms
{
    public class ListViewItemCollection : IEnumerable
    {
        private readonly System.Windows.Forms.ListView.ListViewItemCollection _items;

        internal ListViewItemCollection(System.Windows.Forms.ListView.ListViewItemCollection items)
        {
            _items = items;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public ListViewItem this[int index]
        {
            get { return (ListViewItem)_items[index]; }
        }

        public ListViewItem Add(ListViewItem item)
        {
            _items.Add(item);
            return item;
        }

        public void Clear()
        {
            _items.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
