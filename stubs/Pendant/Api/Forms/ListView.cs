// Stand-in for the teach pendant's list: a WinForms list view whose items, sub-items and columns are the pendant's types.
using System.Windows.Forms;

namespace ABB.Robotics.Tps.Windows.Forms
{
    public class ListView : System.Windows.Forms.ListView
    {
        public ListView()
        {
            Items = new Forms.ListViewItemCollection(base.Items);
            Columns = new Forms.ColumnHeaderCollection(base.Columns);
            FullRowSelect = true;
            HideSelection = false;
        }

        public new Forms.ListViewItemCollection Items { get; }

        public new Forms.ColumnHeaderCollection Columns { get; }

        /// <summary>The first selected item, or null.</summary>
        public Forms.ListViewItem SelectedItem
        {
            get { return SelectedItems.Count > 0 ? (Forms.ListViewItem)SelectedItems[0] : null; }
        }

        /// <summary>The first selected index, or -1; setting it selects that item alone.</summary>
        public int SelectedIndex
        {
            get { return SelectedIndices.Count > 0 ? SelectedIndices[0] : -1; }
            set
            {
                SelectedIndices.Clear();
                if (value >= 0 && value < Items.Count)
                    base.Items[value].Selected = true;
            }
        }

        /// <summary>The pendant's list reports a selection when an item becomes selected, not while the old one is dropped.</summary>
        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            if (SelectedIndices.Count > 0)
                base.OnSelectedIndexChanged(e);
        }

        public int TopItemIndex { get; set; }

        public bool ShowNumberOfItems { get; set; }

        public bool ShowSelection { get; set; }

        public bool SelectionEnabledOverScrollbuttons { get; set; }

        public float ListViewItemFont { get; set; }

        public ScrollImageSize ScrollButtonSize { get; set; }

        /// <summary>Sorts the items by their text as the WinForms list does.</summary>
        public new SortOrder Sorting
        {
            get { return (SortOrder)base.Sorting; }
            set { base.Sorting = (System.Windows.Forms.SortOrder)value; }
        }

        public ImageList SubItemsImageList { get; set; }
    }
}
