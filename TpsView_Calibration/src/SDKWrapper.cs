/*
 * Static gateway to the robot controller SDK. It holds one shared Controller, the file, IO and
 * motion subsystems, a parser helper and a ShapeController. Initialize builds these once and sets
 * the initialized flag. Many getters also create the Controller on demand, but FileSystem,
 * IOSystem, GetParserHelper and ShapeController return null until Initialize has run. Task names,
 * the process type and the cut-parameter list are cached in static fields after the first lookup.
 * Destroy disposes the SDK objects, clears those caches and resets the flag, so the next
 * Initialize starts over. The RAPID helpers look up named data in a task, log SDK errors and
 * rethrow them as LsCut_Exception.
 */
using System;
using System.Collections.Generic;
using System.Text;

using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.ConfigurationDomain;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.Controllers.IOSystemDomain;
using ABB.Robotics.Controllers.EventLogDomain;
using ABB.Robotics.Controllers.UserDomain;
using ABB.Robotics.Controllers.MotionDomain;
using ABB.Robotics.Controllers.FileSystemDomain;

using System.Windows.Forms;
using ABB.Robotics;


namespace TpsView_Calibration
{
    class SDKWrapper
    {
        private static Controller _controller = null;
        private static FileSystem _fileSystem = null;
        private static IOSystem _ioSystem = null;
        private static MotionSystem _motionSystem = null;
        private static MechanicalUnit _mechanicalUnit = null;
        private static Task _motionTask = null;
        private static ParserHelper _rapidParser = null;
        private static ShapeController _shapeController;
        private static bool _bInitialized = false;
        /// <summary>
        /// Releases things in a fixed order: caches first, then the parser and the refresh thread,
        /// then the task and the subsystems, and the Controller last, after its Rapid domain. This
        /// way, objects obtained from the controller are released before the controller itself.
        /// </summary>
        public static void Destroy()
        {
            // Emptying the cached names makes T_ROB1, SettingTaskName and GetProcessType look them
            // up again on next use.
            _T_ROB1 = string.Empty;
            _setTaskName = string.Empty;
            _setModuleName = string.Empty;
            _instructionDLL = string.Empty; 
            _cutProcessType = string.Empty;

            if (_cutParamData != null)
            {
                _cutParamData.Clear();
                _cutParamData = null;
            }
            
            if (SDKWrapper.ArgIndexCollect != null)
            {
                SDKWrapper.ArgIndexCollect.Clear();
                SDKWrapper.ArgIndexCollect = null;
            }

            if (_rapidParser != null)
            {
                _rapidParser.Dispose();
                _rapidParser = null;

            }

            if (_shapeController != null)
            {
                // Aborts any running refresh thread before the reference is dropped.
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

            if (_controller != null)
            {
                // The Rapid domain is disposed on its own before the controller.
                _controller.Rapid.Dispose();
                _controller.Dispose();
                _controller = null;
            }
           
            // With the flag cleared, the next GetController call runs Initialize again.
            _bInitialized = false;
        }
        public static ParserHelper GetParserHelper
        {
            get
            {
                return _rapidParser;
            }
        }

        public static ShapeController ShapeController
        {
            get
            {
                return _shapeController;
            }
        }

        public static bool IsInitialized
        {
            get
            {
                return _bInitialized;
            }
        }

        /// <summary>
        /// Cached after first use. If no task name is cached yet, reading T_ROB1 first runs the
        /// mechanical-unit search and fills the cache. Both branches therefore ask for the task
        /// named by T_ROB1.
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


        private static string _T_ROB1 = string.Empty;
        /// <summary>
        /// Finds the task that drives the unit named ROB_1 and caches its name. If no unit has that
        /// name, the cache stays empty and the search runs again on every read.
        /// </summary>
        public static string T_ROB1
        {
            get
            {
                if (!_T_ROB1.Equals(string.Empty))
                {
                    return _T_ROB1;
                }

                MechanicalUnitCollection muCollection = SDKWrapper._controller.MotionSystem.GetMechanicalUnits();
                foreach (MechanicalUnit mu in muCollection)
                {
                    if (mu.Name == "ROB_1")
                    {
                        _T_ROB1 = mu.Task;
                        break;
                    }
                }

                // Every unit in the collection is disposed after the search, including the one
                // that matched.
                foreach (MechanicalUnit mu in muCollection)
                {
                    mu.Dispose();
                }

                muCollection = null;
                return _T_ROB1;
            }
        }

        private static string _setTaskName = string.Empty;
        /// <summary>
        /// Resolution order: a value that was set or cached earlier, then a cached T_ROB1 name,
        /// then the same ROB_1 search that T_ROB1 uses (which does not fill _T_ROB1). The setter
        /// overrides all of these until Destroy clears the value, and setting an empty string
        /// brings the fallbacks back.
        /// </summary>
        public static string SettingTaskName
        {
            get
            {
                if (!_setTaskName.Equals(string.Empty))
                {
                    return _setTaskName;
                }
                if (_setTaskName == string.Empty && SDKWrapper._T_ROB1 != string.Empty)
                {
                    _setTaskName = _T_ROB1;
                    return _setTaskName;
                }

                MechanicalUnitCollection muCollection = SDKWrapper._controller.MotionSystem.GetMechanicalUnits();
                foreach (MechanicalUnit mu in muCollection)
                {
                    if (mu.Name == "ROB_1")
                    {
                        _setTaskName = mu.Task;
                        break;
                    }
                }

                foreach (MechanicalUnit mu in muCollection)
                {
                    mu.Dispose();
                }

                muCollection.Clear();
                muCollection = null;
                return _setTaskName;
            }
            set
            {
                _setTaskName = value;
            }
        }
        private static string _setModuleName = string.Empty;
        /// <summary>
        /// The getter reads attribute EDITTING_MODULE of instance Cutting_UI_1 fresh on every call
        /// and never returns the field by itself. The setter writes to that same attribute, so a
        /// get after a set reads the value back from the controller.
        /// </summary>
        public static string SettingModuleName
        {
            get
            {
                if (_controller == null)
                {
                    _controller = new Controller();
                }

                _setModuleName = _controller.Configuration.Read("PROC", "CUTTING_UI","Cutting_UI_1", "EDITTING_MODULE");
                return _setModuleName;

            }
            set
            {
                if (_controller == null)
                {
                    _controller = new Controller();
                }

                _setModuleName = value;
                _controller.Configuration.Write(value, "PROC", "CUTTING_UI", "Cutting_UI_1", "EDITTING_MODULE");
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

        private static string _instructionDLL = string.Empty;
        /// <summary>
        /// Read fresh from configuration on every call and trimmed of surrounding whitespace.
        /// Unlike GetProcessType, it is never served from the field.
        /// </summary>
        public static string GetEQUIPMENT_DLL
        {
            get
            {
                if (_controller == null)
                {
                    _controller = new Controller();
                }

                _instructionDLL = _controller.Configuration.Read("PROC", "CUTTING_UI", "Cutting_UI_1", "EQUIPMENT_DLL");
                _instructionDLL = _instructionDLL.Trim();
                return _instructionDLL;
            }
        }

        private static string _cutProcessType = string.Empty;
        /// <summary>
        /// Cached only after a non-empty read. An empty configuration value leaves the cache empty,
        /// so the next call reads configuration again.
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

                _cutProcessType = _controller.Configuration.Read("PROC", "CUTTING_UI", "Cutting_UI_1", "INSTRUCTION_SET");       
                return _cutProcessType;
            }
        }
            
        /// <summary>
        /// Returns an empty string when the read throws a SystemException, after logging it.
        /// FillCutData treats empty as an unused slot. The logged value is always empty, because
        /// processdata is not assigned when the read fails.
        /// </summary>
        public static string GetProcessData(string keyWord)
        {
            if (_controller == null)
            {
                _controller = new Controller();
            }
            string processdata = string.Empty;
           
            try
            {
                processdata = _controller.Configuration.Read("PROC", "CUTTING_UI", "Cutting_UI_1", keyWord);
                
            }
            catch (SystemException)
            {
                FPDebug.WriteToLog("Read configuration_PROC_CUTTING_UI_"+keyWord+": " + processdata, DebugLevel.General);
            }
            return processdata;
        }

        /// <summary>
        /// Both catch branches log the error, show the same message to the user through GRM, and
        /// return an empty table name.
        /// </summary>
        public static string GetActiveParamTable()
        {
            if (_controller == null)
            {
                _controller = new Controller();
            }
            string table = string.Empty;

            try
            {
                /*********************************************************
                  * Active Cut Machine Parameterized Data Table processing
                  * **********************************************************/
                table = _controller.Configuration.Read("PROC", "LASER_EQUIP_SETTING", "Laser_Setting_1", "sActiveLsCuttingTable");
            }
            catch (GeneralException ge)
            {
                FPDebug.WriteToLog(ge.Message + " Read configuration_LASER_EQUIP_SETTING_sActiveLsCuttingTable_" + table, DebugLevel.General);
                GRM.ShowExceptionMsg(null, GRM.TpsRM.GetString("ERROR_GET_ACTIVE_TABLE_NAME"));
            }
            catch (SystemException se)
            {
                FPDebug.WriteToLog(se.Message + " Read configuration_LASER_EQUIP_SETTING_sActiveLsCuttingTable_" + table, DebugLevel.General);
                GRM.ShowExceptionMsg(null, GRM.TpsRM.GetString("ERROR_GET_ACTIVE_TABLE_NAME"));
            }

            return table;
        }

        /// <summary>
        /// Write failures are only logged; the caller gets no sign of whether the write took
        /// effect.
        /// </summary>
        public static void SetActiveParamTable(string activeTable)
        {
            if (_controller == null)
            {
                _controller = new Controller();
            }

            try
            {
                _controller.Configuration.Write(activeTable, "PROC", "LASER_EQUIP_SETTING", "Laser_Setting_1", "sActiveLsCuttingTable");
            }
            catch (GeneralException ge)
            {
                FPDebug.WriteToLog(ge.Message + " Write configuration_LASER_EQUIP_SETTING_sActiveLsCuttingTable_" + activeTable, DebugLevel.General);

            }
            catch (SystemException se)
            {
                FPDebug.WriteToLog(se.Message + " Write configuration_LASER_EQUIP_SETTING_sActiveLsCuttingTable_" + activeTable, DebugLevel.General);

            }

        }

        /// <summary>
        /// keyWord selects the instance under CUTPARAM_UI_DATA and dataConfig selects the
        /// attribute. A failed read is logged and gives an empty string.
        /// </summary>
        public static string GetCutParamData(string keyWord, string dataConfig)
        {
            if (_controller == null)
            {
                _controller = new Controller();
            }
            string processdata = string.Empty;

            try
            {
                processdata = _controller.Configuration.Read("PROC", "CUTPARAM_UI_DATA", keyWord, dataConfig);

            }
            catch (GeneralException ge)
            {
                FPDebug.WriteToLog(ge.Message + " Read configuration_PROC_CUTPARAM_UI_DATA_" + keyWord + "_" + dataConfig + ": " + processdata, DebugLevel.General);
            }
            catch (SystemException se)
            {
                FPDebug.WriteToLog(se.Message + " Read configuration_PROC_CUTPARAM_UI_DATA_" + keyWord + "_" + dataConfig + ": " + processdata, DebugLevel.General);

            }
            return processdata;
        }

        /// <summary>
        /// Attribute names for the four process-data slots, and for the three fields read from each
        /// CUTPARAM_UI_DATA instance those slots name.
        /// </summary>
        private static string _PROCESS_DATA1 = "PROCESS_DATA1";
        private static string _PROCESS_DATA2 = "PROCESS_DATA2";
        private static string _PROCESS_DATA3 = "PROCESS_DATA3";
        private static string _PROCESS_DATA4 = "PROCESS_DATA4";
        private static string _DATANAME = "DATANAME";
        private static string _DATATYPE = "DATATYPE";
        private static string _OFFSET = "OFFSET";
        /// <summary>
        /// Each of PROCESS_DATA1 to PROCESS_DATA4 that holds a non-blank value names a
        /// CUTPARAM_UI_DATA instance. That instance's DATANAME, DATATYPE and OFFSET make up one
        /// CutParamData. Slots are read in order and blank ones are skipped without a gap. For
        /// example, if only slots 1 and 3 are set, the list has two entries, slot 1's first. An
        /// empty result is not cached, so a later call reads configuration again.
        /// </summary>
        public static List<CutParamData> FillCutData
        {
            get
            {
                if (_cutParamData != null && _cutParamData.Count > 0)
                {
                    return _cutParamData;
                }
                CutParamData cutData;
                _cutParamData = new List<CutParamData>();
                string processdata1 = SDKWrapper.GetProcessData(_PROCESS_DATA1);
                if (processdata1.Trim().Length > 0)
                {
                    cutData = new CutParamData(GetCutParamData(processdata1, _DATANAME), GetCutParamData(processdata1, _DATATYPE), GetCutParamData(processdata1, _OFFSET));
                    _cutParamData.Add(cutData);

                }

                string processdata2 = SDKWrapper.GetProcessData(_PROCESS_DATA2);
                if (processdata2.Trim().Length > 0)
                {
                    cutData = new CutParamData(GetCutParamData(processdata2, _DATANAME), GetCutParamData(processdata2, _DATATYPE), GetCutParamData(processdata2, _OFFSET));
                    _cutParamData.Add(cutData);
                }

                string processdata3 = SDKWrapper.GetProcessData(_PROCESS_DATA3);
                if (processdata3.Trim().Length > 0)
                {
                    cutData = new CutParamData(GetCutParamData(processdata3, _DATANAME), GetCutParamData(processdata3, _DATATYPE), GetCutParamData(processdata3, _OFFSET));
                    _cutParamData.Add(cutData);
                }

                string processdata4 = SDKWrapper.GetProcessData(_PROCESS_DATA4);
                if (processdata4.Trim().Length > 0)
                {
                    cutData = new CutParamData(GetCutParamData(processdata4, _DATANAME), GetCutParamData(processdata4, _DATATYPE), GetCutParamData(processdata4, _OFFSET));
                    _cutParamData.Add(cutData);
                }
                return _cutParamData;
            }
        }
        public static bool IsVirtualFP()
        {
            // Returns true on every platform other than Windows CE.
            return (System.Environment.OSVersion.Platform == PlatformID.WinCE) ? false : true;
        }

        /// <summary>
        /// Runs Initialize first while the flag is off. If Initialize failed before creating a
        /// Controller, a bare one is created here so the result is not null, but the subsystems
        /// stay unset.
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
        /// The unit found active on first use is cached and returned on later calls without asking
        /// again. Only Destroy clears it.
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
        /// Switches the unit to the WorkObject coordinate system for the read and then restores the
        /// original setting, so the unit's coordinate system after the call matches the one before.
        /// </summary>
        public static RobTarget GetCurrentRobotTarget()
        {
            CoordinateSystemType orgCoordinateSystemType = GetActiveMechanicalUnit().CoordinateSystem;
            GetActiveMechanicalUnit().CoordinateSystem = CoordinateSystemType.WorkObject;
            RobTarget rt = GetActiveMechanicalUnit().GetPosition(CoordinateSystemType.WorkObject);
            GetActiveMechanicalUnit().CoordinateSystem = orgCoordinateSystemType;
            return rt;
        }
        
    /// <summary>
    /// Trimmed text that starts with '[' is accepted at once. Otherwise the text is split on '.'
    /// and must give one or two parts made only of digits. So '12' and ' 3.50 ' pass, while '-1',
    /// '1e3', '1.2.3' and '.5' fail ('.5' fails because the part before the dot is empty). A null
    /// str throws.
    /// </summary>
    public static bool IsNum(string str)
     {
            if (str.Trim().StartsWith("["))
            {
                return true;
            }

            string[] strs = str.Split('.');

            if (strs.Length > 2)
                return false;
             string pattern = @"^[0-9]+$";
             System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(pattern);
             foreach (string s in strs)
             {
                 if (!r.IsMatch(s.Trim()))
                     return false;

             }
 
             return true;
     }


    /// <summary>
    /// Looks up RAPID data for a scope item in the task named by SettingTaskName. With no module
    /// recorded, it searches for data symbols of the item's type (or of optionType, when given),
    /// takes the first non-array symbol whose name matches regardless of case, stores its module in
    /// rdSI.MODSCOPE and fetches the data. With a module recorded, it fetches the data directly, so
    /// later calls for the same item skip the search. It returns false only when the task is null.
    /// When nothing matches it still returns true with rpData null, so callers must check rpData.
    /// </summary>
    public static bool GetRDFromRDSI(ref RDScopeItem rdSI, out RapidData rpData, string optionType)
    {
        rpData = null;
        Task task = null;
        string str = rdSI.ARGRDNAME;
        try
        {
          
            task = SDKWrapper.GetController().Rapid.GetTask(SettingTaskName);
            if (task == null)
            {
                return false;
            }

            if (rdSI.MODSCOPE == string.Empty)
            {
                RapidSymbolSearchProperties S_prop = RapidSymbolSearchProperties.CreateDefault();
                S_prop.SymbolType = SymbolTypes.Module | SymbolTypes.RapidData;
                S_prop.IsInUse = false;
                S_prop.SearchMethod = SymbolSearchMethod.Block;
                RapidSymbol[] symbols;
                if (optionType == string.Empty)
                {
                    symbols = task.SearchRapidSymbol(S_prop, rdSI.RDTYPE, string.Empty);
                }
                else
                {
                    symbols = task.SearchRapidSymbol(S_prop, optionType, string.Empty);
                }
                foreach (RapidSymbol s in symbols)
                {
                    // Matching ignores case and admits only persistent, variable, constant or
                    // generic data symbols. An array with the matching name is skipped and the
                    // search goes on.
                    if (s.Name.ToLower() == str.ToLower() && (s.Type == SymbolTypes.Persistent || s.Type == SymbolTypes.Variable || s.Type == SymbolTypes.Constant || s.Type == SymbolTypes.RapidData))
                    {
                        RapidData rdTemp = (RapidData)s;
                        if (rdTemp !=null)
                        {
                            if (rdTemp.IsArray == true)
                            {
                                rdTemp.Dispose();
                                rdTemp = null;
                                continue;
                            }
                            if (rdTemp.Name.ToLower().Equals(str.ToLower()))
                            {
                                rdSI.MODSCOPE = rdTemp.ModuleName;
                                rpData = task.GetRapidData(rdTemp.ModuleName, rdTemp.Name);
                                rdTemp.Dispose();
                                rdTemp = null;
                                break;
                            }
                            rdTemp.Dispose();
                            rdTemp = null;
                      
                        }
                    }
                }
                // Every symbol returned by the search is disposed once the loop ends, matched or
                // not.
                foreach (RapidSymbol s in symbols)
                {
                    s.Dispose();
                }
                symbols = null;
            }
            else
            {
                rpData = task.GetRapidData(rdSI.MODSCOPE, rdSI.ARGRDNAME);
            }
        }
        catch (GeneralException gex)
        {
            // SDK errors and any other exception are both logged and rethrown as LsCut_Exception
            // carrying the item name, so callers deal with a single exception type.
            FPDebug.WriteToLog("GetRDFromRDSI: " + rdSI.ARGRDNAME + " " + gex.Message, DebugLevel.RapidGet);
            throw new LsCut_Exception("GetRDFromRDSI: " + rdSI.ARGRDNAME + " " + gex.Message);
        }
        catch (Exception e)
        {
            FPDebug.WriteToLog("GetRDFromRDSI: " + rdSI.ARGRDNAME +" " + e.Message, DebugLevel.RapidGet);
            throw new LsCut_Exception("GetRDFromRDSI: " + rdSI.ARGRDNAME + " " + e.Message);
        }
        finally
        {	
		    // The task handle is released on every path, including after a throw. The rpData
		    // handed back was fetched as a separate object.
		    if (task != null)
		    {
			    task.Dispose();
			    task = null;
		    }	
	    }
        return true;           
            
    }

       /// <summary>
       /// Input that IsNum accepts is returned unchanged without touching the controller; for
       /// example, '25' gives '25'. Otherwise the name is looked up in the SettingTaskName task and
       /// its value is turned into text. The method returns false with an empty value only if the
       /// lookup gives null, and errors are rethrown as LsCut_Exception.
       /// </summary>
       public static bool GetRdWithName(string rdInput, out string rdValue)
    {
        bool bGet = false;
        rdValue = string.Empty ;
        RapidData rd = null;
        try
        {

            if (SDKWrapper.IsNum(rdInput))
            {
                rdValue = rdInput;
                return true;
            }

            rd = SDKWrapper.GetController().Rapid.GetRapidData(SDKWrapper.SettingTaskName, rdInput);

            if (rd != null)
            {
                rdValue = rd.Value.ToString();
                bGet = true;
            }   
        }catch(GeneralException gex)
        {
            FPDebug.WriteToLog("GetRdWithName: " + rdInput + " ", DebugLevel.RapidGet);
            throw new LsCut_Exception("GetRdWithName: " + rdInput+ " "+ gex.Message);
        }
        catch (SystemException en)
        {
            FPDebug.WriteToLog("GetRdWithName: " + rdInput + " ", DebugLevel.RapidGet);
            throw new LsCut_Exception("GetRdWithName: " + rdInput + " " + en.Message);
        }
        finally
        {
            // The RapidData handle is released whether the read succeeded or threw.
            if (rd != null)
            {
                rd.Dispose();
            }
            rd = null ;
        }
        return bGet;

    }
       /// <summary>
       /// Simple static value that starts at -1. Destroy does not reset it, so a value that was set
       /// survives a Destroy and Initialize cycle.
       /// </summary>
       public static int IndexCuttingGroup
       {
           get
           {
               return _indexCuttingGroup;
           }
           set
           {
               _indexCuttingGroup = value;
           }
       }
       private static int _indexCuttingGroup = -1;

       /// <summary>
       /// Same behaviour as IndexCuttingGroup: starts at -1 and is not reset by Destroy.
       /// </summary>
       public static int IndexPiercingGroup
       {
           get
           {
               return _indexPiercingGroup ;
           }
           set
           {
               _indexPiercingGroup = value ;
           }
       }
       private static int _indexPiercingGroup = -1;
       /// <summary>
       /// Destroy clears this list and sets it to null; the field is not created anywhere in this
       /// class.
       /// </summary>
       public static List<int[]> ArgIndexCollect;
       /// <summary>
       /// Cache behind FillCutData: null until the first read, and set back to null by Destroy.
       /// </summary>
       private static List<CutParamData> _cutParamData;
       /// <summary>
       /// Private, so the class is used only through its static members.
       /// </summary>
       private SDKWrapper() { }

        /// <summary>
        /// Does nothing more while already initialized. It reuses any Controller a getter created
        /// earlier, takes its subsystems, and creates the parser and the shape controller. Any
        /// exception leaves the flag false and returns false. A Controller created before the
        /// failure is kept for the next attempt.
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
                    _controller = new Controller();
                }
                _fileSystem = _controller.FileSystem;
                _ioSystem = _controller.IOSystem;
                _motionSystem = _controller.MotionSystem;
                _rapidParser = new ParserHelper();
                _shapeController = new ShapeController();
                _bInitialized = true;
                return true;
            }
            catch
            {
                _bInitialized = false;
                return false;
            }

        }

    }
}
