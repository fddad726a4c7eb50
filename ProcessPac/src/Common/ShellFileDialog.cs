/*
 * Wraps a Windows Forms file dialog that the subclass supplies. The properties read and write the
 * wrapped dialog directly. SetPlaces replaces its custom places with those folders of a list that
 * exist. ShowDialog returns the wrapped dialog's result, after which FileName holds the choice.
 */
using System.Windows.Forms;

namespace ProcessPac.Common
{
    /// <summary>
    /// What the open and save dialogs share: a filter, a start folder and extra places to choose from.
    /// </summary>
    public abstract class ShellFileDialog
    {
        /// <summary>
        /// Created by the subclass constructor. Subclasses cast it to their own dialog type for
        /// members this class does not expose, such as Multiselect.
        /// </summary>
        protected readonly FileDialog _Dialog;

        protected ShellFileDialog(FileDialog Dialog)
        {
            _Dialog = Dialog;
        }

        public string Title { get { return _Dialog.Title; } set { _Dialog.Title = value; } }
        public string DefaultExt { get { return _Dialog.DefaultExt; } set { _Dialog.DefaultExt = value; } }
        public string InitialDirectory { get { return _Dialog.InitialDirectory; } set { _Dialog.InitialDirectory = value; } }
        public string FileName { get { return _Dialog.FileName; } set { _Dialog.FileName = value; } }

        public void SetFilter(string Filter)
        {
            _Dialog.Filter = Filter;
        }

        public void SetPlaces(string[] Places)
        {
            // Clears the places first, so each call replaces the earlier list. Empty names and
            // folders that do not exist are left out.
            FileDialogHelper.SetPlaces(_Dialog, Places);
        }

        public DialogResult ShowDialog()
        {
            return _Dialog.ShowDialog();
        }

        public DialogResult ShowDialog(IWin32Window Owner)
        {
            return _Dialog.ShowDialog(Owner);
        }
    }
}
