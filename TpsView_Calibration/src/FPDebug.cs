/*
 * Writes timestamped log lines, filtered by debug level and region, either to a temporary log file
 * or to the console. The public overloads check the filters and pass the text on to the private
 * writer. The writer stamps the line with controller time, deletes an oversized file, appends the
 * line, and then copies the temporary file to its home location.
 */
using System;
using System.IO;

namespace TpsView_Calibration
{
    public class FPDebug
    {
        /// <summary>
        /// With _DEBUG off, all output is suppressed. _bFile chooses file output over the console.
        /// </summary>
        private static Boolean _DEBUG = true;		// temporarily turns on debugging
        private static Boolean _bFile = true;

      

         /// <summary>
         /// The region is checked first and then the level. With the current switch, only
         /// DebugRegion.General lets a message through.
         /// </summary>
         public static void WriteToLog(string text, DebugLevel level, DebugRegion region)//在特定区域，有特定的debuglevel
         {
             if (_bDebugRegionOn(region))
             {
                 WriteToLog(text, level);
             }
         }

        private static void WriteToLog(string text)
        {
            if (_DEBUG)
            {
                DateTime dateTime = FileSysHandle.GetControllerDateTimeIndirectly();//与controller时间校准
                string scrText = dateTime.ToString("yyyy/MM/dd HH:mm:ss.ffff") + ": " + text;
                if (_bFile)
                {
                    // Any failure in deleting, writing or copying is swallowed, so logging never
                    // throws to the caller and that message is simply dropped.
                    try
                    {

                        FileInfo fileInfo = new FileInfo(FileSysHandle.TempLogFile);
                        // Once the file passes 1,000,000 bytes it is deleted rather than trimmed,
                        // so the next append starts a fresh file and earlier entries are gone.
                        if (fileInfo.Exists && fileInfo.Length > 1000000)
                        {
                            fileInfo.Delete();
                        }

                        // FileMode.Append creates the file when it is missing, including right
                        // after the delete above.
                        FileStream fStream = new FileStream(FileSysHandle.TempLogFile, FileMode.Append);
                        StreamWriter sw = new StreamWriter(fStream);										// write message to TPS_LOG
                        sw.WriteLine(scrText);
                        sw.WriteLine();																		// blank line
                        sw.Close();
                        fStream.Close();

                        // The copy runs after every write, so the home file follows the temporary
                        // one.
                        FileSysHandle.CopyTempFileToHome(FileSysHandle.TempLogFile, FileSysHandle.HomeLogFile);
                    }
                    catch (Exception) { }	// file system likely busy
                }
                else
                {
                    System.Console.WriteLine(scrText);
                }
            }
        }

        public static void WriteToLog(string text, DebugLevel dl)
        {
            if (_bDebugOn(dl))
                WriteToLog(text);
        }
        /// <summary>
        /// Removes only the temporary file; the home copy is left untouched.
        /// </summary>
        public static void ClearLog()
        {
            if (File.Exists(FileSysHandle.TempLogFile))
            {
                File.Delete(FileSysHandle.TempLogFile);
            }
        }
        /// <summary>
        /// Every level listed here returns true; any DebugLevel value not named falls through to
        /// false.
        /// </summary>
        private static Boolean _bDebugOn(DebugLevel dl)
        {
            switch (dl)
            {
                case (DebugLevel.Exception):
                    return true;
                case (DebugLevel.Assertion):
                    return true;
                case (DebugLevel.General):
                    return true;
                case (DebugLevel.XMLHandle):
                    return true;
                case (DebugLevel.FileCopy):
                    return true;
                case (DebugLevel.CmdParse):
                    return true;
                case (DebugLevel.RapidGet):
                    return true;
                case (DebugLevel.CutCommandParse):
                    return true;
                case (DebugLevel.SingleCmdOper):
                    return true;
                case (DebugLevel.FunctionCheck):
                    return true;
                case (DebugLevel.Debug):
                    return true;

                default:
                    return false;
            }
        }

        private static Boolean _bDebugRegionOn(DebugRegion region)
        {
            switch (region)
            {
                case (DebugRegion.General):
                    return true;
                default:
                    return false;
            }
        }
    }
}
