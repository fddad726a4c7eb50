/*
 * Turns RobotStudio process definitions and templates into plain objects used by the add-in.
 * Definition resolves a definition name and a template name on an RsTask to the instruction
 * template for a motion type, and marks itself Valid only when every lookup succeeds; one
 * constructor also checks the instruction's argument data types and records which point kinds it
 * carries. Processes is an ArrayList-backed collection of Process objects, which
 * ProcessPacProcesses pairs with a task name. ArcProcessProperties is an XML-serialized process
 * description: its file constructor first calls ThisIsArcProcessPropertiesFile, which checks the
 * root tag and rewrites legacy tag names in place, and only then deserializes the file and copies
 * its fields.
 */
using System;
using System.Text;
using System.Data;
using System.Collections;
using ProcessPac.ObjectLogic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using System.Xml;

// Using RobotStudio
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Controllers;
using ABB.Robotics.RobotStudio.Stations;


namespace ProcessPac.InstTemplates
{
    /// <summary>
    /// A class used to create lists of communicatable processes 
    /// for a robot.
    /// </summary>
    /// <remarks>
    /// This class holds a task name and a 
    /// <see cref="Processes"/> collection.
    /// </remarks>
    /// 
    public class ProcessPacProcesses
    {
        /// <summary>
        /// The name of the <see cref="ABB.Robotics.RobotStudio.Stations.RsTask"/>.
        /// </summary>
        /// 
        public string TaskName;

        /// <summary>
        /// The <see cref="Processes"/> collection.
        /// </summary>
        /// 
        public Processes Processes;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// 
        public ProcessPacProcesses() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// 
        public ProcessPacProcesses(Processes Processes)
        {
            // TaskName is not set here and stays null until the caller assigns it.
            this.Processes = Processes;
        }
    }

    ///<summary>
    ///A class representing a collection of Process objects.
    ///</summary>
    ///<remarks>
    ///The Processes class represents a collection of Process objects.
    ///</remarks>
    ///
    public class Processes : ICollection
    {
        /// <summary>
        /// Items enter only through Add, which takes a Process, so the cast in the indexer holds
        /// for every stored element.
        /// </summary>
        private ArrayList ProcessArray = new ArrayList();

        /// <summary>
        /// Indexer for the processes.
        /// </summary>
        /// 
        public Process this[int index]
        {
            get
            {
                // An index outside 0..Count-1 makes ArrayList throw ArgumentOutOfRangeException;
                // with no setter, elements can be appended but never replaced.
                return (Process)ProcessArray[index];
            }
        }

        /// <summary>
        /// Copies the stored references into a, starting at index, and fails as ArrayList.CopyTo
        /// does when a is too small or has an incompatible element type.
        /// </summary>
        public void CopyTo(Array a, int index)
        {
            ProcessArray.CopyTo(a, index);
        }

        /// <summary>
        /// The number of processes in the collection.
        /// </summary>
        /// 
        public int Count
        {
            get
            {
                return ProcessArray.Count;
            }
        }

        /// <summary>
        /// Returns an object that can be used to synchronize access 
        /// to the collection.
        /// </summary>
        /// 
        public object SyncRoot
        {
            get
            {
                // The collection itself is the lock object; no member takes the lock, so callers
                // must lock on it themselves, which is why IsSynchronized reports false.
                return this;
            }
        }

        /// <summary>
        /// Returns true if access to the object is synchronized (thread
        /// safe). false otherwise.
        /// </summary>
        /// 
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns an enumerator to use to iterate over the collection.
        /// </summary>
        /// 
        public IEnumerator GetEnumerator()
        {
            // The ArrayList enumerator throws InvalidOperationException if Add is called while an
            // enumeration is running.
            return ProcessArray.GetEnumerator();
        }

        public void Add(Process newProcess)
        {
            // Duplicates and null are accepted, and insertion order is index order.
            ProcessArray.Add(newProcess);
        }
    }

    /// <summary>
    /// A definition of an move instruction used in the logic of the home made addin data type.
    /// </summary> 
    /// 
    public class Definition : IComparable
    {

        /// <summary>
        /// Name of the process definition looked up on the task, for example "Weld_2" when built
        /// from a process name and an instruction type.
        /// </summary>
        public string DefinitionName;
        /// <summary>
        /// Template name inside the definition; the case-insensitive value "default" changes the
        /// result of both ToString and CompareTo.
        /// </summary>
        public string TemplateName;
        public MotionType MotionType;
        /// <summary>
        /// Name of the instruction template resolved for MotionType; it stays empty when a lookup
        /// fails before that point.
        /// </summary>
        public string InstructionName;

        /// <summary>
        /// Becomes true only when the definition, the template and the instruction template are all
        /// found, and for the MotionType constructor only when the argument check also passes;
        /// every other path, including exceptions, leaves it false.
        /// </summary>
        private bool _Valid;

        /// <summary>
        /// These flags and PointCount are filled only by UpdatePublicData, which runs only in the
        /// MotionType constructor and only for a valid instruction; otherwise they keep false and
        /// 0.
        /// </summary>
        public bool HasCircPoint;
        public bool HasToPoint;
        public bool HasViaPoint;
        public bool HasToJointPos;
        public int PointCount;
        public bool HasWorkObject;

        /// <summary>
        /// Parameterless instance with placeholder names; no RobotStudio lookup is done, so Valid
        /// stays false.
        /// </summary>
        public Definition()
        {
            DefinitionName = "Move";
            TemplateName = "Default";
            MotionType = MotionType.Joint;
            InstructionName = "";
        }

        /// <summary>
        /// Uses the caller's MotionType rather than the template's active one, then requires the
        /// instruction arguments to fit NeedRobTarget, NeedJointTarget and IsRobot before it marks
        /// the instance valid and reads its point parameters.
        /// </summary>
        public Definition(RsTask Task, string DefinitionName, string TemplateName, MotionType MotionType, bool NeedRobTarget, bool NeedJointTarget, bool IsRobot)
        {

            _Valid = false;
            try
            {
                this.DefinitionName = DefinitionName;
                this.TemplateName = TemplateName;

                RsProcessDefinition Def = LgTask.GetRsProcessDefinition(Task, this.DefinitionName);
                if (Def != null)
                {
                    RsProcessTemplate Tmpl = LgTask.GetRsProcessTemplate(Def, this.TemplateName);
                    if (Tmpl != null)
                    {
                        this.MotionType = MotionType;
                        // InstructionName is recorded even if validation then fails, so an invalid
                        // instance still shows which instruction was examined.
                        RsInstructionTemplate InstTmpl = Tmpl.GetTemplate(this.MotionType);
                        if (InstTmpl != null)
                        {
                            InstructionName = InstTmpl.Name;
                            if (IsValidInstruction(Task, InstTmpl, NeedRobTarget, NeedJointTarget, IsRobot))
                            {
                                _Valid = true;
                                UpdatePublicData(Task, InstTmpl);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
               // Exceptions from any lookup or from UpdatePublicData are logged with their stack
               // trace and leave the instance invalid instead of propagating.
               ppSupport.PpHelper.OutputLog(ex.Message, Resources.ppText.TOPMENU_ARCWELD_APPNAME, ex.StackTrace, LogMessageSeverity.Error);
                _Valid = false;
            }
        }

        /// <summary>
        /// Derives both names from a process name and an integer PpInstructionType: "Weld" with
        /// PpProcStart gives DefinitionName "Weld_2" and TemplateName "_ProcStart". Any value
        /// outside the six known types falls back to "_0" and "_Air".
        /// </summary>
        public Definition(RsTask Task, string PpProcessName, int InstructionType)
        {
            DefinitionName = PpProcessName;
            switch (InstructionType)
            {
                case (int)PpInstructionType.PpAir:
                    DefinitionName = DefinitionName + "_0";
                    TemplateName = "_Air";
                    break;
                case (int)PpInstructionType.PpApproach:
                    DefinitionName = DefinitionName + "_1";
                    TemplateName = "_Approach";
                    break;
                case (int)PpInstructionType.PpProcStart:
                    DefinitionName = DefinitionName + "_2";
                    TemplateName = "_ProcStart";
                    break;
                case (int)PpInstructionType.PpProcVia:
                    DefinitionName = DefinitionName + "_3";
                    TemplateName = "_ProcVia";
                    break;
                case (int)PpInstructionType.PpProcEnd:
                    DefinitionName = DefinitionName + "_4";
                    TemplateName = "_ProcEnd";
                    break;
                case (int)PpInstructionType.PpDepart:
                    DefinitionName = DefinitionName + "_5";
                    TemplateName = "_Depart";
                    break;
                default:
                    DefinitionName = DefinitionName + "_0";
                    TemplateName = "_Air";
                    break;
            }

            _Valid = false;
            try
            {
                RsProcessDefinition Def = LgTask.GetRsProcessDefinition(Task, DefinitionName);
                if (Def != null)
                {
                    RsProcessTemplate Tmpl = LgTask.GetRsProcessTemplate(Def, TemplateName);
                    if (Tmpl != null)
                    {
                        // The motion type comes from the template's active setting, not from the
                        // caller, so the resolved instruction follows whatever motion the template
                        // currently uses.
                        MotionType = Tmpl.ActiveMotionType;
                        RsInstructionTemplate InstTmpl = Tmpl.GetTemplate(MotionType);
                        if (InstTmpl != null)
                        {
                            InstructionName = InstTmpl.Name;
                            _Valid = true;
                        }
                        else
                        {
                            // A found template that has no instruction for its active motion type
                            // is logged as an error, while a missing definition or template passes
                            // silently with Valid false.
                            MainClass.OutputLog(LogMessageSeverity.Error, Task.Name + " " + DefinitionName + " " + TemplateName,
                                ResManager.GetString("OUTPUT_MissingTemplateFor") +": " + MotionType.ToString());
                        }
                    }
                }
            }
            catch
            {
                // Any exception is swallowed without logging, and Valid false is the only signal.
                _Valid = false;
            }
        }

        /// <summary>
        /// Runs the same lookup chain with explicit names and the template's active motion type,
        /// but does no argument validation and reads no point data.
        /// </summary>
        public Definition(RsTask Task, string DefinitionName, string TemplateName)
        {

            _Valid = false;
            try
            {
                this.DefinitionName = DefinitionName;
                this.TemplateName = TemplateName;

                RsProcessDefinition Def = LgTask.GetRsProcessDefinition(Task, this.DefinitionName);
                if (Def != null)
                {
                    RsProcessTemplate Tmpl = LgTask.GetRsProcessTemplate(Def, this.TemplateName);
                    if (Tmpl != null)
                    {
                        MotionType = Tmpl.ActiveMotionType;
                        RsInstructionTemplate InstTmpl = Tmpl.GetTemplate(MotionType);
                        if (InstTmpl != null)
                        {
                            InstructionName = InstTmpl.Name;
                            _Valid = true;
                        }
                    }
                }
            }
            catch(Exception ex)
            { 
                // FullName here includes InstructionName, which is still empty if the exception
                // came before the instruction template was found.
                MainClass.OutputLog(LogMessageSeverity.Warning, Task.Name +" " + FullName, ex.Message);
                _Valid = false; 
            }
        }

        /// <summary>
        /// Definitions whose template is named "default" (in any case) display as the bare
        /// instruction name; others display as "Definition. Template. Instruction", for example
        /// "Weld_2. _ProcStart. MoveL".
        /// </summary>
        public override string ToString()
        {
            if (TemplateName.ToLower() == "default")
                return InstructionName;
            else
                return (DefinitionName + ". " + 
                        TemplateName   + ". " + 
                        InstructionName);
        }

        /// <summary>
        /// Builds the same sort key for both objects. A default-template entry becomes "AAAAA" plus
        /// its instruction name, so "MoveJ" yields "AAAAAMoveJ", which sorts ahead of a key like
        /// "Weld_0. _Air. MoveL"; other entries use the dotted display string. The comparison is
        /// the culture-sensitive String.CompareTo, and any argument that is not a Definition, null
        /// included, throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is Definition)
            {
                Definition Def = (Definition)obj;
                String ThatStr = String.Empty;
                if (Def.TemplateName.ToLower() == "default")
                {
                    ThatStr = "AAAAA" + Def.InstructionName;
                }
                else
                {
                    ThatStr = Def.DefinitionName + ". " +
                              Def.TemplateName   + ". " +
                              Def.InstructionName;
                }

                String ThisStr = String.Empty;
                if (TemplateName.ToLower() == "default")
                {
                    ThisStr = "AAAAA" + InstructionName;
                }
                else
                {
                    ThisStr = DefinitionName + ". " +
                              TemplateName + ". " +
                              InstructionName;
                }

                return ThisStr.CompareTo(ThatStr);
            }
            else
                throw new ArgumentException("object is not a Definition");
        }

        /// <summary>
        /// Read-only; the flag is fixed once the constructor finishes.
        /// </summary>
        public bool Valid
        {
            get
            {
                return _Valid;
            }
        }

        /// <summary>
        /// Unlike ToString, this joins the three names with "." and no spaces and has no special
        /// case for "default".
        /// </summary>
        public string FullName 
        {
            get
            {
                return DefinitionName + "." + TemplateName + "." + InstructionName;
            }
        }

        /// <summary>
        /// Walks every parameter of every parameter group, but only when the description is a move
        /// instruction. Each point parameter adds one to PointCount and sets its flag, so one
        /// ToPoint and one CircularPoint give PointCount 2 with HasToPoint and HasCircPoint true. A
        /// non-point parameter of data type wobjdata sets HasWorkObject. Descriptions that are not
        /// move instructions leave every field unchanged.
        /// </summary>
        private void UpdatePublicData(RsTask Task, RsInstructionTemplate InstTmpl)
        {
            RsInstructionDescription Inst = Task.InstructionDescriptions[InstTmpl.Name];

            if (Inst is RsMoveInstructionDescription)
            {
                RsMoveInstructionDescription MoveInst = (RsMoveInstructionDescription)Inst;

                for (int gr = 0; gr < MoveInst.InstructionParameterGroups.Count; gr++)
                    for (int i = 0; i < MoveInst.InstructionParameterGroups[gr].InstructionParameters.Count; i++)
                    {
                        RsInstructionParameter Param = MoveInst.InstructionParameterGroups[gr].InstructionParameters[i];
                        if (Param.PointType != RsPointType.None)
                        {
                            switch (Param.PointType)
                            {
                                case RsPointType.ViaPoint:
                                    {
                                        PointCount++;
                                        HasViaPoint = true;
                                        break;
                                    }
                                case RsPointType.CircularPoint:
                                    {
                                        PointCount++;
                                        HasCircPoint = true;
                                        break;
                                    }
                                case RsPointType.ToPoint:
                                    {
                                        PointCount++;
                                        HasToPoint = true;
                                        break;
                                    }
                                case RsPointType.ToJointPoint:
                                    {
                                        PointCount++;
                                        HasToJointPos = true;
                                        break;
                                    }
                            }
                        }
                        else if (Param.DataType.ToLower() == "wobjdata")
                        {
                            HasWorkObject = true;
                        }
                    }
            }
        }

        /// <summary>
        /// Checks only the arguments present in the template, looking each one up by name in the
        /// task's instruction description; an argument with no matching parameter is skipped.
        /// </summary>
        private bool IsValidInstruction(RsTask Task, RsInstructionTemplate InstTmpl, bool NeedRobTarget, bool NeedJointTarget, bool IsRobot)
        {
            bool HasRobTarget = false;
            bool HasJointTarget = false;
            bool HasTool = false;

            RsInstructionDescription InstDescr = Task.InstructionDescriptions[InstTmpl.Name];

            if (InstDescr != null)
            {
                for (int i = 0; i < InstTmpl.InstructionArguments.Count; i++)
                {
                    RsInstructionParameter Ipdata = InstDescr.FindInstructionParameter(InstTmpl.InstructionArguments[i].Name);
                    if (Ipdata != null)
                    {
                        if (Ipdata.DataType.ToLower() == "robtarget")
                        {
                            HasRobTarget = true;
                        }
                        else if (Ipdata.DataType.ToLower() == "jointtarget")
                        {
                            HasJointTarget = true;
                        }
                        else if (Ipdata.DataType.ToLower() == "tooldata")
                        {
                            HasTool = true;
                        }
                    }
                }

                // Rejects the instruction when a required target type is missing, or when tool
                // presence does not match IsRobot: a robot instruction must carry a tooldata
                // argument and a non-robot one must not. For example, robtarget plus tooldata
                // passes with NeedRobTarget and IsRobot true, but the same arguments fail when
                // IsRobot is false.
                if ( (NeedRobTarget   && !HasRobTarget) ||
                     (NeedJointTarget && !HasJointTarget) ||
                     ( IsRobot && !HasTool) ||
                     (!IsRobot && HasTool))
                {
                    return false;
                }
                else 
                { 
                    return true; 
                }
            }

            // When the description lookup yields null, the instruction counts as invalid.
            return false;

        }
    }

    #region Class ArcProcessProperties

    ///<summary>Part of ArcProcessProperties.	</summary>	
    ///
    public class ArcProcessProperties
    {
        ///<summary>Part of ArcProcessProperties.	</summary>	
        ///
        public ArcVirtualArcCaseFile VirtualArcCaseFile;
        ///<summary>Part of ArcProcessProperties.	</summary>	
        ///
        public string Name = string.Empty;
        ///<summary>Part of ArcProcessProperties.	</summary>	
        ///
        public string Description = string.Empty;
        ///<summary>Part of ArcProcessProperties.	</summary>	
        ///
        public string Version = "5.14";
        ///<summary>Part of ArcProcessProperties.	</summary>	
        ///
        public string ProcessDefinitionDocumentName = "ProcessDefinitions_Move";
        ///<summary>Part of ArcProcessProperties.	</summary>	
        ///
        public string DirectoryNameRobotStudioProcessDefinition = string.Empty;
        ///<summary>Part of ArcProcessProperties.	</summary>	
        ///
        public ArcProcessParameters ProcessParameters = new ArcProcessParameters();
        ///<summary>Part of ArcProcessProperties.	</summary>	
        ///
        public ArcProcessCommonData CommonInstructionData = new ArcProcessCommonData();
        ///<summary>Part of ArcProcessProperties.	</summary>	
        ///
        public ProcessPac.ObjectLogic.PpGenericDataDescriptions GenericDataDescriptions = new ProcessPac.ObjectLogic.PpGenericDataDescriptions();
        ///<summary>Part of ArcProcessProperties.	</summary>	
        ///
        public PpActionInstructions ActionInstructionsBefore = new PpActionInstructions();
        ///<summary>Part of ArcProcessProperties.	</summary>	
        ///
        public PpActionInstructions ActionInstructionsAfter = new PpActionInstructions();
        ///<summary>Part of ArcProcessProperties.	</summary>	
        ///
        public ArcProcessProperties() { }

        ///<summary>Part of ArcProcessProperties.	</summary>
        /// <param name = "Name">Part of ArcProcessProperties.  </param>
        /// <param name = "Description">Part of ArcProcessProperties.  </param>
        /// <param name = "GenericDataDescriptions">Part of ArcProcessProperties.  </param>
        /// <param name = "ActionInstructionsBefore">Part of ArcProcessProperties.  </param>
        /// <param name = "ActionInstructionsAfter">Part of ArcProcessProperties.  </param>
        public ArcProcessProperties(string Name,
                                     string Description,
                                     PpGenericDataDescriptions GenericDataDescriptions,
                                     PpActionInstructions ActionInstructionsBefore,
                                     PpActionInstructions ActionInstructionsAfter)
        {
            // The field initializers for Version, ProcessDefinitionDocumentName, the directory
            // name, ProcessParameters and CommonInstructionData are kept; only the five given
            // values are replaced, and the objects passed in are stored by reference.
            this.Name = Name;
            this.Description = Description;
            this.GenericDataDescriptions = GenericDataDescriptions;
            this.ActionInstructionsBefore = ActionInstructionsBefore;
            this.ActionInstructionsAfter = ActionInstructionsAfter;
        }

        ///<summary>Part of ArcProcessProperties.	</summary>	
        ///
        public double VersionAsDouble
        {
            get
            {
                double d = 5.1;
                try
                {
                    // Version "5.14" parses to 5.14; null, or text that is not an
                    // invariant-culture number such as "5,14", lands in the catch and yields 5.1.
                    d = double.Parse(Version, CultureInfo.InvariantCulture);
                }
                catch
                {
                    d = 5.1;
                }
                return d;
            }
        }

        ///<summary>Part of ArcProcessProperties.	</summary>	
        ///<param name="FileName"></param>
        public ArcProcessProperties(string FileName)
        {
            // The check may rewrite the file on disk before it is read below, so deserialization
            // sees the migrated tag names; when it returns false nothing is read and every field
            // keeps its initializer.
            if (ThisIsArcProcessPropertiesFile(FileName))
            {
                TextReader r = null;
                try
                {
                    r = new System.IO.StreamReader(FileName);
                    XmlTextReader xmltextr = new XmlTextReader(r);
                    // With no resolver, DTDs and external entities referenced by the document are
                    // not fetched.
                    xmltextr.XmlResolver = null;
                    // Deserialization builds a separate instance through the parameterless
                    // constructor, so this constructor is not re-entered; that instance's fields
                    // are then copied onto this object one by one.
                    XmlSerializer s = new XmlSerializer(typeof(ArcProcessProperties));
                    ArcProcessProperties T = (ArcProcessProperties)(s.Deserialize(xmltextr));
                    // The reader is closed here on success and in the catch on failure. Any field
                    // added to the class must also be copied below, or its value is lost on load.
                    r.Close();
                    this.Name = T.Name;
                    this.Description = T.Description;
                    this.Version = T.Version;
                    this.ProcessDefinitionDocumentName = T.ProcessDefinitionDocumentName;
                    this.DirectoryNameRobotStudioProcessDefinition = T.DirectoryNameRobotStudioProcessDefinition;
                    this.ProcessParameters = T.ProcessParameters;
                    this.CommonInstructionData = T.CommonInstructionData;
                    this.GenericDataDescriptions = T.GenericDataDescriptions;
                    this.ActionInstructionsBefore = T.ActionInstructionsBefore;
                    this.ActionInstructionsAfter = T.ActionInstructionsAfter;
                    this.VirtualArcCaseFile = T.VirtualArcCaseFile;
                    return;
                }
                catch (Exception Ex)
                {
                    if (r != null) { r.Close(); }
                    // A malformed or unreadable file is logged and leaves this instance with its
                    // default field values; no exception reaches the caller.
                    MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("BROWSER_POPUPMENU_IMPORT_PROC_TMPL_FORM"), Ex.Message);
                }
            }
            else
            {
                MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("BROWSER_POPUPMENU_IMPORT_PROC_TMPL_FORM"), ResManager.GetString("OUTPUT_ThisIsNotAProcessTemplateFile"));
            }
        }

        ///<summary>Part of ArcProcessProperties.	</summary>	
        ///<param name="FileName"></param>
        public bool ThisIsArcProcessPropertiesFile(string FileName)
        {
            // Returns true only when the second line of the file contains the
            // "<ArcProcessProperties" start tag, as in a file whose first line is an XML
            // declaration.
            bool IsOK = false;
            bool Changed = false;

            // Collects every line, with legacy tags replaced, for a possible rewrite.
            ArrayList List = new ArrayList();
            try
            {
                using (StreamReader r = new StreamReader(FileName))
                {
                    int LineCount = 0;
                    string line;
                    while ((line = r.ReadLine()) != null)
                    {
                        LineCount++;
                        if (line.Contains("<ArcProcessProperties") && LineCount == 2)
                        {
                            IsOK = true;
                        }

                        if (line.Contains("<GenericRapidDatas>"))
                        {
                            List.Add("  <GenericDataDescriptions>");
                            Changed = true;
                        }
                        else if (line.Contains("</GenericRapidDatas>"))
                        {
                            List.Add("  </GenericDataDescriptions>");
                            Changed = true;
                        }
                        else if (line.Contains("<PpGenericData>"))
                        {
                            List.Add("      <PpGenericDataDescription>");
                            Changed = true;
                        }
                        else if (line.Contains("</PpGenericData>"))
                        {
                            List.Add("      </PpGenericDataDescription>");
                            Changed = true;
                        }
                        else
                        {
                            List.Add(line);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("BROWSER_POPUPMENU_IMPORT_PROC_TMPL_FORM"), Ex.Message);
                // IsOK keeps whatever value the lines read before the error gave it.
                Changed = false;
            }
            // When any legacy tag was renamed the file is rewritten in place before the caller
            // deserializes it, so a later load of the same file needs no migration. If the read
            // failed part way, List holds only the lines read so far, so no rewrite happens.
            if (Changed)
            {
                // Lines are written back with CR LF endings, whatever endings the original file
                // used.
                char J = (char)13;
                char H = (char)10;
                try
                {
                    // The old file is removed first, then the writer recreates it from List.
                    InterfaceHelper.DeleteFile(FileName);
                    using (StreamWriter w = new StreamWriter(FileName, false))
                    {
                        for(int I = 0; I < List.Count; I++)
                        {
                            string line = (string)(List[I]) + J + H;
                            w.Write(line);
                        }
                    }
                }
                catch (Exception Ex)
                {
                    MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("BROWSER_POPUPMENU_IMPORT_PROC_TMPL_FORM"), Ex.Message);
                    // A failed rewrite reports the file as unusable even if the tag check passed,
                    // so the constructor will not deserialize a possibly partial file.
                    IsOK = false;
                }
            }
            return IsOK;
        }


        ///<summary>Part of ArcProcessProperties.	</summary>	
        ///<param name="InstructionType">Int32 value of enum PpInstructionType. </param>
        public PpRsProcessTemplateCommonData GetCommonProcessTemplateData(int InstructionType)
        {
            // Mirrors the instruction-type mapping in Definition: each PpInstructionType picks the
            // matching CommonInstructionData entry, and unknown values fall back to Air.
            switch (InstructionType)
            {
                case (int)PpInstructionType.PpAir:
                    return CommonInstructionData.Air;
                case (int)PpInstructionType.PpApproach:
                    return CommonInstructionData.Approach;
                case (int)PpInstructionType.PpProcStart:
                    return CommonInstructionData.Start;
                case (int)PpInstructionType.PpProcVia:
                    return CommonInstructionData.Via;
                case (int)PpInstructionType.PpProcEnd:
                    return CommonInstructionData.End;
                case (int)PpInstructionType.PpDepart:
                    return CommonInstructionData.Depart;
                default:
                    return CommonInstructionData.Air;
            }
        }

        ///<summary>Part of ArcProcessProperties.	</summary>	
        ///<param name="TemplateName"></param>
        public PpRsProcessTemplateCommonData GetCommonProcessTemplateData(string TemplateName)
        {
            // Matches the template names that Definition produces, exactly and case-sensitively;
            // "_air" or any other name returns the Air data.
            switch (TemplateName)
            {

                case "_Air":
                    return CommonInstructionData.Air;
                case "_Approach":
                    return CommonInstructionData.Approach;
                case "_ProcStart":
                    return CommonInstructionData.Start;
                case "_ProcVia":
                    return CommonInstructionData.Via;
                case "_ProcEnd":
                    return CommonInstructionData.End;
                case "_Depart":
                    return CommonInstructionData.Depart;
                default:
                    return CommonInstructionData.Air;
            }
        }

        ///<summary>Part of ArcProcessProperties.	</summary>	
        ///<param name="Task"></param>
        public void CreateGenericDataInList(RsTask Task)
        {
            // Creates each description on its own; a failure is logged by data name and the loop
            // goes on, so one bad entry does not stop the rest.
            ProcessPac.GenericData.CreateGenericData Cgd = new ProcessPac.GenericData.CreateGenericData(Task);
            for (int i = 0; i < GenericDataDescriptions.List.Count; i++)
            {
                if (!Cgd.CreateNew(GenericDataDescriptions.List[i], false))
                {
                    MainClass.OutputLog("Processes", "CreateGenericDataInList: " + GenericDataDescriptions.List[i].DataName + " not created");
                }
            }
        }
    }

    #endregion
}
