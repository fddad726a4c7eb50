// Stand-in for the teach pendant's list item: a WinForms list view item whose sub-items are the pendant's.
using System;

namespace ABB.Robotics.Tps.Windows.Forms
{
    public class ListViewItem : System.Windows.Forms.ListViewItem, IDisposable
    {
        public ListViewItem()
        {
            SubItems = new Forms.ListViewSubItemCollection(base.SubItems);
        }

        public ListViewItem(string text)
            : base(text)
        {
            SubItems = new Forms.ListViewSubItemCollection(base.SubItems);
        }

        public string ItemName { get; set; }

        /// <summary>Setting the list adds the item to it, unless it is in it already.</summary>
        public new System.Windows.Forms.ListView ListView
        {
            get { return base.ListView; }
            set
            {
                if (value != null && base.ListView != value)
                    value.Items.Add(this);
            }
        }

        public new Forms.ListViewSubItemCollection SubItems { get; }

        public void Dispose()
        {
        }
    }
}
