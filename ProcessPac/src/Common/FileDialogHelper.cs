using System.IO;
using System.Windows.Forms;

namespace ProcessPac.Common
{
    /// <summary>
    /// Adds the existing folders of a list to a file dialog's places.
    /// </summary>
    static class FileDialogHelper
    {
        public static void SetPlaces(FileDialog Dialog, string[] Places)
        {
            Dialog.CustomPlaces.Clear();
            foreach (string Place in Places)
            {
                if (!string.IsNullOrEmpty(Place) && Directory.Exists(Place))
                {
                    Dialog.CustomPlaces.Add(Place);
                }
            }
        }
    }
}
