/*
 * Keeps ItemListView objects in an untyped ArrayList and exposes them through a typed indexer, a
 * count, appending and clearing.
 */
using ProcessPac.ppUserControls;
using System.Collections;

namespace ProcessPac.PathViews
{
    public class ItemListViews
    {
        private ArrayList _List = new ArrayList();
        public ItemListView this[int index]
        {
            // Add takes only ItemListView, so this cast holds; an index below zero or at Count or
            // beyond throws ArgumentOutOfRangeException.
            get { return (ItemListView)_List[index]; }
        }

        public int Count
        {
            get { return _List.Count; }
        }

        public void Add(ItemListView NewItemListView)
        {
            _List.Add(NewItemListView);
        }

        public void Clear()
        {
            _List.Clear();
        }
    }
}
