using System;
using System.IO;

namespace TpsView_Calibration
{
    /// <summary>
    /// This class is used to parse the ILC file.
    /// </summary>
    class ILCFileParser
    {
        #region Private const fields
        /// <summary>
        /// Despite its name, this is the number of lines each read pass scans, and also the error
        /// code returned when the date line is missing.
        /// </summary>
        private const Int32 _FileLength = 20;
        #endregion

        #region private fields
        /// <summary>
        /// Each field stays an empty string until a parse finds its line, so the getters return ""
        /// after a failed parse.
        /// </summary>
        private string _Date = String.Empty;
        private string _Time = String.Empty;
        private string _IterationCount = String.Empty;
        #endregion

        #region Public fields
        /// <summary>
        /// Gets Date.
        /// </summary>
        public string GetDate
        {
            get { return _Date; }
        }
        /// <summary>
        /// Get Time.
        /// </summary>
        public string GetTime
        {
            get { return _Time; }
        }
        /// <summary>
        /// Get Iteration count.
        /// </summary>
        public string IterationCount
        {
            get { return _IterationCount; }
        }
        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Constructor of ILCFileParser.
        /// </summary>
        public ILCFileParser()
        {
        }

        /// <summary>
        /// Destructor of ILCFileParser.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion

        /// <summary>
        /// This method is used to parser the ILC file.
        /// </summary>
        /// <param name="fileID">Server has been generated ILC Id.</param>
        /// <returns>File parse result.</returns>
        public Int32 ParseILCFile(Int32 fileID)
        {
            //Current method result
            Int32 retResult = 0;

            //Initialize the SDk wrapper
            if (!SDKWrapper.IsInitialized)
            {
                // File access below goes through SDKWrapper.FileSystem, which needs initialization
                // first.
                SDKWrapper.Initialize();
            }

            //Get ILC file name according to Laser.mod file naming rule.
            string remoteILCFile = FileSysHandle.TuneFileNamingRule + fileID.ToString() + ".mod";
            string remoteILCFileFullName = FileSysHandle.RemoteILCDir + remoteILCFile;
            string tempILCFileFullName = FileSysHandle.LocalDir + remoteILCFile;

            //If file doesn't exist in the Home path
            try
            {
                if (!SDKWrapper.FileSystem.Exists(remoteILCFileFullName))
                {
                    //return fail
                    return 1;
                }
            }
            catch (ABB.Robotics.GeneralException ex)
            {
                FPDebug.WriteToLog("GeneralException with FileSystem.Exists: " + remoteILCFileFullName, DebugLevel.FileCopy);
                return 1;
            }

            //Copy file from Home to temp
            if (FileSysHandle.CopyHomeFileToTemp(remoteILCFileFullName, tempILCFileFullName))
            {
                //Read from the temporary file
                retResult = _ReadTuneFile(tempILCFileFullName);
                // _ReadTuneFile never returns 10 as shown, so the reader's 20 (no date) and 30 (no
                // count) both become 100.
                if (retResult.Equals(0))
                {
                    return 0;
                }
                else if (retResult.Equals(10))
                {
                    return 10;
                }
                else
                {
                    return 100;
                }
            }
            else
            {
                return 2;
            }
        }

        /// <summary>
        /// This method is used to read ILC mod file.
        /// </summary>
        /// <param name="filePath">File path of ILC mod file.</param>
        /// <returns>File read result.</returns>
        private Int32 _ReadTuneFile(string filePath)
        {
            Int32 result = 0;
            try
            {
                // The reader is closed by hand on each return path; if an exception is thrown it
                // is left unclosed and the error is rethrown as LsCut_Exception.
                StreamReader sReader = new StreamReader(filePath);

                Boolean opResult = true;
                // The order matters because both passes share one reader: the iteration count is
                // searched only in the lines after the date line.
                opResult = _ReadCreateTime(sReader);
                if (!opResult)
                {
                    sReader.Close();
                    return _FileLength;
                }

                // This second pass scans up to 20 more lines, starting right after the line where
                // the date was found.
                opResult = _ReadIterationCount(sReader);
                if (!opResult)
                {
                    sReader.Close();
                    return 30;
                }
                sReader.Close();
            }
            catch (Exception e)
            {
                FPDebug.WriteToLog("_ReadTuneFile" + e.Message, DebugLevel.General);
                throw new LsCut_Exception("_ReadTuneFile" + e.Message);
            }

            return result;
        }

        /// <summary>
        /// Read time stamp from the ILC mod file.
        /// </summary>
        /// <param name="sr">Stream Reader of the file.</param>
        /// <returns>Return true for success, false if not.</returns>
        private bool _ReadCreateTime(StreamReader sr)
        {
            bool retResult = false;

            // Only the first 20 lines are searched; a date line further down is treated as
            // missing.
            for (int i = 0; i < _FileLength; i++)
            {
                string aLine = sr.ReadLine();
                if (aLine == null)
                {
                    break;
                }
                //The generated time information.
                if (aLine.Trim().StartsWith("! Created Date:"))
                {
                    // The line must split on single spaces into exactly six tokens, with the date
                    // at index 3 and the time at index 5; for example, "! Created Date: D Time: T"
                    // gives ["!","Created","Date:","D","Time:","T"]. Extra spaces add empty
                    // tokens, so the line is then rejected.
                    string[] s = aLine.Split(new char[] { ' ' });
                    if (s.Length == 6)
                    {
                        _Date = s[3];
                        _Time = s[5];
                        retResult = true;
                        break;
                    }
                }
            }
            return retResult;
        }

        /// <summary>
        /// Read Iteration count from the ILC mod file.
        /// </summary>
        /// <param name="sr">Stream Reader of the file.</param>
        /// <returns>Return true for success, false if fail.</returns>
        private bool _ReadIterationCount(StreamReader sr)
        {
            bool retResult = false;

            for (int i = 0; i < _FileLength; i++)
            {
                string aLine = sr.ReadLine();
                if (aLine == null)
                {
                    break;
                }

                //The Iteration Count information in the file.
                if (aLine.Trim().StartsWith("LOCAL CONST num StoredIterationCount"))
                {
                    // Splitting on '=' and ';' must give exactly three parts; the middle part,
                    // kept untrimmed, is the count, for example " 5" from "...
                    // StoredIterationCount = 5;".
                    string[] s = aLine.Split(new char[] { '=', ';' });
                    if (s.Length == 3)
                    {
                        _IterationCount = s[1];
                        retResult = true;
                        break;
                    }
                    else
                    {
                        // A matching line with the wrong shape does not stop the scan, so a later
                        // well-formed line can still succeed.
                        retResult = false;
                    }
                }
            }
            return retResult;
        }
    }
}
