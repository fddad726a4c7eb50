// Stand-in for the teach pendant's list column: a WinForms column header.
using System.Collections;

namespace ABB.Robotics.Tps.Windows.Forms
{
    public class ColumnHeader : System.Windows.Forms.ColumnHeader
    {
        public IComparer HeaderSorter { get; set; }
    }
}
