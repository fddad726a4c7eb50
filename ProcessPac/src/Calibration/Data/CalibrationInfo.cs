/*
 * Gathers the choices for creating a calibration routine in the current task and keeps the user's
 * selections. The option lists (templates, types, modules, tools, work objects, move instructions,
 * reference frames) are rebuilt from the task returned by LgTask on every read, so they reflect
 * the station at the time they are read. The chosen template drives GetTargetLabelsByTemplate. Its
 * robtarget and jointtarget arguments then filter the MoveCalib instructions and decide how new
 * target names are generated. Setting Tool or WorkObject also activates it in the station's active
 * task, and JointTargetMatrices is a static list shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using HostWpfUserControl;
using ProcessPac.WELSAVO;
using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;
namespace ProcessPac.Calibration.Data
{
    public class CalibrationInfo
    {
        private PpModuleInfoList moduleInfoList;
        private RsWorkObject workObject;
        private RsToolData tool;
        private PpInstructionArgumentData[] InstructionArgumentDatas;
        public string PartName { get; set; }

        #region FrameCalibrationConstants

        /// <summary>
        /// These are substrings looked for in a template's InformationText to sort calibration
        /// templates by kind; see GetCalibrationTemplates.
        /// </summary>
        private readonly string RobotBaseFrameTypeInfoText = "Calibration_RobotBaseFrame";
        private readonly string PositionerBaseFrameTypeInfoText = "Calibration_PositionerBaseFrame";
        private readonly string ToolTypeInfoText = "Calibration_Tool";
        private readonly string WorkObjectTypeInfoText = "Calibration_WorkObject";
        /// <summary>
        /// This holds the cached routine name; null means the Routine getter generates a new one on
        /// its next read.
        /// </summary>
        private string routine;
        /// <summary>
        /// This is compared with the lower-cased DescriptionName, so templates starting with Cal or
        /// cal both qualify.
        /// </summary>
        private readonly string CalibrationTemplatePrefix = "cal";
        /// <summary>
        /// A Definition's FullName must start with this to be offered as a calibration move; the
        /// comparison is case-sensitive.
        /// </summary>
        private readonly string MoveInstructionPrefix = "MoveCalib";
        private readonly string InitCalibRoutineName = "Calib_";
        private KeyValuePair<string, string> calibrationPoint;
        private LgTask lgTask;

        #endregion


        /// <summary>
        /// There is one entry per target already assigned; GetTargetName looks here by parameter
        /// name before it generates a new name.
        /// </summary>
        public List<TargetInfo> AllTargetInfos { get; set; }


        public CalibrationInfo()
        {
            AllTargetInfos = new List<TargetInfo>();
        }

        public CalibrationInfo CalibInfo
        {
            get { return this; }
        }

        public CalibrationType Type { get; set; }



        public PpActionInstructionTemplate Template { get; set; }

        public ppModuleInfo Module { get; set; }

        public RsToolData Tool
        {
            get { return tool; }
            // A null assignment is ignored and the previous tool is kept; a non-null value also
            // becomes the station's active tool, so setting this property changes the station.
            set
            {
                if (value != null)
                {
                    tool = value;
                    Station.ActiveStation.ActiveTask.ActiveTool = tool;
                }
            }
        }

        public RsWorkObject WorkObject
        {
            get
            {
                return workObject;

            }
            set
            {
                // As with Tool, null is ignored and a non-null value becomes the active work
                // object.
                if (value != null)
                {
                    workObject = value;
                    Station.ActiveStation.ActiveTask.ActiveWorkObject = workObject;
                }
            }
        }

        public PpInstructionArgumentData TargetLabel { get; set; }

        public string Target { get; set; }

        public Definition MoveInstruction { get; set; }

        public ReferenceFrame ReferenceFrame { get; set; }

        public double PositionX { get; set; }

        public double PositionY { get; set; }

        public double PositionZ { get; set; }

        public double RotationX { get; set; }

        public double RotationY { get; set; }

        public double RotationZ { get; set; }


        public bool IsTemplateChanged { get; set; }

        /// <summary>
        /// This list is static, so every CalibrationInfo shares it, and it keeps its contents until
        /// the verify dialog's close button clears it.
        /// </summary>
        public static List<Matrix4> JointTargetMatrices = new List<Matrix4>();

        public string Routine
        {
            // The name is generated lazily: while the field is null, LgTask is asked for a valid
            // RAPID name based on the prefix Calib_. The result is cached, so assigning null
            // forces a fresh name on the next read.
            get
            {
                if (routine == null)
                {
                    routine = LgTask.GetValidRapidName(string.Empty, InitCalibRoutineName);
                }
                return routine;
            }
            set
            {
                routine = value;
            }
        }

        public CallibrationPoint CalibPoint { get; set; }

        public ObservableCollection<CalibrationType> Types
        {
            // The three calibration types are offered only when the task has at least one
            // calibration template; otherwise the list is empty.
            get
            {
                ObservableCollection<CalibrationType> types = new ObservableCollection<CalibrationType>();
                if (AllTemplates.Count > 0)
                {
                    types = new ObservableCollection<CalibrationType>
                {
                    CalibrationType.BaseFrame, CalibrationType.Tool, CalibrationType.WorkObject
                };
                }
                return types;
            }
        }

        public ObservableCollection<CallibrationPoint> CallibrationPoints { get; set; }

        public ObservableCollection<string> Targets { get; set; }

        private PpActionInstructionTemplates AllTemplates
        {
            // Recomputed on each read, this keeps action templates whose DescriptionName starts
            // with "cal" in any letter case (CalTool and calWobj match, MyCal does not) and sorts
            // them.
            get
            {
                PpActionInstructionTemplates templates = new PpActionInstructionTemplates();
                foreach (PpActionInstructionTemplate template in LgTask.ActionInstructionTemplates)
                {
                    if (template.DescriptionName.ToLower().StartsWith(CalibrationTemplatePrefix))
                    {
                        templates.Add(template);
                    }
                }
                templates.Sort();
                return templates;
            }
        }

        public PpModuleInfoList Modules
        {
            // The list is rebuilt on each read. The controller's module list for the task, plus
            // LgTask's used modules when there are any, is sorted and reduced to open, non-system
            // modules; the moduleInfoList field is replaced each time.
            get
            {
                PpModuleInfoList modules = new PpModuleInfoList();
                modules.Clear();
                moduleInfoList = MainClass.myVc.GetModuleList(LgTask.Task);
                PpModuleInfoList tempList = LgTask.GetUsedModuleList();
                if (tempList.Count > 0) moduleInfoList.AddList(tempList);
                if (moduleInfoList.Count > 0)
                {
                    moduleInfoList.Sort();
                    for (int size = 0; size < moduleInfoList.Count; size++)
                    {
                        if (moduleInfoList[size].IsOpen && !moduleInfoList[size].IsSystem)
                        {
                            modules.Add(moduleInfoList[size]);
                        }
                    }
                }

                return modules;
            }
        }

        public IOrderedEnumerable<RsToolData> Tools
        {
            // This takes a snapshot of the tool data declared in the task and orders it by name;
            // OrderBy is deferred, so the sorting runs when the result is enumerated.
            get
            {
                ObservableCollection<RsToolData> tools = new ObservableCollection<RsToolData>();
                foreach (RsToolData toolData in LgTask.Task.FindDataDeclarationsByType(typeof(RsToolData)))
                {
                    tools.Add(toolData);
                }
                return tools.OrderBy(toolData => toolData.Name);
            }
        }

        public IOrderedEnumerable<RsWorkObject> WorkObjects
        {
            get
            {
                ObservableCollection<RsWorkObject> wobjects = new ObservableCollection<RsWorkObject>();
                foreach (RsWorkObject wobject in LgTask.Task.FindDataDeclarationsByType(typeof(RsWorkObject)))
                {
                    wobjects.Add(wobject);
                }
                return wobjects.OrderBy(rsWorkObject => rsWorkObject.Name);
            }
        }

        /// <summary>
        /// Templates match by substring, not equality, so any template whose InformationText
        /// contains the given text anywhere is returned.
        /// </summary>
        private PpActionInstructionTemplates GetCalibrationTemplates(string calibrationType)
        {
            PpActionInstructionTemplates calibrationTemplates = new PpActionInstructionTemplates();

            foreach (PpActionInstructionTemplate template in AllTemplates)
            {
                if (template.InformationText.Contains(calibrationType))
                {
                    calibrationTemplates.Add(template);

                }
            }
            return calibrationTemplates;
        }

        /// <summary>
        /// For BaseFrame, positioner base frame templates come first and robot base frame templates
        /// follow. Tool and WorkObject use their own text, and any other type gives an empty
        /// collection.
        /// </summary>
        public PpActionInstructionTemplates GetTemplatesByCalibrationType(CalibrationType type)
        {
            PpActionInstructionTemplates templates = new PpActionInstructionTemplates();

            switch (type)
            {
                case CalibrationType.BaseFrame:
                    {
                        PpActionInstructionTemplates baseFrameTemplates = GetCalibrationTemplates(PositionerBaseFrameTypeInfoText);
                        PpActionInstructionTemplates robotFrameTemplates = GetCalibrationTemplates(RobotBaseFrameTypeInfoText);

                        foreach (PpActionInstructionTemplate template in baseFrameTemplates)
                        {
                            templates.Add(template);
                        }

                        foreach (PpActionInstructionTemplate template in robotFrameTemplates)
                        {
                            templates.Add(template);
                        }

                        break;
                    }
                case CalibrationType.Tool:

                    templates = GetCalibrationTemplates(ToolTypeInfoText);
                    break;

                case CalibrationType.WorkObject:

                    templates = GetCalibrationTemplates(WorkObjectTypeInfoText);
                    break;
            }
            return templates;
        }

        public List<ReferenceFrame> ReferenceFrames
        {
            get
            {
                return new List<ReferenceFrame>
            {
                ReferenceFrame.Local,
                ReferenceFrame.World,
                ReferenceFrame.Workobject,
                ReferenceFrame.UCS
            };
            }
        }

        public LgTask LgTask
        {
            // The task is read fresh from the browser tool window on each access and stored in
            // lgTask. The getter returns null when the window or its control is missing or is not
            // a PpBrowser, so every member that dereferences LgTask needs the browser open.
            get
            {
                if (MainClass.BrowserToolWindow != null && MainClass.BrowserToolWindow.Control != null && MainClass.BrowserToolWindow.Control is PpBrowser ppBrowser)
                {
                    lgTask = ppBrowser.CurrentLgTask;
                    return lgTask;
                }
                return null;
            }
            set
            {
                lgTask = value;
            }
        }

        /// <summary>
        /// This counts the robtarget and jointtarget arguments of the selected Template; a null
        /// Template gives 0.
        /// </summary>
        public int GetTargetCount()
        {
            return GetTargetLabelsByTemplate(Template).Count;
        }

        /// <summary>
        /// A null template gives an empty collection, and null is returned when LgTask has no
        /// argument data for the template. Otherwise the result holds the non-optional arguments
        /// typed robtarget or jointtarget, in argument order. The fetched array is also kept in
        /// InstructionArgumentDatas.
        /// </summary>
        public ObservableCollection<PpInstructionArgumentData> GetTargetLabelsByTemplate(PpActionInstructionTemplate template)
        {
            ObservableCollection<PpInstructionArgumentData> jtargs = new ObservableCollection<PpInstructionArgumentData>();

            if (template == null)
            {
                return jtargs;
            }

            InstructionArgumentDatas = LgTask.GetPpActionInstructionArgumentDatas(template);
            if (InstructionArgumentDatas == null)
            {
                return null;
            }
            for (int i = 0; i < InstructionArgumentDatas.Length; i++)
            {
                PpInstructionArgumentData instArgData = InstructionArgumentDatas[i];

                if (!instArgData.Optional)
                {
                    if ((instArgData.DataType == "robtarget") || (instArgData.DataType == "jointtarget"))
                    {
                        jtargs.Add(instArgData);
                    }
                }
            } 
            return jtargs;
        }

        /// <summary>
        /// Private process definitions are skipped, as is any definition whose name contains
        /// CutCad, CutCircle, CutHex, CutRect or CutSlot. Each remaining process template is tried
        /// as a joint move and as a linear move, and only Definitions reporting Valid are kept,
        /// giving zero to two entries per template.
        /// </summary>
        private List<Definition> GetAllProcessDefinitions()
        {
            List<Definition> allMoveInstructions = new List<Definition>();

            foreach (RsProcessDefinition processDefinition in LgTask.Task.ProcessDefinitions)
            {
                if (!ObjAttributes.RsProcessDefinitionIsPrivate(processDefinition) && !processDefinition.Name.Contains("CutCad") && !processDefinition.Name.Contains("CutCircle") && !processDefinition.Name.Contains("CutHex") && !processDefinition.Name.Contains("CutRect") && !processDefinition.Name.Contains("CutSlot"))
                {
                    foreach (RsProcessTemplate processTemplate in processDefinition.ProcessTemplates)
                    {
                        {
                            Definition instDef1 = new Definition(LgTask.Task, processDefinition.Name,
                                    processTemplate.Name, MotionType.Joint, false, false, true);
                            if (instDef1.Valid)
                            {
                                allMoveInstructions.Add(instDef1);
                            }

                            Definition instDef2 = new Definition(LgTask.Task, processDefinition.Name,
                                processTemplate.Name, MotionType.Linear, false, false, true);
                            if (instDef2.Valid)
                            {
                                allMoveInstructions.Add(instDef2);
                            }
                        }
                    }
                }
            }
            return allMoveInstructions;
        }

        /// <summary>
        /// Only instructions whose FullName starts with MoveCalib are kept, and they are sorted. A
        /// robtarget label then admits instructions with a to-point, and a jointtarget label admits
        /// those with a joint position. Example: with labels [robtarget, jointtarget], an
        /// instruction having both is added once, at its robtarget position. With no labels the
        /// result is empty.
        /// </summary>
        public List<Definition> GetMoveInstructionsByTemplate(PpActionInstructionTemplate template)
        {
            List<Definition> instructions = new List<Definition>();

            foreach (Definition allMoveInstructions in GetAllProcessDefinitions())
            {
                if (allMoveInstructions.FullName.StartsWith(MoveInstructionPrefix))
                {
                    instructions.Add(allMoveInstructions);
                }
            }

            instructions.Sort();
            List<Definition> newInstructionList = new List<Definition>();
            foreach (PpInstructionArgumentData targetLabel in GetTargetLabelsByTemplate(template))
            {
                if (targetLabel.DataType.Equals("robtarget"))
                {
                    foreach (Definition definition in instructions)
                    {
                        if (definition.HasToPoint)
                        {
                            // This check keeps the list free of duplicates when several labels
                            // admit the same instruction.
                            if (!newInstructionList.Contains(definition))
                            {
                                newInstructionList.Add(definition);
                            }
                        }
                    }
                }
                if (targetLabel.DataType.Equals("jointtarget"))
                {
                    foreach (Definition definition in instructions)
                    {
                        if (definition.HasToJointPos)
                        {
                            if (!newInstructionList.Contains(definition))
                            {
                                newInstructionList.Add(definition);
                            }
                        }
                    }
                }
            }
            return newInstructionList;
        }

        /// <summary>
        /// The result is an empty string for a null label or for a data type other than robtarget
        /// or jointtarget; otherwise LgTask supplies a fresh calibration target name or joint
        /// target name.
        /// </summary>
        public string GetNewTargetName(PpInstructionArgumentData targetLabel)
        {
            string newName = string.Empty;
            if (targetLabel == null)
            {
                return string.Empty;
            }
            if (targetLabel.DataType.Equals("robtarget"))
            {
                newName = LgTask.GetCalibTargetName();
            }
            if (targetLabel.DataType.Equals("jointtarget"))
            {
                newName = LgTask.GetJointTargetName();
            }

            return newName;
        }

        /// <summary>
        /// This reuses the name of the first TargetInfo with the same parameter name. Only when
        /// none matches is a new name generated, so each call for an unassigned label asks LgTask
        /// again.
        /// </summary>
        public string GetTargetName(PpInstructionArgumentData targetLabel)
        {
            foreach (var info in AllTargetInfos)
            {
                if (info.TargetLabel.ParameterName.Equals(targetLabel.ParameterName))
                {
                    return info.Target.Name;
                }
            }
            return GetNewTargetName(targetLabel);
        }

    }
}
