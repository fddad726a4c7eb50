using System.Windows.Forms;

namespace ProcessPac.Common
{
    /// <summary>
    /// Shows that a long operation runs: the wait cursor is on from start to stop.
    /// </summary>
    public static class ThreadedProgressPane
    {
        public static void StartProgressBar()
        {
            Application.UseWaitCursor = true;
            Cursor.Current = Cursors.WaitCursor;
        }

        public static void StopProgressBar()
        {
            Application.UseWaitCursor = false;
            Cursor.Current = Cursors.Default;
        }
    }
}
