using System;
using ABB.Robotics.RobotStudio;
using System.IO;

namespace ProcessPac.ppSupport
{
    /// <summary>
    /// Container for PowerPacks debug functions
    /// </summary>
    public class PPDebug
    {
        #region Private_Data

        /// <summary>
        /// Controls Debug Level Activation
        /// </summary>
        static bool _DEBUG = true;

        /// <summary>
        /// Indicates if a file should be used for log writing
        /// </summary>
        static bool _bFile = true;

        /// <summary>
        /// Destination file for use with debug prints
        /// </summary>
        static string _fileName = AppSettings.cUserProcessPacDirectory + "CuttingPP.log";
        #endregion


        #region Debug_Methods
        /// <summary>
        /// Method used to perform the actual print to the log file
        /// </summary>
        /// <param name="text">Text string that will be written to the log file</param>
        static void WriteToLog(string text)
        {
            if (_DEBUG)
            {
                // The timestamp uses the current culture's date format.
                DateTime now = new DateTime();
                now = DateTime.Now;
                string outStr = now.ToString() + ": " + text;
                if (_bFile)
                {
                    try
                    {
                        FileInfo finfo = new FileInfo(_fileName);
                        // When the file passes 1,000,000 bytes it is deleted before the write, so
                        // the log restarts holding only the newest entry rather than being
                        // trimmed.
                        if (finfo.Exists && finfo.Length > 1000000)
                        {
                            finfo.Delete();
                        }

                        // FileMode.Append creates the file if it does not exist; the directory
                        // must already exist, or the write fails and is reported through the
                        // catch.
                        FileStream fs = new FileStream(_fileName, FileMode.Append);
                        StreamWriter sw = new StreamWriter(fs);
                        // Each entry is followed by a blank line.
                        sw.WriteLine(outStr);
                        sw.WriteLine();
                        sw.Close();
                        fs.Close();
                    }
                    catch (Exception exc)
                    {
                        // Write failures are sent to the application output log instead of being
                        // thrown, so logging never stops the caller.
                        MainClass.OutputLog(LogMessageSeverity.Error,
                        InterfaceHelper.TextApplicationName,
                        "SetServiceDataName: " + exc.Message);
                    }

                }
                else
                {
                    Console.WriteLine(outStr);
                }
            }
        }



        /// <summary>
        /// Method to handle formatting of logging messages
        /// </summary>
        /// <param name="text">Text string to log</param>
        /// <param name="dl">Severity of the log entry</param>
        public static void WriteToLog(string text, DebugLevel dl)
        {
            // _bDebugOn enables all four named levels, so every entry with one of those levels is
            // written whenever _DEBUG is on.
            if (_bDebugOn(dl))
            {
                WriteToLog(text);
            }
        }

        /// <summary>
        /// Method used to clear the contents of the log file
        /// </summary>
        public static void ClearLog()
        {
            // Does nothing when the file is absent; other IO errors, such as a locked file, are
            // thrown to the caller.
            if (File.Exists(_fileName))
                File.Delete(_fileName);
        }

        /// <summary>
        /// Internal mapping for determining if DebugLevel is active
        /// </summary>
        /// <param name="dl">Severity of the log item</param>
        /// <returns></returns>
        static bool _bDebugOn(DebugLevel dl)
        {
            switch (dl)
            {
                case DebugLevel.Exception:
                    return true;

                case DebugLevel.General:
                    return true;

                case DebugLevel.Assertion:
                    return true;

                case DebugLevel.FunctionCheck:
                    return true;

                default:
                    return false;
            }
        }
        #endregion
    }
}
