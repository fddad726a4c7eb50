// Stand-in for the teach pendant's sub-items of a list item.
namespace ABB.Robotics.Tps.Windows.Forms
{
    /// <summary>
    /// The first sub-item (the item's own text) is made by WinForms; it is replaced by a pendant
    /// sub-item with the same text the first time it is asked for.
    /// </summary>
    public class ListViewSubItemCollection
    {
        private readonly System.Windows.Forms.ListViewItem.ListViewSubItemCollection _items;

        internal ListViewSubItemCollection(System.Windows.Forms.ListViewItem.ListViewSubItemCollection items)
        {
            _items = items;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public ListViewSubItem this[int index]
        {
            get
            {
                ListViewSubItem item = _items[index] as ListViewSubItem;
                if (item == null)
                {
                    item = new ListViewSubItem { Text = _items[index].Text };
                    _items[index] = item;
                }
                return item;
            }
        }

        public ListViewSubItem Add(ListViewSubItem item)
        {
            _items.Add(item);
            return item;
        }

        public ListViewSubItem Add(string text)
        {
            return Add(new ListViewSubItem { Text = text });
        }
    }
}
