/*
 * Fills a list of tables from the .mod files in the controller's table directory. Each file is
 * copied to a local temp path and parsed into a new table. The table is kept only when
 * VisitorValid accepts its structure, and the local copy is then deleted. Errors are logged and
 * shown in a message box rather than thrown.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using ABB.Robotics.Controllers.FileSystemDomain;
using System.Resources;

namespace TpsView_Calibration
{
    public class CuttingParamTableList : LsArrayList<CuttingParamTable>
    {
        public CuttingParamTableList()
        {
            // Starts with a fresh, empty backing list.
            LsArray = new ArrayList();
        }

        /// <summary>
        /// Nothing clears the list first, so a second call appends another copy of each table.
        /// </summary>
        public void loadFiles()
        {
            // An exception from the listing or a file copy ends the loop; tables added before it
            // stay in the list.
            try
            {
                FileSystem fs = SDKWrapper.FileSystem;

                ControllerFileSystemInfo[] tableinfoList = fs.GetFilesAndDirectories(FileSysHandle.RemoteDir + GRM.TpsRM.GetString("DIR_TABLE_MOD") + '/' + "*.mod");  //remote robot controller

                if (tableinfoList.Length > 0)
                {
                    FPDebug.WriteToLog("tableinfoList.Length = " + tableinfoList.Length.ToString(), DebugLevel.General);
                    foreach (ControllerFileSystemInfo file in tableinfoList)
                    {
                        FPDebug.WriteToLog(file.Name, DebugLevel.General);
                        // This is an exact, case-sensitive match, unlike the table constructor's
                        // check; the listing already filters by "*.mod".
                        if (file.Extension == ".mod")
                        {
                            FPDebug.WriteToLog("before load " + FileSysHandle.RemoteDir + GRM.TpsRM.GetString("DIR_TABLE_MOD") + '/' + file.Name, DebugLevel.General);
                            FileSysHandle.CopyHomeFileToTemp(FileSysHandle.RemoteDir + GRM.TpsRM.GetString("DIR_TABLE_MOD") + '/' + file.Name, FileSysHandle.LocalDir + file.Name);
                            // An empty controller directory is passed on to the template builder;
                            // the local path keeps the .mod name so the constructor reads it.
                            CuttingParamTable table = new CuttingParamTable(string.Empty, FileSysHandle.LocalDir + file.Name);
                            LsVisitor visitor = new VisitorValid();
                            // With the "TABLE" marker, VisitorValid only checks that the header
                            // exists and both group lists are non-empty; attribute values are not
                            // parsed.
                            if (table.Accept("TABLE", visitor))
                            {
                                this.Add(table);
                            }
                            // Removes the temp copy whether or not the table was kept.
                            if (System.IO.File.Exists(FileSysHandle.LocalDir + file.Name))
                            {
                                System.IO.File.Delete(FileSysHandle.LocalDir + file.Name);
                            }
                        }
                        else
                        {
                            FPDebug.WriteToLog(" Path.GetExtension(str) == \".mod\" failed " + file, DebugLevel.General);
                        }

                    }

                }
                else
                {
                    FPDebug.WriteToLog("no table files were found in " + FileSysHandle.RemoteDir + GRM.TpsRM.GetString("DIR_TABLE_MOD"), DebugLevel.General);
                }
            }
            catch (ABB.Robotics.GeneralException e)
            {
                FPDebug.WriteToLog(SDKWrapper.FileSystem.LocalDirectory.ToString() + LsArray.Count.ToString() + " CuttingParamTableList.loadFiles" + e.Message, DebugLevel.General);
                GRM.ShowExceptionMsg(null, "CuttingParamTableList.loadFiles " + e.Message);
            }
            catch (System.Exception e)
            {
                FPDebug.WriteToLog(SDKWrapper.FileSystem.LocalDirectory.ToString() + LsArray.Count.ToString() + " CuttingParamTableList.loadFiles" + e.Message, DebugLevel.General);
                GRM.ShowExceptionMsg(null, "CuttingParamTableList.loadFiles" + e.Message);
            }
        }
    }

}
