/*
 * Caches controller and local directory paths and copies files between the controller's file
 * system and the local one. The directory properties are resolved lazily from
 * SDKWrapper.FileSystem, end with a slash, and stay cached until Dispose empties them. The
 * singleton created by GetInstance also records once the difference between the local and
 * controller clocks. GetControllerDateTimeIndirectly applies that offset later without asking the
 * controller again.
 */
using System;
using System.IO;
using System.Resources;

using ABB.Robotics.GTPU.Windows.Forms;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.Controllers.FileSystemDomain;
namespace TpsView_Calibration
{
    class FileSysHandle
    {
        static FileSysHandle _FileSysHandle;

		//Here we define directories.
		static string _localDir = string.Empty;
		static string _remoteDir = string.Empty;
        static string _remoteIlcDir = string.Empty;
        static string _remoteXmlDir = string.Empty;
		/// <summary>
		/// _logFile is appended to LocalDir by TempLogFile and to RemoteDir by HomeLogFile.
		/// </summary>
		static string _logFile = "CuttingHMI.log";
		static string _IlcSubpathName = "Ilc_";
		static string _logName = "cwCreateViewerLog.txt";
		static string _CWRSXmlFuncPath = "RS/MoveInstructionDescriptions/";

		static string _tuneFileNamingrule = "Feature_";
		/// <summary>
		/// Local time minus controller time, set only when the singleton is constructed; Dispose
		/// does not reset it.
		/// </summary>
		static TimeSpan _TimeOffset;
		FileSysHandle()
		{
            InitTempFileStructure();
            // For example, local 12:00:05 and controller 12:00:00 give an offset of +5 s. If
            // reading the controller fails, GetControllerDateTime returns DateTime.Now and the
            // offset is about zero.
            _TimeOffset = DateTime.Now.Subtract(GetControllerDateTime());
		}
		public static void Dispose()
		{
			_localDir = string.Empty;
			_remoteDir = string.Empty;
            _remoteXmlDir = string.Empty;
			_remoteIlcDir = string.Empty;
			_FileSysHandle = null;
		}
		public static string TuneFileNamingRule
		{
			get { return _tuneFileNamingrule; }
		}
		public static string LogFileName
		{
			get { return _logName; }
		}
		void InitTempFileStructure()
		{
		}
		public static FileSysHandle GetInstance()
		{
            if (null == _FileSysHandle)
			{
				_FileSysHandle = new FileSysHandle();
			}
			return _FileSysHandle;
		}
		public static string LocalDir
		{
			get
			{
				// Once resolved, the path is cached. The trailing slash lets file names be
				// appended directly.
				if (_localDir != string.Empty) return _localDir;
                string localDir = SDKWrapper.FileSystem.LocalDirectory;
                if (!localDir.EndsWith("/"))
                {
                    localDir += "/";
                }
				_localDir = localDir;
				return localDir;
			}
		}
		public static string RemoteILCDir
		{
			get
			{
				if (_remoteIlcDir != string.Empty) return _remoteIlcDir;
                string remoteDir = RemoteDir;
				if (!remoteDir.EndsWith("/"))
				{
					remoteDir += "/";
				}
				// Built from RemoteDir, then Ilc_, the SDKWrapper.T_ROB1 value and a closing
				// slash.
				_remoteIlcDir = remoteDir + _IlcSubpathName + SDKWrapper.T_ROB1 + "/" ;
				return _remoteIlcDir;
			}
		}
        public static string RemoteDir
        {
            get
            {
                if (_remoteDir != string.Empty) return _remoteDir;
                _remoteDir = SDKWrapper.FileSystem.RemoteDirectory;
                if (!_remoteDir.EndsWith("/"))
                {
                    _remoteDir += "/";
                }
                return _remoteDir;
            }

        }
        /**
		To get the present date/time, use DateTime.Now; or, to just get the date, use DateTime.Today. You can naturally 
		get the year, day, hours, minutes, or seconds, as well.
		Source:
		http://msdn.microsoft.com/en-us/library/system.datetime.now(VS.80).aspx
		http://msdn.microsoft.com/en-us/library/system.datetime.today(VS.80).aspx
		*/
        private static DateTime GetControllerDateTime()
        {
            try
            {
                return SDKWrapper.GetController().DateTime;
            }
            catch (System.Exception e)
            {
                FPDebug.WriteToLog("GetControllerDateTime Exception: " + e.Message, DebugLevel.Exception);
                return DateTime.Now;
            }
        }
        public static bool GetAllTuningfiles
        {
            get
            {
                // Lists the _remoteIlcDir field, which stays empty until RemoteILCDir has been
                // read. The listing is discarded and true is returned whatever it holds.
                SDKWrapper.FileSystem.GetFilesAndDirectories(_remoteIlcDir);
                return true;
            }
        }

        public static string RemoteCWRSXmlPath
        {
            get
            {
                // The value is computed once from RemoteDir and then reused until Dispose clears
                // it.
                if (!_remoteXmlDir.Equals(string.Empty))
                    return _remoteXmlDir;
                else
                    _remoteXmlDir = RemoteDir + _CWRSXmlFuncPath;
                return _remoteXmlDir;
            }
            
        }
        public static string TempLogFile
        {
            get { return LocalDir + _logFile; }
        }
        public static string HomeLogFile
        {
            get { return RemoteDir + _logFile; }
        }
        public static DateTime GetControllerDateTimeIndirectly()
        {
            // Applies the stored offset: with +5 s, a local 12:30:05 yields 12:30:00.
            return DateTime.Now.Subtract(_TimeOffset);
        }
        /// <summary>
        /// Fetches a controller file to a local path, replacing any existing local copy. Returns
        /// false when the controller file is missing or the existence check throws. Delete and
        /// transfer errors are rethrown as LsCut_Exception.
        /// </summary>
        public static bool CopyHomeFileToTemp(string home, string temp)
        {
            try
            {
                if (!SDKWrapper.FileSystem.Exists(home)) return false;
            }
            catch (System.Exception e)
            {
                FPDebug.WriteToLog("FileSystem.Exists*** Home dir: " + home, DebugLevel.FileCopy);
                return false;
            }

            // The local file is removed before the transfer so that GetFile writes to a free path.
            if (File.Exists(temp))
            {
                try
                {
                    File.Delete(temp);
                }
                catch (IOException e)
                {
                    FPDebug.WriteToLog("IOException with FileSystem.Delete*** Temp dir: " + temp, DebugLevel.FileCopy);
                    throw new LsCut_Exception(e.Message);
                }
                catch (UnauthorizedAccessException e)
                {
                    FPDebug.WriteToLog("UnauthorizedAccessException with FileSystem.Delete*** Temp dir: " + temp, DebugLevel.FileCopy);
                    throw new LsCut_Exception(e.Message);
                }
                finally
                {
                    File.Delete(temp);
                }
            }
            try
            {
                SDKWrapper.FileSystem.GetFile(home, temp);
            }
            catch (ABB.Robotics.GeneralException e)
            {
                FPDebug.WriteToLog("FileSystem.GetFile*** Home dir: " + home + " ***Temp dir: " + temp, DebugLevel.FileCopy);
                throw new LsCut_Exception("CopyHomeFileToTemp" + e.Message);
            }
            return true;
        }
        /// <summary>
        /// Returns false only when the local file is missing; exceptions from PutFile reach the
        /// caller.
        /// </summary>
        public static bool CopyTempFileToHome(string temp, string home)
        {
            if (!File.Exists(temp)) return false;
            SDKWrapper.FileSystem.PutFile(temp, home);
            return true;
        }
    }
}
