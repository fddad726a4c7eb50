using System.Windows.Forms;

namespace ProcessPac.Common
{
    /// <summary>
    /// File save dialog with a filter, a start folder and extra places to choose from.
    /// </summary>
    public class ShellSaveFileDialog : ShellFileDialog
    {
        public ShellSaveFileDialog() : base(new SaveFileDialog())
        {
        }
    }
}
