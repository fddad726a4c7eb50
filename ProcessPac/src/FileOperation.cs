/*
 * Wraps the RobotStudio and Windows Forms file dialogs used to pick model files to import and file
 * names to save under, and loads a picked library or geometry file into a GraphicComponent. The
 * open-dialog methods share the static DefaultImportDirectory. Each successful pick stores the
 * chosen file's folder there, and SelectFileDialog reads it back as its starting folder. The
 * import methods first run a selection method, then pass the path to Helper.LoadLibraryFile,
 * logging any exception and returning null. The save dialogs all share the sfd_FileOk check, which
 * refuses an empty file name.
 */
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System;
using ProcessPac;
using ProcessPac.Common;

namespace ProcessPac
{
    public class FileOperation
    {
        /// <summary>
        /// Decides which extra shortcut folder AddDirectoriesForSelectFilePath puts first: the user
        /// library folder for ImportLibrary, the user geometry folder for ImportGeometry, and none
        /// for ImportNormalFiles.
        /// </summary>
        public enum FileDialogImportMode
        {
            /// <summary>
            /// 导入的文件类型：库文件
            /// </summary>
            ImportLibrary,
            /// <summary>
            /// 导入的文件类型：几何模型
            /// </summary>
            ImportGeometry,
            /// <summary>
            /// 导入的文件类型：其他文件
            /// </summary>
            ImportNormalFiles
        }

        /// <summary>
        /// Holds the folder of the last file picked in an open dialog. It is empty until the first
        /// successful pick, and SelectLibraryModel, SelectGraphicComponentModel and
        /// SelectFileDialog overwrite it.
        /// </summary>
        public static string DefaultImportDirectory = "";
        public static string DefaultExportDirectory = "";

        /// <summary>
        /// 选择并导入几何模型库文件
        /// </summary>
        public static GraphicComponent ImportLibraryModel()
        {
            // Passes true as addToStn, which the overload forwards unchanged to
            // Helper.LoadLibraryFile.
            return ImportLibraryModel(true);
        }

        /// <summary>
		/// 选择并导入几何模型组件文件
		/// </summary>
		public static GraphicComponent ImportGrphicComponentModel(bool addToStn, out string selectedFilePath)
        {
            // The out path must be assigned on every route, so a cancelled dialog gives the caller
            // a null path along with a null component.
            selectedFilePath = SelectGraphicComponentModel();
            if (string.IsNullOrEmpty(selectedFilePath)) { return null; }

            // A failed load is logged as an error and returned as null rather than rethrown, so a
            // null result can mean either a cancel or a failure.
            try{ return Helper.LoadLibraryFile(selectedFilePath, addToStn);}
            catch (Exception ex){ MainClass.OutputLog(LogMessageSeverity.Error, ex.Message, ex.Message);}

            return null;
        }

        /// <summary>
        /// 选择并导入几何模型库文件
        /// </summary>
        public static GraphicComponent ImportLibraryModel(bool addToStn)
        {
            // Same flow as ImportGrphicComponentModel, but the picked path is not handed back to
            // the caller.
            string selectedFilePath = SelectGraphicComponentModel();
            if (string.IsNullOrEmpty(selectedFilePath)) { return null; }

            try { return Helper.LoadLibraryFile(selectedFilePath, addToStn); }
            catch (Exception ex) { MainClass.OutputLog(LogMessageSeverity.Error, ex.Message, ex.Message); }

            return null;
        }

        /// <summary>
        /// 选择几何模型库文件
        /// </summary>
        public static string SelectLibraryModel()
        {
            // Offers only the .rslib filter, whereas SelectGraphicComponentModel also offers
            // geometry formats.
            ShellOpenFileDialog ofd = new ShellOpenFileDialog();
            ofd.DefaultExt = "rslib";
            AddDirectoriesForSelectFilePath(ofd, "Import Libraries", DefaultImportDirectory,
                "Library component files (*.rslib)|*.rslib",
                FileOperation.FileDialogImportMode.ImportLibrary);
            // Cancelling leaves DefaultImportDirectory unchanged and returns null.
            if (ofd.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
            {
                DefaultImportDirectory = Path.GetDirectoryName(ofd.FileName);
                return ofd.FileName;
            }
            return null;
        }

        /// <summary>
        /// 选择几何模型文件
        /// </summary>
        public static string SelectGraphicComponentModel()
        {
            ShellOpenFileDialog ofd = new ShellOpenFileDialog();
            // The filter is a pipe-separated list of description|pattern pairs, and the final All
            // files pair lets any file through.
            string openFileFilter = "Library files(*.rslib)|*.rslib";
            openFileFilter += "|ACIS files(*.sat)|*.sat";
            openFileFilter += "|IGES files(*.igs;*iges)|*.igs;*iges";
            openFileFilter += "|STEP files(*.stp;*step;*.p21)|*.stp;*step;*.p21";
            openFileFilter += "|VDAFS files(*.vda;*vdafs)|*.vda;*vdafs)";
            openFileFilter += "|Catia V4 files(*.model;*.exp)|*.model;*.exp";
            openFileFilter += "|Catia V5 assembly (*.CATProduct)|*.CATProduct";
            openFileFilter += "|Pro/ENGINEER files(*.prt;*.asm)|*.prt;*.asm";
            openFileFilter += "|Inventor files(*.ipt)|*.ipt";
            openFileFilter += "|RsGfx files(*.rsgfx)|*.rsgfx";
            openFileFilter += "|VRML files(*.wrl;*.vrml;*.vrml1;*.vrml2)|*.wrl;*.vrml;*.vrml1;*.vrml2";
            openFileFilter += "|JT files(*.jt)|*.jt";
            openFileFilter += "|All files(*.*)|*.*";
            // ImportLibrary mode makes the shortcut bar begin with the user library folder, even
            // though this dialog also accepts geometry formats.
            AddDirectoriesForSelectFilePath(ofd, "Import Graphic Component", DefaultImportDirectory, openFileFilter, FileOperation.FileDialogImportMode.ImportLibrary);
            ofd.SetFilter(openFileFilter);
            if (ofd.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
            {
                DefaultImportDirectory = Path.GetDirectoryName(ofd.FileName);
                return ofd.FileName;
            }
            return null;
        }


        /// <summary>
        /// 选择另存为文件
        /// </summary>
        public static string SelectSaveDialog(string defaultName)
        {
            // Each save dialog in this class follows the same pattern: a preset name, a single
            // filter and the shared sfd_FileOk handler. They differ only in extension and filter
            // text.
            System.Windows.Forms.SaveFileDialog saveFileDlg = new System.Windows.Forms.SaveFileDialog();
            saveFileDlg.FileName = defaultName;
            saveFileDlg.DefaultExt = "txt";
            saveFileDlg.Filter = "Text Files(*.txt)|*.txt";
            saveFileDlg.FilterIndex = 0;
            saveFileDlg.FileOk += sfd_FileOk;
            // Returns null on cancel. The chosen path is stored in neither DefaultExportDirectory
            // nor DefaultImportDirectory.
            if (saveFileDlg.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
            {
                return saveFileDlg.FileName;
            }
            return null;

        }

        /// <summary>
        /// Apart from the filter label, this matches SelectSaveDialogAsMod; both return .mod paths.
        /// </summary>
        public static string SelectSaveDialogAsRAPID(string defaultName)
        {
            System.Windows.Forms.SaveFileDialog saveFileDlg = new System.Windows.Forms.SaveFileDialog();
            saveFileDlg.DefaultExt = "mod";
            saveFileDlg.FileName = defaultName;
            saveFileDlg.Filter = "RAPID Files(*.mod)|*.mod";
            saveFileDlg.FilterIndex = 0;
            saveFileDlg.FileOk += sfd_FileOk;
            if (saveFileDlg.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
            {
                return saveFileDlg.FileName;
            }
            return null;

        }

        public static string SelectSaveDialogAsXml(string defaultName)
        {
            System.Windows.Forms.SaveFileDialog saveFileDlg = new System.Windows.Forms.SaveFileDialog();
            saveFileDlg.DefaultExt = "xml";
            saveFileDlg.FileName = defaultName;
            saveFileDlg.Filter = "XML Files(*.xml)|*.xml";
            saveFileDlg.FilterIndex = 0;
            saveFileDlg.FileOk += sfd_FileOk;
            if (saveFileDlg.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
            {
                return saveFileDlg.FileName;
            }
            return null;

        }

        public static string SelectSaveDialogAsMod(string defaultName)
        {
            System.Windows.Forms.SaveFileDialog saveFileDlg = new System.Windows.Forms.SaveFileDialog();
            saveFileDlg.DefaultExt = "mod";
            saveFileDlg.FileName = defaultName;
            saveFileDlg.Filter = "MOD Files(*.mod)|*.mod";
            saveFileDlg.FilterIndex = 0;
            saveFileDlg.FileOk += sfd_FileOk;
            if (saveFileDlg.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
            {
                return saveFileDlg.FileName;
            }
            return null;
        }

        /// <summary>
        /// Runs when the user confirms any of the save dialogs above, which are the only
        /// subscribers, so the sender is a SaveFileDialog. Setting e.Cancel to true keeps the
        /// dialog open so a name can be typed.
        /// </summary>
        private static void sfd_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (string.IsNullOrEmpty((sender as SaveFileDialog).FileName))
            {
                MessageBox.Show("Please specify a file name!");
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
            }
        }

        /// <summary>
        /// 通用的文件对话框
        /// </summary>
        /// <param name="title"></param>
        /// <param name="filter"></param>
        /// <param name="fdiMode"></param>
        /// <returns></returns>
        public static string SelectFileDialog(string title, string filter, FileDialogImportMode fdiMode)
        {
            // Single-select wrapper that returns the first picked path. On cancel it returns
            // string.Empty, not the null the other selectors return.
            List<string> lstNames = SelectFileDialog(title, filter, fdiMode, false);

            if (lstNames.Count > 0)
                return lstNames[0];

            return string.Empty;
        }

        public static List<string> SelectFileDialog(string title, string filter, FileDialogImportMode fdiMode, bool multiSelect)
        {
            OpenFileDialog ofd = new OpenFileDialog();

            ofd.Multiselect = multiSelect;
            ofd.Title = title;
            ofd.Filter = filter;

            // Falls back to the user project folder when no folder has been remembered yet or the
            // remembered folder no longer exists.
            if (string.IsNullOrEmpty(DefaultImportDirectory) || !Directory.Exists(DefaultImportDirectory))//此变量保存的是，用户历史上，最近保存或加载的0库文件的路径。若为空，或者不存在，则定位到默认的project目录
                ofd.InitialDirectory = AppConfiguration.UserProjectDirectory;//ofd.InitialDirectory用于指定当第一次打开时，对话框的默认路径
            else
                ofd.InitialDirectory = DefaultImportDirectory;//ofd.FileName在对话框关闭后，保存用户选择的文件路径名

            // Shown without an owner window, unlike the dialogs above, which pass
            // UIEnvironment.MainWindow.
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // When several files are picked, FileName is the first of them, so that file's
                // folder is remembered. All picked paths come back as a new list, and a cancel
                // gives an empty list.
                DefaultImportDirectory = Path.GetDirectoryName(ofd.FileName);

                return new List<string>(ofd.FileNames);
            }

            return new List<string>();
        }

        /// <summary>
        /// Fills the dialog's places bar in this order: the mode-specific folder if there is one,
        /// then Helper.PPLibFolder, then the user project folder. For example, ImportGeometry gives
        /// three entries and ImportNormalFiles gives two.
        /// </summary>
        public static void AddDirectoriesForSelectFilePath(ShellOpenFileDialog ofd, string title, string lastUsedImportDir, string filter, FileDialogImportMode fdiMode)
        {
            List<string> defaultDirs = new List<string>();//设置对话框快捷栏里的默认目录

            if (fdiMode == FileDialogImportMode.ImportLibrary)
                defaultDirs.Add(AppConfiguration.UserLibraryDirectory);
            else if (fdiMode == FileDialogImportMode.ImportGeometry)
                defaultDirs.Add(AppConfiguration.UserGeometryDirectory);

            defaultDirs.Add(Helper.PPLibFolder);
            defaultDirs.Add(AppConfiguration.UserProjectDirectory);
            ofd.SetPlaces(defaultDirs.ToArray());
        }

        /// <summary>
        /// 加载库文件
        /// </summary>
        public static GraphicComponent LoadLibraryFile(string path)
        {
            FileInfo destFile = null;
            // Checks existence through FileExist's directory scan before loading; a missing file
            // is logged and null is returned.
            if (!FileExist(path, out destFile))
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "Cannot find library file " + path, "Cannot find library file " + path);
                return null;
            }
            GraphicComponent myComponentInstance = null;
            // Only the library's root component is copied, and that copy is what the caller
            // receives. Null is returned if Load gives null.
            GraphicComponentLibrary gCLibrary = GraphicComponentLibrary.Load(path, true);
            if (gCLibrary != null)
            {
                myComponentInstance = gCLibrary.RootComponent.CopyInstance();
            }
            return myComponentInstance;
        }

        /// <summary>
        /// 文件是否存在，兼容不同操作系统。filePath文件名必须包含不带扩展名的文件名
        /// </summary>
        /// <param name="filePath">文件路径</param>
        public static bool FileExist(string filePath)
        {
            System.IO.FileInfo destFile;
            return FileExist(filePath, out destFile);
        }

        /// <summary>
        /// Returns true with the matching FileInfo only when the path is non-empty, its folder
        /// exists and a file in that folder has the same name. Every other case gives false with
        /// destFile set to null.
        /// </summary>
        public static bool FileExist(string filePath, out FileInfo destFile)
        {
            if (!string.IsNullOrEmpty(filePath))
            {
                string folderPath = Path.GetDirectoryName(filePath);
                string fileName = Path.GetFileName(filePath);
                if (Directory.Exists(folderPath))
                {
                    DirectoryInfo dirTrg = new DirectoryInfo(folderPath);
                    // Lists every file in the folder and compares names one at a time, so the cost
                    // grows with the size of the folder.
                    FileInfo[] fileInfoList = dirTrg.GetFiles();
                    foreach (FileInfo fileinfo in fileInfoList)
                    {
                        // The comparison uses string ==, which is ordinal and case-sensitive, so a
                        // name that differs only in letter case does not match.
                        if (fileinfo.Name == fileName)//这样写兼容C#和Win32，即无视大小写的情况
                        {
                            destFile = fileinfo;
                            return true;
                        }
                    }
                }
            }
            destFile = null;
            return false;
        }
    }
}
