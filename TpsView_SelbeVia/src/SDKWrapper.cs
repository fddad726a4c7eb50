/*
 * Keeps one shared Controller connection in static fields and wraps the cutting configuration and
 * RAPID data reads and writes around it. Initialize creates the controller and its subsystem
 * handles and then sets the initialized flag; Destroy disposes them and clears the cached strings
 * and lists. Many getters store their first result in a static field and return it until Destroy,
 * so later changes on the controller are not seen. Many methods also create the Controller
 * themselves when it is null, without calling Initialize. Initialize, Destroy and the task-name
 * setter pass the same call on to TpsView_Calibration.SDKWrapper, so both views share their
 * lifecycle and task name.
 */
using System;
using System.Collections.Generic;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.IOSystemDomain;
using ABB.Robotics.Controllers.MotionDomain;
using RapidTask = ABB.Robotics.Controllers.RapidDomain.Task;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.Controllers.ConfigurationDomain;
using ABB.Robotics.Controllers.FileSystemDomain;
using System.Resources;
using ABB.Robotics.Tps.Taf.Services;

namespace TpsView_SelbeVia
{
    /// <summary>
    /// Only static members; the private constructor at the end blocks instances, so every caller in
    /// the process shares the fields below.
    /// </summary>
    internal class SDKWrapper
    {
        #region

        /// <summary>
        /// Created by Initialize, or by any getter that finds it null; released only by Destroy,
        /// which disposes it after every handle taken from it.
        /// </summary>
        private static Controller _controller = null;
        private static FileSystem _fileSystem = null;
        private static IOSystem _ioSystem = null;
        private static MotionSystem _motionSystem = null;
        /// <summary>
        /// Set by GetActiveMechanicalUnit on its first call and reused until Destroy, so a later
        /// change of the active unit is not picked up.
        /// </summary>
        private static MechanicalUnit _mechanicalUnit = null;
        /// <summary>
        /// Filled on first access to MotionTask and returned as is until Destroy disposes it.
        /// </summary>
        private static RapidTask _motionTask = null;
        private static ParserHelper _rapidParser = null;
        private static ShapeController _shapeController;

        /// <summary>
        /// Becomes true only after every step of Initialize succeeds; Destroy resets it to false.
        /// </summary>
        private static bool _bInitialized = false;
        /// <summary>
        /// Empty means the task name has not been resolved yet; SettingTaskName fills it, and its
        /// setter can override it.
        /// </summary>
        private static string _setTaskName = string.Empty;
        private static string _setModuleName = string.Empty;
        private static string _instructionDLL = string.Empty;

        /// <summary>
        /// Holds the INSTRUCTION_SET value after its first non-empty read; FricDataModle decides
        /// between its two module names from it.
        /// </summary>
        private static string _cutProcessType = string.Empty;

        /// <summary>
        /// Built by FillCutData and reused while it holds at least one entry.
        /// </summary>
        private static List<CutParamData> _cutParamData;
        /// <summary>
        /// Attribute names in the CUTTING_UI instance; each one's value is the name of a
        /// CUTPARAM_UI_DATA instance.
        /// </summary>
        private static string _PROCESS_DATA1 = "PROCESS_DATA1";
        private static string _PROCESS_DATA2 = "PROCESS_DATA2";
        private static string _PROCESS_DATA3 = "PROCESS_DATA3";
        private static string _PROCESS_DATA4 = "PROCESS_DATA4";
        /// <summary>
        /// Attribute names read from each CUTPARAM_UI_DATA instance to build one CutParamData.
        /// </summary>
        private static string _DATANAME = "DATANAME";
        private static string _DATATYPE = "DATATYPE";
        private static string _OFFSET = "OFFSET";

        /// <summary>
        /// Task name of the mechanical unit named ROB_1; empty until T_ROB1 finds that unit.
        /// </summary>
        private static string _T_ROB1 = string.Empty;

        #region FricData

        /// <summary>
        /// -1 means the friction lists are not loaded yet; each getter below checks it and calls
        /// ReadConfig4FricData when needed.
        /// </summary>
        private static int _nFricData = -1;
        private static List<string> _listFricDataName = new List<string>();
        private static List<string> _listFricDataModule = new List<string>();
        /// <summary>
        /// Fixed names exposed only through the read-only properties below.
        /// </summary>
        private static string _GlobalFricDataStatus = "GlobalFricDataStatus";
        private static string _MaxFricLimitNum = "nTuneFricLevelMax";
        private static string _MinFricLimitNum = "nTuneFricLevelMin";

        #endregion

        #endregion

        #region new fun

        /// <summary>
        /// Both start at -1 and are only stored and returned through the properties below.
        /// </summary>
        private static int _indexCuttingGroup = -1, _indexPiercingGroup = -1;

        #region FricData

        /// <summary>
        /// Loads the friction lists on first access; after a load the count is 5, because
        /// ReadConfig4FricData adds an entry for every slot.
        /// </summary>
        public static int NumFricData
        {
            get
            {
                if (_nFricData == -1)
                {
                    ReadConfig4FricData();
                }
                return _nFricData;
            }
        }

        public static List<string> ListFricDataName
        {
            get
            {
                if (_nFricData == -1)
                {
                    ReadConfig4FricData();
                }
                return _listFricDataName;
            }
        }

        public static List<string> ListFricDataModule
        {
            get
            {
                if (_nFricData == -1)
                {
                    ReadConfig4FricData();
                }
                return _listFricDataModule;
            }
        }

        /// <summary>
        /// Reads slots FricData1 to FricData5 from the tuning configuration. The lists are cleared
        /// first, so calling it again does not add the same entries twice.
        /// </summary>
        private static void ReadConfig4FricData()
        {
            _nFricData = 0;
            _listFricDataName.Clear();
            _listFricDataModule.Clear();
            for (int i = 1; i <= 5; i++)
            {
                // GetTuningInfo returns an empty string when the read fails, so a missing slot
                // takes the else branch.
                string tempStr = GetTuningInfo(i, "FricData");
                if (tempStr != string.Empty)
                {
                    _listFricDataName.Add(tempStr);
                    string tempStrModule = GetTuningInfo(i, "FricModule");
                    _listFricDataModule.Add(tempStrModule);
                    _nFricData = _nFricData + 1;
                }
                else
                {
                    // The placeholder keeps the lists aligned with the slot numbers. Slot i always
                    // sits at index i-1, so a blank slot 2 still leaves slot 3 at index 2.
                    _listFricDataName.Add("-");
                    _listFricDataModule.Add(string.Empty);
                    _nFricData = _nFricData + 1;
                }
            }
        }

        /// <summary>
        /// Compares the process type without regard to case. Any other value, empty included,
        /// returns CwDefaultData.
        /// </summary>
        public static string FricDataModle
        {
            get
            {

                if (GetProcessType.ToLower().Equals("lscutinstructions"))
                {
                    return "LsDefaultData";
                }
                else
                {
                    return "CwDefaultData";
                }
            }
        }

        public static string GlobalFricDataStatus
        {
            get
            {
                return _GlobalFricDataStatus;
            }
        }

        public static string MaxFricLimitNum
        {
            get
            {
                return _MaxFricLimitNum;
            }
        }

        public static string MinFricLimitNum
        {
            get
            {
                return _MinFricLimitNum;
            }
        }


        /// <summary>
        /// Plain stored values; nothing in this class reads them.
        /// </summary>
        public static int IndexCuttingGroup
        {
            get { return _indexCuttingGroup; }
            set { _indexCuttingGroup = value; }
        }

        public static int IndexPiercingGroup
        {
            get { return _indexPiercingGroup; }
            set { _indexPiercingGroup = value; }
        }


        #endregion

        #region

        /// <summary>
        /// 析构释放相关的SDK资源
        /// </summary>
        public static void Destroy()
        {
            // Resetting these cached strings makes T_ROB1, SettingTaskName and GetProcessType read
            // the controller again after the next Initialize. The friction lists and _nFricData
            // are not reset here, so they keep their values across Destroy.
            _T_ROB1 = string.Empty;
            _setTaskName = string.Empty;
            _setModuleName = string.Empty;
            _instructionDLL = string.Empty;
            _cutProcessType = string.Empty;
            // Setting the field to null makes FillCutData rebuild the list from configuration on
            // its next access.
            if (_cutParamData != null)
            {
                _cutParamData.Clear();
                _cutParamData = null;
            }
            // Left null, so any caller must assign a new list before adding to it.
            if (ArgIndexCollect != null)
            {
                ArgIndexCollect.Clear();
                ArgIndexCollect = null;
            }
            if (_rapidParser != null)
            {
                _rapidParser.Dispose();
                _rapidParser = null;
            }
            // Refresh is stopped before the reference is dropped.
            if (_shapeController != null)
            {
                _shapeController.StopRefresh();
                _shapeController = null;
            }
            if (_motionTask != null)
            {
                _motionTask.Dispose();
                _motionTask = null;
            }
            if (_fileSystem != null)
            {
                _fileSystem.Dispose();
                _fileSystem = null;
            }
            if (_ioSystem != null)
            {
                _ioSystem.Dispose();
                _ioSystem = null;
            }
            if (_motionSystem != null)
            {
                _motionSystem.Dispose();
                _motionSystem = null;
            }
            if (_mechanicalUnit != null)
            {
                _mechanicalUnit.Dispose();
                _mechanicalUnit = null;
            }
            // The Rapid domain is disposed before the controller itself, and the controller goes
            // last, after every handle taken from it.
            if (_controller != null)
            {
                _controller.Rapid.Dispose();
                _controller.Dispose();
                _controller = null;
            }
            _bInitialized = false;
            // Also tears down the calibration wrapper, mirroring Initialize.
            TpsView_Calibration.SDKWrapper.Destroy();
        }

        public static ParserHelper GetParserHelper
        {
            get { return _rapidParser; }
        }

        public static ShapeController ShapeController
        {
            get { return _shapeController; }
        }

        public static bool IsInitialized
        {
            get { return _bInitialized; }
        }

        /// <summary>
        /// Uses _controller without a null check, so it needs the controller to exist already. When
        /// _T_ROB1 is empty, it goes through the T_ROB1 property, which first finds the ROB_1 task
        /// and caches it.
        /// </summary>
        public static ABB.Robotics.Controllers.RapidDomain.Task MotionTask
        {
            get
            {
                if (_motionTask != null)
                {
                    return _motionTask;
                }
                if (_T_ROB1.Equals(string.Empty))
                {
                    _motionTask = _controller.Rapid.GetTask(SDKWrapper.T_ROB1);
                }
                else
                {
                    _motionTask = _controller.Rapid.GetTask(_T_ROB1);
                }
                return _motionTask;
            }
        }

        /// <summary>
        /// Scans the mechanical units for one named exactly ROB_1 and caches its task name. If no
        /// unit matches, it returns empty and scans again on the next call. Every unit in the
        /// collection is disposed afterwards.
        /// </summary>
        public static string T_ROB1
        {
            get
            {
                if (!_T_ROB1.Equals(string.Empty))
                {
                    return _T_ROB1;
                }
                MechanicalUnitCollection mus = _controller.MotionSystem.GetMechanicalUnits();
                foreach (MechanicalUnit mu in mus)
                {
                    if (mu.Name == "ROB_1")
                    {
                        _T_ROB1 = mu.Task;
                        break;
                    }
                }
                foreach (MechanicalUnit mu in mus)
                {
                    mu.Dispose();
                }
                mus = null;
                return _T_ROB1;
            }
        }

        /// <summary>
        /// Checks in this order: an explicit or cached name, then an already resolved _T_ROB1, then
        /// its own scan for ROB_1. Like T_ROB1, it returns empty when no unit matches.
        /// </summary>
        public static string SettingTaskName
        {
            get
            {
                if (!_setTaskName.Equals(string.Empty))
                {
                    return _setTaskName;
                }
                if (_setTaskName == string.Empty && _T_ROB1 != string.Empty)
                {
                    _setTaskName = _T_ROB1;
                    return _setTaskName;
                }
                MechanicalUnitCollection mus = _controller.MotionSystem.GetMechanicalUnits();
                foreach (MechanicalUnit mu in mus)
                {
                    if (mu.Name == "ROB_1")
                    {
                        _setTaskName = mu.Task;
                        break;
                    }
                }
                foreach (MechanicalUnit mu in mus)
                {
                    mu.Dispose();
                }
                mus.Clear();
                mus = null;
                return _setTaskName;
            }
            set
            {
                // Forwarding the value keeps the calibration view on the same task as this one.
                _setTaskName = value;
                TpsView_Calibration.SDKWrapper.SettingTaskName = value;
            }
        }

        /// <summary>
        /// Reads the configuration on every access and does not use the cached field as a shortcut;
        /// the setter writes the value straight back to EDITTING_MODULE.
        /// </summary>
        public static string SettingModuleName
        {
            get
            {
                if (_controller == null)
                {
                    _controller = new Controller();
                }
                ConfigurationDatabase config = _controller.Configuration;
                _setModuleName = config.Read("PROC", "CUTTING_UI",
                    "Cutting_UI_1", "EDITTING_MODULE");
                return _setModuleName;
            }
            set
            {
                if (_controller == null)
                {
                    _controller = new Controller();
                }
                _setModuleName = value;
                ConfigurationDatabase config = _controller.Configuration;
                config.Write(value, "PROC", "CUTTING_UI",
                    "Cutting_UI_1", "EDITTING_MODULE");
            }
        }

        public static FileSystem FileSystem
        {
            get
            {
                return _fileSystem;
            }
        }

        public static IOSystem IOSystem
        {
            get
            {
                return _ioSystem;
            }
        }

        /// <summary>
        /// Reads on every access and trims surrounding whitespace before storing and returning the
        /// value.
        /// </summary>
        public static string GetEQUIPMENT_DLL
        {
            get
            {
                if (_controller == null)
                {
                    _controller = new Controller();
                }
                ConfigurationDatabase config = _controller.Configuration;
                object s = config.Read("PROC", "CUTTING_UI",
                    "Cutting_UI_1", "EQUIPMENT_DLL");
                _instructionDLL = (s.ToString()).Trim();
                return _instructionDLL;
            }
        }

        /// <summary>
        /// Only a non-empty value is cached; an empty configured value causes a new configuration
        /// read on each access.
        /// </summary>
        public static string GetProcessType
        {
            get
            {
                if (!_cutProcessType.Equals(string.Empty))
                {
                    return _cutProcessType;
                }
                if (_controller == null)
                {
                    _controller = new Controller();
                }
                ConfigurationDatabase config = _controller.Configuration;
                _cutProcessType = config.Read("PROC", "CUTTING_UI",
                    "Cutting_UI_1", "INSTRUCTION_SET");
                return _cutProcessType;
            }
        }

        /// <summary>
        /// Builds the attribute name by appending the index to the keyword. For example, index 3
        /// with "FricData" reads attribute FricData3 of instance TUNING_GlobalDATA_ROB_1. On a
        /// SystemException it logs the failure and returns an empty string.
        /// </summary>
        public static string GetTuningInfo(int index, string keyWord)
        {
            if (_controller == null)
            {
                _controller = new Controller();
            }
            string configValue = string.Empty;
            try
            {
                ConfigurationDatabase config = _controller.Configuration;
                configValue = config.Read("PROC", "CUTTING_TUNING_INFO",
                    "TUNING_GlobalDATA_ROB_1", keyWord + index);
            }
            catch (SystemException)
            {
                // configValue is still empty at this point, so the log line ends after the colon.
                FPDebug.WriteToLog("Read configuration_CUTTING_TUNING_INFO_TUNING_GlobalDATA_ROB_1_" + keyWord + index.ToString() + ": " + configValue, DebugLevel.General);
            }
            return configValue;

        }

        /// <summary>
        /// Same read-and-log pattern as GetTuningInfo, on the CUTTING_UI instance; a failure
        /// returns an empty string.
        /// </summary>
        public static string GetProcessData(string keyWord)
        {
            if (_controller == null)
            {
                _controller = new Controller();
            }
            string configValue = string.Empty;
            try
            {
                ConfigurationDatabase config = _controller.Configuration;
                configValue = config.Read("PROC", "CUTTING_UI",
                    "Cutting_UI_1", keyWord);
            }
            catch (SystemException)
            {
                FPDebug.WriteToLog("Read configuration_PROC_CUTTING_UI_" + keyWord + ": " + configValue, DebugLevel.General);
            }
            return configValue;
        }

        /// <summary>
        /// Starts at false, and only the text "true" in any letter case turns it true. Any read
        /// failure is logged and leaves the result false.
        /// </summary>
        public static bool IsPulse()
        {
            if (_controller == null)
            {
                _controller = new Controller();
            }
            bool bPulse = false;
            object obj = "false";
            try
            {
                ConfigurationDatabase config = _controller.Configuration;
                obj = config.Read("PROC", "LASER_EQUIP_SETTING",
                    "Laser_Setting_1", "bPulse");
                string tempStr = obj.ToString();
                if (tempStr.ToLower().Equals("true"))
                {
                    bPulse = true;
                }
            }
            catch (ABB.Robotics.GeneralException exGen)
            {
                FPDebug.WriteToLog(exGen.Message + " " + "Read configuration_LASER_EQUIP_SETTING_bPulse_" + obj.ToString(), DebugLevel.General);
            }
            catch (SystemException sysEx)
            {
                FPDebug.WriteToLog(sysEx.Message + " " + "Read configuration_LASER_EQUIP_SETTING_bPulse_" + obj.ToString(), DebugLevel.General);
            }

            return bPulse;
        }

        /// <summary>
        /// On a read failure it logs the error and shows the localized ERROR_GET_ACTIVE_TABLE_NAME
        /// message, then returns an empty string.
        /// </summary>
        public static string GetActiveParamTable()
        {
            if (_controller == null)
            {
                _controller = new Controller();
            }
            string activeTable = string.Empty;
            try
            {
                ConfigurationDatabase config = _controller.Configuration;
                activeTable = config.Read("PROC", "LASER_EQUIP_SETTING",
                    "Laser_Setting_1", "sActiveLsCuttingTable");
            }
            catch (ABB.Robotics.GeneralException exGen)
            {
                FPDebug.WriteToLog(exGen.Message + " " + "Read configuration_LASER_EQUIP_SETTING_sActiveLsCuttingTable_" + activeTable, DebugLevel.General);
                GRM.ShowExceptionMsg(null, GRM.TpsRM.GetString("ERROR_GET_ACTIVE_TABLE_NAME"));
            }
            catch (SystemException sysEx)
            {
                FPDebug.WriteToLog(sysEx.Message + " " + "Read configuration_LASER_EQUIP_SETTING_sActiveLsCuttingTable_" + activeTable, DebugLevel.General);
                GRM.ShowExceptionMsg(null, GRM.TpsRM.GetString("ERROR_GET_ACTIVE_TABLE_NAME"));
            }
            return activeTable;
        }

        /// <summary>
        /// Write failures are only logged and not shown to the user, and the method returns
        /// nothing, so the caller cannot tell the write failed.
        /// </summary>
        public static void SetActiveParamTable(string activeTable)
        {
            if (_controller == null)
            {
                _controller = new Controller();
            }
            try
            {
                ConfigurationDatabase config = _controller.Configuration;
                config.Write(activeTable, "PROC", "LASER_EQUIP_SETTING",
                    "Laser_Setting_1", "sActiveLsCuttingTable");
            }
            catch (ABB.Robotics.GeneralException exGen)
            {
                FPDebug.WriteToLog(exGen.Message + " " + "Write configuration_LASER_EQUIP_SETTING_sActiveLsCuttingTable_" + activeTable, DebugLevel.General);
            }
            catch (SystemException sysEx)
            {
                FPDebug.WriteToLog(sysEx.Message + " " + "Write configuration_LASER_EQUIP_SETTING_sActiveLsCuttingTable_" + activeTable, DebugLevel.General);
            }
        }

        /// <summary>
        /// keyWord names the CUTPARAM_UI_DATA instance and dataConfig its attribute; on failure it
        /// logs and returns an empty string.
        /// </summary>
        public static string GetCutParamData(string keyWord, string dataConfig)
        {
            if (_controller == null)
            {
                _controller = new Controller();
            }
            string configValue = string.Empty;
            try
            {
                ConfigurationDatabase config = _controller.Configuration;
                configValue = config.Read("PROC", "CUTPARAM_UI_DATA",
                    keyWord, dataConfig);
            }
            catch (ABB.Robotics.GeneralException exGen)
            {
                FPDebug.WriteToLog(exGen.Message + " " + "Read configuration_PROC_CUTPARAM_UI_DATA_" + keyWord + "_" + dataConfig + ": " + configValue, DebugLevel.General);
            }
            catch (SystemException sysEx)
            {
                FPDebug.WriteToLog(sysEx.Message + " " + "Read configuration_PROC_CUTPARAM_UI_DATA_" + keyWord + "_" + dataConfig + ": " + configValue, DebugLevel.General);
            }
            return configValue;
        }

        /// <summary>
        /// Returns the cached list when it is non-empty; otherwise it rebuilds it from
        /// PROCESS_DATA1 to PROCESS_DATA4, skipping blank slots. So the list holds 0 to 4 entries
        /// in slot order; if PROCESS_DATA2 is blank, slots 1, 3 and 4 end up at indexes 0, 1 and 2.
        /// An empty result is rebuilt on every access.
        /// </summary>
        public static List<CutParamData> FillCutData
        {
            get
            {
                if (_cutParamData != null && _cutParamData.Count > 0)
                {
                    return _cutParamData;
                }
                _cutParamData = new List<CutParamData>();
                string proData1 = GetProcessData(_PROCESS_DATA1);
                if (proData1.Trim().Length > 0)
                {
                    CutParamData tempCutData = new CutParamData(GetCutParamData(proData1,
                        _DATANAME), GetCutParamData(proData1, _DATATYPE), GetCutParamData(proData1,
                        _OFFSET));
                    _cutParamData.Add(tempCutData);
                }
                string proData2 = GetProcessData(_PROCESS_DATA2);
                if (proData2.Trim().Length > 0)
                {
                    CutParamData tempCutData = new CutParamData(GetCutParamData(proData2,
                        _DATANAME), GetCutParamData(proData2, _DATATYPE), GetCutParamData(proData2,
                        _OFFSET));
                    _cutParamData.Add(tempCutData);
                }
                string proData3 = GetProcessData(_PROCESS_DATA3);
                if (proData3.Trim().Length > 0)
                {
                    CutParamData tempCutData = new CutParamData(GetCutParamData(proData3,
                        _DATANAME), GetCutParamData(proData3, _DATATYPE), GetCutParamData(proData3,
                        _OFFSET));
                    _cutParamData.Add(tempCutData);
                }
                string proData4 = GetProcessData(_PROCESS_DATA4);
                if (proData4.Trim().Length > 0)
                {
                    CutParamData tempCutData = new CutParamData(GetCutParamData(proData4,
                        _DATANAME), GetCutParamData(proData4, _DATATYPE), GetCutParamData(proData4,
                        _OFFSET));
                    _cutParamData.Add(tempCutData);
                }
                return _cutParamData;
            }
        }

        /// <summary>
        /// True on any platform other than Windows CE, which is how the desktop virtual FlexPendant
        /// is told apart from a real device.
        /// </summary>
        public static bool IsVirtualFP()
        {
            return Environment.OSVersion.Platform != PlatformID.WinCE;
        }

        /// <summary>
        /// If Initialize fails, it still creates a bare Controller, so the caller always gets an
        /// instance even when the subsystem handles are missing.
        /// </summary>
        public static Controller GetController()
        {
            if (!IsInitialized)
            {
                SDKWrapper.Initialize();
            }
            if (_controller == null)
            {
                _controller = new Controller();
            }
            return _controller;
        }

        /// <summary>
        /// The motion system is also cached here if Initialize has not set it yet.
        /// </summary>
        public static MechanicalUnit GetActiveMechanicalUnit()
        {
            if (_mechanicalUnit != null)
            {
                return _mechanicalUnit;
            }
            if (_controller == null)
            {
                _controller = new Controller();
            }
            if (_motionSystem == null)
            {
                _motionSystem = _controller.MotionSystem;
            }
            _mechanicalUnit = _motionSystem.GetActiveMechanicalUnit();

            return _mechanicalUnit;
        }

        public static string GetCurrentWorkObjectName()
        {
            return GetActiveMechanicalUnit().WorkObjectName;
        }

        public static string GetCurrentToolName()
        {
            return GetActiveMechanicalUnit().Tool;
        }

        /// <summary>
        /// Saves the unit's coordinate system, switches it to World, reads the position in World
        /// and then restores the saved system. Each GetActiveMechanicalUnit call returns the same
        /// cached unit, so the switch and restore act on one object.
        /// </summary>
        public static RobTarget GetCurrentRobotTarget()
        {
            CoordinateSystemType csType = GetActiveMechanicalUnit().CoordinateSystem;
            GetActiveMechanicalUnit().CoordinateSystem = CoordinateSystemType.World;
            RobTarget rt = GetActiveMechanicalUnit().GetPosition(CoordinateSystemType.World);
            GetActiveMechanicalUnit().CoordinateSystem = csType;
            return rt;
        }

        /// <summary>
        /// Any string starting with "[" counts as numeric with no further checks. Otherwise it
        /// splits on dots, and every part must be digits only. For example, "12.5" gives true,
        /// "1.2.3" has three parts and gives false, "12." has an empty second part and gives false,
        /// and "-3" gives false.
        /// </summary>
        public static bool IsNum(string str)
        {
            if (str.Trim().StartsWith("["))
            {
                return true;
            }
            string[] splitStr = str.Split('.');
            if (splitStr.Length > 2)
            {
                return false;
            }

            string pattern = @"^[0-9]+$";
            System.Text.RegularExpressions.Regex reg1 = new System.Text.RegularExpressions.Regex(pattern);
            foreach (string tempStr in splitStr)
            {
                bool bM = reg1.IsMatch(tempStr.Trim());
                if (!bM)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// When rdSI.MODSCOPE is empty, it searches the task for data and function symbols of type
        /// rdSI.RDTYPE, or of optionType when that is non-empty, and takes the first non-array
        /// match by name, ignoring case. It writes the match's module back into rdSI.MODSCOPE,
        /// which is why rdSI is passed by ref, so later calls go straight to GetRapidData. It
        /// returns false only when the task is null; when nothing matches it returns true with
        /// rpData null.
        /// </summary>
        public static bool GetRDFromRDSI(ref RDScopeItem rdSI, out RapidData rpData, string optionType)
        {
            rpData = null;
            RapidTask rt = null;
            string tempArgRdName = rdSI.ARGRDNAME;
            try
            {
                rt = GetController().Rapid.GetTask(SettingTaskName);
                if (rt == null)
                {
                    return false;
                }
                if (rdSI.MODSCOPE == string.Empty)
                {
                    RapidSymbolSearchProperties searchProperties = RapidSymbolSearchProperties.CreateDefault();
                    searchProperties.SymbolType = SymbolTypes.Data | SymbolTypes.Function;
                    searchProperties.IsInUse = false;
                    searchProperties.SearchMethod = SymbolSearchMethod.Block;
                    RapidSymbol[] symbols;
                    if (optionType == string.Empty)
                    {
                        symbols = rt.SearchRapidSymbol(searchProperties, rdSI.RDTYPE, string.Empty);
                    }
                    else
                    {
                        symbols = rt.SearchRapidSymbol(searchProperties, optionType, string.Empty);
                    }
                    foreach (RapidSymbol symbol in symbols)
                    {
                        if (symbol.Name.ToLower() != tempArgRdName.ToLower())
                        {
                            continue;
                        }
                        if (symbol.Type == SymbolTypes.Constant ||
                            symbol.Type == SymbolTypes.Variable ||
                            symbol.Type == SymbolTypes.Persistent ||
                            symbol.Type == SymbolTypes.Data)
                        {
                            // Array symbols with a matching name are skipped, so only a scalar
                            // declaration is taken.
                            RapidData tempRD = (RapidData)symbol;
                            if (tempRD != null)
                            {
                                if (tempRD.IsArray)
                                {
                                    tempRD.Dispose();
                                    tempRD = null;
                                    continue;
                                }
                                if (tempRD.Name.ToLower().Equals(tempArgRdName.ToLower()))
                                {
                                    rdSI.MODSCOPE = tempRD.ModuleName;
                                    // The symbol is only a search result; the data handed to the
                                    // caller is a new lookup by module and name, and the caller
                                    // owns it.
                                    rpData = rt.GetRapidData(tempRD.ModuleName, tempRD.Name);
                                    tempRD.Dispose();
                                    tempRD = null;
                                    break;
                                }
                                else
                                {
                                    tempRD.Dispose();
                                    tempRD = null;
                                    continue;
                                }
                            }
                        }
                    }
                    // The whole search result is disposed whether a match was found or not.
                    foreach (RapidSymbol symbol in symbols)
                    {
                        symbol.Dispose();
                    }
                    symbols = null;
                }
                else
                {
                    // A known module makes the search unnecessary.
                    rpData = rt.GetRapidData(rdSI.MODSCOPE, rdSI.ARGRDNAME);
                }
            }
            catch (ABB.Robotics.GeneralException sysEx)
            {
                // Every failure is logged and rethrown as LsCut_Exception, so callers handle a
                // single exception type; the finally block still disposes the task.
                FPDebug.WriteToLog("GetRDFromRDSI: " + rdSI.ARGRDNAME + " " + sysEx.Message, DebugLevel.RapidGet);
                throw new LsCut_Exception("GetRDFromRDSI: " + rdSI.ARGRDNAME + " " + sysEx.Message);
            }
            catch (System.Exception exGen)
            {
                FPDebug.WriteToLog("GetRDFromRDSI: " + rdSI.ARGRDNAME + " " + exGen.Message, DebugLevel.RapidGet);
                throw new LsCut_Exception("GetRDFromRDSI: " + rdSI.ARGRDNAME + " " + exGen.Message);
            }
            finally
            {
                if (rt != null)
                {
                    rt.Dispose();
                    rt = null;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares names exactly, with case. Empty slots are stored as "-", so the name "-"
        /// matches whenever any of the five slots is blank.
        /// </summary>
        public static bool IsGlobalFricData(string strName)
        {
            if (NumFricData == 0)
            {
                return false;
            }
            foreach (string tempStr in ListFricDataName)
            {
                if (strName.Equals(tempStr))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The task from GetTask is disposed before returning, and ownership of rd passes to the caller.
        /// Returns false only when the task is missing or the data is null.
        /// </summary>
        public static bool GetRdWithName(string strMod, string strName, out RapidData rd)
        {
            rd = null;
            RapidTask rt = GetController().Rapid.GetTask(SettingTaskName);
            if (rt == null)
            {
                return false;
            }
            bool bLocal = false;
            // Lookup failures are logged and rethrown as LsCut_Exception after the finally block
            // has disposed the task.
            try
            {
                rd = rt.GetRapidData(strMod, strName);
                if (rd != null)
                {
                    bLocal = true;
                }
            }
            catch (ABB.Robotics.GeneralException exGen)
            {
                FPDebug.WriteToLog("GetRdWithName: " + strName + " ", DebugLevel.RapidGet);
                throw new LsCut_Exception("GetRdWithName: " + strName + " " + exGen.Message);
            }
            catch (SystemException sysEx)
            {
                FPDebug.WriteToLog("GetRdWithName: " + strName + " ", DebugLevel.RapidGet);
                throw new LsCut_Exception("GetRdWithName: " + strName + " " + sysEx.Message);
            }
            finally
            {
                rt.Dispose();
                rt = null;
            }

            return bLocal;
        }

        /// <summary>
        /// Numeric text, including anything starting with "[", is returned unchanged without
        /// touching the controller; "100" gives "100" and true. Any other input is read as data in
        /// the SettingTaskName task, and only its value's text is returned, because the RapidData
        /// is disposed in the finally block.
        /// </summary>
        public static bool GetRdWithName(string rdInput, out string rdValue)
        {
            bool bLocal = false;
            rdValue = string.Empty;
            RapidData rpData = null;
            try
            {
                if (IsNum(rdInput))
                {
                    rdValue = rdInput;
                    return true;
                }
                rpData = GetController().Rapid.GetRapidData(SettingTaskName, rdInput);
                if (rpData != null)
                {
                    rdValue = rpData.Value.ToString();
                    bLocal = true;
                }
            }
            catch (ABB.Robotics.GeneralException exGen)
            {
                FPDebug.WriteToLog("GetRdWithName: " + rdInput + " ", DebugLevel.RapidGet);
                throw new LsCut_Exception("GetRdWithName: " + rdInput + " " + exGen.Message);
            }
            catch (SystemException sysEx)
            {
                FPDebug.WriteToLog("GetRdWithName: " + rdInput + " ", DebugLevel.RapidGet);
                throw new LsCut_Exception("GetRdWithName: " + rdInput + " " + sysEx.Message);
            }
            finally
            {
                if (rpData != null)
                {
                    rpData.Dispose();
                }
                rpData = null;
            }

            return bLocal;
        }
        #endregion
        #endregion
        #region 自身属性
        /// <summary>
        /// Never created in this class; it stays null until a caller assigns it, and Destroy clears
        /// it and sets it back to null.
        /// </summary>
        public static List<int[]> ArgIndexCollect;
        #endregion

        #region
        /// <summary>
        /// Blocks instances; the class is used only through its static members.
        /// </summary>
        private SDKWrapper() { }
        /// <summary>
        /// Returns at once while already initialized. If any step throws, it returns false with the
        /// flag still false, but the handles assigned before the failure stay in their fields. A
        /// later call then runs again and reuses an existing controller.
        /// </summary>
        public static bool Initialize()
        {
            if (_bInitialized)
            {
                return true;
            }
            try
            {
                if (_controller == null)
                {
                    _controller = new ABB.Robotics.Controllers.Controller();
                }
                _fileSystem = _controller.FileSystem;
                _ioSystem = _controller.IOSystem;
                _motionSystem = _controller.MotionSystem;
                _rapidParser = new ParserHelper();
                _shapeController = new ShapeController();
                TpsView_Calibration.SDKWrapper.Initialize();

                _bInitialized = true;
                return true;
            }
            catch
            {
                _bInitialized = false;
                return false;
            }
        }
        #endregion
    }

}
