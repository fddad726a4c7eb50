// Stand-in for the teach pendant's list sub-item: a WinForms list view sub-item.
using System;

namespace ABB.Robotics.Tps.Windows.Forms
{
    public class ListViewSubItem : System.Windows.Forms.ListViewItem.ListViewSubItem, IDisposable
    {
        public int ImageIndex { get; set; } = -1;

        public void Dispose()
        {
        }
    }
}
