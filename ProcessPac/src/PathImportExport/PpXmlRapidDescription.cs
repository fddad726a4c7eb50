/*
 * Holds a path, part cycle or process section as a tree of descriptions for export and import:
 * procedures with their instructions and targets, called procedures on two levels, referenced
 * generic data and a part, path or process section header. Export fills it through the
 * ucExportPath constructor, AddPath, AddPathViewItems, AddLinInstruction or AddCircInstruction,
 * which convert move and action instructions into PpInstructionDescription objects. Import reads
 * it through FileType, the tool and work object queries, AllTemplatesPresent and
 * ServicePathsToCreate. The Apply methods pass each change on to every procedure.
 */
using System;
using System.Collections;

using System.Windows.Forms;
using System.IO;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.Math;

using ProcessPac.ppUserControls;
using ProcessPac.ObjectLogic;
using ProcessPac.PathImportExport;
using ProcessPac.ppSupport;
using ProcessPac.Resources;
using ProcessPac.InstTemplates;

namespace ProcessPac.PathImportExport
{
    /// <summary>
    /// Class containing all information about a path or part cycle.
    /// Used for export and import.
    /// </summary>
    public class PpXmlRapidDescription
    {
        /// <summary>
        /// File version number
        /// </summary>
        public int FileVersion;
        /// <summary>
        /// Mechanism description
        /// </summary>
        public string Description = "";
        /// <summary>
        /// Name of the station the object was created with.
        /// </summary>
        public string StationName = "";
        /// <summary>
        /// Name of the controller the object was created with.
        /// </summary>
        public string ControllerName = "";
        /// <summary>
        /// Name of the task the object was created with.
        /// </summary>
        public string TaskName = "";
        /// <summary>
        /// Type of mechanism
        /// </summary>
        public int MechanismType = 2;
        /// <summary>
        /// Number that identifies the reference.
        /// </summary>
        public int ReferenceType;
        /// <summary>
        /// Name of the reference frame or target point
        /// </summary>
        public string ReferenceName;
        /// <summary>
        /// The frame in which AddPath(RsPathProcedure) and AddPathViewItems describe target
        /// positions. It can only be set, through Reference, and keeps its default value until
        /// then.
        /// </summary>
        private Matrix4 _Reference;
        /// <summary>
        /// Description of the part cycle.
        /// </summary>
        public PpPartDescription PartDescription;
        /// <summary>
        /// Description of the path.
        /// </summary>
        public PpPathDescription PathDescription;
        /// <summary>
        /// Description of the process section
        /// </summary>
        public PpProcessSectionDescription ProcessSectionDescription;
        /// <summary>
        /// Description of RAPID data declarations
        /// </summary>
        public PpGenericDataDescriptions GenericDataDescriptions;
        /// <summary>
        /// Description of procedures
        /// </summary>
        public PpProcedureDescriptions ProcedureDescriptions;
        /// <summary>
        /// Description of called procedures on level A.
        /// </summary>
        public PpProcedureDescriptions CalledProcedureDescriptionsA;
        /// <summary>
        /// Description of called procedures on level B.
        /// </summary>
        /// <remarks>
        /// Procedures called from the procedures in CalledProcedureDescriptionsA 
        /// </remarks>
        public PpProcedureDescriptions CalledProcedureDescriptionsB;

        /// <summary>
        /// Only the file version is set. Every description stays null, so FileType reports 2 until
        /// one is assigned.
        /// </summary>
        public PpXmlRapidDescription()
        {
            this.FileVersion = 1;
        }

        /// <summary>
        /// Copies the header data and the part, path and process section descriptions from the
        /// export form. Each included path name becomes a name-only procedure on level A, and level
        /// A stays null when there are none. ProcedureDescriptions is left for AddPath or
        /// AddPathViewItems to fill.
        /// </summary>
        public PpXmlRapidDescription(ucExportPath ExportPath)
        {
            FileVersion = 1;
            Description = ExportPath.Description;
            StationName = ExportPath.StationName;
            ControllerName = ExportPath.ControllerName;
            TaskName = ExportPath.TaskName;
            MechanismType = ExportPath.MechanismType;
            ReferenceType = ExportPath.ReferenceType;
            ReferenceName = ExportPath.ReferenceName;
            Reference = ExportPath.Reference;
            PartDescription = ExportPath.PartDescription;
            PathDescription = ExportPath.PathDescription;
            ProcessSectionDescription = ExportPath.ProcessSectionDescription;
            ArrayList PathList = ExportPath.IncludedPaths();
            if (PathList.Count > 0)
            {
                CalledProcedureDescriptionsA = new PpProcedureDescriptions();
                for (int i = 0; i < PathList.Count; i++)
                {
                    CalledProcedureDescriptionsA.Add(new PpProcedureDescription((string)PathList[i]));
                }
            }
        }

        /// <summary>
        /// Write-only: the frame is kept in _Reference for the AddPath overload and
        /// AddPathViewItems.
        /// </summary>
        public Matrix4 Reference
        {
            set { _Reference = value; }
        }

        /// <summary>
        /// Identifies the file type.
        /// </summary>
        /// <remarks>
        /// Returns the values:
        /// 1: Process section
        /// 2: Generic Data
        /// 3: Path cycle description
        /// 4: Part cycle description
        /// </remarks>
        public int FileType
        {
            get
            {
                // The checks go from the most to the least specific. A description with both a
                // part and a path is a part cycle (4). One with none of the three descriptions
                // counts as generic data (2).
                if (this.PartDescription != null)
                { return 4; }

                if (this.PathDescription != null)
                { return 3; }

                if (this.ProcessSectionDescription != null)
                { return 1; }

                return 2;
            }
        }

        /// <summary>
        /// Read the motion type of the first motion instruction in the process section
        /// </summary>
        /// <returns>
        /// Value stays at its default if the first process section does not include motion instructions.
        /// </returns>
        public int MotionTypeFirstProcessSegment
        {
            get
            {
                // Defaults to 1. It changes only when the reference type is RcsFirstProcessStart
                // and the first procedure has a ProcStart motion followed by a ProcVia or ProcEnd
                // motion.
                int MotionTypeFirstProcessSegment = 1;
                if (this.ProcedureDescriptions != null && this.ReferenceType == (int)PpPathFile.eReferenceType.RcsFirstProcessStart)
                {
                    if (this.ProcedureDescriptions.Count > 0)
                    {
                        ProcessPac.PathImportExport.PpProcedureDescription ProcedureDescription = this.ProcedureDescriptions[0];
                        bool ProcessSectionStarted = false;
                        // Only motion instructions are looked at. A ProcStart opens the section,
                        // and the first ProcVia or ProcEnd after it supplies its target's motion
                        // type. For example, Approach, ProcStart, then ProcVia with motion type 2
                        // returns 2. A ProcVia that comes before any ProcStart is skipped.
                        foreach (ProcessPac.PathImportExport.PpInstructionDescription InstructionDescription in ProcedureDescription.InstructionList)
                        {
                            if (InstructionDescription.IsMotionInstruction)
                            {
                                if (InstructionDescription.InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
                                {
                                    ProcessSectionStarted = true;
                                }
                                else 
                                {
                                    if (ProcessSectionStarted &&
                                        (InstructionDescription.InstructionType == (int)LgTarget.e_InstructionType.ProcVia ||
                                        InstructionDescription.InstructionType == (int)LgTarget.e_InstructionType.ProcEnd))
                                    {
                                        MotionTypeFirstProcessSegment = InstructionDescription.TargetData.MotionType;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                return MotionTypeFirstProcessSegment;
            }
        }

        public void ApplyNewProcess(Process NewProcess)
        {
            // Expects ProcedureDescriptions to be set. This method and the three Apply methods
            // below pass their arguments unchanged to every procedure description.
            foreach (PpProcedureDescription ProcDescription in this.ProcedureDescriptions)
            {
                ProcDescription.ApplyNewProcess(NewProcess);
            }
        }

        public void ApplyOffsetAngleOnProcessSection(Vector3 Offset, Vector3 AngleXYS)
        {
            foreach (PpProcedureDescription ProcDescription in this.ProcedureDescriptions)
            {
                ProcDescription.ApplyOffsetAngleOnProcessSection(Offset, AngleXYS);
            }
        }

        public void ApplyApproachPointSetings(Process Process, bool AddApproach, Vector3 ApproachOffset)
        {
            foreach (PpProcedureDescription ProcDescription in this.ProcedureDescriptions)
            {
                ProcDescription.ApplyApproachPointSetings(Process, AddApproach, ApproachOffset);
            }
        }

        public void ApplyDepartPointSetings(Process Process, bool AddDepart, Vector3 DepartOffset)
        {
            foreach (PpProcedureDescription ProcDescription in this.ProcedureDescriptions)
            {
                ProcDescription.ApplyDepartPointSetings(Process, AddDepart, DepartOffset);
            }
        }

        public bool AllTemplatesPresent(RsTask Task, ArrayList MissingTemplates)
        {
            // All three lists are checked even after a failure, so MissingTemplates collects every
            // missing template, not just the first one.
            bool TemplatesOK = true;
            if (this.ProcedureDescriptions != null && !TemplatesPresent(Task, MissingTemplates, this.ProcedureDescriptions)) { TemplatesOK = false; }
            if (this.CalledProcedureDescriptionsA != null && !TemplatesPresent(Task, MissingTemplates, this.CalledProcedureDescriptionsA)) { TemplatesOK = false; }
            if (this.CalledProcedureDescriptionsB != null && !TemplatesPresent(Task, MissingTemplates, this.CalledProcedureDescriptionsB)) { TemplatesOK = false; }
            return TemplatesOK;
        }

        /// <summary>
        /// This method tests if the process templates of all instructions are present in the task.
        /// </summary>
        /// <param name="Task">The task to search in.</param>
        /// <param name="MissingTemplates">Message of missing templates are added to this List.</param>
        /// <param name="ProcDescriptions">The path procedure descriptions to search.</param>
        /// <returns>True if all templates are found.</returns>
        private bool TemplatesPresent(RsTask Task, ArrayList MissingTemplates, PpProcedureDescriptions ProcDescriptions)
        {
            bool AllTemplatesPresent = true;
            // Reset for each instruction before it is used in a message, so each message names the
            // kind of the instruction it reports.
            string TypeDescription = "";
            foreach (PpProcedureDescription ProcDescription in ProcDescriptions)
            {
                foreach (PpInstructionDescription InstructionDescription in ProcDescription.InstructionList)
                {
                    bool TemplatePresent = false;
                    if (InstructionDescription.IsMotionInstruction)
                    {
                        // A motion instruction passes when the task has a process definition with
                        // its definition name and that definition has a process template with its
                        // template name.
                        TypeDescription = "Process definition: ";
                        if (Task.ProcessDefinitions.Contains(InstructionDescription.ProcessDefinitionName))
                        {
                            RsProcessDefinition ProcDef = Task.ProcessDefinitions[InstructionDescription.ProcessDefinitionName];
                            for (int u = 0; u < ProcDef.ProcessTemplates.Count; u++)
                            {
                                if (ProcDef.ProcessTemplates[u].Name == InstructionDescription.ProcessTemplateName)
                                {
                                    TemplatePresent = true;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        TypeDescription = "Action instruction: ";

                        // A path procedure call always passes. Any other action instruction needs
                        // an action instruction description of that name with an instruction
                        // template of the template name.
                        if (InstructionDescription.IsPathProcedureCall)
                        {
                            TemplatePresent = true;
                        }
                        else if (Task.InstructionDescriptions.Contains(InstructionDescription.ProcessDefinitionName))
                        {
                            if (Task.InstructionDescriptions[InstructionDescription.ProcessDefinitionName] is RsActionInstructionDescription)
                            {
                                RsActionInstructionDescription ActDef = (RsActionInstructionDescription)Task.InstructionDescriptions[InstructionDescription.ProcessDefinitionName];
                                for (int u = 0; u < ActDef.InstructionTemplates.Count; u++)
                                {
                                    if (ActDef.InstructionTemplates[u].Name == InstructionDescription.ProcessTemplateName)
                                    {
                                        TemplatePresent = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    if (!TemplatePresent)
                    {
                        AllTemplatesPresent = false;
                        // One message per missing instruction, for example "Process definition:
                        // <definition> : <template>". An instruction repeated in the path
                        // therefore appears once for each use.
                        MissingTemplates.Add(TypeDescription + InstructionDescription.ProcessDefinitionName + " : " + InstructionDescription.ProcessTemplateName);
                    }
                }
            }
            return AllTemplatesPresent;
        }
        private static bool IsPathExistsInProcedureDescriptions(string pathName, PpProcedureDescriptions calledProcedureDescriptions)
        {
            bool pathNameAndPathID_Exists = false;
            // An empty name means the part has no such path, so it counts as present. A non-empty
            // name counts only when a level A procedure has it, compared ignoring case.
            if (string.IsNullOrEmpty(pathName))
            {
                return true;
            }
            if (calledProcedureDescriptions != null && calledProcedureDescriptions.Count > 0)
            {
                foreach (PpProcedureDescription calledProcedureDescription in calledProcedureDescriptions)
                {
                    if (calledProcedureDescription.ProcName.Equals(pathName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        pathNameAndPathID_Exists = true;
                        break; // it exists
                    }
                }
            }
            return pathNameAndPathID_Exists;
        }

        public bool ServicePathsToCreate(RsTask Task, ArrayList MissingPaths)
        {
            LgTask lgTask = new LgTask(Task);
            // The count at entry. The result says whether this call added a name, so names already
            // in MissingPaths do not count.
            int MissingPathCount = MissingPaths.Count;
            if (this.PartDescription != null)
            {
                bool pathBefore_Exists = IsPathExistsInProcedureDescriptions(this.PartDescription.PathBeforeName, this.CalledProcedureDescriptionsA);
                bool pathAfter_Exists = IsPathExistsInProcedureDescriptions(PartDescription.PathAfterName, this.CalledProcedureDescriptionsA);
                // A before or after path not found among the level A procedures is only reported
                // in a message box. The check of the called procedures continues.
                if (!pathBefore_Exists || !pathAfter_Exists)
                {
                    string pathName = string.Empty;
                    if (!pathBefore_Exists)
                    {
                        pathName += "\n" + ppText.Label_PathBefore + ": " + PartDescription.PathBeforeName;
                    }
                    if (!pathAfter_Exists)
                    {
                        pathName += "\n" + ppText.Label_PathAfter + ":   " + PartDescription.PathAfterName;
                    }
                    MessageBox.Show(ppText.MSG_ImportPartNoDefinition + pathName, InterfaceHelper.TextApplicationName + ": " + lgTask.Task.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

            if (this.CalledProcedureDescriptionsA != null && this.CalledProcedureDescriptionsA.Count > 0)
            {
                foreach (PpProcedureDescription calledProcedureDescriptionA in this.CalledProcedureDescriptionsA)
                {
                    // Only complete paths are checked. A name that IsValidPathName accepts in its
                    // module is added to MissingPaths as a path to create.
                    if (calledProcedureDescriptionA.IsCompletePath)
                    {
                        if (lgTask.IsValidPathName("", calledProcedureDescriptionA.ProcName, calledProcedureDescriptionA.ModuleName))
                        {
                            MissingPaths.Add(calledProcedureDescriptionA.ProcName);
                        }
                        // In a part cycle file (type 4, so PartDescription is set), a before or
                        // after path that already exists in the task as a path procedure but is
                        // not a service cycle only produces a log warning.
                        if (this.FileType == 4)
                        {
                            if (calledProcedureDescriptionA.ProcName == this.PartDescription.PathBeforeName || calledProcedureDescriptionA.ProcName == this.PartDescription.PathAfterName)
                            {
                                if (
                                    Task.PathProcedures.Contains(Task.FindPathProcedureFromModuleScope(calledProcedureDescriptionA.ProcName, calledProcedureDescriptionA.ModuleName))
                                    && new LgPath(Task.FindPathProcedureFromModuleScope(calledProcedureDescriptionA.ProcName, calledProcedureDescriptionA.ModuleName)).PathType != ProcessPac.TreeViewNodeData.NodeBase.ENodeType.ServiceCycle)
                                {
                                    if (calledProcedureDescriptionA.ProcName == this.PartDescription.PathBeforeName)
                                    {
                                        MainClass.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_ImportProblem") + ": ", calledProcedureDescriptionA.ProcName + " " + ResManager.GetString("MSG_PartProgram_PathBefore"));
                                    }
                                    else
                                    {
                                        MainClass.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_ImportProblem") + ": ", calledProcedureDescriptionA.ProcName + " " + ResManager.GetString("MSG_PartProgram_PathAfter"));
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Level B gets the same creation check as level A, but without the part cycle
            // warnings.
            if (this.CalledProcedureDescriptionsB != null && this.CalledProcedureDescriptionsB.Count > 0)
            {
                foreach (PpProcedureDescription calledProcedureDescriptionB in this.CalledProcedureDescriptionsB)
                {
                    if (calledProcedureDescriptionB.IsCompletePath)
                    {
                        if (lgTask.IsValidPathName("", calledProcedureDescriptionB.ProcName, calledProcedureDescriptionB.ModuleName))
                        {
                            MissingPaths.Add(calledProcedureDescriptionB.ProcName);
                        }
                    }
                }
            }
            if (MissingPathCount < MissingPaths.Count)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Add a target definition of a LIN instruction (or JOINT position)
        /// </summary>
        /// <param name="ToolName">The name of the tool</param>
        /// <param name="WobjName">The name of the work object</param>
        /// <param name="ToPointRCS">Point definition</param>
        /// <param name="InstructionType">Instruction type</param>
        public void AddLinInstruction(string ToolName, string WobjName, Matrix4 ToPointRCS, int InstructionType)
        {
            // Creating a process section header makes FileType return 1, unless a part or path
            // description is also present.
            if (this.ProcessSectionDescription == null)
            {
                this.ProcessSectionDescription = new PpProcessSectionDescription();
            }
            PpProcedureDescription ProcedureDescription;
            PpInstructionDescription InstructionDescription;
            PpTargetDescription TargetDescription;

            // Every lin and circ instruction goes to the first procedure, which is created empty
            // on first use.
            if (this.ProcedureDescriptions == null)
            {
                this.ProcedureDescriptions = new PpProcedureDescriptions();
                PpProcedureDescription NewProcedureDescription = new PpProcedureDescription();
                this.ProcedureDescriptions.Add(NewProcedureDescription);
            }

            ProcedureDescription = this.ProcedureDescriptions[0];

            InstructionDescription = new PpInstructionDescription();
            InstructionDescription.InstructionType = InstructionType;
            TargetDescription = new PpTargetDescription(new ReferenceFrameData(ToPointRCS));
            // The target is built from the given matrix, and every instruction added here gets
            // motion type 1.
            InstructionDescription.TargetData = new PpTargetData(TargetDescription, 1, ToolName, WobjName);
            // Every instruction after the first updates its geometry size from the instruction
            // before it, so the order of calls matters.
            if (ProcedureDescription.InstructionList.Count > 0)
            {
                InstructionDescription.UpdateGeometrySize(ProcedureDescription.InstructionList[ProcedureDescription.InstructionList.Count - 1]);
            }
            ProcedureDescription.InstructionList.Add(InstructionDescription);
        }

        public string UsedToolName()
        {
            // Only the main procedures are searched. The result is a name only when exactly one
            // tool is found; no tool or several tools give an empty string.
            ArrayList ToolNames = this.UsedToolNames(false);
            if (ToolNames.Count == 1)
            { return (string)ToolNames[0]; }
            return string.Empty;
        }

        public ArrayList UsedToolNames()
        {
            return UsedToolNames(true);
        }

        public ArrayList UsedToolNames(bool SearchAll)
        {
            // Each name appears once, in the order it is first found. SearchAll adds the names
            // from the called procedures on both levels.
            ArrayList ToolNames = new ArrayList();
            if (this.ProcedureDescriptions != null)
            {
                GetToolNames(this.ProcedureDescriptions, ToolNames);
            }
            if (SearchAll)
            {
                if (this.CalledProcedureDescriptionsA != null)
                {
                    GetToolNames(this.CalledProcedureDescriptionsA, ToolNames);
                }
                if (this.CalledProcedureDescriptionsB != null)
                {
                    GetToolNames(this.CalledProcedureDescriptionsB, ToolNames);
                }
            }
            return ToolNames;
        }

        private void GetToolNames(PpProcedureDescriptions ProcDescriptions, ArrayList ToolNames)
        {
            foreach (PpProcedureDescription ProcDescription in ProcDescriptions)
            {
                foreach (PpInstructionDescription InstructionDescription in ProcDescription.InstructionList)
                {
                    // A motion instruction adds its target's tool unless the name is empty. A
                    // tooldata argument of any instruction adds its value, with the data type
                    // compared ignoring case.
                    if (InstructionDescription.IsMotionInstruction &&
                        !ToolNames.Contains(InstructionDescription.TargetData.ToolName) &&
                        InstructionDescription.TargetData.ToolName != "")
                    {
                        ToolNames.Add(InstructionDescription.TargetData.ToolName);
                    }
                    if (InstructionDescription.Arguments.Count > 0)
                    {
                        foreach (PpArgumentDecription ArgumentDecription in InstructionDescription.Arguments)
                        {
                            if (ArgumentDecription.DataType.ToLower() == "tooldata" && !ToolNames.Contains(ArgumentDecription.ArgumentValue))
                            {
                                ToolNames.Add(ArgumentDecription.ArgumentValue);
                            }
                        }
                    }
                }
            }
        }

        public string UsedWorkObjectName()
        {
            // Works like UsedToolName: the main procedures only, and a name only when exactly one
            // work object is used.
            ArrayList WorkObjectNames = this.UsedWorkObjectNames(false);
            if (WorkObjectNames.Count == 1)
            { return (string)WorkObjectNames[0]; }
            return string.Empty;
        }

        public ArrayList UsedWorkObjectNames()
        {
            return UsedWorkObjectNames(true);
        }

        public ArrayList UsedWorkObjectNames(bool SearchAll)
        {
            ArrayList WorkObjectNames = new ArrayList();
            if (this.ProcedureDescriptions != null)
            {
                GetWorkObjectNames(this.ProcedureDescriptions, WorkObjectNames);
            }
            if (SearchAll)
            {
                if (this.CalledProcedureDescriptionsA != null)
                {
                    GetWorkObjectNames(this.CalledProcedureDescriptionsA, WorkObjectNames);
                }
                if (this.CalledProcedureDescriptionsB != null)
                {
                    GetWorkObjectNames(this.CalledProcedureDescriptionsB, WorkObjectNames);
                }
            }
            return WorkObjectNames;
        }

        private void GetWorkObjectNames(PpProcedureDescriptions ProcDescriptions, ArrayList WorkObjectNames)
        {
            foreach (PpProcedureDescription ProcDescription in ProcDescriptions)
            {
                foreach (PpInstructionDescription InstructionDescription in ProcDescription.InstructionList)
                {
                    // Same rules as GetToolNames, applied to the target's work object and to
                    // wobjdata arguments.
                    if (InstructionDescription.IsMotionInstruction &&
                        !WorkObjectNames.Contains(InstructionDescription.TargetData.WorkObjectName) &&
                        InstructionDescription.TargetData.WorkObjectName != "")
                    {
                        WorkObjectNames.Add(InstructionDescription.TargetData.WorkObjectName);
                    }
                    if (InstructionDescription.Arguments.Count > 0)
                    {
                        foreach (PpArgumentDecription ArgumentDecription in InstructionDescription.Arguments)
                        {
                            if (ArgumentDecription.DataType.ToLower() == "wobjdata" && !WorkObjectNames.Contains(ArgumentDecription.ArgumentValue))
                            {
                                WorkObjectNames.Add(ArgumentDecription.ArgumentValue);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Add complete path description
        /// </summary>
        /// <param name="PathProcedure">The Path Procedure</param>
        public void AddPath(RsPathProcedure PathProcedure)
        {
            // Each call appends one procedure named after the path and fills it with targets
            // described relative to _Reference.
            if (this.ProcedureDescriptions == null)
            {
                this.ProcedureDescriptions = new PpProcedureDescriptions();
            }

            PpProcedureDescription NewProcedureDescription = new PpProcedureDescription(PathProcedure.Name);

            this.ProcedureDescriptions.Add(NewProcedureDescription);
            AddPath(NewProcedureDescription, PathProcedure, this._Reference);
        }

        /// <summary>
        /// Fills the procedure description with the valid instructions of the path procedure
        /// </summary>
        /// <param name="ProcedureDescription">The procedure description to fill</param>
        /// <param name="PathProcedure">The Path Procedure</param>
        /// <param name="Reference">The reference frame</param>
        public void AddPath(PpProcedureDescription ProcedureDescription, RsPathProcedure PathProcedure, Matrix4 Reference)
        {
            // Marked complete because ServicePathsToCreate considers only complete procedures.
            ProcedureDescription.IsCompletePath = true;
            LgTask lgTask = new LgTask(LgTask.GetRsTask(PathProcedure));
            LgPath lgPath = new LgPath(PathProcedure);
            ProcedureDescription.ModuleName = lgPath.Path.ModuleName;
            ProcedureDescription.PathType = lgPath.PathType;
            ProcedureDescription.SyncAsInlineDataSetting = lgPath.SyncAsInlineDataSetting;

            // A move instruction is exported only when its to point or joint position is valid,
            // together with the point it also carries. For a to point, a circle point is checked
            // first and a via point only when there is no circle point. A move with neither a to
            // point nor a joint position is dropped. Every other instruction is cast to an action
            // instruction and exported.
            for (int Index = 0; Index < lgPath.Path.Instructions.Count; Index++)
            {
                if (lgPath.Path.Instructions[Index] is RsMoveInstruction)
                {
                    LgMoveInstruction lgMoveInstruction = new LgMoveInstruction((RsMoveInstruction)lgPath.Path.Instructions[Index]);
                    bool ToAdd = true;

                    if (lgMoveInstruction.HasToPoint)
                    {
                        if (lgMoveInstruction.ToPointValid)
                        {
                            if (lgMoveInstruction.HasCircPoint)
                            {
                                if (!lgMoveInstruction.CirclePointValid())
                                {
                                    ToAdd = false;
                                }
                            }
                            else if (lgMoveInstruction.HasViaPoint)
                            {
                                if (!lgMoveInstruction.ViaPointValid())
                                {
                                    ToAdd = false;
                                }
                            }
                        }
                        else
                        {
                            ToAdd = false;
                        }
                    }
                    else if (lgMoveInstruction.HasJointPos)
                    {
                        if (lgMoveInstruction.JointTargetValid)
                        {
                            if (lgMoveInstruction.HasViaPoint)
                            {
                                if (!lgMoveInstruction.ViaPointValid())
                                {
                                    ToAdd = false;
                                }
                            }
                        }
                        else
                        {
                            ToAdd = false;
                        }
                    }
                    else
                    {
                        ToAdd = false;
                    }
                    if (ToAdd)
                    {
                        AddMoveInstruction(lgTask, ProcedureDescription, lgMoveInstruction, Reference, false);
                    }
                }
                else
                {
                    LgActionInstruction lgActionInstruction = new LgActionInstruction((RsActionInstruction)lgPath.Path.Instructions[Index]);
                    AddActionInstruction(lgTask, ProcedureDescription, lgActionInstruction, false);
                }
            }
        }

        /// <summary>
        /// Exports the selected items of a path view as one unnamed procedure. It returns false,
        /// and adds nothing, when the section around an active process start cannot be bounded.
        /// </summary>
        public bool AddPathViewItems(ItemListView View)
        {
            if (this.ProcedureDescriptions == null)
            {
                this.ProcedureDescriptions = new PpProcedureDescriptions();
            }
            LgTask lgTask = new LgTask(View.RsData);

            PpProcedureDescription ProcedureDescription = new PpProcedureDescription();

            int Start = View.SelectedIndexMin;
            int End = View.SelectedIndexMax;

            // With no range selected, an active process start item widens the range to its whole
            // process section. Otherwise the selection limits are used, both ends included.
            if (!View.RangeSelected)
            {
                if (View.ActivePathItem.InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
                {
                    PathItem StartItem = View.GetStartOfProcessItem(View.ActivePathItem.Index, true);
                    if (StartItem == null)
                    { return false; }
                    Start = StartItem.Index;

                    PathItem EndItem = View.GetEndOfProcessItem(View.ActivePathItem.Index, true);
                    if (EndItem == null)
                    { return false; }
                    End = EndItem.Index;
                }
            }

            // When a process section header already exists, AddMoveInstruction drops sync idents
            // and the arguments of targets that belong to the section, and AddActionInstruction
            // leaves out multi move instructions.
            bool IsProcessSection = this.ProcessSectionDescription != null;

            for (int Index = Start; Index <= End; Index++)
            {
                PathItem AddItem = View.GetPathItemByIndex(Index);
                if (AddItem != null && !AddItem.PriorPath)
                {
                    // Circle, via and via joint items are skipped because they are exported inside
                    // their move instruction. Prior-path items are skipped too.
                    if (AddItem.IsMotionInst && !AddItem.IsCircTarget && !AddItem.IsViaTarget && !AddItem.IsViaJointPos)
                    {
                        LgMoveInstruction lgMoveInstruction = new LgMoveInstruction((RsMoveInstruction)AddItem.PathProcedure.Instructions[AddItem.InstructionIndex]);
                        AddMoveInstruction(lgTask, ProcedureDescription, lgMoveInstruction, this._Reference, IsProcessSection);
                    }
                    else if (AddItem.ItemType >= 8)   // Synchronization instruction or external instruction
                    {
                        LgActionInstruction lgActionInstruction = new LgActionInstruction((RsActionInstruction)AddItem.PathProcedure.Instructions[AddItem.InstructionIndex]);
                        AddActionInstruction(lgTask, ProcedureDescription, lgActionInstruction, IsProcessSection);
                    }
                }
            }

            // The procedure is appended even when no item in the range qualified.
            this.ProcedureDescriptions.Add(ProcedureDescription);
            return true;
        }

        private void AddMoveInstruction(LgTask lgTask, PpProcedureDescription ProcDescription, LgMoveInstruction lgMoveInstruction, Matrix4 Reference, bool IsProcessSection)
        {
            bool AllowArguments = true;
            bool AllowSyncId = !IsProcessSection;

            // A null argument list means the instruction could not be read. It is then reported in
            // a user message and not exported.
            ProcessPac.ppSupport.PpInstructionArgumentData[] full_args = lgMoveInstruction.GetPpInstructionArgumentDatas();
            if (full_args != null)
            {
                PpInstructionDescription InstructionDescription = new PpInstructionDescription(
                    lgMoveInstruction.InstructionType,
                    lgMoveInstruction.MoveInstruction.ProcessDefinitionName,
                    lgMoveInstruction.MoveInstruction.ProcessTemplateName);
                // Add targets
                if (lgMoveInstruction.HasToPoint)
                {
                    RsTarget ToPoint = lgMoveInstruction.ToPoint;

                    if (ToPoint != null)
                    {
                        // In a process section, a target that is itself a process or
                        // approach/depart target gets no arguments.
                        if (IsProcessSection)
                        {
                            LgTarget lgToPoint = new LgTarget(ToPoint);
                            if (lgToPoint.IsProcessSection || lgToPoint.IsApproachDepart)
                            {
                                AllowArguments = false;
                            }
                        }

                        // Targets are stored relative to Reference, so an import can place them
                        // against another frame.
                        PpTargetDescription ToPointDescription = new PpTargetDescription(ToPoint, Reference);
                        InstructionDescription.TargetData = new PpTargetData(ToPointDescription,
                            (int)lgMoveInstruction.MotionType,
                            lgMoveInstruction.ToolName,
                            lgMoveInstruction.WObjName);

                        if (lgMoveInstruction.HasCircPoint)
                        {
                            RsTarget CircPoint = lgMoveInstruction.CircPoint;

                            if (CircPoint != null)
                            {
                                InstructionDescription.TargetData.CircPoint = new PpTargetDescription(CircPoint, Reference);
                            }
                        }
                        if (lgMoveInstruction.HasViaPoint)
                        {
                            RsTarget ViaPoint = lgMoveInstruction.ViaPoint;
                            if (ViaPoint != null)
                            {
                                InstructionDescription.TargetData.ViaPoint = new PpTargetDescription(ViaPoint, Reference);
                            }
                        }
                    }
                }
                else if (lgMoveInstruction.HasJointPos)
                {
                    RsJointTarget JointTarget = lgMoveInstruction.JointTarget;

                    if (JointTarget != null)
                    {
                        // Tool and work object names stay empty unless the joint move has such
                        // arguments. HasToolData is also passed to the joint target descriptions.
                        bool HasToolData = false;
                        string ToolName = "";
                        if (lgMoveInstruction.HasToolData())
                        {
                            ToolName = lgMoveInstruction.ToolName;
                            HasToolData = true;
                        }

                        string WObjName = "";
                        if (lgMoveInstruction.HasWobjData())
                        {
                            WObjName = lgMoveInstruction.WObjName;
                        }

                        InstructionDescription.TargetData = new PpTargetData(new PpJointTargetDescription(JointTarget, HasToolData),
                            (int)lgMoveInstruction.MotionType,
                            ToolName,
                            WObjName);
                        if (lgMoveInstruction.HasViaPoint)
                        {
                            RsJointTarget ViaJointTarget = lgMoveInstruction.ViaJointTarget;
                            if (ViaJointTarget != null)
                            {
                                InstructionDescription.TargetData.ViaJointPoint = new PpJointTargetDescription(ViaJointTarget, HasToolData);
                            }
                        }
                    }
                }
                // Arguments
                if (AllowArguments)
                {
                    for (int Index = 0; Index < full_args.Length; Index++)
                    {
                        ProcessPac.ppSupport.PpInstructionArgumentData Data = full_args[Index];
                        // Only enabled arguments that are not points, tooldata or wobjdata are
                        // exported; the tool and work object are already in the target data. A
                        // switch is stored with an empty value. A syncident with a value is kept
                        // only outside process sections. Any other argument is kept when its value
                        // is not empty.
                        if (Data.Enabled && Data.PointType == RsPointType.None && Data.DataType != "tooldata" && Data.DataType != "wobjdata")
                        {
                            if (Data.DataType.ToLower() == "switch")
                            {
                                InstructionDescription.Arguments.Add(new PpArgumentDecription(Data.DataType, Data.ParameterName, ""));
                            }
                            if (Data.DataType.ToLower() == "syncident")  // Synchronization ident in inline
                            {
                                if (AllowSyncId && Data.Value.Length > 0)
                                {
                                    InstructionDescription.Arguments.Add
                                        (new PpArgumentDecription(Data.DataType, Data.ParameterName, Data.Value));
                                }
                            }
                            else if (Data.Value.Length > 0)
                            {
                                InstructionDescription.Arguments.Add
                                    (new PpArgumentDecription(Data.DataType, Data.ParameterName, Data.Value));
                            }
                            // When an argument refers to modifiable data, that data declaration is
                            // added to GenericDataDescriptions once. The list is created on first
                            // need, so the export carries the declarations its arguments use.
                            if (Data.ModifyEnabled && Data.IsDataReferenced)
                            {
                                RsGenericDataDeclaration rsGenericDataDeclaration = lgTask.FindGenericData(Data.DataType, Data.Value);
                                if (rsGenericDataDeclaration != null)
                                {
                                    PpGenericDataDescription pgGenericDataDescription = new PpGenericDataDescription(rsGenericDataDeclaration);
                                    if (this.GenericDataDescriptions == null)
                                    {
                                        this.GenericDataDescriptions = new PpGenericDataDescriptions(new PpGenericDataDescriptionList());
                                    }
                                    if (!this.GenericDataDescriptions.Contains(pgGenericDataDescription))
                                    {
                                        this.GenericDataDescriptions.List.Add(pgGenericDataDescription);
                                    }
                                }
                            }
                        }
                    }
                }

                ProcDescription.InstructionList.Add(InstructionDescription);
            }
            else
            {
                new ProcessPac.OtherForms.UserMessage("Export problem", lgMoveInstruction.ErrorMessage);
            }
        }

        private void AddActionInstruction(LgTask lgTask, PpProcedureDescription ProcDescription, LgActionInstruction lgActionInstruction, bool IsProcessSection)
        {
            // Inside a process section, instructions named in the global multi move instruction
            // list are left out.
            if (IsProcessSection)
            {
                if (pvIsMultiMoveInstruction(lgActionInstruction.ActionInstruction.Name))
                { return; }  // in case of a SpotMultiMove not to be included in a process section
            }

            ProcessPac.ppSupport.PpInstructionArgumentData[] full_args = lgActionInstruction.GetPpInstructionArgumentDatas();
            if (full_args != null)
            {
                PpInstructionDescription InstructionDescription;
                // The two branches differ only in the last flag. It marks a path procedure call,
                // which TemplatesPresent later accepts without a template check.
                if (lgActionInstruction.IsPathProcedureCall)
                {
                    // Call of a path procedure or external program
                    InstructionDescription = new PpInstructionDescription(lgActionInstruction.InstructionType, lgActionInstruction.ActionInstruction.Name, lgActionInstruction.ActionInstruction.InstructionTemplateName, true);
                }
                else
                {
                    // A regular action instruction
                    InstructionDescription = new PpInstructionDescription(lgActionInstruction.InstructionType, lgActionInstruction.ActionInstruction.Name, lgActionInstruction.ActionInstruction.InstructionTemplateName, false);
                }

                // Arguments
                for (int Index = 0; Index < full_args.Length; Index++)
                {
                    ProcessPac.ppSupport.PpInstructionArgumentData Data = full_args[Index];
                    // Same rules as for move arguments, except that sync idents, points, tooldata
                    // and wobjdata are not filtered. Tool and work object arguments are kept here,
                    // which is where GetToolNames and GetWorkObjectNames find them.
                    if (Data.Enabled)
                    {
                        if (Data.DataType.ToLower() == "switch")
                        {
                            InstructionDescription.Arguments.Add(new PpArgumentDecription(Data.DataType, Data.ParameterName, ""));
                        }
                        else if (Data.Value.Length > 0)
                        {
                            InstructionDescription.Arguments.Add
                                (new PpArgumentDecription(Data.DataType, Data.ParameterName, Data.Value));
                        }
                        if (Data.ModifyEnabled && Data.IsDataReferenced)
                        {
                            RsGenericDataDeclaration rsGenericDataDeclaration = lgTask.FindGenericData(Data.DataType, Data.Value);
                            if (rsGenericDataDeclaration != null)
                            {
                                PpGenericDataDescription pgGenericDataDescription = new PpGenericDataDescription(rsGenericDataDeclaration);
                                if (this.GenericDataDescriptions == null)
                                {
                                    this.GenericDataDescriptions = new PpGenericDataDescriptions(new PpGenericDataDescriptionList());
                                }
                                if (!this.GenericDataDescriptions.Contains(pgGenericDataDescription))
                                {
                                    this.GenericDataDescriptions.List.Add(pgGenericDataDescription);
                                }
                            }
                        }
                    }
                }

                ProcDescription.InstructionList.Add(InstructionDescription);
            }
            else
            {
                new ProcessPac.OtherForms.UserMessage("Export problem", lgActionInstruction.ErrorMessage);
            }
        }

        /// <summary>
        /// Works like AddLinInstruction, but the target data holds a circle point and a to point
        /// built from the two matrices.
        /// </summary>
        public void AddCircInstruction(string ToolName, string WobjName, Matrix4 CircPointRCS, Matrix4 ToPointRCS, int InstructionType)
        {
            if (this.ProcessSectionDescription == null)
            {
                this.ProcessSectionDescription = new PpProcessSectionDescription();
            }
            PpProcedureDescription ProcedureDescription;
            PpInstructionDescription InstructionDescription;
            PpTargetDescription CircPointDescription;
            PpTargetDescription TargetDescription;

            if (this.ProcedureDescriptions == null)
            {
                this.ProcedureDescriptions = new PpProcedureDescriptions();
                PpProcedureDescription NewProcedureDescription = new PpProcedureDescription();
                this.ProcedureDescriptions.Add(NewProcedureDescription);
            }

            ProcedureDescription = this.ProcedureDescriptions[0];

            InstructionDescription = new PpInstructionDescription();
            InstructionDescription.InstructionType = InstructionType;
            CircPointDescription = new PpTargetDescription(new ReferenceFrameData(CircPointRCS));
            TargetDescription = new PpTargetDescription(new ReferenceFrameData(ToPointRCS));
            InstructionDescription.TargetData = new PpTargetData(CircPointDescription, TargetDescription, ToolName, WobjName);
            if (ProcedureDescription.InstructionList.Count > 0)
            {
                InstructionDescription.UpdateGeometrySize(ProcedureDescription.InstructionList[ProcedureDescription.InstructionList.Count - 1]);
            }
            ProcedureDescription.InstructionList.Add(InstructionDescription);
        }

        private bool pvIsMultiMoveInstruction(string InstructionName)
        {
            // Case-insensitive comparison against the global list of multi move instruction names.
            for (int Index = 0; Index < AppSettings.Global.DefaultMultiMoveInstructions.Count; Index++)
            {
                if (AppSettings.Global.DefaultMultiMoveInstructions[Index].ToLower() == InstructionName.ToLower())
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Identifies a cycle with a part program
    /// </summary>
    public class PpPartDescription
    {
        /// <summary>
        /// Setting of inline synchronization arguments ident and alltaskbypass (0, 1 or 2)
        /// </summary>
        public int SyncAsInlineDataSetting;
        /// <summary>
        /// Identifies the type of path for save and reload
        /// </summary>
        public string PartName = "";
        /// <summary>
        /// Identifies the type of path for save and reload
        /// </summary>
        public ProcessPac.TreeViewNodeData.NodeBase.ENodeType PathType = ProcessPac.TreeViewNodeData.NodeBase.ENodeType.PartCycle;
        /// <summary>
        /// The module name where the path procedure is defined
        /// </summary>
        public string ModuleName = "Module1";
        /// <summary>
        /// The Define name of the path before the part program if defined
        /// </summary>
        public string PathBeforeName = "";
        /// <summary>
        /// The Define name of the path after the part program if defined
        /// </summary>
        public string PathAfterName = "";
        /// <summary>
        /// The original part cycle description
        /// </summary>
        public PpCycle PartCycle;
        /// <summary>
        /// The original part cycle data
        /// </summary>
        public PpGenericDataDescription PartDataDescription;
        /// <summary>
        /// The original advanced part cycle data
        /// </summary>
        public PpGenericDataDescription AdvPartDataDescription;

        public PpPartDescription()
        {
        }

        public PpPartDescription(PpCycle PartCycle)
        {
            // The part name is copied from the cycle, which is read at once and so must not be
            // null.
            this.PartCycle = PartCycle;
            this.PartName = this.PartCycle.PartName;
        }
    }

    /// <summary>
    /// Identifies a path with project specific settings.
    /// </summary>
    public class PpPathDescription
    {
        /// <summary>
        /// Setting of inline synchronization arguments ident and alltaskbypass (0, 1 or 2)
        /// </summary>
        public int SyncAsInlineDataSetting;
        /// <summary>
        /// Identifies the type of path for save and reload
        /// </summary>
        public string PathName = "";
        /// <summary>
        /// Identifies the type of path for save and reload
        /// </summary>
        public ProcessPac.TreeViewNodeData.NodeBase.ENodeType PathType = ProcessPac.TreeViewNodeData.NodeBase.ENodeType.PartCycle;
        /// <summary>
        /// The module name where the path procedure is defined
        /// </summary>
        public string ModuleName = "Module1";
        /// <summary>
        /// The original menu data for path sends
        /// </summary>
        public PpGenericDataDescription MenuDataDescription;

        public PpPathDescription()
        {
        }

        public PpPathDescription(string PathName)
        {
            this.PathName = PathName;
        }
    }

    /// <summary>
    /// Identifies a process section with defined offsets, ToolName and Work object Name
    /// This support starting with RobotStudio version 5.3.
    /// </summary>
    public class PpProcessSectionDescription
    {
        /// <summary>
        /// Null means that the section has no approach or depart point. IncludesApproach and
        /// IncludesDepat test exactly this.
        /// </summary>
        public TargetFrameData ApproachOffset;
        public TargetFrameData DepartOffset;
        public string PpProcessName = "";
        public string ToolName = "";
        public string WorkObjectName = "";
        /// <summary>
        /// The default of 1 matches the value MotionTypeFirstProcessSegment returns when no motion
        /// type is found.
        /// </summary>
        public int MotionTypeFirstSegment = 1;
        public int NumberOfProcessInstructons = 2;

        public PpProcessSectionDescription()
        {
        }

        public PpProcessSectionDescription(string PpProcessName)
        {
            this.PpProcessName = PpProcessName;
        }

        public bool IncludesApproach
        {
            get
            {
                if (this.ApproachOffset != null)
                { return true; }
                else
                { return false; }
            }
        }
        public bool IncludesDepat
        {
            get
            {
                if (this.DepartOffset != null)
                { return true; }
                else
                { return false; }
            }
        }
    }
}
