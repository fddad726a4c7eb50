// Stand-in for the teach pendant's list sort order; the values are those of the WinForms one.
namespace ABB.Robotics.Tps.Windows.Forms
{
    public enum SortOrder
    {
        None = 0,
        Ascending = 1,
        Descending = 2
    }
}
