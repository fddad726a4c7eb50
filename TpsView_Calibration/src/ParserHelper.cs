/*
 * Reads one RAPID module from the controller, parses the cut instructions in it, wraps each one in
 * a MiddleLayer and marks duplicate IDs and argument values across them. The constructor builds a
 * RapidParser loaded with the command formats for the current process type. GetAllInformation then
 * reads the configured task and module, parses the module text into CommandItems, maps each item
 * to a cut shape and its format, and runs the pairwise conflict check. Results are read through
 * the Get properties after that call. Dispose drops the parser and the results, and a later
 * GetAllInformation builds them again.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;

using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.RapidDomain;
using Module = ABB.Robotics.Controllers.RapidDomain.Module;

namespace TpsView_Calibration
{
    internal class ParserHelper
    {
        #region Fields
        /// <summary>
        /// instance for parser
        /// </summary>
        RapidParser _parser;
        /// <summary>
        /// all cut shape instruction information
        /// </summary>
        CommandItem[] _cutInstruCollect;
        /// <summary>
        /// middle layer levels
        /// </summary>
        List<MiddleLayer> _midLayerCollect;
        #endregion

        #region Property
        /// <summary>
        /// all cut cmd paramter instructions
        /// </summary>
        public CommandItem[] GetAllCutInstructions
        {
            // Holds whatever ParseMultiCmdLines last wrote to its out argument, even when that
            // call reported failure. It is null before the first GetAllInformation and after
            // Dispose.
            get
            {
                return _cutInstruCollect;
            }
        }
        /// <summary>
        /// get middle layer levels
        /// </summary>
        public List<MiddleLayer> GetAllMidLayers
        {
            // One MiddleLayer per parsed CommandItem, in the same order, with states set by
            // _ConflictCheckAll. It is null until the first GetAllInformation. It is emptied at
            // the start of each call, so an early return leaves it empty and a fill error leaves
            // only the layers built before it.
            get
            {
                return _midLayerCollect;
            }
        }
        /// <summary>
        /// get error lines
        /// </summary>
        public ArrayList GetErrorLines
        {
            // Reads _parser directly, so unlike GetErrorType it throws NullReferenceException when
            // no parser exists, for example after Dispose or after a failed init.
            get
            {
                return _parser.ERRORLINES;
            }
        }
        /// <summary>
        /// get error type
        /// </summary>
        public Errors GetErrorType
        {
            get
            {
                // Without a parser the command formats could not be loaded.
                return null == _parser ? Errors.CmdParseFailed : _parser.GetErrorDescription;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for command parser
        /// </summary>
        public ParserHelper()
        {
            // The init result is ignored. An init that throws leaves no parser, so
            // GetAllInformation builds it again; the failure is only visible in the log.
            _InitParser();
        }
        #endregion

        #region Method
        /// <summary>
        /// destructor
        /// </summary>
        public void Dispose()
        {
            #region Release memory
            // Each member is nulled so that GetAllInformation, which tests them for null, creates
            // a fresh list and parser on its next call.
            if (null != _parser)
            {
                _parser.Dispose();
                _parser = null;
            }

            if (null != _cutInstruCollect)
            {
                // Drops the CommandItem references before the array itself is released; the items
                // are not disposed here.
                Array.Clear(_cutInstruCollect, 0, _cutInstruCollect.Length);
                _cutInstruCollect = null;
            }

            if (null != _midLayerCollect)
            {
                // The list object is emptied in place, so a caller still holding it from
                // GetAllMidLayers sees it empty.
                _midLayerCollect.RemoveRange(0, _midLayerCollect.Count);
                _midLayerCollect = null;
            }
            #endregion
        }
        /// <summary>
        /// After Disoose, call me  to get new parser object!
        /// </summary>
        private bool _InitParser()
        {
            // Starts true, so a process type that matches neither branch loads no formats here and
            // still reports success, keeping the parser.
            bool initResult = true;

            #region Create parser
            // When a parser already exists, nothing is done and true is returned without checking
            // how the earlier init went.
            if (null == _parser)
            {
                _parser = new RapidParser();

                // Funtion/ product dependency properties defined below
                string processLowStr = string.Empty;
                try
                {
                    processLowStr = SDKWrapper.GetProcessType.ToLower();
                }
                catch (System.SystemException ex)
                {
                    FPDebug.WriteToLog("Faild to read process type" + ex.Message, DebugLevel.CmdParse);
                    // When the process type cannot be read, the incomplete parser is released so
                    // that the next call builds it again.
                    _parser.Dispose();
                    _parser = null;
                    return false;
                }
                
                try
                {
                    #region Parse command format Cuting MultiCode
                    // Each ParseCmdFormatFromXML result overwrites initResult, so the value
                    // returned reflects only the last format parsed. A failure earlier in the list
                    // shows only in the log, and the remaining formats are still loaded.
                    if (processLowStr == "cutinstructions")
                    {
                        initResult = _parser.ParseCmdFormatFromXML("CutCircleL.xml", "CutCircleJ");
                        if (!initResult)
                        {
                            FPDebug.WriteToLog("Failed to parse command from xml resource: CutCircleL.xml", DebugLevel.CmdParse);
                        }
                        initResult = _parser.ParseCmdFormatFromXML("CutRectL.xml", "CutRectJ");
                        if (!initResult)
                        {
                            FPDebug.WriteToLog("Failed to parse command from xml resource: CutRectL.xml", DebugLevel.CmdParse);
                        }
                        initResult = _parser.ParseCmdFormatFromXML("CutSlotL.xml", "CutSlotJ");
                        if (!initResult)
                        {
                            FPDebug.WriteToLog("Failed to parse command from xml resource: CutSlotL.xml", DebugLevel.CmdParse);
                        }
                        initResult = _parser.ParseCmdFormatFromXML("CutHexL.xml", "CutHexJ");
                        if (!initResult)
                        {
                            FPDebug.WriteToLog("Failed to parse command from xml resource: CutHexL.xml", DebugLevel.CmdParse);
                        }
                        initResult = _parser.ParseCmdFormatFromXML("CutCadL.xml", "CutCadJ");
                        if (!initResult)
                        {
                            FPDebug.WriteToLog("Failed to parse command from xml resource: CutCadL.xml", DebugLevel.CmdParse);
                        }
                        initResult = _parser.ParseCmdFormatFromXML("WristCutCircleL.xml", "WristCutCircleJ");
                        if (!initResult)
                        {
                            FPDebug.WriteToLog("Failed to parse command from xml resource: WristCutCircleL.xml", DebugLevel.CmdParse);
                        }
                    }
                    #endregion
                    #region Parse command format Tracking MultiCode
                    else if (processLowStr == "lscutinstructions")
                    {
                        // The lscutinstructions process loads the Ls-prefixed formats. _GetCmdType
                        // later maps these names to the same CutShapes values by also testing each
                        // name without its first two characters.
                        initResult = _parser.ParseCmdFormatFromXML("LsCutCircleL.xml", "LsCutCircleJ");
                        if (!initResult)
                        {
                            FPDebug.WriteToLog("Failed to parse command from xml resource: CutCircleL.xml", DebugLevel.CmdParse);
                        }
                        initResult = _parser.ParseCmdFormatFromXML("LsCutRectL.xml", "LsCutRectJ");
                        if (!initResult)
                        {
                            FPDebug.WriteToLog("Failed to parse command from xml resource: LsCutRectL.xml", DebugLevel.CmdParse);
                        }
                        initResult = _parser.ParseCmdFormatFromXML("LsCutSlotL.xml", "LsCutSlotJ");
                        if (!initResult)
                        {
                            FPDebug.WriteToLog("Failed to parse command from xml resource: LsCutSlotL.xml", DebugLevel.CmdParse);
                        }
                        initResult = _parser.ParseCmdFormatFromXML("LsCutHexL.xml", "LsCutHexJ");
                        if (!initResult)
                        {
                            FPDebug.WriteToLog("Failed to parse command from xml resource: LsCutHexL.xml", DebugLevel.CmdParse);
                        }
                        initResult = _parser.ParseCmdFormatFromXML("LsCutCadL.xml", "LsCutCadJ");
                        if (!initResult)
                        {
                            FPDebug.WriteToLog("Failed to parse command from xml resource: LsCutCadL.xml", DebugLevel.CmdParse);
                        }
                        initResult = _parser.ParseCmdFormatFromXML("LsWristCutCircleL.xml", "LsWristCutCircleJ");
                        if (!initResult)
                        {
                            FPDebug.WriteToLog("Failed to parse command from xml resource: LsWristCutCircleL.xml", DebugLevel.CmdParse);
                        }
                    }
                    #endregion
                    // Called only after all formats for the process have been added.
                    // GetAllInformation treats any non-null _parser as ready to parse.
                    _parser.FillArgIndexCollect();
                    _parser.SetLineSeparator("\n");
                    FPDebug.WriteToLog("after _InitParser ", DebugLevel.General);
                }
                catch (System.SystemException)
                {
                    // A SystemException from any format load or setup step discards the whole
                    // parser, even if some formats loaded, so a partly set-up parser is never
                    // kept.
                    FPDebug.WriteToLog("_InitParser: exception", DebugLevel.Exception);
                    _parser.Dispose();
                    _parser = null;
                    return false;
                }
            }
            #endregion

            return initResult;
        }
        /// <summary>
        /// get the instruction cmd type by analyzing the name of the instruction
        /// </summary>
        /// <param name="ci"></param>
        /// <returns></returns>
        private CutShapes _GetCmdType(CommandItem ci)
        {
            // Matching is case-insensitive and by prefix, either from the start of the name or
            // after skipping its first two characters. For example, LsCutRectL lowers to
            // lscutrectl and fails the first test, and its tail cutrectl matches CutRectL. The
            // first matching branch wins, and a name matching none gives End_define. If the first
            // test fails for a name shorter than two characters, Substring throws
            // ArgumentOutOfRangeException.
            if (ci.CommandName.ToLower().StartsWith(CutShapes.CutCadL.ToString().ToLower())
                || ci.CommandName.ToLower().Substring(2).StartsWith(CutShapes.CutCadL.ToString().ToLower()))
            {
                return CutShapes.CutCadL;
            }
            else if (ci.CommandName.ToLower().StartsWith(CutShapes.CutCadJ.ToString().ToLower())
                || ci.CommandName.ToLower().Substring(2).StartsWith(CutShapes.CutCadJ.ToString().ToLower()))
            {
                return CutShapes.CutCadJ;
            }
            else if (ci.CommandName.ToLower().StartsWith(CutShapes.CutHexL.ToString().ToLower())
                || ci.CommandName.ToLower().Substring(2).StartsWith(CutShapes.CutHexL.ToString().ToLower()))
            {
                return CutShapes.CutHexL;
            }
            else if (ci.CommandName.ToLower().StartsWith(CutShapes.CutHexJ.ToString().ToLower())
                || ci.CommandName.ToLower().Substring(2).StartsWith(CutShapes.CutHexJ.ToString().ToLower()))
            {
                return CutShapes.CutHexJ;
            }
            else if (ci.CommandName.ToLower().StartsWith(CutShapes.CutCircleL.ToString().ToLower())
                || ci.CommandName.ToLower().Substring(2).StartsWith(CutShapes.CutCircleL.ToString().ToLower()))
            {
                return CutShapes.CutCircleL;
            }
            else if (ci.CommandName.ToLower().StartsWith(CutShapes.CutCircleJ.ToString().ToLower())
                || ci.CommandName.ToLower().Substring(2).StartsWith(CutShapes.CutCircleJ.ToString().ToLower()))
            {
                return CutShapes.CutCircleJ;
            }
            else if (ci.CommandName.ToLower().StartsWith(CutShapes.CutRectL.ToString().ToLower())
                || ci.CommandName.ToLower().Substring(2).StartsWith(CutShapes.CutRectL.ToString().ToLower()))
            {
                return CutShapes.CutRectL;
            }
            else if (ci.CommandName.ToLower().StartsWith(CutShapes.CutRectJ.ToString().ToLower())
                || ci.CommandName.ToLower().Substring(2).StartsWith(CutShapes.CutRectJ.ToString().ToLower()))
            {
                return CutShapes.CutRectJ;
            }
            else if (ci.CommandName.ToLower().StartsWith(CutShapes.CutSlotL.ToString().ToLower())
                || ci.CommandName.ToLower().Substring(2).StartsWith(CutShapes.CutSlotL.ToString().ToLower()))
            {
                return CutShapes.CutSlotL;
            }
            else if (ci.CommandName.ToLower().StartsWith(CutShapes.CutSlotJ.ToString().ToLower())
                || ci.CommandName.ToLower().Substring(2).StartsWith(CutShapes.CutSlotJ.ToString().ToLower()))
            {
                return CutShapes.CutSlotJ;
            }
            else if (ci.CommandName.ToLower().StartsWith(CutShapes.WristCutCircleL.ToString().ToLower())
                || ci.CommandName.ToLower().Substring(2).StartsWith(CutShapes.WristCutCircleL.ToString().ToLower()))
            {
                return CutShapes.WristCutCircleL;
            }
            else if (ci.CommandName.ToLower().StartsWith(CutShapes.WristCutCircleJ.ToString().ToLower())
                || ci.CommandName.ToLower().Substring(2).StartsWith(CutShapes.WristCutCircleJ.ToString().ToLower()))
            {
                return CutShapes.WristCutCircleJ;
            }

            // End_define is also passed on to _GetCommandFormat, which finds a format for it only
            // if one carries that name.
            return CutShapes.End_define;
        }
        /// <summary>
        /// get command format by command name
        /// command format include the command name, arguments,
        /// number of parameters, number of first-definition parameters(fixed configuration)
        /// and number of tuning parameters(tuning instructions)
        /// </summary>
        /// <param name="ci"></param>
        /// <returns></returns>
        private CommandFormat _GetCommandFormat(CutShapes ci)
        {
            // Linear scan over the parser's format list, comparing cmdName with the enum name
            // case-insensitively. The first match is returned, or null when none matches;
            // FillFromCI receives that null as is.
            CommandFormat cmdFmt = null;
            foreach (Object tempObj in _parser.CMDFMTLIST)
            {
                CommandFormat tmpCmdFmt = tempObj as CommandFormat;
                if (tmpCmdFmt.cmdName.ToLower().Equals(ci.ToString().ToLower()))
                {
                    cmdFmt = tmpCmdFmt;
                    break;
                }
            }

            return cmdFmt;
        }
        /// <summary>
        /// check the state if argument is calibration id
        /// </summary>
        /// <param name="targetML"></param>
        /// <param name="compareML"></param>
        private void _IDStateCheck(ref MiddleLayer targetML, ref MiddleLayer compareML)
        {
            // With either layer missing nothing is marked, not even an ID of 0.
            if (null == targetML || null == compareML)
            {
                return;
            }

            RDScopeItem targetID = null;
            RDScopeItem compareID = null;
            try
            {
                if (null != targetML)
                {
                    // Parameter 1 holds the ID. An ID named 0 is marked ErrTune on its own. When
                    // two IDs are equal ignoring case, both are then marked ConflictTune, so a 0
                    // matched by another 0 ends as ConflictTune because that assignment comes
                    // last.
                    targetID = targetML.GetParam(1);
                    if (targetID.ARGRDNAME.Equals("0"))
                    {
                        targetID.ISCONFLICT = TuningState.ErrTune;
                    }
                }
                if (null != compareML)
                {
                    compareID = compareML.GetParam(1);
                    if (compareID.ARGRDNAME.Equals("0"))
                    {
                        compareID.ISCONFLICT = TuningState.ErrTune;
                    }
                }
                if (null == targetID || null == compareID)
                {
                    return;
                }
                if (targetID.ARGRDNAME.ToLower() == compareID.ARGRDNAME.ToLower())
                {
                    targetID.ISCONFLICT = TuningState.ConflictTune;
                    compareID.ISCONFLICT = TuningState.ConflictTune;
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a null parameter being read, is logged and rethrown as
                // LsCut_Exception, which _ConflictCheckAll catches.
                FPDebug.WriteToLog("_IDStateCheck: exception", DebugLevel.Exception);
                throw new LsCut_Exception("_IDStateCheck: " + ex.Message);
            }
        }
        /// <summary>
        /// Check the state of tuning parameters
        /// </summary>
        /// <param name="target"></param>
        /// <param name="compare"></param>
        private void _ItemStateCheck(ref MiddleLayer targetML, ref MiddleLayer compareML, ArgEnum argType)
        {
            try
            {
                // A parameter missing on either side ends the check without marking anything.
                RDScopeItem _target = targetML.GetParam((int)argType);
                RDScopeItem _compare = compareML.GetParam((int)argType);
                if (null == _target || null == _compare)
                {
                    return;
                }
                // Friction data conflicts are kept on the layers through FDSTATE, while offset
                // conflicts are kept on the parameter items through ISCONFLICT. Values are
                // compared ignoring case.
                if (argType == ArgEnum.FricData)
                {
                    if (TuningState.ConflictTune == compareML.FDSTATE)
                    {
                        return;
                    }
                    if (_target.ARGRDNAME.ToLower() == _compare.ARGRDNAME.ToLower())
                    {
                        targetML.FDSTATE = TuningState.ConflictTune;
                        compareML.FDSTATE = TuningState.ConflictTune;
                        return;
                    }
                }
                else if (argType == ArgEnum.Offset)
                {
                    if (TuningState.ConflictTune == _compare.ISCONFLICT)
                    {
                        return;
                    }
                    if (_target.ARGRDNAME.ToLower() == _compare.ARGRDNAME.ToLower())
                    {
                        _target.ISCONFLICT = TuningState.ConflictTune;
                        _compare.ISCONFLICT = TuningState.ConflictTune;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // The rethrown message carries the argument kind that failed, and
                // _ConflictCheckAll stops its whole pass on it.
                FPDebug.WriteToLog("_ItemConflictCheck: exception", DebugLevel.Exception);
                throw new LsCut_Exception("_ItemConflictCheck: " + argType.ToString() + ex.Message);
            }
        }
        /// <summary>
        /// check all the middle layer level items
        /// </summary>
        private void _ConflictCheckAll()
        {
            // Fewer than two layers leave no pair to compare, so every state stays as FillFromCI
            // set it.
            if (null == _midLayerCollect || _midLayerCollect.Count <= 1)
            {
                return;
            }
            try
            {
                // Each unordered pair is visited once, the target at idx against every later
                // layer. The target's states are read before the inner loop, so a target marked in
                // its first matching pair is still compared with all later layers. With friction
                // data x, x, x on layers A, B and C, the pass for A marks A and B, then C. The
                // pass for B then skips its friction check because B is already ConflictTune.
                for (int idx = 0; idx < _midLayerCollect.Count; idx++)
                {
                    MiddleLayer target = _midLayerCollect[idx];
                    // A null parameter 1 throws here, and the catch below turns that into
                    // ConflictFailed.
                    RDScopeItem tmpTargetID = target.GetParam(1);
                    TuningState targetIdDefState = tmpTargetID.ISCONFLICT;
                    TuningState targetFdState = target.FDSTATE;
                    RDScopeItem tmpTargetSol = target.GetParam(8);
                    TuningState tagetSolState = TuningState.NotDefined;
                    // A missing parameter 8 leaves the state NotDefined, so the offset check still
                    // runs for this target.
                    if (null != tmpTargetSol)
                    {
                        tagetSolState = tmpTargetSol.ISCONFLICT;
                    }
                    for (int cmpIdx = idx + 1; cmpIdx < _midLayerCollect.Count; cmpIdx++)
                    {
                        MiddleLayer compare = _midLayerCollect[cmpIdx];
                        target.GetParam(1);
                        target.GetParam(0);
                        target.GetParam(8);
                        if (targetIdDefState != TuningState.ConflictTune)
                        {
                            _IDStateCheck(ref target, ref compare);
                        }
                        if (targetFdState != TuningState.ConflictTune
                            || TuningState.NotDefined == targetFdState)
                        {
                            _ItemStateCheck(ref target, ref compare, ArgEnum.FricData);
                        }


                        if (tagetSolState != TuningState.ConflictTune
                            || TuningState.NotDefined == tagetSolState)
                        {
                            _ItemStateCheck(ref target, ref compare, ArgEnum.Offset);
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                // Any exception, including the LsCut_Exception from the two helpers, stops the
                // whole pass. Pairs checked before it keep their marks, and the failure is
                // recorded as ConflictFailed on the parser rather than thrown.
                _parser.GetErrorDescription = Errors.ConflictFailed;
                FPDebug.WriteToLog("_ConflictCheckAll: exception", DebugLevel.Exception);
            }
        }
        /// <summary>
        /// Get all cut instruction information including cut instruction and cut parameters
        /// </summary>
        public void GetAllInformation()
        {
            FPDebug.WriteToLog(" Looking for time killer - before GetAllInformation", DebugLevel.General);
            // The list object is kept and only emptied, so a reference taken earlier through
            // GetAllMidLayers sees the new contents.
            if (null == _midLayerCollect)
            {
                _midLayerCollect = new List<MiddleLayer>();
            }
            if (_midLayerCollect.Count > 0)
            {
                _midLayerCollect.RemoveRange(0, _midLayerCollect.Count);
            }

            if (!SDKWrapper.IsInitialized)
            {
                // An exception thrown by Initialize is not caught here and reaches the caller.
                SDKWrapper.Initialize();
            }

            string taskName = SDKWrapper.SettingTaskName;
            // A blank task or module name ends the call with the layer list empty and the
            // instruction array unchanged.
            if (taskName.Trim().Length <= 0)
            {
                return;
            }
            string moduleName = SDKWrapper.SettingModuleName;
            if (moduleName.Trim().Length <= 0)
            {
                return;
            }
            Task activeTask = null;
            Module tskMudle = null;
            string moduleText = string.Empty;
            #region read rapid to be parsed
            try
            {
                // The task and module handles are disposed in the finally block on every path,
                // including the early returns. The branch below disposes the task itself and nulls
                // it, so finally does not dispose it twice.
                activeTask = SDKWrapper.GetController().Rapid.GetTask(taskName);
                if (null == activeTask)
                {
                    return;
                }
                tskMudle = activeTask.GetModule(moduleName);
                if (null == tskMudle)
                {
                    if (null != activeTask)
                    {
                        activeTask.Dispose();
                    }
                    activeTask = null;
                    return;
                }
                TextRange range = new TextRange(1, 1, -1, -1);

                moduleText = tskMudle.GetText(range);
            }
            catch (System.Exception ex)
            {
                // A read failure is logged and ends the call with the layer list empty.
                FPDebug.WriteToLog("GetAllInformation: failed to read module text " + ex.Message, DebugLevel.Exception);
                return;
            }
            finally
            {
                if (null != tskMudle)
                {
                    tskMudle.Dispose();
                }
                tskMudle = null;
                if (null != activeTask)
                {
                    activeTask.Dispose();
                }
                activeTask = null;
            }
            #endregion
            #region parser cut paramters
            // Rebuilds the parser when the constructor's init, or an earlier retry, left none, and
            // also after Dispose.
            if (null == _parser)
            {
                _InitParser();
            }
            if (null == _parser)
            {
                FPDebug.WriteToLog("GetAllInformation: parser could not be created", DebugLevel.CutCommandParse);
                return;
            }
            // The out argument replaces _cutInstruCollect even when the parse fails, so
            // GetAllCutInstructions reflects this call rather than an earlier one.
            bool bRes = _parser.ParseMultiCmdLines(moduleText, true, out _cutInstruCollect);
            if (false == bRes)
            {
                FPDebug.WriteToLog("ParseMultiCmdLines: Failed to parse cut instruction", DebugLevel.CutCommandParse);
                return;
            }
            if (null == _cutInstruCollect || _cutInstruCollect.Length <= 0)
            {
                FPDebug.WriteToLog("The number of cut shapes is 0!", DebugLevel.CutCommandParse);
                return;
            }
            #endregion

            #region fill middle layers
            try
            {
                // Each CommandItem yields one layer in the same order, so while filling succeeds,
                // index i of GetAllMidLayers matches index i of GetAllCutInstructions.
                foreach (CommandItem item in _cutInstruCollect)
                {
                    MiddleLayer ml = new MiddleLayer();
                    CutShapes currCmdType = _GetCmdType(item);
                    CommandFormat cmdFmt = _GetCommandFormat(currCmdType);
                    ml.FillFromCI(item, currCmdType, cmdFmt);
                    _midLayerCollect.Add(ml);
                }
            }
            catch (System.SystemException)
            {
                // A SystemException while filling, such as the one from _GetCmdType's Substring,
                // records MidLayerFailed, keeps the layers added so far and skips the conflict
                // check.
                _parser.GetErrorDescription = Errors.MidLayerFailed;
                FPDebug.WriteToLog("Failed to fill cut shapes to middly layer!", DebugLevel.CutCommandParse);
                return;
            }
            #endregion

            #region check conflict
            if (null != _midLayerCollect)
            {
                // The conflict check runs only after every layer is filled, because it compares
                // each layer with all the later ones.
                _ConflictCheckAll();
            }
            else
            {
                FPDebug.WriteToLog("The number of middle layer is 0", DebugLevel.CutCommandParse);
            }
            #endregion
        }
        #endregion
    }
}
