/*
 * Wraps one station task (RsTask) and gathers the task-level work of the add-in around it.
 * Per-task settings and saved XML documents live as attributes on the task through ObjAttributes,
 * under the cKey constants, so any LgTask built for the same RsTask sees the same values. Naming
 * helpers search for free RAPID identifiers. Creation and lookup helpers handle targets, joint
 * targets, work objects and generic data, and import methods read process definitions and move
 * instruction descriptions from XML files. Sync methods fill a PpObjectsToSyncronize list, which
 * SyncronizeObjectList then prepares and sends in order. The static importedInstName list and
 * MainClass.myVc are shared across all instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using System.IO;
using System.Text;              // Used by stringbuilder
using System.Xml;
using System.Xml.Serialization;

using System.Reflection;


using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;

using ProcessPac.ppSupport;
using ProcessPac.OtherForms;
using ProcessPac.TreeViewNodeData;
using ProcessPac.PathImportExport;


namespace ProcessPac.ObjectLogic
{
    /// <summary>
    /// Apart from Task and ErrorMessage, instances hold no state. Every setting property reads or
    /// writes an attribute on Task at the moment it is used, so creating an LgTask is cheap and
    /// several instances for one task never disagree. Most members dereference Task, so an instance
    /// whose Task is null fails on first use.
    /// </summary>
    public class LgTask
    {
        
        /// <summary>
        /// Attribute keys under which per-task values are stored on the task through ObjAttributes.
        /// Changing a key string means values saved under the old key are no longer found, and the
        /// getters then fall back to their defaults.
        /// </summary>
        private const string cKeyGoHomePathName = "ppKeyGoHomePathName";
        private const string cKeyNoOfPathProcedures = "ppKeyNoOfPathProcedures";
        private const string cKeyVcMainModuleName = "ppKeyVcMainModuleName";
        private const string cKeyVcProcDataModuleName = "ppKeyVcProcDataModuleName";
        private const string cKeyVcCalibDataModuleName = "ppKeyVcCalibDataModuleName";
        private const string cKeyVcSetupModuleName = "ppKeyVcSetupModuleName";
        private const string cKeyVcServiceModuleName = "ppKeyVcServiceModuleName";
        private const string cKeyControllerIndex = "ppKeyControllerIndex";
        private const string cKeyTaskIndex = "ppKeyTaskIndex";
        /// <summary>
        /// Read by PathViewListIndex. Within this class, PathColor uses it only to choose a default
        /// color.
        /// </summary>
        private const string cKeyPathViewListIndex = "ppKeyPathViewListIndex";
        private const string cKeyPathColor = "ppKeyPathColor";
                     
        private const string cKeyDefaultTargetPrefix = "ppKeyDefaultTargetPrefix";
        private const string cKeyDefaultJointTargetPrefix = "ppKeyDefaultJointTargetPrefix";
        /// <summary>
        /// Shared by all instances and tasks. It records which move instruction descriptions have
        /// been imported since the list was last cleared.
        /// </summary>
        private static List<string> importedInstName = new List<string>();

        /// <summary>
        /// The part cycle, cutting table, cutting rule and machining structure keys hold whole XML
        /// documents written by the Save methods further down. The other keys hold single strings,
        /// ints or bools.
        /// </summary>
        private const string cKeySeamNamePrefix = "ppKeySeamNamePrefix";
        private const string cKeySeamNameAddPathName = "ppKeySeamNameAddPathName";
        private const string cKeyPartCyclesData = "KeyPartCyclesData";
        private const string cKeySyncAsInlineDataSetting = "ppKeySyncAsInlineDataSetting";
        private const string cKeyDefaultTemplatesInstalled = "ppKeyDefaultTemplatesInstalled";
        private const string cKeyCuttingParamTables = "KeyCuttingParamTables";
        private const string cKeyCuttingTableRule = "KeyCuttingTableRule";
        private const string cKeyMachiningDataStructureData = "KeyMachiningDataStructureData";
        private const string cKeyCalibTargetsNum = "KeyCalibTargetsNum";

        /// <summary>
        /// Exact, case-sensitive lookup in the shared static list. It therefore reflects imports
        /// made through any LgTask instance, for any task, since the last call to
        /// CleareImportedInstNameList.
        /// </summary>
        public static bool IsInstructionHasImported(string instName)
        {
            return importedInstName.Contains(instName);
        }

        /// <summary>
        /// After clearing, ImportMoveInstructionOnlyOnce will search for and import each
        /// instruction description again on its next call.
        /// </summary>
        public static void CleareImportedInstNameList()
        {
            importedInstName.Clear();
        }

        /// <summary>
        /// Idempotent. A name already in the list is not added a second time, so the list never
        /// holds duplicates.
        /// </summary>
        public static void AddImportedInstNameToList(string instName)
        {
            if (! importedInstName.Contains(instName))
            {
                importedInstName.Add(instName);
            }
        }

        /// <summary>
        /// List.Remove drops only the first match and does nothing when the name is absent. Because
        /// AddImportedInstNameToList never stores duplicates, one call removes the name completely.
        /// </summary>
        public static void RemoveImportedInstNameFromList(string instName)
        {
            importedInstName.Remove(instName);
        }

        // Constructors etc.
        public RsTask Task = null;
        /// <summary>
        /// Three text slots for error reporting. Within this class only index 1 is written, by
        /// ActionInstructionValid. A slot keeps its last value until it is overwritten, so callers
        /// should read it only right after a false result.
        /// </summary>
        public string[] ErrorMessage = new string[3] { string.Empty, string.Empty, string.Empty };

        /// <summary>
        /// Wraps the given task as it is, without any station lookup.
        /// </summary>
        public LgTask(RsTask Task)
        {
            this.Task = Task;
        }
        public LgTask(int ContrIndex, int TaskIndex)
        {
            // The active project is cast with a direct cast, so a project that is not a station
            // throws here. The PpRsData overload avoids that by testing the type first.
            Station st = (Station)Project.ActiveProject;
            this.Task = st.Irc5Controllers[ContrIndex].Tasks[TaskIndex];
        }
        /// <summary>
        /// Leaves Task null when the active project is not a station or has no controllers.
        /// </summary>
        public LgTask(PpRsData RsData)
        {
            Project currentProject = Project.ActiveProject;
            if (currentProject is Station)
            {
                Station st = currentProject as Station;
                // A station with no controllers leaves Task null. The indices from RsData are used
                // without a range check.
                if (st.Irc5Controllers.Count > 0)
                {
                    Task = st.Irc5Controllers[RsData.ControllerIndex].Tasks[RsData.TaskIndex];
                }
            }
            else
            {
                Task = null;
            }
        }


         /// <summary>
         /// Per-task inline data setting. It defaults to 0 when it was never written, and callers
         /// pass it on to the sync methods as their SyncAsInlineDataSetting argument.
         /// </summary>
         public int SyncAsInlineDataSetting
        {
            get
            {
                return ObjAttributes.ReadInt(this.Task, cKeySyncAsInlineDataSetting, 0);
            }
            set
            {
                ObjAttributes.WriteInt(this.Task, cKeySyncAsInlineDataSetting, value);
            }
        }


        /// <summary>
        /// Computed on every read by looking up the controller info through MainClass.myVc. The
        /// name generators below therefore copy it into a local before their loops.
        /// </summary>
        public int MaxRapidNameLength
        {
            get
            {
                // The task's parent is cast to the controller type. The controller info is then
                // looked up by that controller object rather than by the stored ControllerIndex.
                WELSAVO.PpRsControllerInfo ControllerInfo = MainClass.myVc.RsVirtControllers.FindRsControllerInfo((RsIrc5Controller)Task.Parent);
                if (ControllerInfo != null)
                {
                    return ControllerInfo.MaximumIdentifierLength;
                }
                else
                {
                    // Used when no controller info is known. Names are capped at 32 characters.
                    return 32;
                }
            }
        }
        /// <summary>
        /// An empty name is rejected. Other names are compared case-sensitively with the names of
        /// the saved cutting parameter tables, so "Table1" and "table1" are treated as different
        /// names.
        /// </summary>
        public bool PpCuttingParamTableValidNewName (string NewName)
        {
            if (NewName.Length < 1)
            {
                return false;
            }
            // SavedCuttingParamTables gives null when nothing is stored or the stored XML cannot
            // be read. The null-conditional and coalescing operators turn both cases, and a null
            // tableList, into an empty list, so every non-empty name is then valid.
            InstTemplates.CuttingParamTableList TableList = SavedCuttingParamTables?.tableList ?? new InstTemplates.CuttingParamTableList();
            for(int i=0;i< TableList.Count; i++)
            {
                if (NewName == TableList[i].Name)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// A name is free only if none of the six suffixed definitions _0 to _5 exists.
        /// </summary>
        public bool PpProcessValidNewName(string NewName)
        {
            // NewName must not be null, because Length is read before any other check.
            if (NewName.Length < 1)
            {
                return false;
            }
            if (FindProcessDefinition(NewName + "_0") != null)
            {
                return false;
            }
            if (FindProcessDefinition(NewName + "_1") != null)
            {
                return false;
            }
            if (FindProcessDefinition(NewName + "_2") != null)
            {
                return false;
            }
            if (FindProcessDefinition(NewName + "_3") != null)
            {
                return false;
            }
            if (FindProcessDefinition(NewName + "_4") != null)
            {
                return false;
            }
            if (FindProcessDefinition(NewName + "_5") != null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds one module entry per path that has a module name, in path order. Nothing is
        /// merged here, so three paths in module "mPart1" add three entries for "mPart1".
        /// </summary>
        public WELSAVO.PpModuleInfoList GetUsedModuleList()
        {
            WELSAVO.PpModuleInfoList ModuleList = new WELSAVO.PpModuleInfoList();
            for (int j = 0; j < Task.PathProcedures.Count; j++)
            {
                RsPathProcedure Path = Task.PathProcedures[j];
                if (Path.ModuleName != String.Empty)
                {
                    ModuleList.Add(new WELSAVO.ppModuleInfo(Path.ModuleName, false, true));
                }
            }
            return ModuleList;
        }

        /// <summary>
        /// Each path is made visible first, and then its LgPath wrapper restores visibility of
        /// whatever lies inside the path.
        /// </summary>
        public void RestoreVisibility()
        {
            for (int j = 0; j < Task.PathProcedures.Count; j++)
            {
                Task.PathProcedures[j].Visible = true;
                LgPath Path = new LgPath(Task.PathProcedures[j]);
                Path.RestoreVisibility();
            }
        }

        /// <summary>
        /// Node.Tag must be a NodePath, because the cast throws otherwise. Process paths get "m"
        /// plus the parent node's text, so a path under "Part1" goes to "mPart1". Setup and service
        /// cycles take the configured module name unless it is empty. Any other node type keeps its
        /// module. UpdatePath runs in every case.
        /// </summary>
        public void SetDefaultModuleName(TreeNode Node)
        {
            NodePath Data = (NodePath)Node.Tag;
            if (Data.NodeType == NodeBase.ENodeType.ProcessPath)
            {
                Data.LgPath.Path.ModuleName = "m" + Node.Parent.Text;
            }
            else if (Data.NodeType == NodeBase.ENodeType.SetupCycle)
            {
                string SetupModuleName = VcSetupModuleName;
                if (SetupModuleName != String.Empty)
                {
                    Data.LgPath.Path.ModuleName = SetupModuleName;
                }
            }
            else if (Data.NodeType == NodeBase.ENodeType.ServiceCycle)
            {
                string ServiceModuleName = VcServiceModuleName;
                if (ServiceModuleName != String.Empty)
                {
                    Data.LgPath.Path.ModuleName = ServiceModuleName;
                }
            }
            Data.LgPath.UpdatePath();
        }

        public string MechUnitsAsText
        {
            get
            {
                string MechUnitStr = String.Empty;
                // Names are concatenated with no separator. For example, robot R1 and track T1
                // give "R1T1".
                RsMechanicalUnit[] MechUnitList = RsIrc5Controller.FindMechanicalUnitsByTask(Task);
                foreach (RsMechanicalUnit Mechanism in MechUnitList)
                {
                    if (Mechanism.MechanicalUnitType == MechanicalUnitType.TrackOrPositioner || Mechanism.MechanicalUnitType == MechanicalUnitType.Robot)
                    {
                        MechUnitStr += Mechanism.Name;
                    }
                }
                return MechUnitStr;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match among the mechanical units that belong to this task. The
        /// first match is returned, and null when none matches.
        /// </summary>
        public RsMechanicalUnit GetMechUnitByName(string MechUnitName)
        {
            RsMechanicalUnit[] MechUnitList = RsIrc5Controller.FindMechanicalUnitsByTask(Task);
            foreach (RsMechanicalUnit Mechanism in MechUnitList)
            {
                if (Mechanism.Name == MechUnitName)
                {
                    return Mechanism;
                }
            }
            return null;
        }

        /// <summary>
        /// Deactivates first and activates afterwards, so units that must not be active together
        /// are never switched on at the same time.
        /// </summary>
        public bool SetMechanicalUnitActivationMode(PpActiveMechUnits ActiveMechUnits)
        {
            // Only a refused activation in the second loop makes the result false. Deactivations
            // are not read back.
            bool Success = true;
            RsMechanicalUnit[] MechUnitList = RsIrc5Controller.FindMechanicalUnitsByTask(Task);
            foreach (RsMechanicalUnit Mechanism in MechUnitList)
            {
                // Only units that allow deactivation are changed. The others keep their current
                // mode.
                if (Mechanism.DeactivationAllowed && Mechanism.ActivationMode == MechanicalUnitActivationMode.Active &&
                             !ActiveMechUnits.Contains(Mechanism.Name))
                {
                    Mechanism.ActivationMode = MechanicalUnitActivationMode.Deactivated;
                }
            }
            foreach (RsMechanicalUnit Mechanism in MechUnitList)
            {
                // Activation only touches units that are currently deactivated and are named in
                // ActiveMechUnits. Units already active are left alone and not checked.
                if (Mechanism.DeactivationAllowed && Mechanism.ActivationMode == MechanicalUnitActivationMode.Deactivated && ActiveMechUnits.Contains(Mechanism.Name))
                {
                    Mechanism.ActivationMode = MechanicalUnitActivationMode.Active;
                    // The activation mode is read back, because setting it may not take effect. A
                    // refused activation is reported and makes the result false.
                    if (Mechanism.ActivationMode != MechanicalUnitActivationMode.Active)
                    {
                        Success = false;
                        string[] Messages = new string[2] { Mechanism.Mechanism.Name, ResManager.GetString("OUTPUT_NotAbleToActivate") + ": " + Mechanism.Name };
                        UserMessage UserMess = new UserMessage(ResManager.GetString("OUTPUT_MechanismActivationError"), Messages);
                    }
                }
            }
            return Success;
        }

        /// <summary>
        /// Lists the units that may be deactivated, whatever their current mode. These are the only
        /// units SetMechanicalUnitActivationMode can switch.
        /// </summary>
        public ArrayList GetMechUnitsThatCanBeActivated()
        {
            ArrayList MechUnitInfoList = new ArrayList();
            RsMechanicalUnit[] MechUnitList = RsIrc5Controller.FindMechanicalUnitsByTask(Task);
            foreach (RsMechanicalUnit Mechanism in MechUnitList)
            {
                if (Mechanism.DeactivationAllowed)
                {
                    MechUnitInfoList.Add(Mechanism.Name);
                }
            }
            return MechUnitInfoList;
        }

        /// <summary>
        /// Moves every tool data and work object declaration of the task into the configured
        /// calibration data module. When the configured name is empty, nothing moves.
        /// </summary>
        public void UpdateModuleNameForAllCalibData()
        {
            string CalibDataModName = VcCalibDataModuleName;
            if (CalibDataModName != String.Empty)
            {
                RsDataDeclaration[] ToolDataList = Task.FindDataDeclarationsByType(typeof(RsToolData));
                foreach (RsToolData ToolData in ToolDataList)
                {
                    // Data in the "base" module is never moved.
                    if (ToolData.ModuleName.ToLower() != "base")     // Don't change the moduleName for the tLogicToolData.
                    {
                        ToolData.ModuleName = CalibDataModName;
                    }
                }
                RsDataDeclaration[] WorkObjectList = Task.FindDataDeclarationsByType(typeof(RsWorkObject));
                foreach (RsWorkObject WorkObject in WorkObjectList)
                {
                    if (WorkObject.ModuleName.ToLower() != "base")    // Don't change the moduleName for the wLogicWorkObject.
                    {
                        WorkObject.ModuleName = CalibDataModName;
                    }
                }
            }
        }

        /// <summary>
        /// Collects one display name per process. The definition's name is reduced to a base name,
        /// and an empty base name skips the definition.
        /// </summary>
        public ArrayList GetNamesForAllPpProcesses()
        {
            ArrayList List = new ArrayList();
            if (Task.ProcessDefinitions.Count > 0)
            {
                for (int i = 0; i < Task.ProcessDefinitions.Count; i++)
                {
                    // A process is listed once per base name, although it is stored as several
                    // numbered definitions.
                    string ProcName = InstTemplates.Process.GetProcessName(Task.ProcessDefinitions[i].Name);
                    if ((ProcName != string.Empty) && (!List.Contains(ProcName)))
                    {
                        // If the first definition found for a base name gives an invalid process,
                        // nothing is added. A later definition with the same base name then gets
                        // its own chance.
                        InstTemplates.Process PpProcess = new InstTemplates.Process(Task.ProcessDefinitions[i]);
                        if (PpProcess.Valid)
                        {
                            List.Add(PpProcess.Name);
                        }
                    }
                }
            }
            return List;
        }

        /// <summary>
        /// Scans only the top level of the folder for *.xml files, and each file name without its
        /// extension is taken as the definition name. A missing folder does nothing.
        /// </summary>
        public void ImportRsProcessDefinitionsFromDir(string DirectoryName, bool bForce)
        {
            if (Directory.Exists(DirectoryName))
            {
                string[] XmlFiles = Directory.GetFiles(DirectoryName, "*.xml");
                foreach (string XmlFileName in XmlFiles)
                {
                    string ProcessDefName = Path.GetFileNameWithoutExtension(XmlFileName);
                    // bForce re-imports definitions that already exist. Otherwise existing ones
                    // are skipped.
                    if ((!Task.ProcessDefinitions.Contains(ProcessDefName)) || bForce)
                    {
                        // Imports with validation, but without fetching missing move instruction
                        // descriptions. A file whose move instructions are absent from the task is
                        // therefore rolled back, and it is not logged here.
                        if (ImportRsProcessDefinitions(XmlFileName, true, false))
                        {
                            MainClass.OutputLog(LogMessageSeverity.Information, Task.Name + " " + ResManager.GetString("OUTPUT_ImportedProcessDefinition"), ProcessDefName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The two-argument form allows missing move instruction descriptions to be imported from
        /// disk during validation.
        /// </summary>
        public bool ImportRsProcessDefinitions(String FileName, bool Validate)
        {
            return ImportRsProcessDefinitions(FileName, Validate, true);
        }


        /// <summary>
        /// The definition name is the file name without its extension.
        /// </summary>
        public bool ImportRsProcessDefinitions(String FileName, bool Validate, bool ImportInstructionDescriptionIfMissing) 
        {
            bool Success = true;
            // For example, "C:\defs\Arc_0.xml" gives the definition name "Arc_0".
            String ProcessDefinitionName = Path.GetFileNameWithoutExtension(FileName);
            // Any existing definition with the same name is removed first, so the import replaces
            // it rather than adding a duplicate.
            DeleteProcessDefinition(ProcessDefinitionName);
                    
            TextReader SR = null;
            try
            {
                SR = new StreamReader(FileName);
                XmlTextReader rXml = new XmlTextReader(SR);
                // A null resolver stops the reader from loading external entities or DTDs named in
                // the file.
                rXml.XmlResolver = null;
                // The imported definitions take their names from the XML. The lookup below uses
                // the file name, so validation succeeds only when the imported definition carries
                // that same name.
                Task.ImportProcessDefinitions(rXml);
                SR.Close();
                // Validation checks only the first process template. Every motion type it defines
                // needs a matching move instruction description.
                if (Validate)
                {
                    RsProcessDefinition ProcessDefinition = FindProcessDefinition(ProcessDefinitionName);
                    if (ProcessDefinition != null)
                    {
                        if (ProcessDefinition.ProcessTemplates.Count > 0)
                        {
                            // Only the joint, linear and circular templates of the first process
                            // template are checked. Each one that exists must resolve to a move
                            // instruction description.
                            RsProcessTemplate ProcessTemplate = ProcessDefinition.ProcessTemplates[0];
                            RsInstructionTemplate InstTemplate = ProcessTemplate.GetTemplate(MotionType.Joint);
                            if (InstTemplate != null)
                            {
                                if (!ImportMoveInstructionIfNotPresent(InstTemplate, ImportInstructionDescriptionIfMissing))
                                {
                                    if (ImportInstructionDescriptionIfMissing)
                                    {
                                        MainClass.OutputLog(LogMessageSeverity.Error, Task.Name + " " + ResManager.GetString("OUTPUT_ImportRsProcessDefinitions") + ": "+ ProcessDefinitionName,
                                            ResManager.GetString("OUTPUT_FAILED") + ", " + ResManager.GetString("OUTPUT_Instruction") + ": " + InstTemplate.Name + " " + ResManager.GetString("OUTPUT_Missing"));
                                    }
                                    Success = false;
                                }
                            }
                            RsInstructionTemplate LinearTemplate = ProcessTemplate.GetTemplate(MotionType.Linear);
                            if (LinearTemplate != null)
                            {
                                if (!ImportMoveInstructionIfNotPresent(LinearTemplate, ImportInstructionDescriptionIfMissing))
                                {
                                    if (ImportInstructionDescriptionIfMissing)
                                    {
                                        MainClass.OutputLog(LogMessageSeverity.Error, Task.Name + " " + ResManager.GetString("OUTPUT_ImportRsProcessDefinitions") + ": " + ProcessDefinitionName,
                                            ResManager.GetString("OUTPUT_FAILED") + ", " + ResManager.GetString("OUTPUT_Instruction") + ": " + LinearTemplate.Name + " " + ResManager.GetString("OUTPUT_Missing"));
                                    }
                                    Success = false;
                                }
                            }
                            RsInstructionTemplate CircularTemplate = ProcessTemplate.GetTemplate(MotionType.Circular);
                            if (CircularTemplate != null)
                            {
                                if (!ImportMoveInstructionIfNotPresent(CircularTemplate, ImportInstructionDescriptionIfMissing))
                                {
                                    if (ImportInstructionDescriptionIfMissing)
                                    {
                                        MainClass.OutputLog(LogMessageSeverity.Error, Task.Name + " " + ResManager.GetString("OUTPUT_ImportRsProcessDefinitions") + ": " + ProcessDefinitionName,
                                            ResManager.GetString("OUTPUT_FAILED") + ", " + ResManager.GetString("OUTPUT_Instruction") + ": " + CircularTemplate.Name + " " + ResManager.GetString("OUTPUT_Missing"));
                                    }
                                    Success = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached when validation is requested but no definition with the file's
                        // name exists after the import.
                        MainClass.OutputLog(LogMessageSeverity.Error, Task.Name + " " + ResManager.GetString("OUTPUT_ImportRsProcessDefinitions") + ": " + ProcessDefinitionName, ResManager.GetString("OUTPUT_FAILED"));
                        Success = false;
                    }
                }
            }
            catch (Exception e)
            {
                if (SR != null)
                {
                    SR.Close();
                }
                // Read, parse and import errors are logged with the exception message. The cleanup
                // after the catch then removes anything partly imported.
                MainClass.OutputLog(LogMessageSeverity.Error, Task.Name + " " + ResManager.GetString("OUTPUT_ImportRsProcessDefinitions") + ": " + ProcessDefinitionName, e.Message);
                Success = false;
            }
            // On any failure the partly imported definition is removed again, so a failed import
            // leaves no trace on the task.
            if (!Success)
            {
                DeleteProcessDefinition(ProcessDefinitionName);
            }
            return Success;
        }

        /// <summary>
        /// Search order for the description file: the controller-specific XML directory, then the
        /// common directory, then the directory of the task's application. The first file that
        /// exists wins.
        /// </summary>
        public bool ImportMoveInstructionIfNotPresent(RsInstructionTemplate InstTemplate, bool ImportInstructionDescriptionIfMissing)
        {
            bool Success = true;
            // A description already present returns true at once, without touching the disk.
            RsMoveInstructionDescription InstDesc = GetRsMoveInstructionDescription(InstTemplate.Name);
            // When importing is not allowed, a missing description simply counts as failure.
            if (InstDesc == null && ImportInstructionDescriptionIfMissing)
            {
                // The controller wrapper supplies the base directory used for the
                // controller-specific search.
                LgController ct = new LgController((RsIrc5Controller)Task.Parent);
                
                //get customer spec motioninstructiondescription
                string FileName = AppSettings.GetRSDirectoryToLoadXmlDetails(ct.BaseDirectory, "MoveInstructionDescriptions\\" + InstTemplate.Name + ".xml");
                if (!File.Exists(FileName))
                {
                    FileName = AppSettings.cMoveInstructionDirectory + "\\Common\\" + InstTemplate.Name + ".xml";
                    if (!File.Exists(FileName))
                    {
                        WELSAVO.PpRsTaskInfo RsTaskInfo = MainClass.myVc.RsVirtControllers.FindRsControllerInfo((RsIrc5Controller)Task.Parent).FindPpRsTaskInfo(Task.Name);
                        FileName = AppSettings.cMoveInstructionDirectory + "\\" + RsTaskInfo.RobotProcess.ApplicationDirectoryName + "\\" + InstTemplate.Name + ".xml";
                        if (!File.Exists(FileName))
                        {
                            FileName = String.Empty;
                        }
                    }
                }
                // An empty FileName marks that none of the three locations held the file.
                if (FileName != String.Empty)
                {
                    InstTemplates.ControllerInstructions ControllerInstructions = new InstTemplates.ControllerInstructions(Task);
                    Success = ControllerInstructions.ImportMoveInstruction(FileName);
                    if (Success)
                    {
                        // A successful import is recorded in the shared list, which
                        // ImportMoveInstructionOnlyOnce consults.
                        AddImportedInstNameToList(InstTemplate.Name);
                    }
                }
                else
                {
                    Success = false;
                }
            }
            else if (InstDesc == null)
            {
                Success = false;
            }
            return Success;
        }

        /// <summary>
        /// Returns false without importing when this instruction was already imported during the
        /// current run. Any existing description is replaced by a fresh import.
        /// </summary>
        public bool ImportMoveInstructionOnlyOnce(RsInstructionTemplate InstTemplate) 
        {
            // An already imported instruction gives false, the same as a failed import. Callers
            // cannot tell the two apart from the result.
            if (IsInstructionHasImported(InstTemplate.Name))
            {
                return false;
            }

            bool Success = true;
            RsMoveInstructionDescription InstDesc = GetRsMoveInstructionDescription(InstTemplate.Name);
            if (InstDesc != null)
            {
                // The existing description is removed before the search for a file. If no file is
                // then found, or its import fails, the task is left without the description and
                // the result is false.
                Task.InstructionDescriptions.Remove(InstDesc);
            }
            LgController ct = new LgController((RsIrc5Controller)Task.Parent);

            //get customer spec motioninstructiondescription
            string FileName = AppSettings.GetRSDirectoryToLoadXmlDetails(ct.BaseDirectory, "MoveInstructionDescriptions\\" + InstTemplate.Name + ".xml");
            if (!File.Exists(FileName))
            {
                FileName = AppSettings.cMoveInstructionDirectory + "\\Common\\" + InstTemplate.Name + ".xml";
                if (!File.Exists(FileName))
                {
                    WELSAVO.PpRsTaskInfo RsTaskInfo = MainClass.myVc.RsVirtControllers.FindRsControllerInfo((RsIrc5Controller)Task.Parent).FindPpRsTaskInfo(Task.Name);
                    FileName = AppSettings.cMoveInstructionDirectory + "\\" + RsTaskInfo.RobotProcess.ApplicationDirectoryName + "\\" + InstTemplate.Name + ".xml";
                    if (!File.Exists(FileName))
                    {
                        FileName = String.Empty;
                    }
                }
            }
            // The search order for the file is the same as in ImportMoveInstructionIfNotPresent.
            if (FileName != String.Empty)
            {
                InstTemplates.ControllerInstructions ControllerInstructions = new InstTemplates.ControllerInstructions(Task);
                Success = ControllerInstructions.ImportMoveInstruction(FileName);
            }
            else
            {
                Success = false;
            }
            // Only a success is recorded. After a failure, the next call searches and imports
            // again.
            if (Success)
            {
                AddImportedInstNameToList(InstTemplate.Name);
            }
            return Success;
        }

        /// <summary>
        /// Returns the process when it imported, initialised and validated. Read errors, an invalid
        /// process, a failed Init and a failed Validate all give null.
        /// </summary>
        public InstTemplates.Process ImportPpProcessTemplateFile(InstTemplates.ArcProcessProperties Properties)
        {
            InstTemplates.Process PpProcess = null;
            LgController ct = new LgController((RsIrc5Controller)Task.Parent);
            // Search order: controller-specific template directory, then the default directory. An
            // explicit directory in the properties overrides both.
            string FileName = AppSettings.GetRSDirectoryToLoadXmlDetails(ct.BaseDirectory, @"ProcessTemplates\RSTemplates") + "\\" + Properties.ProcessDefinitionDocumentName + ".xml";
            if (!File.Exists (FileName))
            {
                // The default-directory path is used without checking that the file exists. A
                // missing file then surfaces as the StreamReader exception below, which is logged
                // as a warning.
                FileName = AppSettings.cProcTemplateRsProcDefDirectory + @"\" + Properties.ProcessDefinitionDocumentName + ".xml";
            }
            // An explicit directory replaces the path even when the controller-specific file
            // exists.
            if (Properties.DirectoryNameRobotStudioProcessDefinition != String.Empty)
            {
                FileName = Properties.DirectoryNameRobotStudioProcessDefinition + @"\" + Properties.ProcessDefinitionDocumentName + ".xml";
            }
            // Both the process name and the document name are cleared, because the stored
            // templates may use either name.
            DeletePpProcessTempate(Properties.Name);
            DeletePpProcessTempate(Properties.ProcessDefinitionDocumentName);

            TextReader SR = null;
            try
            {
                SR = new StreamReader(FileName);
                XmlTextReader rXml = new XmlTextReader(SR);
                rXml.XmlResolver = null;
                Task.ImportProcessDefinitions(rXml);
                SR.Close();
                // The process is built from the definitions just imported, looked up by the
                // document name rather than by Properties.Name.
                PpProcess = new InstTemplates.Process(Task, Properties.ProcessDefinitionDocumentName);
                // An invalid process returns null without deleting what was just imported.
                if (!PpProcess.Valid)
                {
                    return null;
                }
                // The properties are saved on the task and generic data is created for the process
                // before Init and Validate run.
                PpProcess.SaveToStationObject(Task, Properties);
                PpProcess.ArcProcessProperties.CreateGenericDataInList(Task);
                if (PpProcess.Init(Task))
                {
                    if (!PpProcess.Validate(Task))
                    {
                        UserMessage Mess = new UserMessage(ResManager.GetString("BROWSER_POPUPMENU_IMPORT_PROC_TMPL_FORM"), PpProcess.ErrorMessage);
                        // Cleanup after a failed Validate or Init deletes the definitions under
                        // the process name. Those under the document name, deleted at the start,
                        // are not deleted again here.
                        DeletePpProcessTempate(Properties.Name);
                        PpProcess = null;
                    }
                }
                else
                {
                    UserMessage Mess = new UserMessage(ResManager.GetString("BROWSER_POPUPMENU_IMPORT_PROC_TMPL_FORM"), PpProcess.ErrorMessage);
                    DeletePpProcessTempate(Properties.Name);
                    PpProcess = null;
                }
            }
            catch (Exception e)
            {
                if (SR != null)
                {
                    SR.Close();
                }
                // Read and import errors are logged as warnings rather than errors, and give null.
                MainClass.OutputLog(LogMessageSeverity.Warning, Task.Name + " " + ResManager.GetString("BROWSER_POPUPMENU_IMPORT_PROC_TMPL_FORM"), e.Message);
                PpProcess = null;
            }
            return PpProcess;
        }


        /// <summary>
        /// A process template is stored as six definitions with the suffixes _0 to _5.
        /// PpProcessValidNewName checks the same six names.
        /// </summary>
        public void DeletePpProcessTempate(string ProcessName)
        {
            DeleteProcessDefinition(ProcessName + "_0");
            DeleteProcessDefinition(ProcessName + "_1");
            DeleteProcessDefinition(ProcessName + "_2");
            DeleteProcessDefinition(ProcessName + "_3");
            DeleteProcessDefinition(ProcessName + "_4");
            DeleteProcessDefinition(ProcessName + "_5");
        }

        /// <summary>
        /// Deletes repeatedly until nothing with this name is left, so duplicate definitions with
        /// the same name are all removed.
        /// </summary>
        public void DeleteProcessDefinition(string DefinitionName)
        {
            // Each pass removes at most one definition. The loop ends when the name is gone, or
            // when a lookup or removal throws, which DeleteOneProcessDefinition turns into false.
            bool HasNotAllBeenRemoved;
            do 
            {
                HasNotAllBeenRemoved = DeleteOneProcessDefinition (DefinitionName);
            }
            while (HasNotAllBeenRemoved);
        }

        /// <summary>
        /// Returns true only when one definition was removed. A lookup or removal exception ends
        /// the loop in DeleteProcessDefinition.
        /// </summary>
        private bool DeleteOneProcessDefinition(string DefinitionName)
        {
            try
            {
                if (Task.ProcessDefinitions.Contains(DefinitionName))
                {
                    // A lookup by name returns a single definition even when several share the
                    // name. That is why DeleteProcessDefinition keeps calling until nothing
                    // matches.
                    RsProcessDefinition ProcessDefinition = Task.ProcessDefinitions[DefinitionName];
                    Task.ProcessDefinitions.Remove(ProcessDefinition);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Every CreateTarget overload declares the robtarget before creating the target that wraps
        /// it, and adds the target to the task last. The external axes are taken from the
        /// mechanisms' current joint values.
        /// </summary>
        public RsTarget CreateTarget(LgTargetMath TargetMatrixData, RobotConfigurationTools.RobotConfiguration ConfigSetting, int InstructionType, int SearchType)
        {
            RsRobTarget RobTarget = new RsRobTarget();
            // GetTargetName starts at the target count plus one and uses the per-task target
            // prefix. For example, 7 targets and prefix "p" give "p8" if it is free.
            RobTarget.Name = GetTargetName();
            Task.DataDeclarations.Add(RobTarget);
            RsTarget Target = new RsTarget(Task.ActiveWorkObject, RobTarget);
            Target.Name = RobTarget.Name;
            Target.RobTarget.SetExternalAxes(GetPresentExtAxValues(), true);
            Target.ShowReferenceFrame = true;
            // The wrapper receives the instruction type, configuration and matrix data. This
            // overload is the only one that also sets a search type on it afterwards.
            LgTarget LgPpTarget = new LgTarget(Target, InstructionType, ConfigSetting, TargetMatrixData);
            LgPpTarget.SearchType = SearchType;
            Task.Targets.Add(Target);
            return Target;
        }
        /// <summary>
        /// Same steps as the overload above, but without setting a search type.
        /// </summary>
        public RsTarget CreateTarget(LgTargetMath TargetMatrixData, RobotConfigurationTools.RobotConfiguration ConfigSetting, int InstructionType)
        {
            RsRobTarget RobTarget = new RsRobTarget();
            RobTarget.Name = GetTargetName();
            Task.DataDeclarations.Add(RobTarget);
            RsTarget Target = new RsTarget(Task.ActiveWorkObject, RobTarget);
            Target.Name = RobTarget.Name;
            Target.RobTarget.SetExternalAxes(GetPresentExtAxValues(), true);
            Target.ShowReferenceFrame = true;
            LgTarget LgPpTarget = new LgTarget(Target, InstructionType, ConfigSetting, TargetMatrixData);
            Task.Targets.Add(Target);
            return Target;
        }
        /// <summary>
        /// Uses the given work object instead of the task's active one. Null is passed on to the
        /// RsTarget constructor without a check.
        /// </summary>
        public RsTarget CreateTarget(LgTargetMath TargetMatrixData, RobotConfigurationTools.RobotConfiguration ConfigSetting, int InstructionType, RsWorkObject workObject)
        {
            RsRobTarget RobTarget = new RsRobTarget();
            RobTarget.Name = GetTargetName();
            Task.DataDeclarations.Add(RobTarget);
            RsTarget Target = new RsTarget(workObject, RobTarget);
            Target.Name = RobTarget.Name;
            Target.RobTarget.SetExternalAxes(GetPresentExtAxValues(), true);
            Target.ShowReferenceFrame = true;
            LgTarget LgPpTarget = new LgTarget(Target, InstructionType, ConfigSetting, TargetMatrixData);
            Task.Targets.Add(Target);
            return Target;
        }

        /// <summary>
        /// The position is given as a reference frame, an offset and angles instead of an
        /// LgTargetMath value.
        /// </summary>
        public RsTarget CreateTarget(Matrix4 RefFrame, Vector3 Offset, Vector3 AngleXYS, RobotConfigurationTools.RobotConfiguration ConfigSetting, int InstructionType)
        {
            RsRobTarget RobTarget = new RsRobTarget();
            RobTarget.Name = GetTargetName();
            Task.DataDeclarations.Add(RobTarget);
            RsTarget Target = new RsTarget(Task.ActiveWorkObject, RobTarget);
            Target.Name = RobTarget.Name;
            Target.RobTarget.SetExternalAxes(GetPresentExtAxValues(), true);
            Target.ShowReferenceFrame = true;
            LgTarget LgPpTarget = new LgTarget(Target, InstructionType, ConfigSetting, RefFrame, Offset, AngleXYS);
            Task.Targets.Add(Target);
            return Target;
        }


        
        /// <summary>
        /// Returns an existing target that can be reused, or a new one. A work object name that is
        /// not found (compared case-insensitively) falls back to the task's active work object.
        /// RapidNames, when given, maps description names to the RAPID names chosen during the
        /// current operation.
        /// </summary>
        public RsTarget CreateTarget(PpTargetDescription TargetDescription, int InstructionType, string WorkObjectName,
            Matrix4 Reference, PpAllRapidNames RapidNames, bool IsProcessSection, RobotConfigurationTools.RobotConfiguration ConfigSetting,
            bool CreateNewProgramData, bool RestoreConfigSetting)
        {
            RsWorkObject WorkObject = FindWorkObject(WorkObjectName);
            if (WorkObject == null)
            {
                WorkObject = Task.ActiveWorkObject;
            }
            RsTarget Target = null;
            #region Determine the final Rapid name for the new target
            // Determine the final Rapid name for the new target
            string RapidName = "";
            // A target name that was already mapped in this import reuses the target it was mapped
            // to.
            if ((TargetDescription.TargetName.Length > 0) && (RapidNames != null))
            {
                // NameHasBeenDefined reports whether this description name was already mapped. If
                // it was, the first target wrapping the mapped robtarget is reused.
                if (RapidNames.NameHasBeenDefined(TargetDescription.TargetName, out RapidName))
                {
                    RsTarget[] Targets = Task.FindTargetsByRobTarget(FindRsRobTargetByName(RapidName));
                    if(Targets.Length != 0)
                    {
                        Target = Targets[0];
                    }
                }
                // RapidName keeps whatever NameHasBeenDefined wrote to it, unless a branch below
                // replaces it. If it is not empty, it becomes the name of the new target.
                if (Target == null)
                {
                    // With setting 2 and new data requested, the described name is used for a new
                    // target whenever it is valid. An existing target is not reused.
                    if (CreateNewProgramData && (TargetDescription.SyncToModuleSetting == 2))
                    {
                        // An invalid described name leaves RapidName unchanged, and an automatic
                        // name is chosen further down.
                        if (Task.IsValidRapidNameInTaskScope(TargetDescription.TargetName))
                        {
                            RapidName = TargetDescription.TargetName; // Name of the new data.
                        }
                    }
                    else 
                    {
                        RsTarget[] Targets = Task.FindTargetsByRobTarget(FindRsRobTargetByName(TargetDescription.TargetName));
                        if (Targets.Length != 0)
                        {
                            LgTarget LgData = new LgTarget(Targets[0]);
                            // An existing target with the same name is reused only if it has the
                            // same sync setting and instruction type. Otherwise a new, auto-named
                            // target is made.
                            if (LgData.SyncToModuleSetting == TargetDescription.SyncToModuleSetting
                                && LgData.InstructionType == InstructionType)
                            {
                                Target = Targets[0]; // Reference to existing data
                                // Records the mapping, so later descriptions with the same name
                                // resolve straight to this target through NameHasBeenDefined.
                                RapidNames.UpdateRapidList(TargetDescription.TargetName, Target.Name);
                            }
                        }
                        else if (Task.IsValidRapidNameInTaskScope(TargetDescription.TargetName))
                        {
                            RapidName = TargetDescription.TargetName; // Name of the new data.
                        }
                    }
                }
            }
            #endregion
            #region Create the new target
            if (Target == null)
            {
                // When RapidNames is given, the name comes from its generator. Otherwise the
                // task's own counter-based GetTargetName is used.
                if ((RapidName == "") && (RapidNames != null))
                {
                    RapidName = RapidNames.AutoCreateTargetName(Task);
                }
                else if(RapidName == "")
                {
                    RapidName = GetTargetName();
                }
                RsRobTarget RobTarget = new RsRobTarget();
                RobTarget.Name = RapidName;
                Task.DataDeclarations.Add(RobTarget);
                Target = new RsTarget(WorkObject, RobTarget);
                Target.Name = RobTarget.Name;
                // Targets in a process section take the current axis values and an empty
                // configuration. Other targets take both from the description.
                if (IsProcessSection)
                {
                    Target.RobTarget.SetExternalAxes(GetPresentExtAxValues(), true);
                    Target.RobTarget.ConfigurationData = new ConfigurationData();
                }
                else
                {
                    Target.RobTarget.SetExternalAxes(TargetDescription.ExternalAxis.Values, TargetDescription.ExternalAxis.InSiUnit);
                    Target.RobTarget.ConfigurationData = TargetDescription.Config;
                }
                Target.ShowReferenceFrame = true;
                // Casts the integer from the description directly to the RAPID storage enum.
                Target.RobTarget.StorageType = (RapidStorageType)TargetDescription.RapidStorageType;
                if (RapidNames != null)
                {
                    RapidNames.UpdateRapidList(TargetDescription.TargetName, Target.Name);
                }
                LgTarget LgPpTarget = new LgTarget(Target);
                // The description, reference frame and configuration options are handed to the
                // wrapper after the robtarget is declared and named, and before the target is
                // added to the task.
                LgPpTarget.ApplyTargetDescription(TargetDescription, InstructionType, Reference, ConfigSetting, RestoreConfigSetting);
                // The log line has the form of a RAPID declaration: module, storage type,
                // "robtarget" and name.
                Task.Targets.Add(Target);
                MainClass.OutputLog(LogMessageSeverity.Information, Task.Name, ResManager.GetString("OUTPUT_Created") + ": " + Target.RobTarget.ModuleName + " " + Target.RobTarget.StorageType
                              + "  robtarget  " + Target.RobTarget.Name + ";");
            }
            #endregion

            return Target;
        }


        
        /// <summary>
        /// Follows CreateTarget: a mapped joint target, or a same-named one with matching sync
        /// setting and instruction type, is reused. Otherwise a new one is made under the
        /// described, automatic or counter-based name. Nothing is logged and no work object is
        /// involved.
        /// </summary>
        public RsJointTarget CreateJointTarget(PpJointTargetDescription JointTargetDescription, int InstructionType, PpAllRapidNames RapidNames, bool CreateNewProgramData)
        {
            RsJointTarget JointTarget = null;
            #region Determine the final Rapid name for the new jointtarget
            // Determine the final Rapid name for the new jointtarget
            string RapidName = "";
            if ((JointTargetDescription.TargetName.Length > 0) && (RapidNames != null))
            {
                if (RapidNames.NameHasBeenDefined(JointTargetDescription.TargetName, out RapidName))
                {
                    // FindJointTargetByName matches case-sensitively. A mapped name whose data no
                    // longer exists leaves JointTarget null and falls through to creation.
                    JointTarget = FindJointTargetByName(RapidName);
                }
                // Follows the same reuse rules as CreateTarget, applied to joint targets.
                if (CreateNewProgramData && (JointTarget == null) &&
                    (JointTargetDescription.SyncToModuleSetting == 2))
                {
                    if (Task.IsValidRapidNameInTaskScope(JointTargetDescription.TargetName))
                    {
                        RapidName = JointTargetDescription.TargetName; // Name of the new data.
                    }
                }
                else if (JointTarget == null)
                {
                    RsJointTarget JTarget = FindJointTargetByName(JointTargetDescription.TargetName);
                    if (JTarget != null)
                    {
                        LgPpJointTarget LgData = new LgPpJointTarget(JTarget);
                        if (LgData.SyncToModuleSetting == JointTargetDescription.SyncToModuleSetting
                            && LgData.InstructionType == InstructionType)
                        {
                            JointTarget = JTarget; // Reference to existing data
                            RapidNames.UpdateRapidList(JointTargetDescription.TargetName, JointTarget.Name);
                        }
                    }
                    else if (Task.IsValidRapidNameInTaskScope(JointTargetDescription.TargetName))
                    {
                        RapidName = JointTargetDescription.TargetName; // Name of the new data.
                    }
                }
            }
            #endregion
            #region Create the new jointtarget
            if (JointTarget == null)
            {
                if ((RapidName == "") && (RapidNames != null))
                {
                    // Automatic names use the global joint target prefix, not the per-task
                    // DefaultJointTargetPrefix.
                    RapidName = RapidNames.AutoCreateRapidDataName(Task, AppSettings.Global.CreateDefaults.JointTargetPrefix);
                }
                else if(RapidName == "")
                {
                    RapidName = GetJointTargetName(AppSettings.Global.CreateDefaults.JointTargetPrefix);
                }
                JointTarget = new RsJointTarget();
                JointTarget.Name = RapidName;
                Task.DataDeclarations.Add(JointTarget);
                if (RapidNames != null)
                {
                    RapidNames.UpdateRapidList(JointTargetDescription.TargetName, JointTarget.Name);
                }
                // Robot axes are set only when the description provides them. External axes are
                // always set.
                if (JointTargetDescription.HasRobotAxisValues)
                {
                    JointTarget.SetRobotAxes(JointTargetDescription.RobotAxis.Values, JointTargetDescription.RobotAxis.InSiUnit);
                }
                JointTarget.SetExternalAxes(JointTargetDescription.ExternalAxis.Values, JointTargetDescription.ExternalAxis.InSiUnit);
                JointTarget.StorageType = (RapidStorageType)JointTargetDescription.RapidStorageType;
                // The instruction type and sync setting are written on the wrapper after the joint
                // target is declared, so later reuse checks can compare them.
                LgPpJointTarget LgPpJointTarget = new LgPpJointTarget(JointTarget);
                LgPpJointTarget.InstructionType = InstructionType;
                LgPpJointTarget.SyncToModuleSetting = JointTargetDescription.SyncToModuleSetting;
            }
            #endregion

            return JointTarget;
        }


        /// <summary>
        /// Looks up the robtarget named RefRobTargetName and takes the first target wrapping it as
        /// the reference. The new target also inherits the reference's configuration setting.
        /// </summary>
        public RsTarget CreateOffsetTarget(string RefRobTargetName, double ApproachDist, int InstructionType)
        {
            RsTarget[] targetArray = Task.FindTargetsByRobTarget(FindRsRobTargetByName(RefRobTargetName));
            if (targetArray.Length > 0)
            {
                RsRobTarget robtarget = new RsRobTarget();
                robtarget.Name = GetTargetName();
                Task.DataDeclarations.Add(robtarget);
                RsTarget target = new RsTarget(targetArray[0].WorkObject, robtarget);
                target.Name = robtarget.Name;
                // The offset target copies the reference's external axes and work object, and
                // takes its approach position from the reference shifted by ApproachDist.
                target.RobTarget.SetExternalAxes(targetArray[0].RobTarget.GetExternalAxes(false), false);
                target.ShowReferenceFrame = true;
                LgTarget lgtarget = new LgTarget(targetArray[0]);
                // The wrapper is created with the reference's instruction-independent
                // configuration, and then places the new target away from the reference by
                // ApproachDist.
                LgTarget target3 = new LgTarget(target, InstructionType, lgtarget.ConfigSetting);
                target3.SetAppDepPoint(targetArray[0], ApproachDist, false);
                Task.Targets.Add(target);
                return target;
            }
            // Returns null when no target wraps the named robtarget.
            return null;
        }
        /// <summary>
        /// Starts from a default ExternalAxisValues and overwrites only the slots whose logical
        /// axes belong to active robots or tracks and positioners. Slots of inactive units keep
        /// their defaults. If two units map to the same logical axis, the unit later in the list
        /// wins.
        /// </summary>
        public ExternalAxisValues GetPresentExtAxValues()
        {
            ExternalAxisValues ExtAxValues = new ExternalAxisValues();
            RsMechanicalUnit[] MechUnitList = RsIrc5Controller.FindMechanicalUnitsByTask(Task);
            foreach (RsMechanicalUnit Mechanism in MechUnitList)
            {
                if (Mechanism.MechanicalUnitType == MechanicalUnitType.TrackOrPositioner || Mechanism.MechanicalUnitType == MechanicalUnitType.Robot)
                {
                    if (Mechanism.ActivationMode == MechanicalUnitActivationMode.Active)
                    {
                        // JointValues is indexed through MechanismJointIndex, so only joints
                        // listed in that index array are read.
                        double[] JointValues = Mechanism.Mechanism.GetJointValues();
                        int[] MechanismJointIndex = Mechanism.GetMechanismJointIndex();
                        int[] LogicalAxis = Mechanism.GetLogicalAxis();
                        JointType[] MechanismJointType = Mechanism.Mechanism.GetJointTypes();
                        // MechanismJointIndex and LogicalAxis are parallel arrays. Each joint
                        // value is stored under the logical axis it maps to.
                        for (int i = 0; i < MechanismJointIndex.Length; i++)
                        {
                            MapToExternalAxesValues(ref ExtAxValues, LogicalAxis[i], JointValues[MechanismJointIndex[i]]);
                        }
                    }
                }
            }

            return ExtAxValues;
        }

        /// <summary>
        /// ExtAxValues is passed by ref, so the assignments reach the caller's variable even if
        /// ExternalAxisValues is a value type.
        /// </summary>
        private void MapToExternalAxesValues(ref ExternalAxisValues ExtAxValues, int LogicalAxis, double Value)
        {
            // Logical axes 7 to 12 are the six external axes a to f. Robot axes 1 to 6 and
            // anything above 12 are ignored.
            switch (LogicalAxis)
            {
                case 7:
                    ExtAxValues.Eax_a = Value;
                    break;
                case 8:
                    ExtAxValues.Eax_b = Value;
                    break;
                case 9:
                    ExtAxValues.Eax_c = Value;
                    break;
                case 10:
                    ExtAxValues.Eax_d = Value;
                    break;
                case 11:
                    ExtAxValues.Eax_e = Value;
                    break;
                case 12:
                    ExtAxValues.Eax_f = Value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Checks every parameter of the description against every template that has an argument of
        /// that name. Empty references are filled with existing or default data, and named
        /// references are checked or created. The first failure writes ErrorMessage[1] and returns
        /// false. The templates' argument values are changed as a side effect.
        /// </summary>
        public bool ActionInstructionValid(string ActionInstructionName)
        {
            RsActionInstructionDescription AcInstDesc = GetRsActionInstructionDescription(Task, ActionInstructionName);
            if (AcInstDesc == null) { return false; }
            GenericData.CreateGenericData CreateGenericData = new GenericData.CreateGenericData(Task);
            // Loop through all parameters.
            for (int i = 0; i < AcInstDesc.InstructionParameterGroups.Count; i++)
            {
                RsInstructionParameterGroup ParamGrp = AcInstDesc.InstructionParameterGroups[i];
                for (int j = 0; j < ParamGrp.InstructionParameters.Count; j++)
                {
                    RsInstructionParameter Param = ParamGrp.InstructionParameters[j];
                    //for each defined InstructionTemplates
                    for (int k = 0; k < AcInstDesc.InstructionTemplates.Count; k++)
                    {
                        // An argument missing from a template is skipped.
                        RsInstructionArgument InstArg = AcInstDesc.InstructionTemplates[k].InstructionArguments[Param.Name];
                        //if InstArg.Name is missing, then it is not operate.
                        if (InstArg != null)
                        {
                            // Target and work object parameters are never filled or checked here.
                            // Neither are switch and tooldata parameters.
                            if (CheckIfModifyEnable(Param.DataType))
                            {
                                if (InstArg.Enabled && Param.DataType != "switch" && Param.DataType != "tooldata")
                                {
                                    LgTask lgTask = new LgTask(Task);
                                    //autofill generic data value
                                    if (InstArg.Value.Length == 0 && Param.DataType != "num" && Param.DataType != "string")
                                    {
                                        //fill parameter value by data existing in vc or station
                                        string DataName = lgTask.FindFirstDataByTypeName(Param.DataType, true, Param.SyncReferencedData);

                                        if (DataName != String.Empty)
                                        {
                                            //set to vc available
                                            InstArg.Value = DataName;
                                        }
                                        //If Param.SyncReferencedData==true, then fill the data from default data in settings.
                                        else if (Param.SyncReferencedData && AppSettings.DefaultRapidData.GenericRapidDatas.ContainsDataType(Param.DataType))
                                        {
                                            // A copy of the first default of this type is created
                                            // in the task, and its DataName becomes the argument's
                                            // value.
                                            PpGenericDataDescription CopyData = AppSettings.DefaultRapidData.GenericRapidDatas.CopyFirstGenericDataByDataType(Param.DataType);
                                            if (CreateGenericData.CreateNew(CopyData, true))
                                            {
                                                InstArg.Value = CopyData.DataName;
                                            }
                                            else
                                            {
                                                ErrorMessage[1] = ResManager.GetString("ERRORMSG_MissingDataType") + ": " + Param.DataType;
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            // No existing data and no usable default, so the
                                            // action instruction is reported as not valid.
                                            ErrorMessage[1] = ResManager.GetString("ERRORMSG_VCIsMissingDataOfType") + ": " + Param.DataType;
                                            return false;
                                        }

                                    }
                                    else if (Param.SyncReferencedData)
                                    {
                                        // A named reference that is missing is created with
                                        // default values when the parameter syncs its data.
                                        if (InstArg.Value.Length > 0 && !lgTask.IsGenericDataPresent(Param.DataType, InstArg.Value, true, true))
                                        {
                                            if (!CreateGenericData.CreateNewDefaultData(Param.DataType, InstArg.Value))
                                            {
                                                ErrorMessage[1] = ResManager.GetString("MSG_FailedToCreate") + ": " + Param.DataType + " " + InstArg.Value;
                                                return false;
                                            }
                                        }
                                    }
                                    else if ((Param.DataType != "num") && (Param.DataType != "string"))
                                    {
                                        // Without data sync, a named reference must already exist
                                        // in the controller. Otherwise validation fails with a
                                        // message in ErrorMessage[1].
                                        if (InstArg.Value.Length > 0 && !lgTask.IsGenericDataPresent(Param.DataType, InstArg.Value, true, false))
                                        {
                                            ErrorMessage[1] = Param.DataType + " " + InstArg.Value + " " + ResManager.GetString("MSG_NotDeclaredInTheVC");
                                            return false;
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Compares in lowercase, so "RobTarget" and "ROBTARGET" are excluded as well.
        /// </summary>
        private bool CheckIfModifyEnable(string DataType)
        {
            string TypeName = DataType.ToLower();
            if (TypeName == "jointtarget" || TypeName == "robtarget" || TypeName == "wobjdata")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false for identical names, an unknown old name, and names IsValidPathName
        /// rejects. IsValidPathName logs the reason under the rename header.
        /// </summary>
        public bool RenamePath(string NewName, string OldName)
        {
            bool Success = false;
            if (OldName != NewName)
            {
                RsPathProcedure Path = FindPathProcedure(OldName);
                if (Path != null)
                {
                    // The new name is checked against the module the path is in now.
                    if (IsValidPathName(ResManager.GetString("ErrorHeader_RenamePath"), NewName, Path.ModuleName))
                    {
                        Path.Name = NewName;
                        // Renaming the go-home path also updates the stored name, so the reference
                        // still points to it.
                        if (OldName == GoHomePathName)
                        {
                            GoHomePathName = NewName;
                        }
                        Success = true;
                    }
                }
            }
            return Success;
        }

        /// <summary>
        /// Only a description that is both an action instruction and marked as a path procedure
        /// call loses its key. Any other description with this name is left unchanged.
        /// </summary>
        public void RemoveProcCallInstructionPrivateKey(string ProcedureName)
        {
            if (Task.InstructionDescriptions.Contains(ProcedureName) && 
                    Task.InstructionDescriptions[ProcedureName] is RsActionInstructionDescription)
            {
                LgActionInstructionDescription InstDesc = new LgActionInstructionDescription((RsActionInstructionDescription)Task.InstructionDescriptions[ProcedureName]);
                if (InstDesc.IsPathProcedureCall)
                {
                    InstDesc.RemovePrivateKey();
                }
            }
        }

        public void RemovePrivateKeyIfProcCallInstructionsNotUsed()
        {
            bool AllRemoved = true;
            // Walks every description and compares each procedure-call description with the task's
            // paths by exact, case-sensitive name.
            for (int i = 0; i < Task.InstructionDescriptions.Count; i++)
            {
                if (Task.InstructionDescriptions[i] is RsActionInstructionDescription)
                {
                    LgActionInstructionDescription InstDesc = new LgActionInstructionDescription((RsActionInstructionDescription)Task.InstructionDescriptions[i]);
                    // A procedure-call description loses its private key while a path with its
                    // name exists.
                    if (InstDesc.IsPathProcedureCall)
                    {
                        foreach (RsPathProcedure PathProc in Task.PathProcedures)
                        {
                            if (String.Equals(PathProc.Name, InstDesc.ActionInstructionDescription.Name))
                            {
                                InstDesc.RemovePrivateKey();
                                AllRemoved = false;
                                break;
                            }
                        }
                        if (AllRemoved)
                        {
                            InstDesc.SetPrivateKey();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every rejection goes through pvErrorMessage, which logs under ErrorHeader unless it is
        /// empty and always returns false. Checks run in this order: empty, too long, null, module
        /// missing, path of that name already in the module, and finally task scope.
        /// </summary>
        public bool IsValidPathName(string ErrorHeader, string NewName, string moduleName)
        {
            if (NewName.Length == 0)
            {
                return pvErrorMessage(ErrorHeader, ResManager.GetString("MSG_Invalid"), ResManager.GetString("MSG_NoName"));
            }

            // A name exactly MaxRapidNameLength long passes. With a limit of 32, a 33-character
            // name fails here.
            if (NewName.Length > MaxRapidNameLength)
            {
                return pvErrorMessage(ErrorHeader, NewName + " " + ResManager.GetString("MSG_Invalid") + ",",
                            ResManager.GetString("MSG_NameHasMoreThan_I") + " " + MaxRapidNameLength.ToString() + " " + ResManager.GetString("MSG_NameHasMoreThan_II"));
            }

            // An empty name was already rejected above, so this check only matters for null.
            if (String.IsNullOrEmpty(NewName))
            {
                return pvErrorMessage(ErrorHeader, String.Format("{0} {1} {2}", Resources.ppText.Label_PathName, Resources.ppText.MSG_Invalid, ":"), Resources.ppText.MSG_Null);
            }
            
            if (String.IsNullOrEmpty(moduleName))
            {
                return pvErrorMessage(ErrorHeader, String.Format("{0} {1} {2}", Resources.ppText.Label_ModuleName, Resources.ppText.MSG_Invalid, ":"), Resources.ppText.MSG_Null);
            }

            if (Task.FindPathProcedureFromModuleScope(NewName, moduleName) != null)
            {
                return pvErrorMessage(ErrorHeader, NewName + " " + ResManager.GetString("MSG_Invalid") + ",",
                            ResManager.GetString("MSG_NameUsed"));
            }

            // The name must be unused in task scope as well as in the module.
            if (Task.IsValidRapidNameInTaskScope(NewName))
            {
                return true;
            }
            else
            {
                return pvErrorMessage(ErrorHeader, NewName + " " + ResManager.GetString("MSG_Invalid") + ",",
                            ResManager.GetString("MSG_UnknownReason"));
            }
        }


        /// <summary>
        /// Same loop as DeleteProcessDefinition. It removes one match per pass until none is left
        /// or a lookup throws.
        /// </summary>
        public void DeleteInstructionDescription(string DescriptionName)
        {
            bool HasNotAllBeenRemoved;
            do 
            {
                HasNotAllBeenRemoved = DeleteOneInstructionDescription (DescriptionName);
            }
            while (HasNotAllBeenRemoved);
        }

        
        private bool DeleteOneInstructionDescription(string DescriptionName)
        {
            try
            {
                if (Task.InstructionDescriptions.Contains(DescriptionName))
                {
                    RsInstructionDescription Description = Task.InstructionDescriptions[DescriptionName];
                    Task.InstructionDescriptions.Remove(Description);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        public bool SeamNameAddPathName
        {
            get
            {
                // Defaults to true when nothing is stored.
                return ObjAttributes.ReadBool(Task, cKeySeamNameAddPathName, true);
            }
            set
            {
                ObjAttributes.WriteBool(Task, cKeySeamNameAddPathName, value);
            }
        }

        /// <summary>
        /// Falls back to the localized default prefix from the resources when nothing is stored for
        /// the task.
        /// </summary>
        public string SeamNamePrefix
        {
            get
            {
                return ObjAttributes.ReadString(Task, cKeySeamNamePrefix, ResManager.GetString("DEFAULT_WELD_PRE_FIX"));
            }
            set
            {
                ObjAttributes.WriteString(Task, cKeySeamNamePrefix, value);
            }
        }


        /// <summary>
        /// Starts at the number of existing cycles plus one and increases until the name is unused
        /// both in the tree and in task scope.
        /// </summary>
        public string GetValidPartCycleName(TreeNode CyclesNode)
        {
            // For example, 3 cycle nodes and part prefix "Part" try "Part4" first. If a sibling
            // node or anything in task scope already uses it, "Part5" follows, and so on without
            // limit.
            int Ctr = CyclesNode.Nodes.Count;
            string InitialName = AppSettings.Global.CreateDefaults.PartPrefix;
            string ProcessName;
            do
            {
                Ctr++;
                ProcessName = InitialName + Ctr.ToString();
            }
            while (!IsValidPartCycleName(CyclesNode, Task, ProcessName));
            return ProcessName;
        }

        /// <summary>
        /// The Task parameter hides the field of the same name, and callers pass the field. Tree
        /// texts are compared case-sensitively.
        /// </summary>
        private bool IsValidPartCycleName(TreeNode CyclesNode, RsTask Task, string Name)
        {
            bool NameExist = false;
            for (int i = 0; i < CyclesNode.Nodes.Count; i++)
            {
                if (CyclesNode.Nodes[i].Text == Name)
                {
                    NameExist = true;
                    break;
                }
            }
            if (Task.IsValidRapidNameInTaskScope(Name) && !NameExist)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A part name is valid only when the name itself and all PathProcedureCount subpath names
        /// derived from it are free.
        /// </summary>
        public bool IsValidPartName(string PartName, string moduleName, PpAllRapidNames RapidNames, int PathProcedureCount)
        {
            if (IsNotValidPathName(RapidNames, PartName, moduleName) || PathProcedureNamesNotValid(RapidNames, PartName, moduleName, PathProcedureCount))
            {
                return false;
            }
            return true;
        }

        public string GetValidPartName(string InitialName, string moduleName, PpAllRapidNames RapidNames, int PathProcedureCount)
        {
            // Remove index
            int InitialIndex;
            // The trailing index is stripped and counting continues from it. For example, "Part7"
            // tries "Part8" first.
            string NamePart = ppSupport.PpHelper.RemoveIndexNumber(InitialName, out InitialIndex);
            string ValidName;
            int MaxNameLength = MaxRapidNameLength;
            do
            {
                InitialIndex++;
                // Trimming keeps the end, so the index survives a long base. For example, with a
                // limit of 5, "Weld12" becomes "eld12".
                ValidName = ppSupport.PpHelper.TrimStringLengthKeepEnd(NamePart + InitialIndex.ToString(), MaxNameLength);
            }
            while ((IsNotValidPathName(RapidNames, ValidName, moduleName)) || (PathProcedureNamesNotValid(RapidNames, ValidName, moduleName, PathProcedureCount)));
            return ValidName;
        }

        private bool IsNotValidPathName(PpAllRapidNames RapidNames, string NewPathName, string moduleName)
        {
            // A name fails if RAPID rejects it, if the module already has a path of that name, or
            // if it is already reserved in this import.
            if (!Task.IsValidRapidNameInTaskScope(NewPathName))
                return true;
            if (Task.FindPathProcedureFromModuleScope(NewPathName, moduleName) != null)
                return true;
            if (RapidNames != null)
                return RapidNames.ListContains(NewPathName);
            return false;
        }

        /// <summary>
        /// For example, "Part1" with a count of 2 checks "Part1_Pth_1" and "Part1_Pth_2". The first
        /// name that is taken makes the part name invalid.
        /// </summary>
        private bool PathProcedureNamesNotValid(PpAllRapidNames RapidNames, string NewPartName, string moduleName, int PathProcedureCount)
        {
            int MaxNameLength = MaxRapidNameLength;
            for (int i = 0; i < PathProcedureCount; i++)
            {
                int j = i + 1;
                // Subpath names follow the pattern <part>_Pth_<n>, trimmed from the front to the
                // length limit.
                string SubProcName = ppSupport.PpHelper.TrimStringLengthKeepEnd(NewPartName + "_Pth_" + j.ToString(), MaxNameLength); // Sub path
                if (!Task.IsValidRapidNameInTaskScope(SubProcName))
                {
                    return true;
                }
                if (RapidNames != null && RapidNames.ListContains(SubProcName))
                {
                    return true;
                }
                if (Task.FindPathProcedureFromModuleScope(SubProcName, moduleName) != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Starts from the global path prefix, so the first candidate is the prefix followed by 1.
        /// </summary>
        public string GetValidPathName(string moduleName)
        {
            string Prefix = AppSettings.Global.CreateDefaults.PathPrefix;
            return GetValidPathName(Prefix, moduleName);
        }

        /// <summary>
        /// An empty initialName uses the global path prefix with index 0. A name such as "Seam3" is
        /// split into "Seam" and 3, so "Seam4" is tried first. The candidate must be valid in task
        /// scope and unused as a path in the given module.
        /// </summary>
        public string GetValidPathName(string initialName, string moduleName)
        {
            string RapidName = string.Empty;
            try
            {
                int InitIndex = 0;
                string ProcessName = AppSettings.Global.CreateDefaults.PathPrefix;
                if (initialName.Length > 0)
                {
                    ProcessName = ppSupport.PpHelper.RemoveIndexNumber(initialName, out InitIndex);
                }
                bool IndexOk, CheckModuleScope;
                do
                {
                    InitIndex++;
                    // The name is trimmed keeping its end, so the index survives when the prefix
                    // is long.
                    RapidName = ppSupport.PpHelper.TrimStringLengthKeepEnd(ProcessName + InitIndex.ToString(), MaxRapidNameLength);
                    IndexOk = Task.IsValidRapidNameInTaskScope(RapidName);
                    CheckModuleScope = Task.FindPathProcedureFromModuleScope(RapidName, moduleName) != null;
                }
                while (!IndexOk || CheckModuleScope);
            }
            catch (Exception e)
            {
                // On an exception, the last candidate tried is returned, or an empty string if
                // none was tried.
                MainClass.OutputLog(LogMessageSeverity.Error, Task.Name + ": CuttingPP - LgTask: GetValidPathName() ", e.Message);
            }
            return RapidName;


        }

        public string GetValidGenericDataName(string DataType, string PreFix)
        {
            int DataCount = 1;
            RsDataDeclaration[] DataDeclarations = Task.FindDataDeclarationsByType(typeof(RsGenericDataDeclaration));
            foreach (RsDataDeclaration Declaration in DataDeclarations)
            {
                // The type comparison ignores case. Declarations of other types do not raise the
                // count.
                if (((RsGenericDataDeclaration)Declaration).DataType.ToLower() == DataType.ToLower())
                {
                    DataCount++;
                }
            }
            // The index starts at one more than the number of existing declarations of this type.
            // With 2 tooldata declared, the first candidate index is 3.
            return GetValidRapidName(PreFix, string.Empty, DataCount);
        }

        public string GetValidWObjName (string InitialName)
        {
            int InitIndex = 0;
            string WObjName = String.Empty;
            int MaxNameLength = MaxRapidNameLength;
            bool IndexOk = false;
            bool HasWObjWithSameName = true;
            do
            {
                InitIndex++;
                // Always appends "_n" starting at 1, so the initial name itself is never returned.
                // Trimming keeps the end, so the suffix is kept.
                WObjName = InitialName + "_" + InitIndex.ToString();
                WObjName = ppSupport.PpHelper.TrimStringLengthKeepEnd(WObjName, MaxNameLength);
                IndexOk = Task.IsValidRapidNameInTaskScope(WObjName);
                // FindWorkObject ignores case, so an existing "WOBJ1_1" also blocks "wobj1_1". The
                // loop has no upper bound.
                HasWObjWithSameName = FindWorkObject(WObjName) != null;
            }
            while (!IndexOk || HasWObjWithSameName);
            return WObjName;
        }

        /// <summary>
        /// Finds a name that is valid in task scope and also differs from every calibration node
        /// text. When the name clashes with a node, the inner search is restarted one index higher.
        /// </summary>
        public string GetValidRapidName(string PreFix, string InitialName)
        {
            int InitIndex;
            string ValidateName = ppSupport.PpHelper.RemoveIndexNumber(InitialName, out InitIndex);
            string NewName = string.Empty;
            bool NameOK = false;
            
            // Starts one past the index stripped from the initial name. For example, "wd3"
            // continues with 4.
            int IndexCount = InitIndex + 1;
            do
            {
                NewName = GetValidRapidName(PreFix, ValidateName, IndexCount);
                bool TaskSyncData = false;
                int CalibrationNodeCount = 0;
                // trCalibration is a static tree of the browser. When it is null, no node
                // comparison is made and the first candidate is accepted.
                if(PathViews.PpBrowser.trCalibration != null)
                {
                    CalibrationNodeCount = PathViews.PpBrowser.trCalibration.Nodes.Count;
                }
                // A name is also rejected when it equals the text of a calibration node in the
                // browser tree, even if RAPID would accept it.
                for(int i = 0; i < CalibrationNodeCount; i++)
                {
                    TreeNode AllNodes = PathViews.PpBrowser.trCalibration.Nodes[i];
                    if(NewName.Equals(AllNodes.Text))
                    {
                        TaskSyncData = true;
                        break;
                    }
                }
                if(!TaskSyncData)
                {
                    NameOK = true;
                }
                else
                {
                    IndexCount++;
                }
            }
            while (!NameOK && IndexCount <= 2000);
            return NewName;
        }

        /// <summary>
        /// Tries up to 20,000 candidates. After 9,999 attempts it switches to "Default1",
        /// "Default2" and so on. If every candidate fails, the last one is returned even though it
        /// is not valid.
        /// </summary>
        public string GetValidRapidName(string PreFix, string InitialName, int InitIndex)
        {
            int IndexCount = InitIndex;
            string NewName = string.Empty;
            int TrialCount = 0;
            int MaxNameLength = MaxRapidNameLength;
            do
            {
                TrialCount++;
                if (TrialCount >= 10000)
                {
                    if (TrialCount == 10000)
                    {
                        IndexCount = 1;
                    }
                    NewName = ppSupport.PpHelper.TrimStringLengthKeepEnd("Default" + IndexCount.ToString(), MaxNameLength);
                }
                else if (PreFix.Length > 0)
                {
                    // With a prefix, only the name-and-index part is trimmed, so the prefix is
                    // always kept in full. For example, prefix "tl" with a limit of 32 leaves 30
                    // characters for the rest.
                    NewName = PreFix + ppSupport.PpHelper.TrimStringLengthKeepEnd(InitialName + IndexCount.ToString(), MaxNameLength - PreFix.Length, false);
                }
                else
                {
                    // Without a prefix the whole candidate is trimmed. For example, "tool_" with
                    // index 1 gives "tool_1".
                    NewName = ppSupport.PpHelper.TrimStringLengthKeepEnd(InitialName + IndexCount.ToString(), MaxNameLength);
                }
                IndexCount++;
            }
            while (!Task.IsValidRapidNameInTaskScope(NewName) && TrialCount < 20000);
            return NewName;
        }

        /// <summary>
        /// A name that is already valid is returned unchanged. Otherwise an underscore and an index
        /// from 1 are appended, so an invalid "tool" tries "tool_1", then "tool_2", and so on.
        /// </summary>
        public string GetValidRapidName(string InitialName)
        {
            if (Task.IsValidRapidNameInTaskScope(InitialName))
            {
                return InitialName;
            }
            string ValidRapidName = InitialName + "_";
            ValidRapidName = GetValidRapidName(string.Empty, ValidRapidName, 1);
            return ValidRapidName;
        }

        /// <summary>
        /// Index of the controller in the station, stored on the task with a default of 0.
        /// HasProductionManager, GetDefaultPartAdvData and GetPpRsTaskInfo look the controller up
        /// by this value rather than by the task's parent.
        /// </summary>
        public int ControllerIndex
        {
            get
            {
                return ObjAttributes.ReadInt(Task, cKeyControllerIndex, 0);
            }
            set
            {
                ObjAttributes.WriteInt(Task, cKeyControllerIndex, value);
            }
        }

        /// <summary>
        /// Stored index of the task within its controller, with a default of 0. GetPpRsTaskInfo
        /// uses it together with ControllerIndex.
        /// </summary>
        public int TaskIndex
        {
            get
            {
                return ObjAttributes.ReadInt(Task, cKeyTaskIndex, 0);
            }
            set
            {
                ObjAttributes.WriteInt(Task, cKeyTaskIndex, value);
            }
        }

        /// <summary>
        /// Reads false when the attribute was never written.
        /// </summary>
        public bool DefaultTemplatesInstalled
        {
            get
            {
                return ObjAttributes.ReadBool(Task, cKeyDefaultTemplatesInstalled, false);
            }
            set
            {
                ObjAttributes.WriteBool(Task, cKeyDefaultTemplatesInstalled, value);
            }
        }

        public int PathViewListIndex
        {
            get
            {
                return ObjAttributes.ReadInt(Task, cKeyPathViewListIndex, 0);
            }
            set
            {
                ObjAttributes.WriteInt(Task, cKeyPathViewListIndex, value);
            }
        }

        public Color PathColor
        {
            get
            {
                // With no stored color, a default is picked from the view list index. Indices 0 to
                // 4 have their own colors and any other index gets light cyan.
                return Color.FromArgb(ObjAttributes.ReadInt(Task, cKeyPathColor, DefaultColor(PathViewListIndex)));
            }
            set
            {
                // Setting the color also recolors every path in the task.
                ObjAttributes.WriteInt(Task, cKeyPathColor, value.ToArgb());
                // The attribute is written first, and then every path gets the new color through
                // its LgPath wrapper.
                for (int i = 0; i < Task.PathProcedures.Count; i++)
                {
                    LgPath LgPath = new LgPath(Task.PathProcedures[i]);
                    LgPath.Color = value;
                }
            }
        }

        /// <summary>
        /// Returns ARGB integers, because the attribute store holds ints. The PathColor getter
        /// converts them back with Color.FromArgb.
        /// </summary>
        private int DefaultColor(int ListIndex)
        {
            switch (ListIndex)
            {
                case 0:
                    return Color.Cyan.ToArgb();
                case 1:
                    return Color.Wheat.ToArgb();
                case 2:
                    return Color.Yellow.ToArgb();
                case 3:
                    return Color.LightGreen.ToArgb();
                case 4:
                    return Color.Violet.ToArgb();
                default:
                    return Color.LightCyan.ToArgb();
            }
        }

        /// <summary>
        /// Builds the main module's info: module VcMainModuleName, with one procedure "main" whose
        /// body is a single line, and the task name as its comment.
        /// </summary>
        public WELSAVO.ppModuleInfo VcMainModuleInfo
        {
            get
            {
                // main runs ExecEngine on controllers with a production manager. Otherwise, and
                // when there is no controller info, it runs a short WaitTime.
                WELSAVO.ppModuleInfo MainModuleInfo = new WELSAVO.ppModuleInfo(VcMainModuleName, false, true);
                MainModuleInfo.ProcedureInfo.ProcedureName = "main";
                MainModuleInfo.Comment = Task.Name;
                WELSAVO.PpRsControllerInfo ControllerInfo = MainClass.myVc.RsVirtControllers.FindRsControllerInfo((RsIrc5Controller)Task.Parent);
                if (ControllerInfo != null)
                {
                    if (ControllerInfo.HasProductionManager)
                    {
                        MainModuleInfo.ProcedureInfo.List.Add("ExecEngine");
                    }
                    else
                    {
                        MainModuleInfo.ProcedureInfo.List.Add("WaitTime 0.01");
                    }
                }
                else
                {
                    MainModuleInfo.ProcedureInfo.List.Add("WaitTime 0.01");
                }
                return MainModuleInfo;
            }
        }

        /// <summary>
        /// Module info for the process data module. It has the same flags as the main module but no
        /// procedure.
        /// </summary>
        public WELSAVO.ppModuleInfo VcProcessDataModuleInfo
        {
            get
            {
                return new WELSAVO.ppModuleInfo(VcProcDataModuleName, false, true);
            }
        }

        public WELSAVO.ppModuleInfo VcCalibDataModuleInfo
        {
            get
            {
                WELSAVO.ppModuleInfo CalibDataModuleInfo = new WELSAVO.ppModuleInfo(VcCalibDataModuleName, false, true);
                // The calibration data module is marked as a resource file.
                CalibDataModuleInfo.IsResourceFile = true;
                return CalibDataModuleInfo;
            }
        }

        /// <summary>
        /// Per-task module name that falls back to the global default when the task has none
        /// stored. The other module-name properties below follow the same pattern.
        /// </summary>
        public string VcMainModuleName
        {
            get
            {
                return ObjAttributes.ReadString(Task, cKeyVcMainModuleName, AppSettings.Global.VcSettings.DefaultMainModuleName);
            }
            set
            {
                ObjAttributes.WriteString(Task, cKeyVcMainModuleName, value);
            }
        }
        public string VcProcDataModuleName
        {
            get
            {
                return ObjAttributes.ReadString(Task, cKeyVcProcDataModuleName, AppSettings.Global.VcSettings.DefaultProcDataModuleName);
            }
            set
            {
                ObjAttributes.WriteString(Task, cKeyVcProcDataModuleName, value);
            }
        }
        public string VcCalibDataModuleName
        {
            get
            {
                return ObjAttributes.ReadString(Task, cKeyVcCalibDataModuleName, AppSettings.Global.VcSettings.DefaultCalibDataModuleName);
            }
            set
            {
                ObjAttributes.WriteString(Task, cKeyVcCalibDataModuleName, value);
            }
        }
        public string VcSetupModuleName
        {
            get
            {
                return ObjAttributes.ReadString(Task, cKeyVcSetupModuleName, AppSettings.Global.VcSettings.DefaultSetupModuleName);
            }
            set
            {
                ObjAttributes.WriteString(Task, cKeyVcSetupModuleName, value);
            }
        }

        /// <summary>
        /// Prefix used by GetTargetName. It falls back to the global target prefix.
        /// </summary>
        public string DefaultTargetPrefix
        {
            get
            {
                return ObjAttributes.ReadString(Task, cKeyDefaultTargetPrefix, AppSettings.Global.CreateDefaults.TargetPrefix);
            }
            set
            {
                ObjAttributes.WriteString(Task, cKeyDefaultTargetPrefix, value);
            }
        }

        public string DefaultJointTargetPrefix
        {
            get
            {
                return ObjAttributes.ReadString(Task, cKeyDefaultJointTargetPrefix, AppSettings.Global.CreateDefaults.JointTargetPrefix);
            }
            set
            {
                ObjAttributes.WriteString(Task, cKeyDefaultJointTargetPrefix, value);
            }
        }
        public string VcServiceModuleName
        {
            get
            {
                return ObjAttributes.ReadString(Task, cKeyVcServiceModuleName, AppSettings.Global.VcSettings.DefaultServiceModuleName);
            }
            set
            {
                ObjAttributes.WriteString(Task, cKeyVcServiceModuleName, value);
            }
        }

        /// <summary>
        /// An empty string means no go-home path is set. RenamePath and ValidateGoHomepath keep the
        /// stored name in step with the actual paths.
        /// </summary>
        public string GoHomePathName
        {
            get
            {
                return ObjAttributes.ReadString(Task, cKeyGoHomePathName, String.Empty);
            }
            set
            {
                ObjAttributes.WriteString(Task, cKeyGoHomePathName, value);
            }
        }

        /// <summary>
        /// Null when no path has the stored name, including when the name is empty.
        /// </summary>
        public RsPathProcedure GoHomePath
        {
            get
            {
                string PathName = GoHomePathName;
                return FindPathProcedure (PathName);
            }
        }

        /// <summary>
        /// Does nothing when no name is stored.
        /// </summary>
        public void ValidateGoHomepath()
        {
            string Name = GoHomePathName;
            if (Name != String.Empty)
            {
                RsPathProcedure Path = FindPathProcedure(Name);
                if (Path != null)
                {
                    LgPath LgPath = new LgPath(Path);
                    // Only a service cycle can be the go-home path. Any other type, or a missing
                    // path, clears the stored name.
                    if (LgPath.PathType != NodeBase.ENodeType.ServiceCycle)
                    {
                        GoHomePathName = String.Empty;
                    }
                }
                else
                {
                    GoHomePathName = String.Empty;
                }
            }
        }



        /// <summary>
        /// Stores a snapshot of the path count, which PathProcedureAdded and PathProcedureRemoved
        /// compare against later.
        /// </summary>
        public void StorePathProceduresCount()
        {
            ObjAttributes.WriteInt(Task, cKeyNoOfPathProcedures, Task.PathProcedures.Count);
        }

        /// <summary>
        /// Compares the live count with the count stored by StorePathProceduresCount. A count never
        /// stored reads as 0.
        /// </summary>
        public bool PathProcedureAdded()
        {
           if (ObjAttributes.ReadInt(Task, cKeyNoOfPathProcedures, 0) < Task.PathProcedures.Count)
           {
                return true;
           }
           else
           {
               return false;
           }
        }

        /// <summary>
        /// True when the live count is lower than the stored one. Only counts are compared, so
        /// removing one path and adding another in between reports neither change.
        /// </summary>
        public bool PathProcedureRemoved()
        {
            if (ObjAttributes.ReadInt(Task, cKeyNoOfPathProcedures, 0) > Task.PathProcedures.Count)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns null rather than throwing when the name is unknown.
        /// </summary>
        public RsProcessDefinition FindProcessDefinition(string ProcDefName)
        {
            if (Task.ProcessDefinitions.Contains(ProcDefName))
            {
                return Task.ProcessDefinitions[ProcDefName];
            }
            return null;
        }

        /// <summary>
        /// Checks run in this order: empty, RAPID syntax, a data or path clash in the module, the
        /// main and calibration module names, and then modules the controller already holds.
        /// Nothing is logged.
        /// </summary>
        public bool IsValidRapidNameNotInUse(string newName, string moduleName)
        {
            if (string.IsNullOrEmpty(newName))
            {
                return false;
            }
            if (!RsTask.IsValidRapidName(newName))
            {
                return false;
            }
            if (Task.FindDataDeclarationFromModuleScope(newName, moduleName) != null)
            {
                return false;
            }
            if (Task.FindPathProcedureFromModuleScope(newName, moduleName) != null)
            {
                return false;
            }
            // Rejects the names of the main and calibration modules in the controller, because a
            // routine or data with the same name as a module would clash.
            if (newName == VcCalibDataModuleName || newName == VcMainModuleName)    // Name for modules in the VC.
            {
                return false;
            }
            // Check if the name corresponds to a module already existing in the VC, 
            // but not yet synchronized to the Station.
            if (MainClass.myVc != null && MainClass.myVc.ContainsModule(Task, newName, false))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reports problems through the log, not through a message box.
        /// </summary>
        public bool IsValidRapidName(string ErrorHeader, string DataTypeName, string DataName)
        {
            return IsValidRapidName(ErrorHeader, DataTypeName, DataName, false);
        }

        /// <summary>
        /// Empty and too-long names are always logged, even when ShowMessageBox is true. Only the
        /// name-in-use case shows the message box instead of logging.
        /// </summary>
        public bool IsValidRapidName(string ErrorHeader, string DataTypeName, string DataName, bool ShowMessageBox)
        {
            if (DataName.Length == 0)
            {
                return pvErrorMessage(ErrorHeader, ResManager.GetString("MSG_Invalid"), ResManager.GetString("MSG_NoName"));
            }

            if (DataName.Length > MaxRapidNameLength)
            {
                return pvErrorMessage(ErrorHeader, DataName + " " + ResManager.GetString("MSG_Invalid") + ",",
                            ResManager.GetString("MSG_NameHasMoreThan_I") + " " + MaxRapidNameLength.ToString() + " " + ResManager.GetString("MSG_NameHasMoreThan_II"));
            }

            // A name that already exists as data of the requested type is accepted, so that
            // existing data can be referenced.
            if ((DataTypeName != string.Empty) && IsGenericDataPresent(DataTypeName, DataName, false, true))
            {
                return true;
            }

            // Only the module of a path with this exact name is checked. For other names this is
            // the empty module name.
            string moduleName = GetModuleNameOfPath(DataName);
            // Task scope must accept the name, and no path of that name may exist in that module.
            if (Task.IsValidRapidNameInTaskScope(DataName) && (Task.FindPathProcedureFromModuleScope(DataName, moduleName) == null))
            {
                return true;
            }
            
            if (ShowMessageBox)
            {
                string[] Messages = { (DataName + " " + ResManager.GetString("MSG_Invalid")), ResManager.GetString("MSG_NameUsed") };
                // The message box branch returns false directly, without logging.
                UserMessage PopMess = new UserMessage(Task.Name, Messages);
                return false;
            }
            return pvErrorMessage(ErrorHeader, DataName + " " + ResManager.GetString("MSG_Invalid") + ",",
                        ResManager.GetString("MSG_NameUsed"));
        }

        /// <summary>
        /// Always returns false, so callers can write "return pvErrorMessage(...)". An empty header
        /// suppresses the log entry.
        /// </summary>
        private bool pvErrorMessage(string Header_a, string Header_b, string Message)
        {
            // Only the exact empty string suppresses the log entry. A null header still logs.
            if (Header_a != "")
            {
                MainClass.OutputLog(LogMessageSeverity.Error, Task.Name + ": " + Header_a + ": " + Header_b, Message);
            }
            return false;
        }

        /// <summary>
        /// Uses the per-task target prefix.
        /// </summary>
        public string GetTargetName()
        {
            return GetTargetName(DefaultTargetPrefix);
        }
        public string GetCalibTargetName()
        {
            // Calibration targets have a fixed prefix, independent of the per-task target prefix.
            return GetTargetName("calp");
        }

        /// <summary>
        /// Counting starts at the number of existing targets plus one and increases until the name
        /// is free in task scope. For example, with 4 targets and prefix "p" the first candidate is
        /// "p5".
        /// </summary>
        private string GetTargetName(string Prefix)
        {
            int RobTargetsCount = Task.Targets.Count;
            RobTargetsCount++;
            string TargetName = Prefix + RobTargetsCount.ToString();
            // Validity is checked only in task scope, and the loop has no upper bound.
            while (!Task.IsValidRapidNameInTaskScope(TargetName))
            {
                RobTargetsCount++;
                TargetName = Prefix + RobTargetsCount.ToString();
            }
            return TargetName;
        }

        /// <summary>
        /// Exact, case-sensitive match. FindWorkObject, FindTarget and FindToolData ignore case
        /// instead.
        /// </summary>
        public RsJointTarget FindJointTargetByName(string Name)
        {
            RsDataDeclaration[] DataDeclarations = Task.FindDataDeclarationsByType(typeof(RsJointTarget));
            foreach (RsJointTarget JointTarget in DataDeclarations)
            {
                if (JointTarget.Name == Name)
                {
                    return JointTarget;
                }
            }
            return null;
        }

        /// <summary>
        /// Ordinal comparison. The first declaration with this name wins.
        /// </summary>
        public RsRobTarget FindRsRobTargetByName (string name)
        {
            RsDataDeclaration[] DataDeclarations = Task.FindDataDeclarationsByType(typeof(RsRobTarget));
            foreach (RsRobTarget robTarget in DataDeclarations)
            {
               if (String.Equals(robTarget.Name, name))
                {
                    return robTarget;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the per-task joint target prefix. CreateJointTarget passes the global prefix
        /// instead.
        /// </summary>
        public string GetJointTargetName()
        {
            return GetJointTargetName(DefaultJointTargetPrefix);
        }

        public string GetJointTargetName(string Prefix)
        {
           // Starts at the joint target count plus one.
           int JointTargetCount = Task.FindDataDeclarationsByType(typeof(RsJointTarget)).Count;
            JointTargetCount++;
            // Joint target names use an underscore before the index, for example "jt_3", unlike
            // robtarget names.
            string TargetName = Prefix + "_" + JointTargetCount.ToString();
            while (!Task.IsValidRapidNameInTaskScope(TargetName))
            {
                JointTargetCount++;
                TargetName = Prefix + "_" + JointTargetCount.ToString();
            }
            return TargetName;
        }

        /// <summary>
        /// Compares ignoring case under the current culture. The first match wins.
        /// </summary>
        public RsWorkObject FindWorkObject(string WorkObjectName)
        {
            RsDataDeclaration[] DataDeclarations = Task.FindDataDeclarationsByType(typeof(RsWorkObject));
            foreach (RsWorkObject WObject in DataDeclarations)
            {
                if (String.Equals(WObject.Name, WorkObjectName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return WObject;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches the target objects rather than the robtarget declarations, comparing lowercased
        /// names.
        /// </summary>
        public RsTarget FindTarget(string RobTargetName)
        {
            foreach (RsTarget Target in Task.Targets)
            {
                if (Target.Name.ToLower() == RobTargetName.ToLower())
                {
                    return Target;
                }
            }
            return null;
        }

        /// <summary>
        /// Compares lowercased names and returns the first match, or null.
        /// </summary>
        public RsToolData FindToolData(string ToolDataName)
        {
            RsDataDeclaration[] DataDeclarations = Task.FindDataDeclarationsByType(typeof(RsToolData));
            foreach (RsToolData ToolData in DataDeclarations)
            {
                if (ToolData.Name.ToLower() == ToolDataName.ToLower())
                {
                    return ToolData;
                }
            }
            return null;
        }

        /// <summary>
        /// With RemoveData set, the names of the robtargets and joint targets used by the path's
        /// move instructions are collected first. Then the path is removed, and then that data.
        /// Without RemoveData only the path goes.
        /// </summary>
        public void RemovePathProcedure(string PathName, bool RemoveData)
        {
            RsPathProcedure PathProc = FindPathProcedure(PathName);
            if (PathProc != null)
            {
                // Maps each data name to its kind. Hashtable keys are case-sensitive here, so
                // names differing only in case are collected separately.
                Hashtable DataToRemove = new Hashtable();
                if (RemoveData)
                {
                    for (int i = 0; i < PathProc.Instructions.Count; i++)
                    {
                        // For move instructions the targets must first be removed to avoid warning in the VC.
                        if (PathProc.Instructions[i] is RsMoveInstruction)
                        {
                            LgMoveInstruction LgMoveInst = new LgMoveInstruction((RsMoveInstruction)PathProc.Instructions[i]);
                            // A move with a joint position collects only its joint target. Other
                            // moves collect their circle, via and to points.
                            if (LgMoveInst.HasJointPos)
                            {
                                // A name is collected only once, so a target shared by several
                                // moves is removed once.
                                if (!DataToRemove.ContainsKey(LgMoveInst.JointPosName))
                                {
                                    DataToRemove.Add(LgMoveInst.JointPosName, "JointTargetName");
                                }
                            }
                            else
                            {
                                if (LgMoveInst.HasCircPoint)
                                {
                                    if (!DataToRemove.ContainsKey(LgMoveInst.CircPointName))
                                    {
                                        DataToRemove.Add(LgMoveInst.CircPointName, "RobTargetName");
                                    }
                                }
                                if (LgMoveInst.HasViaPoint)
                                {
                                    if (!DataToRemove.ContainsKey(LgMoveInst.ViaPointName))
                                    {
                                        DataToRemove.Add(LgMoveInst.ViaPointName, "RobTargetName");
                                    }
                                }
                                if (!DataToRemove.ContainsKey(LgMoveInst.ToPointName))
                                {
                                    DataToRemove.Add(LgMoveInst.ToPointName, "RobTargetName");
                                }
                            }
                        }
                    }
                }
                Task.PathProcedures.Remove(PathProc);
                if (RemoveData)
                {
                    // Hashtable enumeration order is not fixed, so the collected data is removed
                    // in no particular order.
                    IDictionaryEnumerator Enumerator = DataToRemove.GetEnumerator();
                    while (Enumerator.MoveNext())
                    {
                        switch ((string)Enumerator.Value)
                        {
                            case "RobTargetName":
                                RemoveTarget((string)Enumerator.Key);
                                break;
                            case "JointTargetName":
                                RemoveJointTarget((string)Enumerator.Key);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the first target wrapping the named robtarget is removed, together with its
        /// declaration. Other targets on the same robtarget remain.
        /// </summary>
        public void RemoveTarget(string RobTargetName)
        {
            RsTarget[] Targets = Task.FindTargetsByRobTarget(FindRsRobTargetByName(RobTargetName));
            if (Targets.Length != 0)
            {
                RsDataDeclaration RoboTarget = Task.FindDataDeclarationFromModuleScope(Targets[0].RobTarget.Name, Targets[0].RobTarget.ModuleName);
                if (RoboTarget != null)
                {
                    // Only robtarget declarations are removed, even if another kind of data has
                    // the same name.
                    if (RoboTarget.TypeDisplayName.ToLower() == "robtarget")
                    {
                        Task.DataDeclarations.Remove(RoboTarget);
                        Task.Targets.Remove(Targets[0]);
                    }
                }
            }
        }

        public void RemoveJointTarget(string JointTargetName)
        {
            // The joint target is looked up again in its own module scope before it is removed.
            RsDataDeclaration JointTarget = Task.FindDataDeclarationFromModuleScope(JointTargetName, FindJointTargetByName(JointTargetName).ModuleName);
            if (JointTarget != null)
            {
                if (JointTarget.TypeDisplayName.ToLower() == "jointtarget")
                {
                    Task.DataDeclarations.Remove(JointTarget);
                }
            }
        }
        

        /// <summary>
        /// Exact ordinal match over all paths in every module. The first match wins, so same-named
        /// paths in different modules resolve to the earliest one.
        /// </summary>
        public RsPathProcedure FindPathProcedure(string pathName)
        {
            foreach (RsPathProcedure path in Task.PathProcedures)
            {
               if (String.Equals(path.Name, pathName))
                {
                    return path;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns an empty string when no path has that name. IsValidRapidName relies on this.
        /// </summary>
        public string GetModuleNameOfPath(string pathName)
        {
            RsPathProcedure path = FindPathProcedure(pathName);
            if (path == null)
            {
                return string.Empty;
            }
            return path.ModuleName;
        }

        /// <summary>
        /// Names are compared case-insensitively, so data found in both the controller and the
        /// station counts once.
        /// </summary>
        public bool DataDeclared(string DataName, string DataTypeName, bool SearchController, bool SearchStation)
        {
            Hashtable DataList = new Hashtable();
            if (SearchController)
            {
                // Helper.GetDataNamesByDataType returns the names the controller holds for this
                // type.
                string[] ControllerDataList = Helper.GetDataNamesByDataType(Task, DataTypeName);
                if (ControllerDataList.Length != 0)
                {
                    for (int i = 0; i < ControllerDataList.Length; i++)
                    {
                        if (!DataList.ContainsKey(ControllerDataList[i].ToLower()))
                        {
                            DataList.Add(ControllerDataList[i].ToLower(), ControllerDataList[i]);
                        }
                    }
                }
            }
            if (SearchStation)
            {
                RsDataDeclaration[] DataDeclarations = Task.FindDataDeclarationsByType(typeof(RsGenericDataDeclaration));
                foreach (RsGenericDataDeclaration StationData in DataDeclarations)
                {
                    if (StationData.DataType.ToLower() == DataTypeName.ToLower())
                    {
                        if (!DataList.ContainsKey(StationData.Name.ToLower()))
                        {
                            DataList.Add(StationData.Name.ToLower(), StationData.Name);
                        }
                    }
                }
            }
            // The result includes controller data only when SearchController is set, and station
            // data only when SearchStation is set.
            return DataList.ContainsKey(DataName.ToLower());
        }

        /// <summary>
        /// Logs each generic data declaration in the form "module storage name:=initial value".
        /// </summary>
        public void ListAllGenericData()
        {
            RsDataDeclaration[] DataDeclarations = Task.FindDataDeclarationsByType(typeof(RsGenericDataDeclaration));
            foreach (RsGenericDataDeclaration StationData in DataDeclarations)
            {
                MainClass.OutputLog(Task.Name, StationData.ModuleName + " " + StationData.StorageType + " " + StationData.Name + ":=" + StationData.InitialExpression);
            }
        }

        public RsGenericDataDeclaration FindGenericData (string DataType, string DataName)
        {
            if (string.IsNullOrEmpty(DataName))
            {
                return null;
            }
            // An empty module name limits the lookup to task scope. This overload and
            // FindGenericDataByTypeAndName behave the same.
            if (Task.FindDataDeclarationFromModuleScope(DataName, "") != null)
            {
                RsGenericDataDeclaration StationData = Task.FindDataDeclarationFromModuleScope(DataName, "") as RsGenericDataDeclaration;
                if (StationData != null && StationData.DataType.ToLower() == DataType.ToLower())
                {
                    return StationData;
                }
            }
            return null;
        }

        public RsGenericDataDeclaration FindGenericDataByTypeAndName(string DataType, string DataName)
        {
            if (string.IsNullOrEmpty(DataName))
            {
                return null;
            }
            if (Task.FindDataDeclarationFromModuleScope(DataName, "") != null)
            {
                RsGenericDataDeclaration StationData = Task.FindDataDeclarationFromModuleScope(DataName, "") as RsGenericDataDeclaration;
                if (StationData != null && StationData.DataType.ToLower() == DataType.ToLower())
                {
                    return StationData;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the task-scope declaration of any generic type. Data of that name that is not
        /// generic gives null.
        /// </summary>
        public RsGenericDataDeclaration FindGenericDataByName(string DataName)
        {
            if (string.IsNullOrEmpty(DataName))
            {
                return null;
            }
            if (Task.FindDataDeclarationFromModuleScope(DataName, "") != null)
            {
                RsGenericDataDeclaration StationData = Task.FindDataDeclarationFromModuleScope(DataName, "") as RsGenericDataDeclaration;
                if (StationData != null)
                {
                    return StationData;
                }
            }
            return null;
        }


        public string FindFirstDataByTypeName(string DataTypeName, bool SearchController, bool SearchStation)
        {
            if (SearchController)
            {
                string[] ControllerDataList = Helper.GetDataNamesByDataType(Task, DataTypeName);
                if (ControllerDataList.Length != 0)
                {
                    // Controller data takes precedence. The first name found is returned.
                    return ControllerDataList[0];
                }
            }
            if (SearchStation)
            {
                RsDataDeclaration[] DataDeclarations = Task.FindDataDeclarationsByType(typeof(RsGenericDataDeclaration));
                foreach (RsGenericDataDeclaration StationData in DataDeclarations)
                {
                    if (StationData.DataType.ToLower() == DataTypeName.ToLower())
                    {
                        // The station search returns the first declaration of the type in
                        // collection order.
                        return StationData.Name;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// UpdatedData caches one decision per type and name for one sync run. Callers create a
        /// fresh table per run, so a later run asks the controller again.
        /// </summary>
        public bool ShouldDataBeSynchronized(string DataTypeName, string DataName, bool RealControllerMode, Hashtable UpdatedData)
        {
            // Outside real-controller mode, data is always synchronized and the cache is left
            // untouched.
            if (RealControllerMode)
            {
                // The cache key is the type and name concatenated in lowercase, so the lookup is
                // case-insensitive. For example, "partdata" and "pd_A" give "partdatapd_a".
                string Key = DataTypeName.ToLower() + DataName.ToLower();
                if (UpdatedData.Contains(Key))
                {
                    return (bool)UpdatedData[Key];
                }
                string[] ControllerDataList = Helper.GetDataNamesByDataType(Task, DataTypeName);
                if (ControllerDataList.Length != 0)
                {
                    for (int i = 0; i < ControllerDataList.Length; i++)
                    {
                        // Data that already exists on the real controller is not overwritten. That
                        // decision is cached as false.
                        if (ControllerDataList[i].ToLower() == DataName.ToLower())
                        {
                            MainClass.OutputLog(LogMessageSeverity.Information, Task.Name + " " + DataTypeName + " " + DataName, ResManager.GetString("OUTPUT_NOTSyncronized"));
                            // Hashtable.Add throws on a duplicate key, but the Contains check
                            // above rules that out.
                            UpdatedData.Add(Key, false);
                            return false;
                        }
                    }
                }
                UpdatedData.Add(Key, true);
            }
            return true;
        }

        /// <summary>
        /// Returns at the first match. Controller names are searched before station declarations.
        /// </summary>
        public bool IsGenericDataPresent(string DataTypeName, string DataName, bool SearchController, bool SearchStation)
        {
            if (SearchController)
            {
                string[] ControllerDataList = Helper.GetDataNamesByDataType(Task, DataTypeName);
                if (ControllerDataList.Length != 0)
                {
                    for (int i = 0; i < ControllerDataList.Length; i++)
                    {
                        // Controller names are matched case-insensitively, like the station names
                        // below.
                        if (ControllerDataList[i].ToLower() == DataName.ToLower())
                        {
                            return true;
                        }
                    }
                }
            }
            if (SearchStation)
            {
                RsDataDeclaration[] DataDeclarations = Task.FindDataDeclarationsByType(typeof(RsGenericDataDeclaration));
                foreach (RsGenericDataDeclaration StationData in DataDeclarations)
                {
                    if ((StationData.DataType.ToLower() == DataTypeName.ToLower()) && (StationData.Name.ToLower() == DataName.ToLower()))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Keys are lowercased names and values are the names as first seen, so the controller's
        /// spelling wins over the station's.
        /// </summary>
        public Hashtable GetDataNamesByTypeName(string DataTypeName, bool SearchController, bool SearchStation)
        {
            Hashtable DataList = new Hashtable();
            if (SearchController)
            {
                string[] ControllerDataList = Helper.GetDataNamesByDataType(Task, DataTypeName);
                if (ControllerDataList.Length != 0)
                {
                    for (int i = 0; i < ControllerDataList.Length; i++)
                    {
                        if (!DataList.ContainsKey(ControllerDataList[i].ToLower()))
                        {
                            DataList.Add(ControllerDataList[i].ToLower(), ControllerDataList[i]);
                        }
                    }
                }
            }
            if (SearchStation)
            {
                // Robtargets and joint targets are listed from their own collections, because they
                // are not generic data declarations.
                if (DataTypeName.ToLower() == "robtarget")
                {
                    for (int i = 0; i < Task.Targets.Count; i++)
                    {
                        if (!DataList.ContainsKey(Task.Targets[i].Name.ToLower()))
                        {
                            DataList.Add(Task.Targets[i].Name.ToLower(), Task.Targets[i].Name);
                        }
                    }
                }
                else if (DataTypeName.ToLower() == "jointtarget")
                {
                    RsDataDeclaration[] DataDeclarations = Task.FindDataDeclarationsByType(typeof(RsJointTarget));
                    foreach (RsJointTarget StationData in DataDeclarations)
                    {
                        if (!DataList.ContainsKey(StationData.Name.ToLower()))
                        {
                            DataList.Add(StationData.Name.ToLower(), StationData.Name);
                        }
                    }
                }
                else
                {
                    RsDataDeclaration[] DataDeclarations = Task.FindDataDeclarationsByType(typeof(RsGenericDataDeclaration));
                    foreach (RsGenericDataDeclaration StationData in DataDeclarations)
                    {
                        if (StationData.DataType.ToLower() == DataTypeName.ToLower())
                        {
                            if (!DataList.ContainsKey(StationData.Name.ToLower()))
                            {
                                DataList.Add(StationData.Name.ToLower(), StationData.Name);
                            }
                        }
                    }
                }
            }
            return DataList;
        }

        /// <summary>
        /// Builds the same merged list as GetDataNamesByTypeName and returns its values sorted.
        /// </summary>
        public ArrayList GetDataNamesByTypeAsSortedList(string DataTypeName, bool SearchController, bool SearchStation, string ExcludeFromList)
        {
            Hashtable DataList = new Hashtable();
            if (SearchController)
            {
                string[] ControllerDataList = Helper.GetDataNamesByDataType(Task, DataTypeName);
                if (ControllerDataList.Length != 0)
                {
                    for (int i = 0; i < ControllerDataList.Length; i++)
                    {
                        if (!DataList.ContainsKey(ControllerDataList[i].ToLower()))
                        {
                            DataList.Add(ControllerDataList[i].ToLower(), ControllerDataList[i]);
                        }
                    }
                }
            }
            if (SearchStation)
            {
                if (DataTypeName.ToLower() == "robtarget")
                {
                    for (int i = 0; i < Task.Targets.Count; i++)
                    {
                        if (!DataList.ContainsKey(Task.Targets[i].Name.ToLower()))
                        {
                            DataList.Add(Task.Targets[i].Name.ToLower(), Task.Targets[i].Name);
                        }
                    }
                }
                else if (DataTypeName.ToLower() == "jointtarget")
                {
                    RsDataDeclaration[] DataDeclarations = Task.FindDataDeclarationsByType(typeof(RsJointTarget));
                    foreach (RsJointTarget StationData in DataDeclarations)
                    {
                        if (!DataList.ContainsKey(StationData.Name.ToLower()))
                        {
                            DataList.Add(StationData.Name.ToLower(), StationData.Name);
                        }
                    }
                }
                else
                {
                    RsDataDeclaration[] DataDeclarations = Task.FindDataDeclarationsByType(typeof(RsGenericDataDeclaration));
                    foreach (RsGenericDataDeclaration StationData in DataDeclarations)
                    {
                        if (StationData.DataType.ToLower() == DataTypeName.ToLower())
                        {
                            if (!DataList.ContainsKey(StationData.Name.ToLower()))
                            {
                                DataList.Add(StationData.Name.ToLower(), StationData.Name);
                            }
                        }
                    }
                }
            }
            ArrayList DataListSorted = new ArrayList();
            IDictionaryEnumerator Enumerator = DataList.GetEnumerator();
            while (Enumerator.MoveNext())
            {
                string Name = (string)Enumerator.Value;
                if (ExcludeFromList != Name)
                {
                    DataListSorted.Add(Name);
                }
            }
            // Sorted by display name after duplicates differing only in case have been merged. The
            // excluded name is compared case-sensitively.
            DataListSorted.Sort();
            return DataListSorted;
        }

        /// <summary>
        /// One entry per template, so a description with three templates adds three entries.
        /// </summary>
        public PpActionInstructionTemplates ActionInstructionTemplates
        {
            get
            {
                PpActionInstructionTemplates TemplateList = new PpActionInstructionTemplates();
                for (int i = 0; i < Task.InstructionDescriptions.Count; i++)
                {
                    if (Task.InstructionDescriptions[i] is RsActionInstructionDescription)
                    {
                        LgActionInstructionDescription AInstDesc =
                                    new LgActionInstructionDescription((RsActionInstructionDescription)Task.InstructionDescriptions[i]);
                        // Generated procedure-call descriptions are left out of the template list.
                        if (!AInstDesc.IsPathProcedureCall)
                        {
                            for (int j = 0; j < AInstDesc.ActionInstructionDescription.InstructionTemplates.Count; j++)
                            {
                                TemplateList.Add(new PpActionInstructionTemplate(AInstDesc.ActionInstructionDescription.Name,
                                                                   AInstDesc.ActionInstructionDescription.InstructionTemplates[j].Name,
                                                                   AInstDesc.ActionInstructionDescription.InformationText));
                            }
                        }
                    }
                }
                return TemplateList;
            }
        }

        public RsActionInstruction CreateActionInstruction(PpActionInstructionTemplate Template)
        {
            return CreateActionInstruction(Template.DescriptionName, Template.TemplateName);
        }
        /// <summary>
        /// Returns null when the description is unknown or lacks the named template. It also
        /// returns null when the description is not an action instruction, because the exception
        /// from the cast is caught.
        /// </summary>
        public RsActionInstruction CreateActionInstruction(string DescriptionName, string TemplateName)
        {
            try
            {
                if (Task.InstructionDescriptions.Contains(DescriptionName))
                {
                    if (GetActionInstructionTemplate((RsActionInstructionDescription)Task.InstructionDescriptions[DescriptionName], TemplateName) != null)
                    {
                        return new RsActionInstruction(Task, DescriptionName, TemplateName);
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Template names must match exactly, including case. The first match wins.
        /// </summary>
        public static RsInstructionTemplate GetActionInstructionTemplate(RsActionInstructionDescription ActionInstructionDescription, string TemplateName)
        {
            for (int i = 0; i < ActionInstructionDescription.InstructionTemplates.Count; i++)
            {
                if (ActionInstructionDescription.InstructionTemplates[i].Name == TemplateName)
                {
                    return ActionInstructionDescription.InstructionTemplates[i];
                }
            }
            return null;
        }
        
        /// <summary>
        /// The lookup goes from definition to process template to motion-type template to its move
        /// description. Any missing link gives null.
        /// </summary>
        public PpInstructionArgumentData[] GetPpMoveInstructionArgumentDatas(string DefinitionName, string TemplateName, MotionType MotionType)
        {
            // Returns null when the named definition does not exist.
            if (!Task.ProcessDefinitions.Contains(DefinitionName))
            {
                return null;
            }
            RsInstructionTemplate InstTemplate = GetRsInstructionTemplate(Task.ProcessDefinitions[DefinitionName], TemplateName, MotionType);
            if (InstTemplate == null)
            {
                return null;
            }
            RsMoveInstructionDescription MoveInstDesc = GetRsMoveInstructionDescription(InstTemplate.Name);
            if (MoveInstDesc != null)
            {
                int problemIndex;
                RsInstructionParameter probelmParam;
                // Passes 256 as the instruction type for the argument data. The action instruction
                // path below uses the same value.
                return GetPpInstructionArgumentDatas(InstTemplate.InstructionArguments, MoveInstDesc, 256, false, out problemIndex, out probelmParam);
            }
            return null;
        }

        /// <summary>
        /// Wraps the static lookup and turns any exception into null.
        /// </summary>
        public RsProcessTemplate GetRsProcessTemplate(string ProcessDefinitionName, string ProcessTemplateName)
        {
            try
            {
                if (Task.ProcessDefinitions.Contains(ProcessDefinitionName))
                {
                    return GetRsProcessTemplate(Task.ProcessDefinitions[ProcessDefinitionName], ProcessTemplateName);
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public static RsProcessTemplate GetRsProcessTemplate (RsProcessDefinition ProcessDefinition, string ProcessTemplateName)
        {
            for (int i = 0; i < ProcessDefinition.ProcessTemplates.Count; i++)
            {
                if (ProcessDefinition.ProcessTemplates[i].Name == ProcessTemplateName)
                {
                    return ProcessDefinition.ProcessTemplates[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Like GetRsProcessTemplate, but returns the instruction template for one motion type.
        /// </summary>
        public RsInstructionTemplate GetRsMoveInstructionTemplate(string ProcessDefinitionName, string ProcessTemplateName, MotionType MotionType)
        {
            try
            {
                if (!Task.ProcessDefinitions.Contains(ProcessDefinitionName))
                {
                    return null;
                }
                RsInstructionTemplate InstructionTemplate = GetRsInstructionTemplate (Task.ProcessDefinitions[ProcessDefinitionName], ProcessTemplateName, MotionType);
                if (InstructionTemplate != null)
                {
                    return InstructionTemplate;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Stops at the first process template with this name. If that template has no entry for
        /// the motion type, null is returned without checking later same-named templates.
        /// </summary>
        public static RsInstructionTemplate GetRsInstructionTemplate(RsProcessDefinition ProcessDefintion, string ProcessTemplateName, MotionType MotionType)
        {
            for (int i = 0; i < ProcessDefintion.ProcessTemplates.Count; i++)
            {
                if (ProcessDefintion.ProcessTemplates[i].Name == ProcessTemplateName)
                {
                    return ProcessDefintion.ProcessTemplates[i].GetTemplate(MotionType);
                }
            }
            return null;
        }

        /// <summary>
        /// Falls back in this order when the preferred motion type has no template: Joint, then
        /// Linear, then Circular. It returns null only if none exists.
        /// </summary>
        public static RsInstructionTemplate GetRsInstructionTemplateAnyMotionType(RsProcessTemplate procTemplate, MotionType defaultMt)
        {
            //get defined MotionType
            RsInstructionTemplate TempTemplate = procTemplate.GetTemplate(defaultMt);
            //if not exsits, search any template
            if (TempTemplate == null)
            {
                TempTemplate = procTemplate.GetTemplate(MotionType.Joint);
                if (TempTemplate == null)
                {
                    TempTemplate = procTemplate.GetTemplate(MotionType.Linear);
                    if (TempTemplate == null)
                    {
                        TempTemplate = procTemplate.GetTemplate(MotionType.Circular);
                    }
                }
            }
            return TempTemplate;
        }

        /// <summary>
        /// Static form for callers without an LgTask. Exceptions become null.
        /// </summary>
        public static RsProcessDefinition GetRsProcessDefinition(RsTask Task, string Name)
        {
            try
            {
                if (Task.ProcessDefinitions.Contains(Name))
                {
                    return Task.ProcessDefinitions[Name];
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public RsMoveInstructionDescription GetRsMoveInstructionDescription(string InstName)
        {
            return GetRsMoveInstructionDescription(Task, InstName);
        }

        /// <summary>
        /// Exceptions from the collection become null.
        /// </summary>
        public static RsInstructionDescription GetRsInstructionDescription(RsTask Task, string InstName)
        {
            try
            {
                if (Task.InstructionDescriptions.Contains(InstName))
                {
                    return Task.InstructionDescriptions[InstName];
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public static RsMoveInstructionDescription GetRsMoveInstructionDescription(RsTask Task, string InstName)
        {
            // This cast throws if the named description is an action instruction rather than a
            // move instruction.
            return (RsMoveInstructionDescription)GetRsInstructionDescription(Task, InstName);
        }

        public static RsActionInstructionDescription GetRsActionInstructionDescription(RsTask Task, string InstName)
        {
            // This cast throws if the named description is a move instruction.
            return (RsActionInstructionDescription)GetRsInstructionDescription(Task, InstName);
        }

        public static PpInstructionArgumentData[] GetPpInstructionArgumentDatas(RsInstructionArgumentCollection InstructionArguments, RsInstructionDescription InstDec, int instructionType, bool isActionInstruction, out int problemIndex, out RsInstructionParameter probelmParam)
        {
            problemIndex = -1;
            probelmParam = null;
            // Arguments are matched by position against the flattened parameter groups. The first
            // name mismatch returns null and reports the index and parameter through the out
            // values.
            PpInstructionArgumentData[] PpArgumentData = new PpInstructionArgumentData[InstructionArguments.Count];
            int ArgCtr = 0;
            for (int i = 0; i < InstDec.InstructionParameterGroups.Count; i++)
            {
                RsInstructionParameterGroup ParamGrp = InstDec.InstructionParameterGroups[i];
                for (int j = 0; j < ParamGrp.InstructionParameters.Count; j++)
                {
                    RsInstructionParameter Param = ParamGrp.InstructionParameters[j];
                    // The bound is tested first, so indexing never runs past the argument list.
                    // For example, parameters A, B and C against arguments A and C fail at B, with
                    // problemIndex 1.
                    if ((ArgCtr < PpArgumentData.Length) && (InstructionArguments[ArgCtr].Name == Param.Name))
                    {
                        PpArgumentData[ArgCtr] = new PpInstructionArgumentData(instructionType,
                                                                               isActionInstruction,
                                                                               ArgCtr,
                                                                               Param.Name,
                                                                               Param.DataType,
                                                                               Param.Optional,
                                                                               Param.SyncReferencedData,
                                                                               Param.AccessMode,
                                                                               Param.Dimensions,
                                                                               ParamGrp.InstructionParameters.Count,
                                                                               j,
                                                                               InstructionArguments[ArgCtr].Enabled,
                                                                               InstructionArguments[ArgCtr].Value,
                                                                               Param.PointType);
                        ArgCtr++;
                    }
                    else
                    {
                        problemIndex = ArgCtr;
                        probelmParam = Param;
                        return null;
                    }
                }
            }
            // A count mismatch also returns null, for example when the template has more arguments
            // than the description has parameters.
            if (ArgCtr == PpArgumentData.Length)
            {
                return PpArgumentData;
            }
            else
            {
                return null;
            }
        }

        public static RsTask GetRsTask(RsInstruction inst)
        {
            try
            {
                if (inst == null)
                {
                    return null;
                }
                if (inst.Parent == null)
                {
                    return null;
                }
                // An instruction's parent is its path procedure, and the grandparent is the task.
                // Any other shape of the tree makes the cast throw, and that is returned as null.
                return (RsTask)inst.Parent.Parent;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// A path's parent is expected to be the task. Any other parent makes the cast throw, and
        /// that is returned as null.
        /// </summary>
        public static RsTask GetRsTask(RsPathProcedure path)
        {
            try
            {
                if (path == null)
                {
                    return null;
                }
                return (RsTask)path.Parent;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same conversion as for move instructions, but flagged as an action instruction and
        /// without a process definition step.
        /// </summary>
        public PpInstructionArgumentData[] GetPpActionInstructionArgumentDatas(PpActionInstructionTemplate Template)
        {
            RsActionInstructionDescription InstDesc = GetRsActionInstructionDescription(Task, Template.DescriptionName);
            if (InstDesc == null)
            {
                return null;
            }
            RsInstructionTemplate InstTemplate = GetActionInstructionTemplate(InstDesc, Template.TemplateName);
            if (InstTemplate == null)
            {
                return null;
            }            
            int problemIndex;
            RsInstructionParameter probelmParam;
            return GetPpInstructionArgumentDatas(InstTemplate.InstructionArguments, InstDesc, 256, true, out problemIndex, out probelmParam);
        }
        
        /// <summary>
        /// Looked up by the stored ControllerIndex, not through the task's parent.
        /// </summary>
        public bool HasProductionManager
        {
            get
            {
                return MainClass.myVc.RsVirtControllers.HasProductionManager(ControllerIndex);
            }
        }

        public PpGenericDataDescription GetDefaultPartAdvData
        {
            get
            {
                WELSAVO.PpRsControllerInfo ControllerInfo = MainClass.myVc.RsVirtControllers.FindRsControllerInfo(ControllerIndex);
                if (ControllerInfo != null)
                {
                    return ControllerInfo.DefaultPartAdv;
                }
                // Without controller info, the first partadv from the default settings is used.
                return AppSettings.DefaultRapidData.GenericRapidDatas.CopyFirstGenericDataByDataType("partadv");
            }
        }
        /// <summary>
        /// Looked up by the stored controller and task indices.
        /// </summary>
        public WELSAVO.PpRsTaskInfo GetPpRsTaskInfo
        {
            get
            {
                return MainClass.myVc.RsVirtControllers.FindRsControllerInfo(ControllerIndex).FindPpRsTaskInfo(TaskIndex);
            }
        }
        
        /// <summary>
        /// Builds the sync list for one part procedure and then sends it in a single
        /// SyncronizeObjectList call.
        /// </summary>
        public bool SyncPartProcedureToVC(string PartName, TreeNode browserNode, System.Windows.Forms.TreeListView.Tree.Node synchSimNode, bool UpdateSyncRefOnly, int SyncAsInlineDataSetting)
        {
            bool Success = true;
            PpObjectsToSyncronize SyncObjectList = new PpObjectsToSyncronize();
            // The bool passed here becomes addPathProcedureToSyncList in the overload.
            SyncPartProcedureToVC(PartName, browserNode, synchSimNode, SyncObjectList, Success);
            return SyncronizeObjectList(SyncObjectList, UpdateSyncRefOnly, SyncAsInlineDataSetting);
        }

        /// <summary>
        /// Rebuilds the part procedure: all its instructions are removed, then calls are added for
        /// the before-procedure, for each child node's path and for the after-procedure. Part data
        /// and its partadv are queued when a production manager exists, and the part procedure
        /// itself goes last. Returns false only when no part procedure exists, because none is
        /// created here.
        /// </summary>
        public bool SyncPartProcedureToVC(string PartName, TreeNode browserNode, System.Windows.Forms.TreeListView.Tree.Node synchSimNode, PpObjectsToSyncronize SyncObjectList, bool addPathProcedureToSyncList)
        {
            bool Success = true;
            RsPathProcedure partProcedure = FindPartProcedure(PartName, false);
            if(partProcedure != null)
            {
                LgPartProcedure LgPartProcedure = new LgPartProcedure(partProcedure);

                // Clear 
                if(LgPartProcedure.Path.Instructions.Count > 0)
                {
                    // Removes instructions from the end backwards so the remaining indices stay
                    // valid during removal.
                    for(int i = LgPartProcedure.Path.Instructions.Count - 1; i >=0; i--)
                    {
                        RsInstruction Inst = LgPartProcedure.Path.Instructions[i];
                        LgPartProcedure.Path.Instructions.Remove(Inst);
                    }
                }

                string ProcNameBefore = LgPartProcedure.PathBeforeName;
                if (ProcNameBefore != String.Empty)
                {
                    // First tries an existing action instruction with a "default" template. Only
                    // when that is missing is a plain procedure call description created.
                    RsActionInstruction ProcedureCallName = CreateActionInstruction(ProcNameBefore, "default");
                    if (ProcedureCallName == null)
                    {
                        ProcedureCallName = CreateProcedureCallInstruction(ProcNameBefore);
                    }
                    if (ProcedureCallName != null)
                    {
                        LgPartProcedure.Path.Instructions.Add(ProcedureCallName);
                    }
                    // The before-procedure is queued in its current module, because the module
                    // name passed is empty.
                    AddSinglePathProcedureSyncList(ProcNameBefore, String.Empty, SyncObjectList);
                }
                // Only one tree is used. When browserNode is given, the sync-simulation node is
                // ignored.
                if(browserNode != null)
                {
                    for(int i  = 0; i < browserNode.Nodes.Count; i++)
                    {
                        TreeNode ProcedureNode = browserNode.Nodes[i];
                        AddProcessToPartProgram(ProcedureNode.Text, LgPartProcedure, SyncObjectList, addPathProcedureToSyncList);
                    }
                }
                else if(synchSimNode != null)
                {
                    for (int i = 0; i < synchSimNode.Nodes.Count; i++)
                    {
                        System.Windows.Forms.TreeListView.Tree.Node ProcedureNode = synchSimNode.Nodes[i];
                        AddProcessToPartProgram(ProcedureNode.Text, LgPartProcedure, SyncObjectList, addPathProcedureToSyncList);
                    }
                }
                string ProcNameAfter = LgPartProcedure.PathAfterName;
                if (ProcNameAfter != String.Empty)
                {
                    RsActionInstruction ProcedureCallName = CreateActionInstruction(ProcNameAfter, "default");
                    if (ProcedureCallName == null)
                    {
                        ProcedureCallName = CreateProcedureCallInstruction(ProcNameAfter);
                    }
                    if (ProcedureCallName != null)
                    {
                        LgPartProcedure.Path.Instructions.Add(ProcedureCallName);
                    }
                    // The after-procedure is queued for sync only if it differs from the
                    // before-procedure, so the same procedure is not queued twice.
                    if (ProcNameAfter != ProcNameBefore)
                    {
                        AddSinglePathProcedureSyncList(ProcNameAfter, String.Empty, SyncObjectList);
                    }
                }
                
                string PartDataName = LgPartProcedure.PartDataName;
                
                if (!string.IsNullOrEmpty(PartDataName) && HasProductionManager)
                {
                    LgController Controller = new LgController((RsIrc5Controller)Task.Parent);
                    Hashtable UpdatedData = new Hashtable();
                    // The partdata must be declared in task scope in the station. A name that only
                    // the controller knows is not queued.
                    RsGenericDataDeclaration PartData = FindGenericDataByTypeAndName("partdata", PartDataName);
                    if (PartData != null)
                    {
                        LgGenericDataDeclaration LgPartData = new LgGenericDataDeclaration(PartData);
                        // Setting 2 moves the data into the part's own module and setting 3 into
                        // the process data module. Any other setting leaves the module as it is.
                        switch (LgPartData.SyncToModuleSetting)
                        {
                            case 2:
                                LgPartData.GenericDataDeclaration.ModuleName = LgPartProcedure.Path.ModuleName;
                                break;
                            case 3:
                                LgPartData.GenericDataDeclaration.ModuleName = VcProcDataModuleName;
                                break;
                        }
                        // The partdata's initial expression is parsed to find the name of the
                        // partadv it refers to.
                        GenericData.PartData PartDat = new GenericData.PartData(PartData.InitialExpression);
                        if (PartDat.AdvPart.Length > 0)
                        {
                            RsGenericDataDeclaration PartAdvData = FindGenericDataByTypeAndName("partadv", PartDat.AdvPart);
                            if (PartAdvData != null)
                            {
                                LgGenericDataDeclaration LgPartAdvData = new LgGenericDataDeclaration(PartAdvData);
                                switch (LgPartAdvData.SyncToModuleSetting)
                                {
                                    case 2:
                                        LgPartAdvData.GenericDataDeclaration.ModuleName = LgPartProcedure.Path.ModuleName;
                                        break;
                                    case 3:
                                        LgPartAdvData.GenericDataDeclaration.ModuleName = VcProcDataModuleName;
                                        break;
                                }
                                // The partadv is decided and queued before the partdata that names
                                // it, so it reaches the controller first.
                                if (ShouldDataBeSynchronized("partadv", PartDat.AdvPart, Controller.RealControllerMode, UpdatedData))
                                {
                                    LgPartAdvData.GenericDataDeclaration.Synchronize = true;
                                    SyncObjectList.AddSyncObject(LgPartAdvData.GenericDataDeclaration);
                                }
                                else
                                {
                                    LgPartAdvData.GenericDataDeclaration.Synchronize = false;
                                }
                            }
                        }

                        if (ShouldDataBeSynchronized("partdata", PartDataName, Controller.RealControllerMode, UpdatedData))
                        {
                            LgPartData.GenericDataDeclaration.Synchronize = true;
                            SyncObjectList.AddSyncObject(LgPartData.GenericDataDeclaration);
                        }
                        else
                        {
                            LgPartData.GenericDataDeclaration.Synchronize = false;
                        }
                    }
                }

                // The path is added after the partdata and partadv objects, so those data exist in
                // the controller before the procedure that uses them.
                SyncObjectList.AddSyncObject(LgPartProcedure.Path, false); // Synchronize path after the possible synch of partdata.
            }
            else
            {
                Success = false;
            }
            return Success;
        }
        
        /// <summary>
        /// Uses an action instruction with a "default" template when one exists, and otherwise
        /// generates a procedure-call description. A failed creation adds no call, but the path may
        /// still be queued.
        /// </summary>
        private void AddProcessToPartProgram(string processPathName, LgPartProcedure lgPartProc, PpObjectsToSyncronize SyncObjectList, bool addPathProcedureToSyncList)
        {
            RsActionInstruction ProcedureCallName = CreateActionInstruction(processPathName, "default");
            if (ProcedureCallName == null)
            {
                ProcedureCallName = CreateProcedureCallInstruction(processPathName);
            }
            if (ProcedureCallName != null)
            {
                 lgPartProc.Path.Instructions.Add(ProcedureCallName);
            }
            if (addPathProcedureToSyncList)
            {
                // When requested, each called process path is moved into the part's module and
                // queued for sync.
                AddSinglePathProcedureSyncList(processPathName, lgPartProc.Path.ModuleName, SyncObjectList);
            }
        }

        /// <summary>
        /// Builds the list and sends it in one step, like the part overload.
        /// </summary>
        public bool SyncSetupOrServiceProcedureToVC(string SetupName, bool UpdateSyncRefOnly, int SyncAsInlineDataSetting)
        {
            PpObjectsToSyncronize SyncObjectList = new PpObjectsToSyncronize();
            SyncSetupOrServiceProcedureToVC(SetupName, SyncObjectList);
            return SyncronizeObjectList(SyncObjectList, UpdateSyncRefOnly, SyncAsInlineDataSetting);
        }

        /// <summary>
        /// Always returns true, even when no path has that name. Setup and service menu data are
        /// queued only when a production manager exists, and both share one decision cache.
        /// </summary>
        public bool SyncSetupOrServiceProcedureToVC(string SetupName, PpObjectsToSyncronize SyncObjectList)
        {
            bool Success = true;
            RsPathProcedure SetupProcedure = FindPathProcedure(SetupName);
            if (SetupProcedure != null)
            {
                LgController LgCtrl = new LgController((RsIrc5Controller)Task.Parent);
                Hashtable UpdatedData = new Hashtable();
                LgPath Path = new LgPath(SetupProcedure);
                
                string SetupDataName = Path.SetupDataName;
                if (!string.IsNullOrEmpty(SetupDataName) && HasProductionManager)
                {
                    RsGenericDataDeclaration MenuData = FindGenericDataByTypeAndName("menudata", SetupDataName);
                    if (MenuData != null)
                    {
                        LgGenericDataDeclaration LgMenuData = new LgGenericDataDeclaration(MenuData);
                        switch (LgMenuData.SyncToModuleSetting)
                        {
                            case 2:
                                LgMenuData.GenericDataDeclaration.ModuleName = Path.Path.ModuleName;
                                break;
                            case 3:
                                LgMenuData.GenericDataDeclaration.ModuleName = VcProcDataModuleName;
                                break;
                        }
                        if (ShouldDataBeSynchronized("menudata", SetupDataName, LgCtrl.RealControllerMode, UpdatedData))
                        {
                            LgMenuData.GenericDataDeclaration.Synchronize = true;
                            SyncObjectList.AddSyncObject(LgMenuData.GenericDataDeclaration);
                        }
                        else
                        {
                            LgMenuData.GenericDataDeclaration.Synchronize = false;
                        }
                    }
                }
                
                string ServiceDataName = Path.ServiceDataName;
                if (!string.IsNullOrEmpty(ServiceDataName) && HasProductionManager)
                {
                    RsGenericDataDeclaration MenuData = FindGenericDataByTypeAndName("menudata", ServiceDataName);
                    if (MenuData != null)
                    {
                        LgGenericDataDeclaration LgMenuData = new LgGenericDataDeclaration(MenuData);
                        switch (LgMenuData.SyncToModuleSetting)
                        {
                            case 2:
                                LgMenuData.GenericDataDeclaration.ModuleName = Path.Path.ModuleName;
                                break;
                            case 3:
                                LgMenuData.GenericDataDeclaration.ModuleName = VcProcDataModuleName;
                                break;
                        }
                        if (ShouldDataBeSynchronized("menudata", ServiceDataName, LgCtrl.RealControllerMode, UpdatedData))
                        {
                            LgMenuData.GenericDataDeclaration.Synchronize = true;
                            SyncObjectList.AddSyncObject(LgMenuData.GenericDataDeclaration);
                        }
                        else
                        {
                            LgMenuData.GenericDataDeclaration.Synchronize = false;
                        }
                    }
                }

                
                // Called subpaths are queued before the setup procedure itself.
                ArrayList SubPaths = Path.FindPathProcCalls();
                if (SubPaths.Count > 0)
                {
                    for (int i = 0; i < SubPaths.Count; i++)
                    {
                        // FindPathProcCalls returns names. Only calls to paths that exist in the
                        // station are queued.
                        RsPathProcedure SubPath = FindPathProcedure((string)SubPaths[i]);
                        if (SubPath != null)
                        {
                            SyncObjectList.AddSyncObject(SubPath, true);
                        }
                    }
                }
                
                SyncObjectList.AddSyncObject(SetupProcedure, true);
            }
            return Success;
        }

        /// <summary>
        /// False when the path does not exist. Otherwise the result of sending the list.
        /// </summary>
        public bool SyncSinglePathProcedureToVC(string PathName, string ModuleName, bool UpdateSyncRefOnly, int SyncAsInlineDataSetting)
        {
            if (FindPathProcedure(PathName) != null)
            {
                PpObjectsToSyncronize SyncObjectList = new PpObjectsToSyncronize();
                AddSinglePathProcedureSyncList(PathName, ModuleName, SyncObjectList);
                return SyncronizeObjectList(SyncObjectList, UpdateSyncRefOnly, SyncAsInlineDataSetting);
            }
            return false;
        }

        /// <summary>
        /// Called subpaths keep their own modules. Only the named path may be moved to ModuleName.
        /// </summary>
        public void AddSinglePathProcedureSyncList(string PathName, string ModuleName, PpObjectsToSyncronize SyncObjectList)
        {
            RsPathProcedure SetupProcedure = FindPathProcedure(PathName);
            if (SetupProcedure != null)
            {
                LgPath Path = new LgPath(SetupProcedure);
                // An empty module name keeps the path in its current module.
                if (ModuleName != String.Empty)
                {
                    Path.Path.ModuleName = ModuleName;
                }

                ArrayList SubPaths = Path.FindPathProcCalls();
                for (int i = 0; i < SubPaths.Count; i++)
                {
                    RsPathProcedure SubPath = FindPathProcedure((string)SubPaths[i]);
                    if (SubPath != null)
                    {
                         SyncObjectList.AddSyncObject(SubPath, true);
                    }
                }
                
                SyncObjectList.AddSyncObject(SetupProcedure, true);
            }
        }


        public bool SyncCalibrationToVC(string callibrationName, bool UpdateSyncRefOnly, int SyncAsInlineDataSetting)
        {
            // The name and sync options are not used. All calibrations are synced.
            return SyncCalibrationToVC();
        }

        /// <summary>
        /// Syncs each stored calibration's data and procedures, then a CalibrationList constant
        /// that pairs calibration names with the procedures that synced. Finally it copies the
        /// calibration view assemblies into the controller's HOME directory. The result is true
        /// whatever happens to the individual syncs or copies.
        /// </summary>
        public bool SyncCalibrationToVC()
        {
            // The calibration module is loaded before any data is synced into it, because every
            // declaration below names "CalibData" as its module.
            MainClass.myVc.LoadModule(Task, VcCalibDataModuleInfo);

            PpMachiningDataStructure MachiningData = MachiningDataStructure;
            // With no stored calibration structure there is nothing to sync, and this counts as
            // success.
            if(MachiningData == null)
            {
                return true;
            }

            List<string> calPositions = new List<string>();
            List<string> calData = new List<string>();
            
            // A calibration whose sync reports failure contributes no names, even if some of its
            // procedures did sync.
            foreach (PpCalibData data in MachiningData.CalibDatas)
            {
                List<string> procNames = new List<string>();
                if (SyncSingleCalibrationToVC(data, ref procNames))
                {
                    if (procNames.Count > 0)
                    {
                        foreach (string procName in procNames)
                        {
                            calData.Add(procName);
                            calPositions.Add(data.CalibDataName);
                        }
                    }
                }
            }

            // string CalibrationList{2,n}:=[["CalibName","CalibName",...],["ProcName","ProcName",...]];
            int[] dimensions = { 2, calData.Count };
            // Builds a RAPID 2-by-n string array literal: the first row holds calibration names
            // and the second the procedure names, paired by column. With two procedures A1 and A2
            // under calibration C, the result is [["C","C"],["A1","A2"]].
            string proInput = "[[";
            for (int i = 0; i < calData.Count; i++)
            {
                proInput += "\"" + calPositions[i] + "\"";
                if (i < calData.Count - 1)
                {
                    proInput += ",";
                }
            }
            proInput += "],[";
            for (int i = 0; i < calData.Count; i++)
            {
                proInput += "\"" + calData[i] + "\"";
                if (i < calData.Count - 1)
                {
                    proInput += ",";
                }
            }
            proInput += "]]";
            // With no synced procedures, the literal is "[[],[]]" and the dimensions are {2, 0}.
            SynSingleData("CalibrationList", "string", dimensions, "CalibData", RapidStorageType.Constant, proInput);
            LgController lgController = new LgController((RsIrc5Controller)Task.Parent);
            //Copy dll files to virtual controller

            try
            {
                // The calibration view files are copied into the controller's HOME directory. A
                // file already present there is never overwritten.
                string desDir = Path.Combine(lgController.BaseDirectory, "HOME");
                // The source files are looked up next to the running assembly.
                DirectoryInfo dirFrom = new DirectoryInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                //check existence 
                if (!File.Exists(Path.Combine(dirFrom.FullName, ResManager.GetString("FILENAME_TpsView_Calibration"))) 
                 || !File.Exists(Path.Combine(dirFrom.FullName, ResManager.GetString("FILENAME_TpsView_Calibration_gtpu"))))
                {
                    // Missing files are only logged. The copy loop below still runs and copies
                    // whatever is there.
                    MainClass.OutputLog(LogMessageSeverity.Error, Task.Name + ": ", ResManager.GetString("FILECALIBNOTEXIST") + ResManager.GetString("FILENAME_TpsView_Calibration"));
                    MainClass.OutputLog(LogMessageSeverity.Error, Task.Name + ": ", ResManager.GetString("FILECALIBNOTEXIST") + ResManager.GetString("FILENAME_TpsView_Calibration_gtpu"));
                }
             
                // Only the two named view files are copied. Every other assembly in the directory
                // is ignored.
                foreach (FileInfo file in dirFrom.GetFiles("*.dll"))
                {
                    string fileName = file.Name;
                    if (fileName == ResManager.GetString("FILENAME_TpsView_Calibration") || fileName == ResManager.GetString("FILENAME_TpsView_Calibration_gtpu"))
                    {
                        string desFile = Path.Combine(desDir, fileName);
                        if (!File.Exists(desFile))
                        {
                            file.CopyTo(desFile);
                            MainClass.OutputLog(LogMessageSeverity.Information, Task.Name + ": ", ResManager.GetString("FILECOPYPASS") + fileName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                 MainClass.OutputLog(LogMessageSeverity.Error, Task.Name + ": ", ResManager.GetString("FILECOPYFAIL") + ex.ToString());
            }
            return true;
        }

        /// <summary>
        /// Returns null for unknown names and, through the caught cast, for move instruction
        /// descriptions.
        /// </summary>
        private RsActionInstructionDescription GetActionInstructionDescription(string DescriptionName)
        {
            try
            {
                if (Task.InstructionDescriptions.Contains(DescriptionName))
                {
                    return (RsActionInstructionDescription)Task.InstructionDescriptions[DescriptionName];
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds one CalibWOBJ instruction. The first time, its description is imported from an
        /// XML file in the controller's HOME directory. Returns null when the file is missing or
        /// cannot be imported, and on any exception, which is logged.
        /// </summary>
        public RsActionInstruction CreateCalibrationActionInstruction(string wobj, string oldWobj, string CalibName, PpCalibTargets robtargets)
        {
            try
            {
                // Imports the instruction description only when the task lacks it, so repeated
                // calls do not re-import it.
                if (GetActionInstructionDescription("CalibWOBJ") == null)
                {
                    LgController lgController = new LgController((RsIrc5Controller)Task.Parent);
                    string textFileName = Path.Combine(Path.Combine(lgController.BaseDirectory, "HOME"), "CalibWOBJ.xml");
                    // The instruction XML is written once from the embedded resource. An existing
                    // file is kept as it is.
                    if (!File.Exists(textFileName))
                    {
                        TextWriter wr = new StreamWriter(textFileName);
                        string calibContents = ResManager.GetTextFile("FILE_CALIBRATION_INSTRUCTION");
                        // When the resource is empty, nothing is written.
                        if (calibContents != "")
                        {
                            wr.Write(calibContents);
                            wr.Close();
                        }
                    }
                    
                    string CalibInstFile = String.Empty;
                    if (File.Exists(textFileName))
                    {
                        CalibInstFile = textFileName;
                    }
                    else
                    {
                        return null;
                    }
                    if (CalibInstFile != String.Empty)
                    {
                        InstTemplates.ControllerInstructions ControllerInstructions = new InstTemplates.ControllerInstructions(Task);
                        if (!ControllerInstructions.ImportActionInstruction(CalibInstFile))
                        {
                            return null;
                        }
                    }
                }

                // The result variable name is the calibration procedure name plus "__Result". This
                // must match the declaration that SyncSingleCalibrationToVC creates with the same
                // suffix.
                string resultString = CalibName + "__" + "Result";
                
                // The template name here is "Default" with a capital D, unlike the "default" used
                // for procedure calls.
                RsActionInstruction sensorProc = new RsActionInstruction(Task, "CalibWOBJ", "Default");
                int index = 0;
                // The first three arguments are, in order, the old work object, the new work
                // object and the result variable name. The CAD and measured target slots are
                // counted from this index.
                sensorProc.InstructionArguments[index++].Value = oldWobj;
                sensorProc.InstructionArguments[index++].Value = wobj;
                sensorProc.InstructionArguments[index++].Value = resultString;
                // The target list holds the CAD targets in its first half and their matching
                // measured targets in its second half. Target i therefore pairs with target i +
                // count.
                int count = robtargets.Count / 2;
                // The instruction arguments are laid out so that CAD target names start right
                // after the three fixed arguments, and each measured target sits ten argument
                // slots after its CAD partner. The layout assumes count is at most ten.
                for (int i = 0, j = index; i < count; i++, j++)
                {
                    // For example, with 10 entries, count is 5. Arguments 3 to 7 get the CAD names
                    // and arguments 13 to 17 their measured partners.
                    sensorProc.InstructionArguments[j].Value = robtargets[i].TargetName;
                    sensorProc.InstructionArguments[j + 10].Value = robtargets[i + count].TargetName;
                }

                return sensorProc;
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, Task.Name + ":", "Create procedure call: Calibration failed. " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Finds the declaration in the given module, or creates it with the given type,
        /// dimensions, storage and value. Then it syncs just that item from station to controller.
        /// Exceptions are logged and swallowed, so callers cannot tell whether it worked.
        /// </summary>
        private void SynSingleData(string name, string type, int[] dimensions, string moduleName, RapidStorageType storageType, string data)
        {
            try
            {
                RsGenericDataDeclaration otherData = null;
                RsDataDeclaration curData = Task.FindDataDeclarationFromModuleScope(name, moduleName);
                if (curData != null)
                {
                    // A declaration of this name that is not generic data is treated as absent,
                    // and a new one is created.
                    otherData = curData as RsGenericDataDeclaration;
                }
                if (otherData == null)
                {
                    otherData = new RsGenericDataDeclaration(name, type, dimensions);
                    otherData.ModuleName = moduleName;
                    otherData.StorageType = storageType;
                    // An empty value leaves the new declaration without an initial expression.
                    if (data != "")
                        otherData.InitialExpression = data;
                    Task.DataDeclarations.Add(otherData);
                }
                otherData.Synchronize = true;
                List<SyncLogMessage> SyncLogMessages = new List<SyncLogMessage>();
                // Data already declared in the module is reused as it is. The type, storage and
                // initial value passed in apply only when the data is newly created.
                Task.SyncData(otherData.ModuleName + "/" + otherData.Name, SyncDirection.StationToController, SyncLogMessages);

            }
            catch (Exception ex)
            {
                MainClass.OutputLog("Exception occured: ", ex.Message);
            }

        }
        /// <summary>
        /// Scalar form without dimensions. The steps are otherwise the same as in the array
        /// overload.
        /// </summary>
        private void SynSingleData(string name, string type, string moduleName, RapidStorageType storageType, string data)
        {
            try
            {
                RsGenericDataDeclaration otherData = null;

                RsDataDeclaration curData = Task.FindDataDeclarationFromModuleScope(name, moduleName);
                if (curData != null)
                {
                    otherData = curData as RsGenericDataDeclaration;
                }
                if (otherData == null)
                {
                    otherData = new RsGenericDataDeclaration(name, type);
                    otherData.ModuleName = moduleName;
                    otherData.StorageType = storageType;
                    if (data != "")
                        otherData.InitialExpression = data;

                    Task.DataDeclarations.Add(otherData);
                }

                otherData.Synchronize = true;
                List<SyncLogMessage> SyncLogMessages = new List<SyncLogMessage>();
                Task.SyncData(otherData.ModuleName + "/" + otherData.Name, SyncDirection.StationToController, SyncLogMessages);
            }
            catch (Exception ex)
            {
                MainClass.OutputLog("Exception occured: ", ex.Message);
            }

        }

        

        
        /// <summary>
        /// For one calibration, writes the CAD and measured target name arrays and syncs each CAD
        /// target and its measured partner, creating the partner if needed. Then, for each
        /// procedure, it writes result and input arrays, makes CAD_ and Temp_ copies of its work
        /// object, rebuilds the procedure as one CalibWOBJ call and syncs it. The result is taken
        /// from the last procedure handled.
        /// </summary>
        private bool SyncSingleCalibrationToVC(PpCalibData calibData, ref List<string> procNameList)
        {
            bool Success = true;

            List<RsPathProcedure> procedureList = new List<RsPathProcedure>();
            // Procedure names that no longer exist as paths are dropped. When none remain, the
            // calibration returns false before writing anything.
            foreach (string procName in calibData.ProcNames)
            {
                RsPathProcedure path = FindPathProcedure(procName);
                if (path != null)
                {
                    procedureList.Add(path);
                }
            }

            if(procedureList.Count == 0)
            {
                return false;
            }
            
            PpCalibTargets targetList = calibData.Targets;
            PpCalibTargets calibTargetList = new PpCalibTargets();
            // calibTargetList ends up twice as long as targetList: first the CAD targets, then the
            // same targets with "CAD_" removed. CreateCalibrationActionInstruction depends on this
            // half-and-half order.
            foreach (PpCalibTarget t in targetList)
            {
                calibTargetList.Add(t);
            }
            foreach (PpCalibTarget t in targetList)
            {
                // For example, "CAD_p1" becomes "p1". Names without the prefix are copied
                // unchanged.
                PpCalibTarget tar = new PpCalibTarget(t.TargetName.Replace("CAD_", ""), t.TargetType);
                calibTargetList.Add(tar);
            }
            
            // Calibration data names start with the calibration name and a double underscore, for
            // example "Cal1__CADPts".
            string calProcNameHead = calibData.CalibDataName + "__";
            string proInput = string.Empty;

            //for CAD points

            int pointCount = targetList.Count;

            // Both the CADPts and the Pts arrays use this single dimension. This holds because the
            // second half of calibTargetList has exactly pointCount entries.
            int[] dimensions = { pointCount };
            proInput = "[";
            for (int i = 0; i < pointCount; i++)
            {
                proInput += "\"" + targetList[i].TargetName + "\"";
                if (i < pointCount - 1)
                {
                    proInput += ",";
                }
            }
            proInput += "]";
            // For example, targets CAD_p1 and CAD_p2 give ["CAD_p1","CAD_p2"] here and ["p1","p2"]
            // for Pts.
            SynSingleData(calProcNameHead + "CADPts", "string", dimensions, "CalibData", RapidStorageType.Constant, proInput);
            
            proInput = "[";
            // Starts at pointCount so that only the second half, the names without the prefix,
            // goes into the Pts array.
            for (int i = pointCount; i < calibTargetList.Count; i++)
            {
                proInput += "\"" + calibTargetList[i].TargetName + "\"";
                if (i < calibTargetList.Count - 1)
                {
                    proInput += ",";
                }
            }
            proInput += "]";

            SynSingleData(calProcNameHead + "Pts", "string", dimensions, "CalibData", RapidStorageType.Constant, proInput);

            //create CAD point
            for (int i = 0; i < targetList.Count; i++)
            {
                string targetName = targetList[i].TargetName;
                // CAD targets are looked up in the global default calibration module, not in the
                // per-task one.
                string moduleName = AppSettings.Global.VcSettings.DefaultCalibDataModuleName;
                RsDataDeclaration target = Task.FindDataDeclarationFromModuleScope(targetName, moduleName);
                // A missing declaration makes the access below throw. The catch logs it, and the
                // loop goes on to the measured partner.
                try
                {
                    // Passing false for real-controller mode means ShouldDataBeSynchronized always
                    // returns true here.
                    target.Synchronize = ShouldDataBeSynchronized(target.DataType, target.Name, false, new Hashtable());
                    List<SyncLogMessage> SyncLogMessages = new List<SyncLogMessage>();
                    Task.SyncData(target.ModuleName + "/" + target.Name, SyncDirection.StationToController, SyncLogMessages);
                }
                catch (Exception ex)
                {
                    MainClass.OutputLog(LogMessageSeverity.Error, Task.Name + ": " + (target?.ModuleName ?? moduleName), "synchronize to VC failed. " + ex.ToString());
                }
                 
                try
                {
                    LgTask lgTask = new LgTask(Task);
                    // The partner is the entry pointCount places further on, which is the same
                    // name without "CAD_".
                    string name = calibTargetList[i + targetList.Count].TargetName;
                    RsRobTarget robtarget = lgTask.FindRsRobTargetByName(name);
                    // A declaration found in the target's own module scope takes precedence over
                    // the one found by name.
                    RsDataDeclaration dt = (robtarget == null) ? null : Task.FindDataDeclarationFromModuleScope(robtarget.Name, robtarget.ModuleName);
                    if (dt != null)
                        robtarget = dt as RsRobTarget;
                    // If no robtarget is found, a variable one is declared in the default
                    // calibration data module so that the sync below has something to send.
                    if (robtarget == null)
                    {
                        robtarget = new RsRobTarget();
                        robtarget.Name = name;
                        robtarget.ModuleName = AppSettings.Global.VcSettings.DefaultCalibDataModuleName;
                        robtarget.StorageType = RapidStorageType.Variable;
                        Task.DataDeclarations.Add(robtarget);
                    }
                    robtarget.Synchronize = true;
                    List<SyncLogMessage> syncLogMessages = new List<SyncLogMessage>();
                    Task.SyncData(robtarget.ModuleName + "/" + robtarget.Name, SyncDirection.StationToController, syncLogMessages);
                }
                catch (Exception ex)
                {
                    MainClass.OutputLog(LogMessageSeverity.Error, Task.Name + ": Calibration:", "Create robtarget for calibration failed. " + ex.ToString());
                }
            }


            foreach (RsPathProcedure procedure in procedureList)
            {
                // The work object name is the procedure name with the calibration prefix removed.
                // For example, procedure "Cal1__wobj1" under calibration "Cal1" gives "wobj1".
                string wobjName = procedure.Name.Replace(calProcNameHead, "");
                string procNameHead = procedure.Name + "__";
                // Initial value of the three-element result string array, as the RAPID literal
                // ["." + "0", "." + "0", ""].
                proInput = "[\".0\",\".0\",\"\"]";


                int[] resultDimension = { 3 };
                // For example, "Cal1__wobj1__Result" in CalibData. The instruction receives the
                // same name through CreateCalibrationActionInstruction.
                SynSingleData(procNameHead + "Result", "string", resultDimension, "CalibData", RapidStorageType.Variable, proInput);
                procedure.Synchronize = true;


                // add proc-calls for calibration 
                try
                {
                    //del all instructions
                    if (procedure.Instructions.Count > 0)
                    {
                        for (int i = procedure.Instructions.Count - 1; i >= 0; i--)
                        {
                            RsInstruction Inst = procedure.Instructions[i];
                            procedure.Instructions.Remove(Inst);
                        }
                    }

                    RsDataDeclaration wobj = Task.FindDataDeclarationFromModuleScope(wobjName, procedure.ModuleName);

                    RsWorkObject wobj1 = wobj as RsWorkObject;
                    wobj.Synchronize = true;

                    RsWorkObject wobjNew = null;
                    RsWorkObject wobjTemp = null;

                    if (wobj1 != null)
                    {
                        // The CAD copy is stored as a constant and the Temp copy as a variable.
                        // Each name gets a free "_n" suffix from GetValidWObjName, so an existing
                        // work object is never overwritten.
                        string calibWobjName = "CAD_" + wobj1.Name;
                        calibWobjName = GetValidWObjName(calibWobjName);

                        // GetValidWObjName checks only task scope and existing work objects. This
                        // extra lookup also covers the original's module before the copy is added.
                        if (Task.FindDataDeclarationFromModuleScope(calibWobjName, wobj1.ModuleName) == null)
                        {
                            wobjNew = wobj1.Copy() as RsWorkObject;
                            if (wobjNew != null)
                            {
                                wobjNew.Name = calibWobjName;
                                wobjNew.StorageType = RapidStorageType.Constant;
                                Task.DataDeclarations.Add(wobjNew);
                            }
                        }
                        string TempWobjName = "Temp_" + wobj1.Name;
                        TempWobjName = GetValidWObjName(TempWobjName);
                        if (Task.FindDataDeclarationFromModuleScope(TempWobjName, wobj1.ModuleName) == null)
                        {
                            wobjTemp = wobj1.Copy() as RsWorkObject;
                            if (wobjTemp != null)
                            {
                                wobjTemp.Name = TempWobjName;
                                wobjTemp.StorageType = RapidStorageType.Variable;
                                Task.DataDeclarations.Add(wobjTemp);
                            }
                        }

                        if (wobjTemp != null)
                        {
                            wobjTemp.Synchronize = true;
                            List<SyncLogMessage> SyncLogMessages = new List<SyncLogMessage>();
                            // Only the Temp copy is sent to the controller here. The CAD copy and
                            // the original are marked or added without a separate sync.
                            Task.SyncData(wobjTemp.ModuleName + "/" + wobjTemp.Name, SyncDirection.StationToController, SyncLogMessages);
                        }
                    }


                     // Builds a four-element string array: the CAD copy, the Temp copy, the
                     // original work object, and the picture name. A work object that was not
                     // created leaves an empty string in its slot.
                     proInput = "[\"" + 
                                ((wobjNew == null)?"":wobjNew.ToString()) + "\",\"" + 
                                ((wobjTemp == null)?"":wobjTemp.ToString()) + "\",\"" + 
                                ((wobj1 == null)?"":wobj1.ToString()) + "\",\"" + 
                                 calibData.pictureName + "\"]";

                     int[] inputDimension = { 4 };
                     // For example, "Cal1__wobj1__Input", stored as a constant in CalibData.
                     SynSingleData(procNameHead + "Input", "string", inputDimension, "CalibData", RapidStorageType.Constant, proInput);

                    // The CAD copy's name goes into the instruction's first argument and the
                    // derived original work object name into the second.
                    RsActionInstruction procInst = CreateCalibrationActionInstruction(wobjName, wobjNew.Name, procedure.Name, calibTargetList);
                    if (procInst != null)
                    {
                        procedure.Instructions.Add(procInst);
                    }

                    ArrayList NameList = new ArrayList();

                    // Only this procedure is sent, and its result becomes the method's current
                    // result.
                    Success = Task.SyncPathProcedure(procedure.ModuleName + "/" + procedure.Name, SyncDirection.StationToController, NameList);

                    // The name is recorded only when no exception was thrown. SyncCalibrationToVC
                    // builds CalibrationList from these names.
                    procNameList.Add(procedure.Name);

                    MainClass.OutputLog(LogMessageSeverity.Information, Task.Name + ": " + procedure.ModuleName + ": " + procedure.Name, 
                                                "synchronize to VC." );
                }
                catch (Exception ex)
                {
                    Success = false;
                    MainClass.OutputLog(LogMessageSeverity.Error, Task.Name + ": " + procedure.ModuleName + " synchronize to VC: " + procedure.Name + " failed.", 
                                            ex.ToString());
                }
            }
            return Success;
        }

        /// <summary>
        /// Sends objects in list order: paths with SyncPathProcedure and data with SyncData, both
        /// by their id. The order in which objects were queued is therefore the order in which they
        /// reach the controller. The decision cache is shared by all reference updates of one run.
        /// </summary>
        public bool SyncronizeObjectList(PpObjectsToSyncronize SyncObjectList, bool UpdateSyncRefOnly, int SyncAsInlineDataSetting)
        {
            bool Success = true;
            LgController LgCtrl = new LgController((RsIrc5Controller)Task.Parent);
            Hashtable UpdatedData = new Hashtable();

            // First pass: marks every path for sync and refreshes its references. This completes
            // for all objects before any object is sent to the controller.
            for (int i = 0; i < SyncObjectList.List.Count; i++)
            {
                PpSyncObject SyncObject = SyncObjectList.List[i];
                if (SyncObject.IsPathProcedure)
                {
                    // Paths are located by name and module. A path moved or removed since it was
                    // queued is skipped in this pass.
                    RsPathProcedure PathProcedure = Task.FindPathProcedureFromModuleScope(SyncObject.ObjectName, SyncObject.ModuleName);
                    if (PathProcedure != null)
                    {
                        LgPath LgPath = new LgPath(PathProcedure);
                        LgPath.Path.Synchronize = true;
                        if (SyncObject.UpdateSyncRef)
                        {
                            LgPath.UpdateSyncReferences(LgCtrl.RealControllerMode, UpdatedData, SyncAsInlineDataSetting);
                        }
                    }
                }
            }
            // When only references are to be updated, the second pass is skipped and the result is
            // always true.
            if (UpdateSyncRefOnly)
            {
                return true;
            }
            for (int i = 0; i < SyncObjectList.List.Count; i++)
            {
                PpSyncObject SyncObject = SyncObjectList.List[i];
                if (SyncObject.IsPathProcedure)
                {
                    try
                    {
                        ArrayList LogMessages = new ArrayList();
                        // A false return and an exception both mark failure, but the loop
                        // continues with the next object.
                        if (!Task.SyncPathProcedure(SyncObject.PathProcedureId, SyncDirection.StationToController, LogMessages))
                        {
                            Success = false;
                            MainClass.OutputLog(LogMessageSeverity.Error, Task.Name + ": " + SyncObject.ModuleName + " " + ResManager.GetString("Menu_Synchronize_To_VC") + " : " + SyncObject.ObjectName + " " + ResManager.GetString("OUTPUT_FAILED") + ": ", "Unknown reason");
                        }
                        MainClass.CreateSyncToVcLogMessage2(Task.Name + ": " + SyncObject.ModuleName + ": " + SyncObject.ObjectName, LogMessages, false);
                        MainClass.OutputLog(LogMessageSeverity.Information, Task.Name + ": " + SyncObject.ModuleName + " " + ResManager.GetString("Menu_Synchronize_To_VC"), SyncObject.ObjectName);
                    }
                    catch (Exception ex)
                    {
                        Success = false;
                        MainClass.OutputLog(LogMessageSeverity.Error, Task.Name + ": " + SyncObject.ModuleName + " " + ResManager.GetString("Menu_Synchronize_To_VC") + " : " + SyncObject.ObjectName + " " + ResManager.GetString("OUTPUT_FAILED") + ": ", ex.ToString());
                    }
                }
                else
                {
                    // Failures in data sync are logged but do not change the returned result. Only
                    // path procedure failures do.
                    try
                    {
                        List<SyncLogMessage> SyncLogMessages = new List<SyncLogMessage>();
                        Task.SyncData(SyncObject.PathProcedureId, SyncDirection.StationToController, SyncLogMessages);
                        MainClass.CreateSyncToVcLogMessage(Task.Name + ": " + SyncObject.ModuleName, SyncLogMessages, false);
                    }
                    catch (Exception ex)
                    {
                        MainClass.OutputLog(LogMessageSeverity.Error, Task.Name + ": " + SyncObject.ModuleName, ResManager.GetString("Menu_Synchronize_To_VC") + " " + ResManager.GetString("OUTPUT_FAILED") + ": " + ex.ToString());
                    }
                }
            }
            return Success;
        }

        /// <summary>
        /// Prefers an existing action instruction named like the procedure with a "default"
        /// template. Otherwise it generates a procedure-call description.
        /// </summary>
        public RsActionInstruction GetProcedureCallInstruction(string ProcedureCallName)
        {
            RsActionInstruction AInst = CreateActionInstruction(ProcedureCallName, "default");
            if (AInst == null)
            {
                AInst = CreateProcedureCallInstruction(ProcedureCallName);
            }
            return AInst;
        }

        public RsActionInstruction CreateProcedureCallInstruction(string ProcedureCallName)
        {
            try
            {
                // The description name is the procedure name itself, with one template named
                // "default". GetProcedureCallInstruction relies on that template name.
                RsActionInstructionDescription ProcInstDesc = new RsActionInstructionDescription(ProcedureCallName);
                ProcInstDesc.InformationText = "PROC";
                RsInstructionTemplate ProcInstTemplate = new RsInstructionTemplate();
                ProcInstTemplate.Name = "default";
                ProcInstDesc.InstructionTemplates.Add(ProcInstTemplate);
                Task.InstructionDescriptions.Add(ProcInstDesc);
                LgActionInstructionDescription ProcInstDescLg = new LgActionInstructionDescription(ProcInstDesc);
                // The private key marks this description as a generated procedure call.
                // IsPathProcedureCall tests for it, and ActionInstructionTemplates uses it to hide
                // these descriptions.
                ProcInstDescLg.SetPrivateKey();
                return new RsActionInstruction(Task, ProcedureCallName, "default");
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, InterfaceHelper.TextApplicationName, ResManager.GetString("OUTPUT_CreationOfProcCall") + ": " + ProcedureCallName + " " + ResManager.GetString("OUTPUT_FAILED") + ": " + ex.ToString());
                return null;
            }
        }

        public RsPathProcedure FindPartProcedure(string PartName, bool AutoCreate)
        {
            // The module name is "m" plus the part name, trimmed so the whole name fits in
            // MaxRapidNameLength. With a length of 32, the part name keeps at most 31 characters,
            // taken from its end.
            string ModuleName = "m" + ppSupport.PpHelper.TrimStringLengthKeepEnd(PartName, MaxRapidNameLength - 1, false);
            return FindPartProcedure(PartName, ModuleName, AutoCreate);
        }

        /// <summary>
        /// Returns an existing path of this name from any module. With AutoCreate, a new part cycle
        /// is made in ModuleName, but only if the name is valid in task scope. Every failure gives
        /// null.
        /// </summary>
        public RsPathProcedure FindPartProcedure(string PartName, string ModuleName, bool AutoCreate)
        {
            RsPathProcedure PartProcedure = FindPathProcedure(PartName);
            if (PartProcedure != null)
            {
                return PartProcedure;
            }
            if (AutoCreate)
            {
                if (Task.IsValidRapidNameInTaskScope(PartName))
                {
                    try
                    {
                        PartProcedure = new RsPathProcedure(PartName);
                        // The procedure is added to the task before its module name and type are
                        // set.
                        Task.PathProcedures.Add(PartProcedure);
                        PartProcedure.ModuleName = ModuleName;
                        LgPartProcedure LgPartProcedure = new LgPartProcedure(PartProcedure);
                        LgPartProcedure.PathType = NodeBase.ENodeType.PartCycle;
                        // Auto Create part data as well, if partdata exist in the VC.
                        if (FindGenericDataByTypeAndName("partdata", DefaultPartDataName(PartName)) != null)
                        {
                            LgPartProcedure.PartDataName = DefaultPartDataName(PartName);
                        }
                        return PartProcedure;
                    }
                    catch (Exception ex)
                    {
                        MainClass.OutputLog(LogMessageSeverity.Error, InterfaceHelper.TextApplicationName, ResManager.GetString("OUTPUT_CreationOf") + ": " + PartName + " " + ResManager.GetString("OUTPUT_FAILED") + ": " + ex.ToString());
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        public string DefaultPartDataName(string PartName)
        {
            // The "pd_" prefix takes three characters, so the part name is trimmed to
            // MaxRapidNameLength - 3.
            return "pd_" + ppSupport.PpHelper.TrimStringLengthKeepEnd(PartName, MaxRapidNameLength - 3, false);
        }

        public string DefaultMenuDataName(string PathName, int MenuDataType)
        {
            // The prefix is "md" plus the menu type. The three-character allowance matches the
            // prefix length only while the type is a single digit.
            return "md" + MenuDataType.ToString() + ppSupport.PpHelper.TrimStringLengthKeepEnd(PathName, MaxRapidNameLength - 3, false);
        }

        public void SaveCuttingParamTables2Station(TreeNode CuttingParamTablesNode)
        {
        }

        /// <summary>
        /// Only a robtarget declared in that module is renamed. Other data of the same name gives
        /// false without any change.
        /// </summary>
        public bool RenameCalibPoint(string oldName, string newName, string moduleName)
        {
            RsDataDeclaration target = Task.FindDataDeclarationFromModuleScope(oldName, moduleName);
            if (target != null && (target is RsRobTarget))
            {
                target.Name = newName;
                RsTarget[] targets = Task.FindTargetsByRobTarget(target as RsRobTarget);
                
                // The rename succeeds only when exactly one target wraps the robtarget. The data
                // name has already changed by then.
                if (targets.Length == 1)
                {
                    targets[0].Name = newName;
                    return true;
                }
                else
                {
                    return false;
                }

            }
            else
                return false;
        }

      
        public int CalibTargetsNum
        {
            get
            {
                // Defaults to 5 targets per calibration when nothing is stored.
                return ObjAttributes.ReadInt(Task, cKeyCalibTargetsNum, 5);
            }
            set
            {
                ObjAttributes.WriteInt(Task, cKeyCalibTargetsNum, value);
            }
        }
        public void SaveMachiningDataStructure(TreeNode TaskNode)
        {
            // Saves only when the node is the calibration list.
            if (!(TaskNode.Tag as NodeBase is NodeCalibrationList))
            {
                return;
            }

            try
            {
                TreeNode CalibrationTreeNode = TaskNode;
                PpCalibDatas CalibDatas = new PpCalibDatas();


                for (int i = 0; i < CalibrationTreeNode.Nodes.Count; i++)
                {
                    TreeNode calibNode = CalibrationTreeNode.Nodes[i];
                    // Each calibration node's Tag must be a NodeCalibration. Any other tag leaves
                    // Data null, the procedure loop then throws, and the save is skipped with a
                    // warning.
                    NodeCalibration Data = calibNode.Tag as NodeCalibration;
                    PpCalibTargets calibTargets = new PpCalibTargets();

                    // The first CalibTargetsNum child nodes are targets and the rest are work
                    // object names. A calibration node with fewer children than that throws, and
                    // the whole save is skipped.
                    for (int t = 0; t < CalibTargetsNum; t++)
                    {
                         TreeNode node = calibNode.Nodes[t];
                         NodeCalibPoint point = node.Tag as NodeCalibPoint;
                         int type = 0;
                        if (point != null)
                        {
                            type = point.TargetType;
                        }
                        PpCalibTarget target = new PpCalibTarget(node.Text, type);
                        calibTargets.Add(target);
                    }


                    PpCalibWorkObjectNames workObjectNames = new PpCalibWorkObjectNames();
                    for (int t = CalibTargetsNum; t < calibNode.Nodes.Count; t++)
                    {
                         workObjectNames.Add(calibNode.Nodes[t].Text);
                    }


                    List<string> namesList = new List<string>();
                    foreach (LgPath procedure in Data.LgCalibrationProcs)
                    {
                        string procName = procedure.Path.Name;
                        namesList.Add(procName);
                    }

                    // The node's text, picture and part name are stored with the targets, work
                    // object names and procedure names.
                    PpCalibData DataGroup = new PpCalibData(calibTargets, workObjectNames, namesList, Data.NodeText);
                    DataGroup.CalibDataName = calibNode.Text;
                    DataGroup.pictureName = Data.PictureName;
                    DataGroup.partName = Data.PartName;
                    CalibDatas.Add(DataGroup);
                }
                PpMachiningDataStructure items = new PpMachiningDataStructure(CalibDatas);

                items.TaskName = Task.Name;
                XmlSerializer serializer = new XmlSerializer(typeof(PpMachiningDataStructure));
                StringBuilder sb = new StringBuilder();
                serializer.Serialize(new StringWriter(sb), items);
                // The tree is stored as XML text on the task attribute. MachiningDataStructure
                // reads it back, and an empty or unreadable value gives null.
                ObjAttributes.WriteString(Task, cKeyMachiningDataStructureData, sb.ToString());
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Warning, Task.Name + ": Save machining data structure failed.", ex.Message);
            }
        }

        /// <summary>
        /// Stores a given calibration list directly, without reading the tree, in place of the
        /// previous value.
        /// </summary>
        public void SaveMachiningDataStructure(PpCalibDatas MachiningCalibDatas)
        {

            try
            {
                PpMachiningDataStructure items = new PpMachiningDataStructure(MachiningCalibDatas);

                items.TaskName = Task.Name;
                XmlSerializer serializer = new XmlSerializer(typeof(PpMachiningDataStructure));
                StringBuilder sb = new StringBuilder();
                serializer.Serialize(new StringWriter(sb), items);
                ObjAttributes.WriteString(Task, cKeyMachiningDataStructureData, sb.ToString());
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Warning, Task.Name + ": Save machining data structure failed.", ex.Message);
            }
        }
        /// <summary>
        /// Deserialized fresh on every read, so changes to the returned object are not stored until
        /// a Save method runs again.
        /// </summary>
        public PpMachiningDataStructure MachiningDataStructure
        {
            get
            {
                try
                {
                    string inputString = ObjAttributes.ReadString(Task, cKeyMachiningDataStructureData, string.Empty);

                    if (inputString != string.Empty)
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(PpMachiningDataStructure));
                        return (PpMachiningDataStructure)serializer.Deserialize(new StringReader(inputString));
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    MainClass.OutputLog(LogMessageSeverity.Warning, Task.Name + ": Get machining data structure failed.", ex.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// The stored XML is not updated here. Only the station procedures and targets of that
        /// calibration are removed.
        /// </summary>
        public void RemoveCalibration(string name)
        {
            PpMachiningDataStructure pl = MachiningDataStructure;
            if ((pl == null) || (pl.CalibDatas == null))
            {
                return;
            }

            foreach (PpCalibData data in pl.CalibDatas)
            {
                if (data.CalibDataName == name)
                {
                    // Removes the calibration's procedures and targets, and only for the first
                    // calibration with this name.
                    foreach (string procName in data.ProcNames)
                    {
                        RsPathProcedure proc = FindPathProcedure(procName);
                        if (proc != null)
                        {
                            Task.PathProcedures.Remove(proc);
                        }
                    }
                    PpCalibTargets lst = data.Targets;

                    PpCalibTargets calibTargets = new PpCalibTargets();
                    foreach (PpCalibTarget p in lst)
                    {
                        calibTargets.Add(p);
                    }


                    foreach (PpCalibTarget t in calibTargets)
                    {
                        if (t != null && t.TargetName != null)
                        {
                            RemoveRsTargetsByName(t.TargetName);
                        }
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// Only the first matching instruction is removed. The loop breaks before the collection is
        /// changed, so the foreach is not disturbed.
        /// </summary>
        public void RemoveCalibWOBJ(string calibName, string wobjName, string moduleName)
        {
            RsPathProcedure pathProcedure = Task.FindPathProcedureFromModuleScope(calibName, moduleName);
            if (pathProcedure != null)
            {
                RsInstruction ProcCallInstruction = null;
                foreach (RsInstruction instruction in pathProcedure.Instructions)
                {
                    // Matches the CalibWOBJ action instruction whose first argument is the work
                    // object.
                    if (instruction is RsActionInstruction && instruction.Name == "CalibWOBJ" && instruction.InstructionArguments[0].Value == wobjName)
                    {
                        ProcCallInstruction = instruction;
                        break;
                    }
                }
                if (ProcCallInstruction != null)
                {
                    pathProcedure.Instructions.Remove(ProcCallInstruction);
                }
            }
        }

        /// <summary>
        /// Removes every target wrapping the named robtarget, then its declaration if that is still
        /// found in its module scope.
        /// </summary>
        private void RemoveRsTargetsByName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return;

            RsTarget[] targets = Task.FindTargetsByRobTarget(FindRsRobTargetByName(name));
            if (targets == null)
                return;

            // The targets are removed before the robtarget declaration they wrap.
            foreach (RsTarget target in targets)
            {
                Task.Targets.Remove(target);
            }

            RsRobTarget rbTarget = FindRsRobTargetByName(name);
            
            if (rbTarget != null)
            {
                if (Task.FindDataDeclarationFromModuleScope(rbTarget.Name, rbTarget.ModuleName) != null)
                {
                    Task.DataDeclarations.Remove(rbTarget);
                }
            }
        }



        /// <summary>
        /// The Tag must be a NodeCuttingTableRule. Otherwise ruleNode is null and the exception is
        /// logged as a warning, with nothing saved.
        /// </summary>
        public void SaveCuttingTableRule(TreeNode CuttingTableRuleNode)
        {
            if (CuttingTableRuleNode == null)
            {
                return;
            }
            try
            {
                NodeCuttingTableRule ruleNode = CuttingTableRuleNode.Tag as NodeCuttingTableRule;
                XmlSerializer serializer = new XmlSerializer(typeof(InstTemplates.LsTableRules));
                StringBuilder sb = new StringBuilder();
                serializer.Serialize(new StringWriter(sb), ruleNode.TableRule);
                ObjAttributes.WriteString(Task, cKeyCuttingTableRule, sb.ToString());
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Warning, "SaveCuttingTableRule", ex.Message);
            }
        }

        /// <summary>
        /// Null when nothing is stored or the XML cannot be read.
        /// </summary>
        public InstTemplates.LsTableRules SavedCuttingTableRule
        {
            get
            {
                try
                {
                    string inputString = ObjAttributes.ReadString(Task, cKeyCuttingTableRule, string.Empty);
                    if (inputString != string.Empty)
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(InstTemplates.LsTableRules));
                        return (InstTemplates.LsTableRules)serializer.Deserialize(new StringReader(inputString));
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    MainClass.OutputLog(LogMessageSeverity.Warning, "SavedCuttingTableRule", ex.Message);
                    return null;
                }
            }
        }

        public void SaveCuttingParamTables(TreeNode CuttingParamTablesNode)
        {
            if (CuttingParamTablesNode == null)
            {
                return;
            }
            try
            {
                InstTemplates.CuttingParamTables tableList = new InstTemplates.CuttingParamTables();
                for (int i = 0; i < CuttingParamTablesNode.Nodes.Count; i++)
                {
                    // Every child node must carry a parameter table tag. A node with another tag
                    // makes the cast throw, and nothing is saved.
                    NodeCuttingParamTable nodeData = (NodeCuttingParamTable)CuttingParamTablesNode.Nodes[i].Tag;
                    tableList.tableList.Add(nodeData.ParamTable);
                }
                XmlSerializer serializer = new XmlSerializer(typeof(InstTemplates.CuttingParamTables));
                StringBuilder sb = new StringBuilder();
                serializer.Serialize(new StringWriter(sb), tableList);
                ObjAttributes.WriteString(Task, cKeyCuttingParamTables, sb.ToString());
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Warning, "SavedCuttingParamTables", ex.Message);
            }
        }

        /// <summary>
        /// PpCuttingParamTableValidNewName treats a null result as an empty table list.
        /// </summary>
        public InstTemplates.CuttingParamTables SavedCuttingParamTables
        {
            get
            {
                try
                {
                    string inputString = ObjAttributes.ReadString(Task, cKeyCuttingParamTables, string.Empty);
                    if (inputString != string.Empty)
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(InstTemplates.CuttingParamTables));
                        return (InstTemplates.CuttingParamTables)serializer.Deserialize(new StringReader(inputString));
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    MainClass.OutputLog(LogMessageSeverity.Warning, "SavedCuttingParamTables", ex.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Each child of PartCyclesNode becomes one cycle named by its text, with its children's
        /// texts as procedure names. The whole list replaces the stored XML.
        /// </summary>
        public void SavePartCycles(TreeNode PartCyclesNode)

        {
            if (PartCyclesNode == null)
            {
                return;
            }
            try
            {
                PpCycles PartCycles = new PpCycles();
                for (int i = 0; i < PartCyclesNode.Nodes.Count; i++)
                {
                    TreeNode Node = PartCyclesNode.Nodes[i];

                    PpCycleProcNames ProcNames = new PpCycleProcNames();
                    for (int j = 0; j < Node.Nodes.Count; j++)
                    {
                        // Each cycle stores the texts of its child nodes in tree order as
                        // procedure names.
                        ProcNames.Add(Node.Nodes[j].Text);
                    }

                    PpCycle Data = new PpCycle(ProcNames);
                    Data.PartName = Node.Text;
                    PartCycles.Add(Data);
                }
                PpPartCycles Items = new PpPartCycles(PartCycles);
                Items.TaskName = Task.Name;
                XmlSerializer serializer = new XmlSerializer(typeof(PpPartCycles));
                StringBuilder sb = new StringBuilder();
                serializer.Serialize(new StringWriter(sb), Items);
                ObjAttributes.WriteString(Task, cKeyPartCyclesData, sb.ToString());
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Warning, "SavePartCycles", ex.Message);
            }
        }

        public PpPartCycles SavedPartCycles
        {
            get
            {
                try
                {
                    string inputString = ObjAttributes.ReadString(Task, cKeyPartCyclesData, string.Empty);
                    if (inputString != string.Empty)
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(PpPartCycles));
                        // An empty attribute means nothing has been saved and gives null. So does
                        // XML that cannot be read, which is also logged.
                        return (PpPartCycles)serializer.Deserialize(new StringReader(inputString));
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    MainClass.OutputLog(LogMessageSeverity.Warning, "SavedPartCycles", ex.Message);
                    return null;
                }
            }
        }
    }
}
