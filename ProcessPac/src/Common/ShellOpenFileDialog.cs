using System.Collections.Generic;
using System.Windows.Forms;

namespace ProcessPac.Common
{
    /// <summary>
    /// File open dialog with a filter, a start folder and extra places to choose from.
    /// </summary>
    public class ShellOpenFileDialog : ShellFileDialog
    {
        public ShellOpenFileDialog() : base(new OpenFileDialog())
        {
        }

        public bool MultiSelect { get { return ((OpenFileDialog)_Dialog).Multiselect; } set { ((OpenFileDialog)_Dialog).Multiselect = value; } }
        public IEnumerable<string> FileNames { get { return _Dialog.FileNames; } }
    }
}
