// Stand-in for the teach pendant's columns of a list.
using System.Windows.Forms;

namespace ABB.Robotics.Tps.Windows.Forms
{
    public class ColumnHeaderCollection
    {
        private readonly System.Windows.Forms.ListView.ColumnHeaderCollection _columns;

        internal ColumnHeaderCollection(System.Windows.Forms.ListView.ColumnHeaderCollection columns)
        {
            _columns = columns;
        }

        public int Count
        {
            get { return _columns.Count; }
        }

        public ColumnHeader this[int index]
        {
            get { return (ColumnHeader)_columns[index]; }
        }

        public ColumnHeader Add(ColumnHeader column)
        {
            _columns.Add(column);
            return column;
        }

        public ColumnHeader Add(string text, int width, HorizontalAlignment textAlign)
        {
            return Add(new ColumnHeader { Text = text, Width = width, TextAlign = textAlign });
        }
    }
}
