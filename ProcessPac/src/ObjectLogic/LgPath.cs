/*
 * Wraps one RobotStudio path procedure together with its owning task, storing per-path settings as
 * object attributes and editing, checking and displaying the path's instructions. The Path setter
 * resolves _Task, and nearly every method then works on the procedure's instruction list through
 * Path or _path. Instruction edits share one pattern: a replacement RsMoveInstruction is built and
 * added next to the original, then the entry at the original index is removed. UpdatePath and
 * VerifyPath walk the whole list to set colors and thickness, collect process sections and repair
 * the sequence of process instruction types, while SetVisibilityMode applies view-mode settings
 * and makes invalid circular or via moves linear. AddInstructionsFromPathFile builds targets,
 * moves and action instructions from an imported description and chains them into the path.
 */
using System;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.Math;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace ProcessPac.ObjectLogic
{
    /// <summary>
    /// Summary description for LgPath.
    /// </summary>
    public class LgPath
    {
        /// <summary>
        /// Task that owns _path, resolved only by the Path setter through LgTask.GetRsTask.
        /// PathValid, SetMenuDataName, UpdatePath and the instruction builders all read it, so it
        /// must be set whenever _path is.
        /// </summary>
        private RsTask _Task;
        private RsPathProcedure _path;

        /// <summary>
        /// Attribute keys under which this class stores per-path values on the RsPathProcedure
        /// through ppSupport.ObjAttributes. UpdatePath also writes the status key directly, and
        /// changing a key string leaves values saved under the old one unread.
        /// </summary>
        const string cKeyPathStatus = "ppKeyPathStatus";
        const string cKeyPathType = "ppKeyPathType";
        /// <summary>
        /// Key for the number of seam starts counted by the last UpdatePath run; no other method in
        /// this class writes it.
        /// </summary>
        const string cKeyProcSectionsCount = "ppKeyProcSectionsCount";

        /// <summary>
        /// Show-path flag read and written by IsPathVisible, and the path color, which Color stores
        /// as a packed ARGB integer.
        /// </summary>
        const string cKeyShowPath = "ppKeyShowPath";
        const string cKeyPathColor = "ppKeyPathColor";

        /// <summary>
        /// Keys holding the declaration names of the setup and service menudata that
        /// SetMenuDataName renames and HasValidMenuDataName checks against the path name.
        /// </summary>
        const string cKeySetupDataName = "ppKeySetupDataName";
        const string cKeyServiceDataName = "ppKeyServiceDataName";
        /// <summary>
        /// Key for the integer passed to each instruction's UpdateSyncReferences; a caller value of
        /// -1 there means this stored value is read instead.
        /// </summary>
        const string cKeySyncAsInlineDataSetting = "ppKeySyncAsInlineDataSetting";

        /// <summary>
        /// Holds TreeViewNodeData.ProcessSectionInfo items. UpdatePath clears it and appends one
        /// item at each SeamEnd it meets, so its contents reflect only the most recent UpdatePath
        /// call.
        /// </summary>
        public System.Collections.ArrayList ProcessSectionInfoList;

        public LgPath(RsPathProcedure Path)
        {
            // Assigns through the Path property rather than _path so the owning task is resolved
            // at construction.
            this.Path = Path;

            ProcessSectionInfoList = new System.Collections.ArrayList();
        }

        public LgPath(TreeViewNodeData.NodePath PathNode)
        {
            // The task wrapper is built from the node's data, and the path is looked up by the
            // text shown on the tree node, so that text must equal the procedure name. The Path
            // setter then resolves _Task from whatever procedure the lookup returns.
            LgTask LgTask = new LgTask(PathNode.RsData);
            Path = LgTask.FindPathProcedure(PathNode.NodeText);

            ProcessSectionInfoList = new System.Collections.ArrayList();
        }

        #region "Properties"

        /// <summary>
        /// Setting the path always re-resolves _Task, which keeps the two fields paired; code that
        /// assigns _path directly bypasses this.
        /// </summary>
        public RsPathProcedure Path
        {
            get { return _path; }
            set
            {
                _path = value;
                _Task = LgTask.GetRsTask(_path);
            }
        }

        /// <summary>
        /// Stored per path and read as 0 when never written. UpdateSyncReferences either reads it
        /// or overwrites it, depending on whether its own argument is -1.
        /// </summary>
        public int SyncAsInlineDataSetting
        {
            get { return ppSupport.ObjAttributes.ReadInt(Path, cKeySyncAsInlineDataSetting, 0); }
            set { ppSupport.ObjAttributes.WriteInt(Path, cKeySyncAsInlineDataSetting, value); }
        }

        /// <summary>
        /// The attribute holds the enum as an integer. A path with no stored type reads as
        /// ServiceCycle, which HasValidMenuDataName then checks as a service path.
        /// </summary>
        public TreeViewNodeData.NodeBase.ENodeType PathType
        {
            get { return (TreeViewNodeData.NodeBase.ENodeType)ppSupport.ObjAttributes.ReadInt(Path, cKeyPathType, TreeViewNodeData.NodeBase.ENodeType.ServiceCycle); }
            set { ppSupport.ObjAttributes.WriteInt(Path, cKeyPathType, (int)value); }
        }

        /// <summary>
        /// Returns an empty string when the attribute was never written; HasValidMenuDataName
        /// accepts an empty name.
        /// </summary>
        public string SetupDataName
        {
            get 
            { 
                return ppSupport.ObjAttributes.ReadString(Path, cKeySetupDataName, string.Empty); 
            }
            set 
            { 
                ppSupport.ObjAttributes.WriteString(Path, cKeySetupDataName, value); 
            }
        }

        public string ServiceDataName
        {
            get
            {
                return ppSupport.ObjAttributes.ReadString(Path, cKeyServiceDataName, string.Empty);
            }
            set
            {
                ppSupport.ObjAttributes.WriteString(Path, cKeyServiceDataName, value);
            }
        }

        /// <summary>
        /// Validates only the menudata name that matches PathType: SetupCycle checks SetupDataName,
        /// ServiceCycle checks ServiceDataName, and any other type returns true. An empty name also
        /// passes. Otherwise the name must have at least four characters, and the path name must
        /// end with the name minus its first three characters. For example, the name abcPath1 gives
        /// checkStr Path1, so a path called MyPath1 passes and Path2 fails.
        /// </summary>
        public bool HasValidMenuDataName()
        {
            string MenuDataName = string.Empty;
            
            if (PathType == TreeViewNodeData.NodeBase.ENodeType.SetupCycle)
                MenuDataName = SetupDataName;
            else if (PathType == TreeViewNodeData.NodeBase.ENodeType.ServiceCycle)
                MenuDataName = ServiceDataName;

            if (MenuDataName != string.Empty)
            {
                // Names shorter than four characters are rejected here. With three characters,
                // Substring would yield an empty checkStr that any path name ends with, and with
                // fewer characters Substring would throw.
                if (MenuDataName.Length < 4) return false;
                string checkStr = MenuDataName.Substring(3, MenuDataName.Length - 3);
                if (!Path.Name.EndsWith(checkStr))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Renames the menudata declaration linked to this path to LgTask.DefaultMenuDataName for
        /// the current path name. MenuDataType 1 selects the setup name and any other value selects
        /// the service name. The declaration, the stored name attribute and the PathProcName inside
        /// its initial expression are updated together, and only when the task accepts the new name
        /// as a valid RAPID name in its scope. Any exception is logged and swallowed, and steps
        /// that already ran stay in place.
        /// </summary>
        public void SetMenuDataName(int MenuDataType)
        {
            try
            {
                // A null path returns at once. _Task is not checked here, so LgTask receives
                // whatever task the Path setter resolved.
                if (Path == null) return;

                LgTask LgTask = new LgTask(_Task);

                //Find the menudata
                RsGenericDataDeclaration gdd;
                if (MenuDataType == 1)
                    gdd = LgTask.FindGenericDataByTypeAndName("menudata", SetupDataName);
                else
                    gdd = LgTask.FindGenericDataByTypeAndName("menudata", ServiceDataName);

                // When the task has no menudata of that name, nothing is renamed and the stored
                // attribute keeps its old value.
                if (gdd != null)
                {
                    string newDataName = LgTask.DefaultMenuDataName(Path.Name, MenuDataType);

                    // If the task rejects the name, the declaration, the attribute and the initial
                    // expression all keep their old values and so stay consistent with each other.
                    if (LgTask.Task.IsValidRapidNameInTaskScope(newDataName))
                    {
                        gdd.Name = newDataName;

                        // The attribute is updated together with the rename, so a later
                        // FindGenericDataByTypeAndName call with the stored name finds the renamed
                        // declaration.
                        if (MenuDataType == 1)
                            SetupDataName = newDataName;
                        else
                            ServiceDataName = newDataName;

                        // The existing initial expression is parsed, only its path procedure name
                        // is replaced, and the result is serialized back; the other menudata
                        // fields stay as they were parsed.
                        GenericData.MenuData MenuInitData =
                            new GenericData.MenuData(gdd.InitialExpression);
                        MenuInitData.PathProcName = Path.Name;
                        gdd.InitialExpression = MenuInitData.ToString();
                    }
                }
            }
            catch (Exception exc)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, InterfaceHelper.TextApplicationName, "SetServiceDataName: " + exc.Message);
            }
        }

        /// <summary>
        /// True only when both the procedure and its resolved task are present; PathStatus uses
        /// this to guard attribute access.
        /// </summary>
        public bool PathValid
        {
            get
            {
                bool Valid = false;
                try
                {
                    if (Path != null)
                        if (_Task != null)
                            Valid = true;
                }
                catch (System.Exception exc)
                {
                    MainClass.OutputLog("Exception occured: ", exc.Message);
                }

                return Valid;
            }
        }

        /// <summary>
        /// Reads the configuration status that UpdatePath writes as the lowest status value found
        /// among the path's targets. Without a valid path or a stored value it reports AllNone.
        /// Writes are dropped silently when the path is not valid.
        /// </summary>
        public ConfigurationStatus PathStatus
        {
            get
            {
                if (PathValid)
                    return (ConfigurationStatus)ppSupport.ObjAttributes.ReadInt(Path, cKeyPathStatus, (int)ConfigurationStatus.AllNone);

                return ConfigurationStatus.AllNone;
            }
            set
            {
                if (PathValid)
                    ppSupport.ObjAttributes.WriteInt(Path, cKeyPathStatus, (int)value);
            }
        }
        #endregion "Properties"

        #region "Help Methods"

        /// <summary>
        /// Both seam-name helpers delegate to LgPathHelper with this path and use no state of this
        /// class.
        /// </summary>
        public string GetSeamNameNextSeam(int Index)
        {
            return LgPathHelper.GetSeamNameNextSeam(Path, Index);
        }

        public void AutoSetSeamNames()
        {
            LgPathHelper.AutoSetSeamName(Path);
        }

        /// <summary>
        /// Reports the seam count stored by the last UpdatePath run; it reads 0 until UpdatePath
        /// has run on this path.
        /// </summary>
        public int ProcSectionsCount
        {
            get { return ppSupport.ObjAttributes.ReadInt(Path, cKeyProcSectionsCount, 0); }
        }

        /// <summary>
        /// Changes/sets the visible property settings when open in the Path Editor
        /// </summary>
        public void SetVisibleAsPathOpen()
        {
            // Each visibility helper casts a ViewMode value to int for SetVisibilityMode, which
            // applies that mode's global settings to the path and to all its move targets.
            SetVisibilityMode((int)ppSupport.PpVisibilitySetting.ViewMode.PathEdited);
        }

        /// <summary>
        /// Changes/sets the visible property settings when the Path Editor closes
        /// </summary>
        /// <param name="PathSelected">True if the path it self is selected</param>
        public void SetVisibleAsPathClose(bool PathSelected)
        {
            // The mode follows the stored show-path flag: a path marked visible gets the
            // PathSelected settings, and any other path gets the DependOn settings.
            if (IsPathVisible)
                SetVisibilityMode((int)ppSupport.PpVisibilitySetting.ViewMode.PathSelected);
            else
                SetVisibilityMode((int)ppSupport.PpVisibilitySetting.ViewMode.DependOn);
        }

        /// <summary>
        /// Changes the visible proterties to the visibility mode (Visible, Invisible or DependOn)
        /// </summary>
        public void RestoreVisibility()
        {
            SetVisibilityMode((int)ppSupport.PpVisibilitySetting.ViewMode.Visible);
        }

        /// <summary>
        /// Writing the flag also reapplies visibility at once, so assigning either value walks
        /// every move instruction through SetVisibilityMode. That walk can rewrite invalid circular
        /// or via moves as a side effect.
        /// </summary>
        public bool IsPathVisible
        {
            get
            {
                return ppSupport.ObjAttributes.ReadBool(Path, cKeyShowPath, false);
            }
            set
            {
                ppSupport.ObjAttributes.WriteBool(Path, cKeyShowPath, value);

                if (value == true)
                    SetVisibilityMode((int)ppSupport.PpVisibilitySetting.ViewMode.PathSelected);
                else
                    SetVisibilityMode((int)ppSupport.PpVisibilitySetting.ViewMode.DependOn);
            }
        }

        /// <summary>
        /// Gets and sets the color of the path. The path holds and returns the color
        /// of the underlaying instructions. All instruction within a path will assume
        /// the same color since it is not possible to change the color on a path level
        /// in the method path
        /// </summary>
        public Color Color
        {
            get
            {
                Color DefaultColor = Color.Yellow;
                // The color is stored with ToArgb and rebuilt with FromArgb, so alpha is kept;
                // with no stored value the default is yellow.
                return Color.FromArgb(ppSupport.ObjAttributes.ReadInt(Path, cKeyPathColor, DefaultColor.ToArgb()));
            }
            set
            {
                ppSupport.ObjAttributes.WriteInt(Path, cKeyPathColor, value.ToArgb());
                // Storing a color runs UpdatePath, which repaints every pp move instruction with
                // it and also recomputes the path status, the section count and
                // ProcessSectionInfoList.
                UpdatePath();
            }
        }

        public void SelectPath(bool Select)
        {
        }

        /// <summary>
        /// Removes pp move instructions that fail a validity check, logging a warning with the path
        /// name and index for each removal. Each instruction is removed at most once, for the first
        /// failing check in this order: process template, circle point, via point, then to-point or
        /// joint position. Instructions that are not pp moves are never examined.
        /// </summary>
        public void RemoveInvalidInstructions()
        {
            if (Path.Instructions.Count > 0)
            {
                // Iterates backward, so removing the entry at Index only shifts entries above it,
                // and those have already been handled.
                for (int Index = Path.Instructions.Count - 1; Index >= 0; Index--)
                {
                    LgInstruction LgInst = new LgInstruction(Path.Instructions[Index]);
                    if (LgInst.IsPpMoveInstruction)
                    {
                        // A move whose process template cannot be resolved skips all target checks
                        // and goes to the else branch, where it is removed outright.
                        if (ProcTemplateValid((RsMoveInstruction)Path.Instructions[Index]))
                        {
                            bool InstRemoved = false;
                            LgMoveInstruction LgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[Index]);
                            if (LgMove.HasCircPoint)
                            {
                                if (!LgMove.CirclePointValid())
                                {
                                    MainClass.OutputLog(LogMessageSeverity.Warning,
                                        Path.Name + " " + ResManager.GetString("OUTPUT_InstructionIndex") + ": " + Index.ToString(),
                                        ResManager.GetString("OUTPUT_RemovedCirclePointNOTValid"));

                                    Path.Instructions.Remove(Path.Instructions[Index]);
                                    InstRemoved = true;
                                }
                            }

                            // InstRemoved prevents a second Remove at the same index, which after
                            // the first removal would hit the next instruction instead.
                            if (LgMove.HasViaPoint)
                            {
                                if (!InstRemoved)
                                {
                                    if (!LgMove.ViaPointValid())
                                    {
                                        MainClass.OutputLog(LogMessageSeverity.Warning,
                                            Path.Name + " " + ResManager.GetString("OUTPUT_InstructionIndex") + ": " + Index.ToString(),
                                            ResManager.GetString("OUTPUT_RemovedViaPointNOTValid"));

                                        Path.Instructions.Remove(Path.Instructions[Index]);
                                        InstRemoved = true;
                                    }
                                }
                            }

                            // A move is checked either by its to-point target or, when it has
                            // none, by its joint position, never by both.
                            if (LgMove.HasToPoint)
                            {
                                if (!InstRemoved)
                                {
                                    if (!LgMove.ToPointValid)
                                    {
                                        MainClass.OutputLog(LogMessageSeverity.Warning,
                                            Path.Name + " " + ResManager.GetString("OUTPUT_InstructionIndex") + ": " + Index.ToString(),
                                            ResManager.GetString("OUTPUT_RemovedToPointNOTValid"));

                                        Path.Instructions.Remove(Path.Instructions[Index]);
                                    }
                                }
                            }
                            else if(LgMove.HasJointPos)
                            {
                                if (!InstRemoved)
                                {
                                    if (!LgMove.JointTargetValid)
                                    {
                                        MainClass.OutputLog(LogMessageSeverity.Warning,
                                            Path.Name + " " + ResManager.GetString("OUTPUT_InstructionIndex") + ": " + Index.ToString(),
                                            ResManager.GetString("OUTPUT_RemovedJointTargetNOTValid"));

                                        Path.Instructions.Remove(Path.Instructions[Index]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            MainClass.OutputLog(LogMessageSeverity.Warning,
                                Path.Name + " " + ResManager.GetString("OUTPUT_InstructionIndex") + ": " + Index.ToString(),
                                    ResManager.GetString("OUTPUT_RemovedTemplateNOTValid"));

                            Path.Instructions.Remove(Path.Instructions[Index]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A template counts as valid when GetProcessTemplate returns without throwing; any
        /// exception, of whatever type, makes it invalid.
        /// </summary>
        private bool ProcTemplateValid(RsMoveInstruction MoveInstruction)
        {
            bool Valid = true;

            try
            {
                RsProcessTemplate InstTempl = MoveInstruction.GetProcessTemplate();
            }
            catch
            {
                Valid = false;
            }

            return Valid;
        }

        /// <summary>
        /// Applies a process template to the pp move instructions in the inclusive range StartIndex
        /// to EndIndex. Each move first gets the template name stored, then is replaced by a copy
        /// built from the template's definition for its instruction type. Moves whose type has no
        /// definition keep their instruction. Each replacement inserts one instruction and removes
        /// one, so the count and later indexes stay the same during the loop. Callers must pass
        /// indexes inside the path.
        /// </summary>
        public void ApplyPpProcessTmpl(InstTemplates.Process PpApplicationTempl,
            int StartIndex, int EndIndex, bool ApplyNewProcess)
        {
            for (int Index = StartIndex; Index <= EndIndex; Index++)
            {
                LgInstruction LgInst = new LgInstruction(Path.Instructions[Index]);
                if (LgInst.IsPpMoveInstruction)
                {
                    LgMoveInstruction LgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[Index]);

                    LgMove.StoredProcessTemplateName = PpApplicationTempl.Name;

                    InstTemplates.Definition CurrentDefinition = PpApplicationTempl.GetDefinitionByInstructionType(LgMove.InstructionType);

                    if (CurrentDefinition != null)
                        ChangeRsInstructionTemplate(Index, CurrentDefinition, ApplyNewProcess);
                }
            }
        }

        /// <summary>
        /// Replaces the pp move at InstructionIndex with the copy from
        /// LgMoveInstruction.CopyWithNewInstTemplate. A null copy leaves the path unchanged, and
        /// instructions that are not pp moves are ignored.
        /// </summary>
        public void ChangeRsInstructionTemplate(int InstructionIndex,
            InstTemplates.Definition NewInstructionDefinition, bool ApplyNewProcess)
        {
            LgInstruction LgInst = new LgInstruction(Path.Instructions[InstructionIndex]);
            if (LgInst.IsPpMoveInstruction)
            {
                RsMoveInstruction Instruction = (RsMoveInstruction)Path.Instructions[InstructionIndex];
                LgMoveInstruction LgMove = new LgMoveInstruction(Instruction);
                RsMoveInstruction NewInstruction = LgMove.CopyWithNewInstTemplate(NewInstructionDefinition, ApplyNewProcess);
                  
                if (NewInstruction != null)
                {
                    // The copy is added relative to the original, then the entry at
                    // InstructionIndex is removed. This expects the original to still occupy that
                    // index, so the copy takes its place and the instruction count is unchanged.
                    Path.Instructions.Add(NewInstruction, Instruction);

                    RsInstruction inst = Path.Instructions[InstructionIndex];

                    Path.Instructions.Remove(inst);
                }
            }
        }

        /// <summary>
        /// Rebuilds the pp move at InstructionIndex under another process definition and template.
        /// The motion type comes from the task's instruction description for the move's name, and
        /// an unknown name leaves the path unchanged. Only the work object, circle point, to point
        /// and tool argument values carry over, because LgPathHelper.CopyInstructionArg is not
        /// called here.
        /// </summary>
        public void ApplyNewProcess(InstTemplates.Definition Definition, int InstructionIndex)
        {
            LgInstruction LgInst = new LgInstruction(Path.Instructions[InstructionIndex]);
            if (LgInst.IsPpMoveInstruction)
            {
                RsMoveInstruction Instruction = (RsMoveInstruction)Path.Instructions[InstructionIndex];
                RsMoveInstructionDescription InstDescription =
                    (RsMoveInstructionDescription)_Task.InstructionDescriptions[Instruction.Name];
                if (InstDescription == null)
                    return;

                RsMoveInstruction NewInstruction = null;
                // Circular moves need the constructor that takes both a circle point and a to
                // point; the other motion types pass MotionType explicitly and have no circle
                // point.
                if (InstDescription.MotionType == MotionType.Circular)
                {
                    NewInstruction = new RsMoveInstruction(_Task,
                        Definition.DefinitionName, Definition.TemplateName,
                        Instruction.GetWObjArgument().Value,
                        Instruction.GetCirPointArgument().Value,
                        Instruction.GetToPointArgument().Value,
                        Instruction.GetToolArgument().Value);
                }
                else
                {
                    NewInstruction = new RsMoveInstruction(_Task,
                        Definition.DefinitionName, Definition.TemplateName,
                        InstDescription.MotionType,
                        Instruction.GetWObjArgument().Value,
                        Instruction.GetToPointArgument().Value,
                        Instruction.GetToolArgument().Value);
                }

                Path.Instructions.Add(NewInstruction, Instruction);

                RsInstruction inst = Path.Instructions[InstructionIndex];
                Path.Instructions.Remove(inst);
            }
        }

        /// <summary>
        /// Changes the process instruction type of a pp move: the type is set on the wrapper, and
        /// MoveInstructionAsType builds a replacement from it. A null result keeps the original.
        /// VerifyPath and ReversePath call this repeatedly and re-wrap Path.Instructions[Index]
        /// afterwards, because after a successful call the object at that index is a new
        /// instruction.
        /// </summary>
        public void ChangeInstructionType(int InstructionIndex, int NewInstructionType)
        {
            LgInstruction LgInst = new LgInstruction(Path.Instructions[InstructionIndex]);
            if (LgInst.IsPpMoveInstruction)
            {
                RsMoveInstruction Instruction = (RsMoveInstruction)Path.Instructions[InstructionIndex];

                LgMoveInstruction LgPpMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[InstructionIndex])
                { InstructionType = NewInstructionType };

                RsMoveInstruction NewInstruction = LgPpMove.MoveInstructionAsType(NewInstructionType);
                if (NewInstruction != null)
                {
                    Path.Instructions.Add(NewInstruction, Instruction);
                    RsInstruction inst = Path.Instructions[InstructionIndex];
                    Path.Instructions.Remove(inst);
                }
            }
        }

        /// <summary>
        /// Replaces a pp move with one under the given definition, built from the original's work
        /// object, target and tool names, then marks the new instruction's type as Air. Unlike the
        /// approach and depart conversions, the other arguments are not copied.
        /// </summary>
        public void ConvertProcessInstToAir(InstTemplates.Definition Definition, int InstructionIndex)
        {
            LgInstruction LgInst = new LgInstruction(Path.Instructions[InstructionIndex]);
            if (LgInst.IsPpMoveInstruction)
            {
                RsMoveInstruction Instruction = (RsMoveInstruction)Path.Instructions[InstructionIndex];
                LgMoveInstruction LgMove = new LgMoveInstruction(Instruction);
                RsMoveInstruction NewInstruction;

                if (LgMove.MotionType == MotionType.Circular)
                {
                    NewInstruction = new RsMoveInstruction(_Task,
                        Definition.DefinitionName, Definition.TemplateName,
                        LgMove.WObjName, LgMove.CircPointName, LgMove.ToPointName,
                        LgMove.ToolName);
                }
                else
                {
                    NewInstruction = new RsMoveInstruction(_Task,
                        Definition.DefinitionName, Definition.TemplateName,
                        LgMove.MotionType,
                        LgMove.WObjName, LgMove.ToPointName, LgMove.ToolName);
                }

                Path.Instructions.Add(NewInstruction, Instruction);
                LgMoveInstruction LgTest = new LgMoveInstruction(NewInstruction);
                LgTest.InstructionType = (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Air;
                RsInstruction inst = Path.Instructions[InstructionIndex];
                Path.Instructions.Remove(inst);
            }
        }

        /// <summary>
        /// Uses the same replace pattern, but copies the other arguments from the original and
        /// converts the new move's to-point target with LgTarget.ConvertToAirInstruction.
        /// </summary>
        public void ConvertApproachOrDepartToAir(InstTemplates.Definition Definition, int InstructionIndex)
        {
            LgInstruction LgInst = new LgInstruction(Path.Instructions[InstructionIndex]);
            if (LgInst.IsPpMoveInstruction)
            {
                RsMoveInstruction Instruction = (RsMoveInstruction)Path.Instructions[InstructionIndex];
                RsMoveInstructionDescription InstDescription =
                    (RsMoveInstructionDescription)_Task.InstructionDescriptions[Instruction.Name];

                RsMoveInstruction NewInstruction = new RsMoveInstruction(_Task,
                    Definition.DefinitionName, Definition.TemplateName, InstDescription.MotionType,
                    Instruction.GetWObjArgument().Value,
                    Instruction.GetToPointArgument().Value,
                    Instruction.GetToolArgument().Value);

                LgPathHelper.CopyInstructionArg(_Task, Instruction, NewInstruction);

                Path.Instructions.Add(NewInstruction, Instruction);
                LgMoveInstruction LgInstruction = new LgMoveInstruction(NewInstruction);
                LgTarget LgTarget = new LgTarget(LgInstruction.ToPoint);
                LgTarget.ConvertToAirInstruction();
                RsInstruction inst = Path.Instructions[InstructionIndex];
                Path.Instructions.Remove(inst);
            }
        }

        /// <summary>
        /// Accepts any RsMoveInstruction here, not only pp moves. NextTarget is handed to the
        /// target conversion, and ConvertAirToDepart hands over PriorTarget in the same way.
        /// </summary>
        public void ConvertAirToApproach(InstTemplates.Definition Definition, int InstructionIndex, RsTarget NextTarget)
        {
            if (Path.Instructions[InstructionIndex] is RsMoveInstruction)
            {
                RsMoveInstruction Instruction = (RsMoveInstruction)Path.Instructions[InstructionIndex];
                RsMoveInstructionDescription InstDescription =
                    (RsMoveInstructionDescription)_Task.InstructionDescriptions[Instruction.Name];

                RsMoveInstruction NewInstruction = new RsMoveInstruction(_Task,
                    Definition.DefinitionName, Definition.TemplateName, InstDescription.MotionType,
                    Instruction.GetWObjArgument().Value,
                    Instruction.GetToPointArgument().Value,
                    Instruction.GetToolArgument().Value);

                LgPathHelper.CopyInstructionArg(_Task, Instruction, NewInstruction);

                Path.Instructions.Add(NewInstruction, Instruction);
                LgMoveInstruction LgInstruction = new LgMoveInstruction(NewInstruction);
                LgTarget LgTarget = new LgTarget(LgInstruction.ToPoint);
                LgTarget.ConvertToApproachInstruction(NextTarget);
                RsInstruction inst = Path.Instructions[InstructionIndex];
                Path.Instructions.Remove(inst);
            }
        }

        public void ConvertAirToDepart(InstTemplates.Definition Definition, int InstructionIndex, RsTarget PriorTarget)
        {
            if (Path.Instructions[InstructionIndex] is RsMoveInstruction)
            {
                RsMoveInstruction Instruction = (RsMoveInstruction)Path.Instructions[InstructionIndex];
                RsMoveInstructionDescription InstDescription =
                    (RsMoveInstructionDescription)_Task.InstructionDescriptions[Instruction.Name];

                RsMoveInstruction NewInstruction = new RsMoveInstruction(_Task,
                    Definition.DefinitionName, Definition.TemplateName, InstDescription.MotionType,
                    Instruction.GetWObjArgument().Value,
                    Instruction.GetToPointArgument().Value,
                    Instruction.GetToolArgument().Value);

                LgPathHelper.CopyInstructionArg(_Task, Instruction, NewInstruction);

                Path.Instructions.Add(NewInstruction, Instruction);
                LgMoveInstruction LgInstruction = new LgMoveInstruction(NewInstruction);
                LgTarget LgTarget = new LgTarget(LgInstruction.ToPoint);
                LgTarget.ConvertToDepartInstruction(PriorTarget);
                RsInstruction inst = Path.Instructions[InstructionIndex];
                Path.Instructions.Remove(inst);
            }
        }

        /// <summary>
        /// Rebuilds the move at InstructionIndex as a linear move with the same process definition,
        /// template, work object, target and tool, and copies the other arguments. The index must
        /// hold an RsMoveInstruction, or the cast throws.
        /// </summary>
        public void ConvertJointToLinear(int InstructionIndex)
        {
            RsMoveInstruction Instruction = (RsMoveInstruction)Path.Instructions[InstructionIndex];
            RsMoveInstruction NewInstruction = new RsMoveInstruction(_Task,
                Instruction.ProcessDefinitionName, Instruction.ProcessTemplateName, MotionType.Linear, 
                Instruction.GetWObjArgument().Value, 
                Instruction.GetToPointArgument().Value,
                Instruction.GetToolArgument().Value);

            LgPathHelper.CopyInstructionArg(_Task, Instruction, NewInstruction);

            Path.Instructions.Add(NewInstruction, Instruction);
            LgMoveInstruction LgInstruction = new LgMoveInstruction(Instruction);
            RsTarget Target = LgInstruction.ToPoint;
            // The to-point is read through the original instruction before it is removed. A target
            // stored as joint values is switched to Cartesian storage, and other statuses are left
            // unchanged.
            if (Target.RobTarget.ConfigurationStatus == ConfigurationStatus.StoredAsJoint)
                Target.RobTarget.ConfigurationStatus = ConfigurationStatus.StoredAsCartesian;
            RsInstruction inst = Path.Instructions[InstructionIndex];
            Path.Instructions.Remove(inst);
        }

        /// <summary>
        /// Mirrors ConvertJointToLinear with MotionType.Joint, including the same switch from joint
        /// to Cartesian storage on the to-point.
        /// </summary>
        public void ConvertLinearToJoint(int InstructionIndex)
        {
            RsMoveInstruction Instruction = (RsMoveInstruction)Path.Instructions[InstructionIndex];
            RsMoveInstruction NewInstruction = new RsMoveInstruction(_Task,
                Instruction.ProcessDefinitionName, Instruction.ProcessTemplateName, MotionType.Joint,
                Instruction.GetWObjArgument().Value,
                Instruction.GetToPointArgument().Value,
                Instruction.GetToolArgument().Value);

            LgPathHelper.CopyInstructionArg(_Task, Instruction, NewInstruction);

            Path.Instructions.Add(NewInstruction, Instruction);
            LgMoveInstruction LgInstruction = new LgMoveInstruction(Instruction);
            RsTarget Target = LgInstruction.ToPoint;
            if (Target.RobTarget.ConfigurationStatus == ConfigurationStatus.StoredAsJoint)
                Target.RobTarget.ConfigurationStatus = ConfigurationStatus.StoredAsCartesian;
            RsInstruction inst = Path.Instructions[InstructionIndex];
            Path.Instructions.Remove(inst);
        }

        /// <summary>
        /// Merges the move at InstructionIndex and the next one into a single circular move. The
        /// first move's to-point becomes the circle point; the work object, to point, tool, process
        /// names and other arguments come from the following move. Both positions must hold
        /// RsMoveInstruction objects.
        /// </summary>
        public void ConvertLinearToCircular(int InstructionIndex)
        {
            RsMoveInstruction Instruction = (RsMoveInstruction)Path.Instructions[InstructionIndex];
            RsMoveInstruction FollowInstruction = (RsMoveInstruction)Path.Instructions[InstructionIndex + 1];
            RsMoveInstruction NewInstruction = new RsMoveInstruction(_Task,
                FollowInstruction.ProcessDefinitionName, FollowInstruction.ProcessTemplateName,
                FollowInstruction.GetWObjArgument().Value,
                Instruction.GetToPointArgument().Value,
                FollowInstruction.GetToPointArgument().Value,
                FollowInstruction.GetToolArgument().Value);

            LgPathHelper.CopyInstructionArg(_Task, FollowInstruction, NewInstruction);

            Path.Instructions.Add(NewInstruction, FollowInstruction);
            // With the new move placed after FollowInstruction, two removals at the same index
            // take out the original and then the follow move that slid into its place. For [A, B,
            // C] and index 0 this gives [A, B, N, C], then [B, N, C], then [N, C].
            RsInstruction inst = Path.Instructions[InstructionIndex];
            Path.Instructions.Remove(inst);
            RsInstruction inst2 = Path.Instructions[InstructionIndex];
            Path.Instructions.Remove(inst2);
        }

        /// <summary>
        /// Splits a circular move into two linear moves that keep the original's process names,
        /// work object, tool and copied arguments. The first ends at the former circle point, the
        /// second at the former to point. NewInstruction2 is positioned by NewInstruction1 to keep
        /// that order, and removing the original leaves the path one instruction longer: [P, C, Q]
        /// at index 1 becomes [P, N1, N2, Q].
        /// </summary>
        public void ConvertCircularToLinear(int InstructionIndex) 
        {
            RsMoveInstruction FromInstruction = (RsMoveInstruction)Path.Instructions[InstructionIndex];
            RsMoveInstruction NewInstruction1 = new RsMoveInstruction(_Task,
                FromInstruction.ProcessDefinitionName, FromInstruction.ProcessTemplateName, MotionType.Linear,
                FromInstruction.GetWObjArgument().Value,
                FromInstruction.GetCirPointArgument().Value,
                FromInstruction.GetToolArgument().Value);

            RsMoveInstruction NewInstruction2 = new RsMoveInstruction(_Task,
                FromInstruction.ProcessDefinitionName, FromInstruction.ProcessTemplateName, MotionType.Linear,
                FromInstruction.GetWObjArgument().Value,
                FromInstruction.GetToPointArgument().Value,
                FromInstruction.GetToolArgument().Value);

            LgPathHelper.CopyInstructionArg(_Task, FromInstruction, NewInstruction1);
            LgPathHelper.CopyInstructionArg(_Task, FromInstruction, NewInstruction2);

            Path.Instructions.Add(NewInstruction1, FromInstruction);
            Path.Instructions.Add(NewInstruction2, NewInstruction1);
            RsInstruction inst = Path.Instructions[InstructionIndex];
            Path.Instructions.Remove(inst);
        }

        /// <summary>
        /// Called by SetVisibilityMode when ViaPointValid fails. It replaces the move with a linear
        /// move to the same to point, using the fixed Move definition and Default template instead
        /// of the original ones. If the new instruction then reports the CirclePoint type, it is
        /// changed to Air.
        /// </summary>
        public void ConvertBadViaToLinear(int InstructionIndex)
        {
            RsMoveInstruction Instruction = (RsMoveInstruction)Path.Instructions[InstructionIndex];
            RsMoveInstruction NewInstruction = new RsMoveInstruction(_Task, 
                "Move","Default", MotionType.Linear, 
                Instruction.GetWObjArgument().Value,
                Instruction.GetToPointArgument().Value,
                Instruction.GetToolArgument().Value);

            LgPathHelper.CopyInstructionArg(_Task, Instruction, NewInstruction);

            Path.Instructions.Add(NewInstruction, Instruction);
            LgMoveInstruction LgInstruction = new LgMoveInstruction(NewInstruction);
            if (LgInstruction.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.CirclePoint)
                LgInstruction.InstructionType = (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Air;
            RsInstruction inst = Path.Instructions[InstructionIndex];
            Path.Instructions.Remove(inst);
        }

        /// <summary>
        /// Called by SetVisibilityMode when CirclePointValid fails. The circle point is dropped and
        /// the move becomes linear to its to point, keeping the original process names and
        /// arguments, so the path length is unchanged.
        /// </summary>
        public void ConvertBadCircularToLinear(int InstructionIndex)
        {
            RsMoveInstruction Instruction = (RsMoveInstruction)Path.Instructions[InstructionIndex];
            RsMoveInstruction NewInstruction = new RsMoveInstruction(_Task,
                Instruction.ProcessDefinitionName, Instruction.ProcessTemplateName, MotionType.Linear,
                Instruction.GetWObjArgument().Value,
                Instruction.GetToPointArgument().Value,
                Instruction.GetToolArgument().Value);

            LgPathHelper.CopyInstructionArg(_Task, Instruction, NewInstruction);

            Path.Instructions.Add(NewInstruction, Instruction);
            RsInstruction inst = Path.Instructions[InstructionIndex];
            Path.Instructions.Remove(inst);
        }

        /// <summary>
        /// Prepares a synchronized section bounded by SyncMoveOn at StartIndex and SyncMoveOff at
        /// EndIndex; any other pair of names makes it a no-op. It sets a fine zone on the nearest
        /// move before the section and on the last move inside it, and numbers each move inside
        /// with IdentNo. For StartIdent 10 and IdentIncrement 10, three moves get 10, 20 and 30. A
        /// negative StartIdent is replaced by 10.
        /// </summary>
        public void SetSyncIdent(int StartIndex, int EndIndex, float StartIdent, float IdentIncrement)
        {
            if (Path.Instructions[StartIndex].Name != "SyncMoveOn")
                return;
            if (Path.Instructions[EndIndex].Name != "SyncMoveOff")
                return;

            //Search first move before SyncMoveOn to set fine if found
            for (int Index = StartIndex; Index >= 0; Index--)
            {
                // The backward walk includes StartIndex itself and stops at the first
                // RsMoveInstruction it meets; with no earlier move, no zone is changed.
                RsInstruction RsInst = Path.Instructions[Index];
                if (RsInst is RsMoveInstruction)
                {
                    LgMoveInstruction LgMove = new LgMoveInstruction((RsMoveInstruction)RsInst);
                    LgMove.SetArgumentValueByArgName("Zone", "fine");
                    break;
                }
            }

            // Only RsMoveInstruction entries consume an ident number; action instructions inside
            // the range are skipped without advancing IdentNumber.
            LgMoveInstruction LastSyncedMoveInst = null;
            float IdentNumber = StartIdent;
            if (IdentNumber < 0) IdentNumber = 10;
            for (int Index = StartIndex; Index <= EndIndex; Index++)
            {
                if (Path.Instructions[Index] is RsMoveInstruction)
                {
                    LastSyncedMoveInst = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[Index]);
                    LastSyncedMoveInst.IdentNo = IdentNumber;
                    IdentNumber = IdentNumber + IdentIncrement;
                }
            }

            //Set last move inside "sync" to fine
            if (LastSyncedMoveInst != null)
                LastSyncedMoveInst.SetArgumentValueByArgName("Zone", "fine");
        }

        /// <summary>
        /// Pairs the moves of two sections in order, the n-th move of this path's range with the
        /// n-th move of Path2's range, and makes each pair agree on fine: if either zone is fine,
        /// both become fine. The entry at EndIndex1, when it is a move, is forced to fine before
        /// pairing. Example: master zones z10, fine and slave zones fine, z10 end up fine, fine on
        /// both sides. An invalid first range skips everything, and the method returns true in all
        /// cases.
        /// </summary>
        public bool CheckMultiMoveSection(int StartIndex1, int EndIndex1, RsPathProcedure Path2, int StartIndex2, int EndIndex2)
        {
            int NextStartIndexOnOtherPath = StartIndex2;

            if (StartIndex1 >= 0 && StartIndex1 <= EndIndex1 && EndIndex1 < Path.Instructions.Count)
            {
                //Search first compare instruction
                for (int Index = StartIndex1; Index <= EndIndex1; Index++)
                {
                    if (Path.Instructions[Index] is RsMoveInstruction)
                    {
                        LgMoveInstruction MasterMoveInst = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[Index]);
                        //always set Fine in the end of this path
                        if (Index == EndIndex1)
                            MasterMoveInst.SetArgumentValueByArgName("Zone", "fine");

                        
                        // NextStartIndexOnOtherPath moves past each matched slave move, so once
                        // Path2's range is used up, later master moves stay unpaired.
                        if (NextStartIndexOnOtherPath <= EndIndex2)
                        {
                            for (int SlaveIndex = NextStartIndexOnOtherPath; SlaveIndex <= EndIndex2; SlaveIndex++)
                            {
                                if (Path2.Instructions[SlaveIndex] is RsMoveInstruction)
                                {
                                    LgMoveInstruction SlaveMoveInst = new LgMoveInstruction((RsMoveInstruction)Path2.Instructions[SlaveIndex]);
                                    if (MasterMoveInst.GetArgumentValueByArgName("Zone") == "fine")
                                        SlaveMoveInst.SetArgumentValueByArgName("Zone", "fine");
                                    else if (SlaveMoveInst.GetArgumentValueByArgName("Zone") == "fine")
                                        MasterMoveInst.SetArgumentValueByArgName("Zone", "fine");

                                    NextStartIndexOnOtherPath = SlaveIndex + 1;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Builds a new, separate RsPathProcedure holding simplified copies of the move
        /// instructions in the inclusive range, each with zone fine and speed v1000. Action
        /// instructions are left out, and an invalid range returns the empty procedure. The
        /// procedure is not added to any module or task here.
        /// </summary>
        public RsPathProcedure GetSectonAsNewPath(string PathName, int StartIndex, int EndIndex)
        {
            RsPathProcedure NewPath = new RsPathProcedure(PathName);

            if (StartIndex >= 0 && StartIndex <= EndIndex && EndIndex < Path.Instructions.Count)
            {
                for (int Index = StartIndex; Index <= EndIndex; Index++)
                {
                    if (Path.Instructions[Index] is RsMoveInstruction)
                    {
                        LgMoveInstruction LgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[Index]);
                        LgMoveInstruction LgNew = new LgMoveInstruction(LgMove.GetAsSimpleInst());

                        LgNew.SetArgumentValueByArgName("Zone", "fine");
                        LgNew.SetArgumentValueByArgName("Speed", "v1000");
                        NewPath.Instructions.Add(LgNew.MoveInstruction);
                    }
                }
            }

            return NewPath;
        }

        /// <summary>
        /// Appends the item's move instruction at the end of this path, either as a simplified copy
        /// or as the wrapped instruction itself. Items that are not motion instructions are
        /// ignored.
        /// </summary>
        public void AddPathItem(ppUserControls.PathItem Item, bool AsSimpleInst)
        {
            if (Item.IsMotionInst == false)
                return;

            LgMoveInstruction LgMove = new LgMoveInstruction((RsMoveInstruction)Item.PathProcedure.Instructions[Item.InstructionIndex]);
            if (AsSimpleInst)
            {
                LgMoveInstruction LgNew = new LgMoveInstruction(LgMove.GetAsSimpleInst());

                Path.Instructions.Add(LgNew.MoveInstruction);
            }
            else
            {
                Path.Instructions.Add(LgMove.MoveInstruction);
            }
        }

        /// <summary>
        /// Recomputes display data and stored status in one pass over the pp move instructions.
        /// Each move gets the path color and a line thickness, every resolved target is placed in
        /// the path's module, and the lowest configuration status among circle, via and to-point
        /// targets becomes the stored path status. Seam starts are counted and open process
        /// sections, SeamWeaving and SeamEnd lower the open section's status, and SeamEnd appends
        /// that section to the list. Any exception is logged and ends the pass, leaving the status
        /// attributes from the previous run.
        /// </summary>
        public void UpdatePath()
        {
            try
            {
                //Clear list of process section info
                ProcessSectionInfoList.Clear();
                //Object for temporary saving of info for process section
                TreeViewNodeData.ProcessSectionInfo SectionInfo = new TreeViewNodeData.ProcessSectionInfo();

                if (Path != null)
                {
                    LgTask _LgTask = new LgTask(_Task);

                    // The > comparisons rely on the numeric order of ConfigurationStatus values.
                    // Each target can only lower PathConfigStatus, so the target with the lowest
                    // value decides the result.
                    ConfigurationStatus PathConfigStatus = ConfigurationStatus.StoredAsJoint; //Start with best config...
                    int SeamIndex = 0;

                    System.Drawing.Color PathColor = this.Color;
                    for (int Index = 0; Index < Path.Instructions.Count; Index++)
                    {
                        LgInstruction LgInst = new LgInstruction(Path.Instructions[Index]);

                        if (LgInst.IsPpMoveInstruction)
                        {
                            LgMoveInstruction LgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[Index]);

                            //Set standard graphical properties
                            double WidthDefault = ppSupport.AppSettings.Global.VisibilitySettings.PathThicknessDefault;

                            LgTarget FirstTarget;
                            if (LgMove.HasToPoint)
                            {
                                //Config set for the next movement type
                                if (LgMove.HasCircPoint)
                                {
                                    if (LgMove.CirclePointValid())
                                    {
                                        LgTarget CircTarget = new LgTarget(LgMove.CircPoint);
                                        CircTarget.Target.RobTarget.ModuleName = Path.ModuleName;
                                        if (PathConfigStatus > CircTarget.Target.RobTarget.ConfigurationStatus)
                                            PathConfigStatus = CircTarget.Target.RobTarget.ConfigurationStatus;
                                    }
                                }
                                else if (LgMove.HasViaPoint)
                                {
                                    if (LgMove.ViaPointValid())
                                    {
                                        LgTarget ViaTarget = new LgTarget(LgMove.ViaPoint);
                                        ViaTarget.Target.RobTarget.ModuleName = Path.ModuleName;
                                        if (PathConfigStatus > ViaTarget.Target.RobTarget.ConfigurationStatus)
                                            PathConfigStatus = ViaTarget.Target.RobTarget.ConfigurationStatus;
                                    }
                                }

                                FirstTarget = new LgTarget(LgMove.ToPoint);
                                FirstTarget.Target.RobTarget.ModuleName = Path.ModuleName;

                                if (PathConfigStatus > FirstTarget.Target.RobTarget.ConfigurationStatus)
                                    PathConfigStatus = FirstTarget.Target.RobTarget.ConfigurationStatus;

                                if (FirstTarget.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Seam)
                                {
                                    // SeamIndex counts seam starts in path order and also numbers
                                    // generated names; after the loop it is written as the process
                                    // section count.
                                    SeamIndex++;

                                    //Support special seam name
                                    string WorkSeamName = LgMove.GetArgumentValueByArgName("SeamName");
                                    // The section name comes from the SeamName argument, then the
                                    // stored cut name, then a generated name. For the third seam
                                    // with no name, the name is the task's SeamNamePrefix followed
                                    // by 3, and that generated name is written back as the cut
                                    // name so later runs reuse it.
                                    if (string.IsNullOrEmpty(WorkSeamName))
                                        WorkSeamName = LgMove.CutName;

                                    if (WorkSeamName != string.Empty)
                                    {
                                        SectionInfo = new TreeViewNodeData.ProcessSectionInfo(WorkSeamName, FirstTarget.Target.RobTarget.ConfigurationStatus);
                                    }
                                    else
                                    {
                                        SectionInfo = new TreeViewNodeData.ProcessSectionInfo(_LgTask.SeamNamePrefix + SeamIndex.ToString(), FirstTarget.Target.RobTarget.ConfigurationStatus);
                                        LgMove.CutName = SectionInfo.SectionName;
                                    }
                                }
                                else if (FirstTarget.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamWeaving)
                                {
                                    // Weaving and end segments can only lower the status of the
                                    // section opened by the latest Seam, so each section reports
                                    // its lowest-status target.
                                    if (SectionInfo.ConfigurationStatus > FirstTarget.Target.RobTarget.ConfigurationStatus)
                                        SectionInfo.ConfigurationStatus = FirstTarget.Target.RobTarget.ConfigurationStatus;
                                }
                                else if (FirstTarget.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamEnd)
                                {
                                    if (SectionInfo.ConfigurationStatus > FirstTarget.Target.RobTarget.ConfigurationStatus)
                                        SectionInfo.ConfigurationStatus = FirstTarget.Target.RobTarget.ConfigurationStatus;
                                    // Only a SeamEnd adds a section, so a seam with no SeamEnd
                                    // after it is counted in SeamIndex but not listed.
                                    ProcessSectionInfoList.Add(SectionInfo);
                                }
                                    
                                //Change visbility settings if process section
                                if (FirstTarget.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamWeaving ||
                                    FirstTarget.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamEnd)
                                {
                                    //Set special thickness for process section
                                    WidthDefault = ppSupport.AppSettings.Global.VisibilitySettings.PathThicknessProcess;
                                }
                            }
                            else if (LgMove.HasJointPos && LgMove.JointTargetValid)
                            {
                                // Joint-target moves take no part in the status or section logic;
                                // only the module names of their targets are aligned with the
                                // path.
                                LgMove.JointTarget.ModuleName = Path.ModuleName;
                                if (LgMove.HasViaPoint)
                                {
                                    RsJointTarget ViaJointTarget = LgMove.ViaJointTarget;
                                    if (ViaJointTarget != null)
                                        ViaJointTarget.ModuleName = Path.ModuleName;
                                }
                            }

                            // Every pp move gets the color, joint moves included. The process
                            // thickness applies only to SeamWeaving and SeamEnd segments; all
                            // others keep the default thickness.
                            LgMove.MoveInstruction.Color = PathColor;
                            LgMove.MoveInstruction.Thickness = WidthDefault;
                        } //if (LgInst.IsPpMoveInstruction)
                    } //Loop trough all instructions

                    //Write valid configuration status to the path object
                    ppSupport.ObjAttributes.WriteInt(Path, cKeyPathStatus, (int)PathConfigStatus);
                    ppSupport.ObjAttributes.WriteInt(Path, cKeyProcSectionsCount, SeamIndex);

                    SectionInfo = new TreeViewNodeData.ProcessSectionInfo();
                }
            }
            catch (System.Exception exc)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, InterfaceHelper.TextApplicationName, exc.Message);   
            }
        }

        /// <summary>
        /// Moves the path to a new module and updates the references of all its instructions
        /// </summary>
        /// <param name="NewModuleName">The module the path is moved to</param>
        /// <param name="SyncAsInlineDataSetting">The inline data setting, -1 to use the stored setting</param>
        public void UpdateSyncReferences(string NewModuleName, int SyncAsInlineDataSetting)
        {
            // With a module name given, the path is moved to that module first, then every
            // instruction is updated with a fresh table and RealControllerMode false.
            Path.ModuleName = NewModuleName;
            System.Collections.Hashtable HashUpdatedData = new System.Collections.Hashtable();
            UpdateSyncReferences(false, HashUpdatedData, SyncAsInlineDataSetting);
        }

        /// <summary>
        /// Passes the path's module, the mode flag and the UpdatedData table to every instruction.
        /// Moves go through LgMoveInstruction, and everything else is cast to RsActionInstruction.
        /// A SyncAsInlineDataSetting of -1 uses the stored value; any other value is stored first
        /// and then used. The same table reaches every instruction, so a caller can share one table
        /// across several paths. An exception is logged and stops the remaining instructions.
        /// </summary>
        public void UpdateSyncReferences(bool RealControllerMode, System.Collections.Hashtable UpdatedData, int SyncAsInlineDataSetting)
        {
            try
            {
                if (Path != null)
                {
                    int NewSyncAsInlineDataSetting = SyncAsInlineDataSetting;
                    if (SyncAsInlineDataSetting == -1)
                        NewSyncAsInlineDataSetting = this.SyncAsInlineDataSetting;
                    else
                        this.SyncAsInlineDataSetting = NewSyncAsInlineDataSetting;

                    LgTask LgTask = new LgTask(_Task);

                    for (int Index = 0; Index < Path.Instructions.Count; Index++)
                    {
                        if (Path.Instructions[Index] is RsMoveInstruction)
                        {
                            LgMoveInstruction LgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[Index]);
                            LgMove.UpdateSyncReferences(Path.ModuleName, RealControllerMode, UpdatedData, NewSyncAsInlineDataSetting);
                        }
                        else
                        {
                            LgActionInstruction LgAction = new LgActionInstruction((RsActionInstruction)Path.Instructions[Index]);
                            LgAction.UpdateSyncReferences(Path.ModuleName, RealControllerMode, UpdatedData);
                        }
                    }
                }
            }
            catch (System.Exception exc)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, InterfaceHelper.TextApplicationName, "UpdateSyncReferences: " + exc.Message);
            }
        }

        /// <summary>
        /// Returns at once without a path or task. Otherwise it flips the path if
        /// PathHasBeenReversed reports it, then repairs the sequence of process instruction types
        /// in one forward pass. The pass tracks the last two moves and the last action instruction
        /// and uses bit-flag tests on InstructionType to rewrite instructions that break the order
        /// Operation, Seam, SeamWeaving, SeamEnd, Departure. Only moves with a to-point are
        /// repaired, but every move gets the path color and thickness.
        /// </summary>
        public void VerifyPath()
        {
            if (Path == null)
                return;

            if (_Task == null)
                return;

            if (PathHasBeenReversed(Path))
                ReversePath(Path);

            Color PathColor = this.Color;

            LgMoveInstruction LastLgMove = null;
            int LastPathIndex = -1;
            LgMoveInstruction SecondLastMove = null;
            int SecondLastPathIndex = -1;
            int IndexInstOfLastAction = -1;

            for (int Index = 0; Index < Path.Instructions.Count; Index++)
            {
                if (Path.Instructions[Index] is RsMoveInstruction)
                {
                    LgMoveInstruction LgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[Index]);

                    double WidthDefault = ppSupport.AppSettings.Global.VisibilitySettings.PathThicknessDefault;

                    if (LgMove.HasToPoint)
                    {
                        //If last instruction is an action instruction
                        //then convert a departure to air type
                        if (IndexInstOfLastAction == Index - 1 &&
                            LgMove.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Departure)
                        {
                            ChangeInstructionType(Index, (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Air);
                            // The wrapper is rebuilt because ChangeInstructionType put a new
                            // instruction at Index, and the checks that follow must see the Air
                            // type.
                            LgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[Index]);
                        }

                        if (LastLgMove != null)
                        {
                            // Checks the current move against the previous one. A SeamWeaving
                            // without a preceding Seam or SeamWeaving becomes Seam, a SeamEnd
                            // without one becomes Air, and a Departure not preceded by SeamEnd
                            // becomes Air. Each test of the form (type & flags) == 0 means the
                            // previous type carries none of those flags.
                            if (LgMove.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamWeaving &&
                                (LastLgMove.InstructionType & (
                                (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Seam |
                                (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamWeaving)) == 0)
                            {
                                ChangeInstructionType(Index, (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Seam);
                                LgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[Index]);
                            }
                            else if (LgMove.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamEnd &&
                                (LastLgMove.InstructionType & (
                                (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Seam |
                                (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamWeaving)) == 0)
                            {
                                ChangeInstructionType(Index, (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Air);
                                LgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[Index]);
                            }
                            else if (LgMove.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Departure &&
                                (LastLgMove.InstructionType & (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamEnd) == 0)
                            {
                                ChangeInstructionType(Index, (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Air);
                                LgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[Index]);
                            }

                            // Checks the previous move against the current one. In the sequence
                            // Operation, Seam, Air, the final Air turns the Seam into Air and,
                            // through SecondLastMove, the Operation before it as well. In Seam,
                            // SeamWeaving, Air, the SeamWeaving becomes SeamEnd.
                            if (LastLgMove.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Operation &&
                                (LgMove.InstructionType & (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Seam) == 0)
                            {
                                ChangeInstructionType(LastPathIndex, (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Air);
                                LastLgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[LastPathIndex]);
                            }
                            else if (LastLgMove.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Seam &&
                                (LgMove.InstructionType & (
                                (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamWeaving |
                                (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamEnd)) == 0)
                            {
                                ChangeInstructionType(LastPathIndex, (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Air);
                                LastLgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[LastPathIndex]);
                                //The approach before the removed seam start is also set to air
                                if (SecondLastMove != null &&
                                    SecondLastMove.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Operation)
                                {
                                    ChangeInstructionType(SecondLastPathIndex, (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Air);
                                    SecondLastMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[SecondLastPathIndex]);
                                }
                            }
                            else if (LastLgMove.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamWeaving &&
                                (LgMove.InstructionType & (
                                (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamWeaving |
                                (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamEnd)) == 0)
                            {
                                ChangeInstructionType(LastPathIndex, (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamEnd);
                                LastLgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[LastPathIndex]);
                            }
                            else if (Index == Path.Instructions.Count - 1 &&
                                (LgMove.InstructionType & (
                                (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Operation |
                                (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Seam |
                                (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamWeaving)) != 0)
                            {
                                //The last instruction of the path may not leave a section open
                                if (LgMove.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamWeaving)
                                {
                                    // This final-instruction rule is reached only when no
                                    // previous-move repair applied. An open SeamWeaving is closed
                                    // as SeamEnd; a Seam becomes Air, a preceding Operation also
                                    // becomes Air, and the Seam loses its cut name and path info;
                                    // an Operation becomes Air.
                                    ChangeInstructionType(Index, (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamEnd);
                                    LgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[Index]);
                                }
                                else if (LgMove.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Seam)
                                {
                                    ChangeInstructionType(Index, (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Air);
                                    LgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[Index]);
                                    if (LastLgMove.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Operation)
                                        ChangeInstructionType(LastPathIndex, (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Air);
                                    LgMove.RemoveCutNameAndPathInfo();
                                }
                                else if (LgMove.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Operation)
                                {
                                    ChangeInstructionType(Index, (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Air);
                                    LgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[Index]);
                                }
                            }
                        }
                        else if ((LgMove.InstructionType & (
                            (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Departure |
                            (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamWeaving)) != 0)
                        {
                            // The first move with a to-point has no predecessor, so a Departure or
                            // SeamWeaving there becomes Air.
                            ChangeInstructionType(Index, (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Air);
                            LgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[Index]);
                        }

                        // Thickness is chosen after all repairs, so it reflects the final type of
                        // this move.
                        if ((LgMove.InstructionType & (
                            (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamWeaving |
                            (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamEnd)) != 0)
                        {
                            WidthDefault = ppSupport.AppSettings.Global.VisibilitySettings.PathThicknessProcess;
                        }
                    }

                    LgMove.MoveInstruction.Color = PathColor;
                    LgMove.MoveInstruction.Thickness = WidthDefault;
                    // The history advances on every move, including joint moves without a
                    // to-point, so those also count as the previous move in the next checks.
                    SecondLastPathIndex = LastPathIndex;
                    LastPathIndex = Index;
                    if (LastLgMove != null)
                        SecondLastMove = LastLgMove;

                    LastLgMove = LgMove;
                }
                else
                {
                    // An action instruction records its index for the Departure check and, if the
                    // last move is an Operation, sets that Operation to Air.
                    IndexInstOfLastAction = Index;

                    if (LastLgMove != null)
                    {
                        if (LastLgMove.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Operation)
                        {
                            ChangeInstructionType(LastPathIndex, (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Air);
                            LastLgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[LastPathIndex]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Search for the first procedure call
        /// </summary>
        /// <returns>Returns the name of the first path found, otherwise empty string</returns>
        public string FindFirstPathProcCall()
        {
            if (Path.Instructions.Count == 0)
                return string.Empty;

            // Looks only at the leading run of action instructions and stops at the first
            // instruction that is not one. Each procedure call in that run overwrites Result, so
            // with calls to A then B before the first move, the method returns B. A path with no
            // leading call returns an empty string.
            string Result = string.Empty;
            for (int index = 0; index < Path.Instructions.Count; index++)
            {
                if (!(Path.Instructions[index] is RsActionInstruction))
                    break;

                LgActionInstruction LgAction = new LgActionInstruction((RsActionInstruction)Path.Instructions[index]);

                if (LgAction.IsPathProcedureCall)
                    {
                        Result = LgAction.ActionInstruction.Name;
                    }
            }

            return Result;
        }

        /// <summary>
        /// Search for all procedure calls
        /// </summary>
        /// <returns>Returns the names of all called paths</returns>
        public ArrayList FindPathProcCalls()
        {
            // Same as the overload below, without calls found through argument values.
            return FindPathProcCalls(false);
        }

        /// <summary>
        /// Search for all procedure calls
        /// </summary>
        /// <param name="IncludeCallsByArgumentValue">
        /// True: If also CallByVar style calls</param>
        /// <returns>Returns the names of all called paths</returns>
        public ArrayList FindPathProcCalls(bool IncludeCallsByArgumentValue)
        {
            // Collects distinct called names in the order first seen, skipping move instructions.
            // With IncludeCallsByArgumentValue, any other action instruction that has arguments
            // may also contribute a name through GetProcCallsByArgumentValue; empty results are
            // ignored.
            ArrayList ResultList = new ArrayList();
            for (int index = 0; index < Path.Instructions.Count; index++)
            {
                if (Path.Instructions[index] is RsActionInstruction)
                {
                    LgActionInstruction LgAction = new LgActionInstruction((RsActionInstruction)Path.Instructions[index]);

                    if (LgAction.IsPathProcedureCall)
                    {
                        if (!ResultList.Contains(LgAction.ActionInstruction.Name))
                            ResultList.Add(LgAction.ActionInstruction.Name);
                    }
                    else if (IncludeCallsByArgumentValue)
                    {
                        //search also for calls using the process name stored as argument values
                        if (Path.Instructions[index].InstructionArguments.Count > 0)
                        {
                            string PathCallName = LgAction.GetProcCallsByArgumentValue();
                            if (PathCallName != string.Empty && !ResultList.Contains(PathCallName))
                                ResultList.Add(PathCallName);
                        }
                    }
                }
            }

            return ResultList;
        }

        public System.Collections.Generic.List<string> GetAllCutNames()
        {
            // Lists the cut names of Seam moves in path order, skipping empty names; duplicate
            // names appear as often as they occur.
            System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();

            foreach (RsInstruction instr in Path.Instructions)
            {
                if (instr is RsMoveInstruction)
                {
                    LgMoveInstruction LgMove = new LgMoveInstruction((RsMoveInstruction)instr);
                    if (LgMove.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Seam &&
                        !string.IsNullOrEmpty(LgMove.CutName))
                    {
                        result.Add(LgMove.CutName);
                    }
                }
            }

            return result;
        }

        public RsInstruction AddInstructionsFromPathFile(
            PathImportExport.PpProcedureDescription ProcDescription,
            string ToolName, string WorkObjectName, Matrix4 Reference,
            PathImportExport.PpAllRapidNames RapidNames,
            RsInstruction InstructionBefore, ref int LastIndex, bool CreateNewProgramData, bool RestoreConfigSetting)
        {
            // Plain import: forwards with IsProcessSection false and no configuration setting.
            return AddInstructionsFromPathFile(ProcDescription, ToolName, WorkObjectName,
                Reference, RapidNames, InstructionBefore, ref LastIndex, false, null, CreateNewProgramData, RestoreConfigSetting);
        }

        /// <summary>
        /// Imports every instruction of a procedure description into this path, positioned by
        /// InstructionBefore, or appended at the end when it is null. Each added instruction
        /// becomes the new InstructionBefore, so the imports keep the file's order, and the last
        /// one is returned; if nothing is added, the passed InstructionBefore comes back. Motion
        /// descriptions produce targets through LgTask.CreateTarget or CreateJointTarget plus a
        /// move instruction, and other descriptions produce a procedure call or an action
        /// instruction.
        /// </summary>
        public RsInstruction AddInstructionsFromPathFile(
            PathImportExport.PpProcedureDescription ProcDescription,
            string ToolName, string WorkObjectName, Matrix4 Reference,
            PathImportExport.PpAllRapidNames RapidNames,
            RsInstruction InstructionBefore, ref int LastIndex,
            bool IsProcessSection, RobotConfigurationTools.RobotConfiguration ConfigSetting,
            bool CreateNewProgramData, bool RestoreConfigSetting)
        {
            // Carries the last table configuration value written across all moves of this import,
            // so UpdateMoveInstTableConfParameter can leave repeats disabled.
            string PreInstTableConfStr = string.Empty;
            // The task comes from the procedure's parent rather than from _Task.
            LgTask lgTask = new LgTask(Path.Parent as RsTask);

            for (int index = 0; index < ProcDescription.InstructionList.Count; index++)
            {
                PathImportExport.PpInstructionDescription InstDescription =
                    ProcDescription.InstructionList[index];

                if (InstDescription.IsMotionInstruction)
                {
                    string ToolToUse = InstDescription.TargetData.ToolName;
                    // A non-empty ToolName overrides the file's tool unless the file names tool0,
                    // compared case-insensitively. For example, file tool tGun with ToolName tNew
                    // gives tNew, while tool0 is kept. A name not found as tooldata in the task
                    // falls back to the task's active tool.
                    if (ToolName != "" && ToolToUse.ToLower() != "tool0")
                        ToolToUse = ToolName;
                    RsToolData oToolData = lgTask.FindToolData(ToolToUse);
                    if (oToolData != null)
                        ToolToUse = oToolData.Name;
                    else
                        ToolToUse = lgTask.Task.ActiveTool.Name;

                    // Work objects follow the same rule, with wobj0 and WorkObjectName, and fall
                    // back to the task's active work object.
                    string WObjectToUse = InstDescription.TargetData.WorkObjectName;
                    if (WorkObjectName != "" && WObjectToUse.ToLower() != "wobj0")
                        WObjectToUse = WorkObjectName;
                    RsWorkObject oWorkObject = lgTask.FindWorkObject(WObjectToUse);
                    if (oWorkObject != null)
                        WObjectToUse = oWorkObject.Name;
                    else
                        WObjectToUse = lgTask.Task.ActiveWorkObject.Name;

                    RsMoveInstruction oMoveInstruction = null;

                    if (InstDescription.TargetData.ToPoint != null)
                    {
                        RsTarget oToTargetData = lgTask.CreateTarget(
                            InstDescription.TargetData.ToPoint, InstDescription.InstructionType, WObjectToUse, Reference, RapidNames, IsProcessSection, ConfigSetting,
                            CreateNewProgramData, RestoreConfigSetting);

                        // A circle point makes a circular move whose work object comes from the
                        // created to-point target. LastIndex rises by two here: one for the move
                        // and one for its circle point.
                        if (InstDescription.TargetData.CircPoint != null)
                        {
                            RsTarget oCircTargetData = lgTask.CreateTarget(
                                InstDescription.TargetData.CircPoint, InstDescription.InstructionType, WObjectToUse, Reference, RapidNames, IsProcessSection, ConfigSetting,
                                CreateNewProgramData, RestoreConfigSetting);

                            oMoveInstruction = new RsMoveInstruction(lgTask.Task,
                                 InstDescription.ProcessDefinitionName,
                                 InstDescription.ProcessTemplateName,
                                 oToTargetData.WorkObject.Name, oCircTargetData.Name, oToTargetData.Name,
                                 ToolToUse);

                            if (InstructionBefore != null)
                                Path.Instructions.Add(oMoveInstruction, InstructionBefore);
                            else
                                Path.Instructions.Add(oMoveInstruction);

                            InstructionBefore = oMoveInstruction;  
                            LastIndex = LastIndex + 1;
                            //It is already added a new instruction
                            LastIndex = LastIndex + 1;
                        }
                        else
                        {
                            // Without a circle point, the file's MotionType value is cast straight
                            // to MotionType, so both must use the same numbering.
                            oMoveInstruction = new RsMoveInstruction(lgTask.Task, 
                                InstDescription.ProcessDefinitionName, 
                                InstDescription.ProcessTemplateName, 
                                (MotionType)InstDescription.TargetData.MotionType, 
                                oToTargetData.WorkObject.Name, oToTargetData.Name, 
                                ToolToUse);

                            if (InstructionBefore != null)
                                Path.Instructions.Add(oMoveInstruction, InstructionBefore);
                            else
                                Path.Instructions.Add(oMoveInstruction);

                            InstructionBefore = oMoveInstruction;
                            LastIndex = LastIndex + 1;

                            if (InstDescription.TargetData.ViaPoint != null)
                            {
                                RsTarget oViaTargetData = lgTask.CreateTarget(
                                    InstDescription.TargetData.ViaPoint, InstDescription.InstructionType, WObjectToUse, Reference, RapidNames, IsProcessSection, ConfigSetting,
                                    CreateNewProgramData, RestoreConfigSetting);

                                // A via point is assigned only when the created move exposes a via
                                // argument, and LastIndex counts it only then.
                                RsInstructionArgument ViaPointArg = oMoveInstruction.GetViaPointArgument();
                                if (ViaPointArg != null)
                                {
                                    ViaPointArg.Value = oViaTargetData.Name;
                                    LastIndex = LastIndex + 1;
                                }
                            }
                        }

                        if (oMoveInstruction != null)
                        {
                            // The table configuration argument is updated before any other
                            // argument handling, for plain and process-section imports alike.
                            UpdateMoveInstTableConfParameter(oMoveInstruction, lgTask, ref PreInstTableConfStr, InstDescription.GeometrySize);

                            // For a plain import, optional arguments that are enabled and are not
                            // tooldata or wobjdata are first disabled and cleared, then every
                            // argument from the file is set. A file value that RapidNames maps to
                            // a defined name is replaced by that name; otherwise the raw value is
                            // used.
                            if (!IsProcessSection)
                            {
                                LgMoveInstruction LgMoveInst = new LgMoveInstruction(oMoveInstruction);

                                ppSupport.PpInstructionArgumentData[] arg_datas = LgMoveInst.GetPpInstructionArgumentDatas();
                                if (arg_datas != null)
                                {
                                    for (int i = 0; i < arg_datas.Length; i++)
                                    {
                                        ppSupport.PpInstructionArgumentData arg_data = arg_datas[i];

                                        if (arg_data.Optional && arg_data.Enabled
                                            && arg_data.DataType.ToLower() != "tooldata"
                                            && arg_data.DataType.ToLower() != "wobjdata"
                                            )
                                        {
                                            RsInstructionArgument argument =
                                                LgMoveInst.MoveInstruction.InstructionArguments[arg_data.ParameterName];
                                            if (argument != null && argument.Enabled == true)
                                            {
                                                argument.Enabled = false;
                                                argument.Value = "";
                                            }
                                        }
                                    }
                                }

                                for (int i = 0; i < InstDescription.Arguments.Count; i++)
                                {
                                    PathImportExport.PpArgumentDecription Argument = InstDescription.Arguments[i];
                                    string workValue = "";
                                    if (RapidNames.NameHasBeenDefined(Argument.ArgumentValue, out workValue))
                                    {
                                        LgMoveInst.SetArgumentValueByArgName(Argument.ArgumentName, workValue);
                                    }
                                    else
                                    {
                                        LgMoveInst.SetArgumentValueByArgName(Argument.ArgumentName, Argument.ArgumentValue);
                                    }
                                }
                            }
                        }
                    }
                    else if (InstDescription.TargetData.ToJointPoint != null)
                    {
                        // Joint moves are created from the joint target name alone, so tool and
                        // work object are set afterwards, and only on arguments that are enabled.
                        RsJointTarget oToJointTargetData = lgTask.CreateJointTarget(
                            InstDescription.TargetData.ToJointPoint, InstDescription.InstructionType, RapidNames, CreateNewProgramData);

                        oMoveInstruction = new RsMoveInstruction(lgTask.Task,
                            InstDescription.ProcessDefinitionName,
                            InstDescription.ProcessTemplateName,
                            oToJointTargetData.Name);

                        if (InstructionBefore != null)
                            Path.Instructions.Add(oMoveInstruction, InstructionBefore);
                        else
                            Path.Instructions.Add(oMoveInstruction);

                        InstructionBefore = oMoveInstruction;
                        LastIndex = LastIndex + 1;

                        if (InstDescription.TargetData.ViaJointPoint != null)
                        {
                            RsJointTarget oViaJointTargetData = lgTask.CreateJointTarget(
                                InstDescription.TargetData.ViaJointPoint, InstDescription.InstructionType, RapidNames, CreateNewProgramData);

                            RsInstructionArgument ViaPointArg = oMoveInstruction.GetViaPointArgument();
                            if (ViaPointArg != null)
                            {
                                ViaPointArg.Value = oViaJointTargetData.Name;
                                LastIndex = LastIndex + 1;
                            }
                        }

                        if (oMoveInstruction != null)
                        {
                            UpdateMoveInstTableConfParameter(oMoveInstruction, lgTask, ref PreInstTableConfStr, InstDescription.GeometrySize);
                            
                            LgMoveInstruction LgMove = new LgMoveInstruction(oMoveInstruction);

                            RsInstructionArgument ToolPointArg = LgMove.MoveInstruction.GetToolArgument();
                            if (ToolPointArg != null)
                            {
                                if (ToolPointArg.Enabled)
                                    ToolPointArg.Value = ToolToUse;
                            }
                            RsInstructionArgument WObjPointArg = LgMove.MoveInstruction.GetWObjArgument();
                            if (WObjPointArg != null)
                            {
                                if (WObjPointArg.Enabled)
                                    WObjPointArg.Value = WObjectToUse;
                            }

                            // Applies the same argument reset and RapidNames mapping as for
                            // Cartesian moves.
                            if (!IsProcessSection)
                            {
                                ppSupport.PpInstructionArgumentData[] arg_datas = LgMove.GetPpInstructionArgumentDatas();
                                if (arg_datas != null)
                                {
                                    for (int i = 0; i < arg_datas.Length; i++)
                                    {
                                        ppSupport.PpInstructionArgumentData arg_data = arg_datas[i];

                                        if (arg_data.Optional && arg_data.Enabled
                                            && arg_data.DataType.ToLower() != "tooldata"
                                            && arg_data.DataType.ToLower() != "wobjdata"
                                            )
                                        {
                                            RsInstructionArgument argument =
                                                LgMove.MoveInstruction.InstructionArguments[arg_data.ParameterName];
                                            if (argument != null && argument.Enabled == true)
                                            {
                                                argument.Enabled = false;
                                                argument.Value = "";
                                            }
                                        }
                                    }
                                }

                                for (int i = 0; i < InstDescription.Arguments.Count; i++)
                                {
                                    PathImportExport.PpArgumentDecription Argument = InstDescription.Arguments[i];
                                    string workValue = "";
                                    if (RapidNames.NameHasBeenDefined(Argument.ArgumentValue, out workValue))
                                    {
                                        LgMove.SetArgumentValueByArgName(Argument.ArgumentName, workValue);
                                    }
                                    else
                                    {
                                        LgMove.SetArgumentValueByArgName(Argument.ArgumentName, Argument.ArgumentValue);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    RsActionInstruction oActionInstruction;

                    // A procedure call is fetched from the task by the called name; other action
                    // instructions are created from definition and template. A null result skips
                    // the description without changing InstructionBefore or LastIndex.
                    if (InstDescription.IsPathProcedureCall)
                    {
                        //Create Call Instruction
                        oActionInstruction = lgTask.GetProcedureCallInstruction(InstDescription.ProcessDefinitionName);
                    }
                    else
                    {
                        //Create Action Instruction
                        oActionInstruction = lgTask.CreateActionInstruction(InstDescription.ProcessDefinitionName, InstDescription.ProcessTemplateName);
                    }

                    if (oActionInstruction != null)
                    {
                        if (InstructionBefore != null)
                            Path.Instructions.Add(oActionInstruction, InstructionBefore);
                        else
                            Path.Instructions.Add(oActionInstruction);

                        InstructionBefore = oActionInstruction;
                        LastIndex = LastIndex + 1;

                        LgActionInstruction LgAction = new LgActionInstruction(oActionInstruction);

                        // Action instructions have their optional arguments reset whatever
                        // IsProcessSection is.
                        ppSupport.PpInstructionArgumentData[] arg_datas = LgAction.GetPpInstructionArgumentDatas();
                        if (arg_datas != null)
                        {
                            for (int i = 0; i < arg_datas.Length; i++)
                            {
                                ppSupport.PpInstructionArgumentData arg_data = arg_datas[i];

                                if (arg_data.Optional && arg_data.Enabled
                                    && arg_data.DataType.ToLower() != "tooldata"
                                    && arg_data.DataType.ToLower() != "wobjdata"
                                    )
                                {
                                    RsInstructionArgument argument =
                                        LgAction.ActionInstruction.InstructionArguments[arg_data.ParameterName];
                                    if (argument != null && argument.Enabled == true)
                                    {
                                        argument.Enabled = false;
                                        argument.Value = "";
                                    }
                                }
                            }
                        }

                        for (int i = 0; i < InstDescription.Arguments.Count; i++)
                        {
                            PathImportExport.PpArgumentDecription Argument = InstDescription.Arguments[i];

                            // For action arguments the override is the reverse of the motion rule:
                            // a tooldata or wobjdata value is replaced by ToolName or
                            // WorkObjectName only when the file value is tool0 or wobj0. Other
                            // values go through RapidNames as for moves.
                            if (Argument.DataType.ToLower() == "tooldata" && ToolName != "" && Argument.ArgumentValue.ToLower() == "tool0")
                                LgAction.SetArgumentValueByArgName(Argument.ArgumentName, ToolName);
                            else if (Argument.DataType.ToLower() == "wobjdata" && WorkObjectName != "" && Argument.ArgumentValue.ToLower() == "wobj0")
                                LgAction.SetArgumentValueByArgName(Argument.ArgumentName, WorkObjectName);
                            else
                            {
                                string workValue = "";
                                if (RapidNames.NameHasBeenDefined(Argument.ArgumentValue, out workValue))
                                {
                                    LgAction.SetArgumentValueByArgName(Argument.ArgumentName, workValue);
                                }
                                else
                                {
                                    LgAction.SetArgumentValueByArgName(Argument.ArgumentName, Argument.ArgumentValue);
                                }
                            }
                        }
                    }
                }
            }

            return InstructionBefore;
        }

        /// <summary>
        /// Finds the process section named procSectName and returns its moves in listMvInst,
        /// widened by an adjoining Operation before and Departure after. The first pass looks for
        /// the first Seam whose cut name equals the name or is empty. Returns false with an empty
        /// list when no Seam qualifies. pathGenData stays null unless a FreeFormPathInfo string was
        /// parsed along the way.
        /// </summary>
        public bool GetProcessSectionInfoByName(string procSectName, 
            out ppSupport.PathGenerateData pathGenData, out List<LgMoveInstruction> listMvInst)
        {
            pathGenData = null;
            listMvInst = new List<LgMoveInstruction>();

            LgMoveInstruction LgStartMoveInst = null;
            LgMoveInstruction LgEndMoveInst = null;
            bool bStartFound = false;
            int iStartIndex = -1;
            int iEndIndex = -1;

            foreach (RsInstruction rsInst in _path.Instructions)
            {
                RsMoveInstruction rsMvInst = rsInst as RsMoveInstruction;
                // iStartIndex advances on every instruction until the Seam is found, and iEndIndex
                // on every one after it, so both are positions in _path.Instructions that count
                // action instructions too.
                if (!bStartFound)
                {
                    iStartIndex++;
                }
                else
                {
                    iEndIndex++;
                }
                if (rsMvInst != null)
                {
                    LgMoveInstruction lgMvInst = new LgMoveInstruction(rsMvInst);
                    if (bStartFound)
                    {
                        if (lgMvInst.InstructionType == ((int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamEnd))
                        {
                            LgEndMoveInst = lgMvInst;
                            break;
                        }
                    }
                    else
                    {
                        if (lgMvInst.InstructionType == ((int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Seam))
                        {
                            string cutName = lgMvInst.CutName;
                            bool isCutNameEmpty = string.IsNullOrEmpty(cutName);
                            // A Seam with an empty cut name matches any name, except when its
                            // free-form data names procSectName; that Seam is passed over and the
                            // search continues with the next instruction.
                            if (isCutNameEmpty || (procSectName.CompareTo(cutName) == 0))
                            {
                                if (!string.IsNullOrEmpty(lgMvInst.FreeFormPathInfo))
                                {
                                    pathGenData = ppSupport.PathGenerateData.GetObjectFromAttributeString(lgMvInst.FreeFormPathInfo);
                                    if (pathGenData != null && isCutNameEmpty)
                                    {
                                        if (procSectName.CompareTo(pathGenData.ConfigInfo.CutName) == 0)
                                        {
                                            //free form模式的process section，再找一次
                                            continue;
                                        }
                                    }
                                }
                                bStartFound = true;
                                // The end index starts at the Seam. When no SeamEnd follows, it
                                // ends at the last instruction, and LgEndMoveInst falls back to
                                // the Seam itself.
                                iEndIndex = iStartIndex;
                                LgStartMoveInst = lgMvInst;
                            }
                        }
                    }
                }
            }

            if (!bStartFound)
            {
                return false;
            }

            if (LgEndMoveInst == null)
            {
                LgEndMoveInst = LgStartMoveInst;
            }

            //查找approach与departure：从该Seam的上一条move instruction向后/前找

            //若从该Seam的上一条move指令找到Operation，则认为是approach
            if (iStartIndex > 0)
            {
                // Only the entry directly before the Seam counts; an action instruction there
                // means no approach move is included.
                RsMoveInstruction rsSNxtMvInst = _path.Instructions[iStartIndex - 1] as RsMoveInstruction;
                if (rsSNxtMvInst != null)
                {
                    LgMoveInstruction lgSNxtMvInst = new LgMoveInstruction(rsSNxtMvInst);
                    if (lgSNxtMvInst.InstructionType == ((int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Operation))
                    {
                        LgStartMoveInst = lgSNxtMvInst;
                    }
                }
            }
            // The Departure check needs an instruction after the end, so it is skipped when the
            // section ends at the last entry, including when no SeamEnd was found.
            if (iEndIndex > 0 && iEndIndex < _path.Instructions.Count - 1)
            {
                RsMoveInstruction rsEPrevMvInst = _path.Instructions[iEndIndex + 1] as RsMoveInstruction;
                if (rsEPrevMvInst != null)
                {
                    LgMoveInstruction lgEPrevMvInst = new LgMoveInstruction(rsEPrevMvInst);
                    if (lgEPrevMvInst.InstructionType == ((int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Departure))
                    {
                        LgEndMoveInst = lgEPrevMvInst;
                    }
                }
            }

                //利用起点和终点，获取其中间包含的move。
                if (LgStartMoveInst != null)
                {
                    // Collects moves by reference, from the start instruction to the end one
                    // inclusive, skipping actions. For Air, Operation, Seam, SeamWeaving, SeamEnd,
                    // Departure with the section on the Seam, the list holds the five moves from
                    // Operation to Departure. When LgEndMoveInst is the same instruction as the
                    // start, no later move matches it, and every move after the start is listed.
                    bStartFound = false;
                    foreach (object oInstr in _path.Instructions)
                    {
                        RsMoveInstruction rsMvInst = oInstr as RsMoveInstruction;
                        if (rsMvInst != null)
                        {
                            if (!bStartFound)
                            {
                                if (rsMvInst == LgStartMoveInst.MoveInstruction)
                                {
                                    listMvInst.Add(LgStartMoveInst);
                                    bStartFound = true;
                                    continue;
                                }
                            }
                            else
                            {
                                if (rsMvInst == LgEndMoveInst.MoveInstruction)
                                {
                                    listMvInst.Add(LgEndMoveInst);
                                    break;
                                }
                                else
                                {
                                    listMvInst.Add(new LgMoveInstruction(rsMvInst));
                                }
                            }
                        }
                    }
                }

            return true;
        }

        public RsMoveInstruction GetFristMoveInstruction()
        {
            // Returns the first move instruction in path order, or null for a path with no moves.
            RsMoveInstruction rsMoveInst = null;
            foreach (RsInstruction rsInst in _path.Instructions)
            {
                if (rsInst is RsMoveInstruction)
                {
                    rsMoveInst = rsInst as RsMoveInstruction;
                    break;
                }
            }
            return rsMoveInst;
        }

        public RsMoveInstruction GetLastMoveInstruction()
        {
            // Scans from the end and returns null when the path has no moves.
            RsMoveInstruction rsMoveInst = null;
            for (int i = _path.Instructions.Count - 1; i >= 0; i--)
            {
                RsInstruction rsInst = _path.Instructions[i];
                if (rsInst is RsMoveInstruction)
                {
                    rsMoveInst = rsInst as RsMoveInstruction;
                    break;
                }
            }
            return rsMoveInst;
        }
        #endregion "Help Methods"

        #region "Private Methods"
        /// <summary>
        /// Decides from the first SeamEnd that has an earlier pp move: the path counts as reversed
        /// when the pp move just before that SeamEnd is not a Seam, SeamWeaving or Operation. With
        /// no such SeamEnd it returns false. For Departure, SeamEnd, SeamWeaving, Seam, Operation,
        /// the first SeamEnd follows a Departure, so the result is true. The loop bound uses the
        /// parameter while instructions are read from this.Path; VerifyPath passes this.Path, so
        /// both are the same list.
        /// </summary>
        private bool PathHasBeenReversed(RsPathProcedure Path)
        {
            LgMoveInstruction LgMove;
            LgMoveInstruction ReversLgMove = null;

            for (int Index = 0; Index < Path.Instructions.Count; Index++)
            {
                LgInstruction LgInst = new LgInstruction(this.Path.Instructions[Index]);
                if (LgInst.IsPpMoveInstruction)
                {
                    LgMove = new LgMoveInstruction((RsMoveInstruction)this.Path.Instructions[Index]);

                    //Compare the first section end with the instruction before it
                    if (ReversLgMove != null && LgMove.InstructionType == (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamEnd)
                    {
                        if ((ReversLgMove.InstructionType & (
                            (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Seam |
                            (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamWeaving |
                            (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Operation)) != 0)
                        {
                            return false;
                        }

                        return true;
                    }
                    ReversLgMove = LgMove;
                }
            }
            return false;
        }

        /// <summary>
        /// Exchanges the role of each pp move without reordering: Operation and Departure swap
        /// types, as do Seam and SeamEnd, and SeamWeaving keeps its type. Each of these has its
        /// direction reversed on the original instruction before ChangeInstructionType replaces it.
        /// Every replacement keeps the instruction count, so the index loop stays aligned.
        /// Departure, SeamEnd, SeamWeaving, Seam, Operation becomes Operation, Seam, SeamWeaving,
        /// SeamEnd, Departure.
        /// </summary>
        public void ReversePath(RsPathProcedure Path)
        {
            for (int Index = 0; Index < Path.Instructions.Count; Index++)
            {
                LgInstruction LgInst = new LgInstruction(Path.Instructions[Index]);
                if (LgInst.IsPpMoveInstruction)
                {
                    LgMoveInstruction LgMove = new LgMoveInstruction((RsMoveInstruction)this.Path.Instructions[Index]);
                    switch (LgMove.InstructionType)
                    {
                        case (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Operation:
                            LgMove.ReversePathDirection();
                            ChangeInstructionType(Index, (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Departure);
                            break;
                        case (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Seam:
                            LgMove.ReversePathDirection();
                            ChangeInstructionType(Index, (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamEnd);
                            break;
                        case (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamWeaving:
                            LgMove.ReversePathDirection();
                            break;
                        case (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.SeamEnd:
                            LgMove.ReversePathDirection();
                            ChangeInstructionType(Index, (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Seam);
                            break;
                        case (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Departure:
                            LgMove.ReversePathDirection();
                            ChangeInstructionType(Index, (int)ppSupport.PpMoveInstructionGeneric.eInstructionType.Operation);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the global visibility settings of one view mode: first the path's own visibility
        /// and name display, then, for each move, the target settings chosen by its instruction
        /// type. To-point, circle and via targets get name, visibility and reference-frame flags,
        /// while joint targets get visibility only. An invalid circle or via point makes the move
        /// linear; those conversions keep the instruction count, so the loop index stays valid.
        /// Exceptions are logged as warnings and stop the remaining moves.
        /// </summary>
        private void SetVisibilityMode(int ViewMode)
        {
            try
            {
                ppSupport.PpVisibilitySetting VisibilitySetting = ppSupport.AppSettings.Global.VisibilitySettings.GetSetting(ViewMode);

                //First set the visible path option
                Path.Visible = VisibilitySetting.ShowPath;
                Path.ShowName = VisibilitySetting.ShowPathName;


                if (Path.Instructions.Count > 0) //Update the path if any instructions are available
                {
                    for (int Index = 0; Index < Path.Instructions.Count; Index++)
                    {
                        if (Path.Instructions[Index] is RsMoveInstruction)
                        {
                            LgMoveInstruction LgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[Index]);

                            ppSupport.PpTargetVisibilitySetting PpTargetVisibility =
                                VisibilitySetting.GetTargetVisibilitySetting(LgMove.InstructionType);

                            if (LgMove.HasToPoint)
                            {
                                LgTarget LgToTarget = new LgTarget(LgMove.ToPoint);
                                // A to-point name that resolves to no target is only logged, and
                                // the circle and via checks are skipped for that move.
                                if (LgToTarget.Target == null)
                                {
                                    MainClass.OutputLog(LogMessageSeverity.Warning, _Task.Name + " " + Path.Name,
                                         ResManager.GetString("OUTPUT_InstructionIndex") + Index.ToString() + " " + ResManager.GetString("OUTPUT_IsNOTValidToPointName") + ": " + LgMove.ToPointName);
                                }
                                else
                                {
                                    LgToTarget.Target.ShowName = PpTargetVisibility.ShowTargetName;
                                    LgToTarget.Target.Visible = PpTargetVisibility.ShowTarget;
                                    LgToTarget.Target.ShowReferenceFrame = PpTargetVisibility.ShowTargetReference;

                                    if (LgMove.HasCircPoint)
                                    {
                                        if (!LgMove.CirclePointValid())
                                        {
                                            // After the replacement the wrapper is rebuilt, but
                                            // the new move's targets are not styled in this pass.
                                            ConvertBadCircularToLinear(Index);
                                            LgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[Index]);
                                        }
                                        else
                                        {
                                            LgTarget LgCircTarget = new LgTarget(LgMove.CircPoint);
                                            LgCircTarget.Target.ShowName = PpTargetVisibility.ShowTargetName;
                                            LgCircTarget.Target.Visible = PpTargetVisibility.ShowTarget;
                                            LgCircTarget.Target.ShowReferenceFrame = PpTargetVisibility.ShowTargetReference;
                                        }
                                    }
                                    else if (LgMove.HasViaPoint)
                                    {
                                        if (!LgMove.ViaPointValid())
                                        {
                                            ConvertBadViaToLinear(Index);
                                            LgMove = new LgMoveInstruction((RsMoveInstruction)Path.Instructions[Index]);
                                        }
                                        else
                                        {
                                            LgTarget LgViaTarget = new LgTarget(LgMove.ViaPoint);
                                            LgViaTarget.Target.ShowName = PpTargetVisibility.ShowTargetName;
                                            LgViaTarget.Target.Visible = PpTargetVisibility.ShowTarget;
                                            LgViaTarget.Target.ShowReferenceFrame = PpTargetVisibility.ShowTargetReference;
                                        }
                                    }
                                }
                            }
                            else if (LgMove.HasJointPos)
                            {
                                if (LgMove.JointTargetValid)
                                {
                                    LgMove.JointTarget.Visible = PpTargetVisibility.ShowTarget;
                                    if (LgMove.HasViaPoint)
                                    {
                                        RsJointTarget ViaJointTarget = LgMove.ViaJointTarget;
                                        if (ViaJointTarget != null)
                                            ViaJointTarget.Visible = PpTargetVisibility.ShowTarget;
                                    }
                                }
                                else
                                {
                                    MainClass.OutputLog(LogMessageSeverity.Warning, _Task.Name + " " + Path.Name,
                                        ResManager.GetString("OUTPUT_InstructionIndex") + Index.ToString() + " " + ResManager.GetString("OUTPUT_IsNOTValidJointPosName") + ": " + LgMove.JointPosName);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception exc)
            {
                MainClass.OutputLog(LogMessageSeverity.Warning, InterfaceHelper.TextApplicationName, "SetVisibilityMode: " + exc.Message);
            }
        }

        private RsInstructionArgument GetInstructionArgument(RsMoveInstruction FromInst, string ArgName)
        {
            // Returns null instead of throwing when the indexer fails, for example for a missing
            // argument name.
            try
            {
                return FromInst.InstructionArguments[ArgName];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Sets the udLSTableConf argument, when the instruction has one, to the table
        /// configuration name computed from size. It enables the argument only when that name
        /// differs from the previous move's value and disables it on a repeat. For names A, A, B on
        /// three moves, the first and third are enabled with A and B and the second is disabled.
        /// preInstTableConfVal changes only when a value is written.
        /// </summary>
        private void UpdateMoveInstTableConfParameter(RsMoveInstruction inst, LgTask lgTask, ref string preInstTableConfVal, double size)
        {
            if (inst.InstructionArguments.Contains("udLSTableConf"))
            {
                string newParamValue = ppSupport.PpHelper.GetTableConfName(true, size, lgTask);
                if (preInstTableConfVal.CompareTo(newParamValue) == 0)
                {
                    inst.InstructionArguments["udLSTableConf"].Enabled = false;
                    return;
                }

                inst.InstructionArguments["udLSTableConf"].Enabled = true;
                inst.InstructionArguments["udLSTableConf"].Value = newParamValue;
                preInstTableConfVal = newParamValue;
            }
        }
        #endregion "Private Methods"
    }
}
