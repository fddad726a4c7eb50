/*
 * Holds an editable in-memory model of robot path procedures for import and export. A procedure
 * collection holds procedures, each procedure holds an instruction list, and an instruction counts
 * as a motion instruction only when it carries target data. Target data holds target descriptions
 * that store a reference frame plus a translation and orientation relative to it. Procedures are
 * edited in place by reassigning process definitions, overwriting offsets on the process section,
 * and adding, updating or removing approach and depart points derived from neighbouring process
 * targets. Target descriptions are captured from RobotStudio targets and written back through
 * UpdateTarget against a new reference matrix.
 */
using System;
using System.Collections;
using ABB.Robotics.Math;

namespace ProcessPac.PathImportExport
{

    /// <summary>
    /// Typed wrapper over an ArrayList of procedure descriptions. SyncRoot returns the wrapper
    /// itself and IsSynchronized is false, so callers must lock externally if they share it across
    /// threads.
    /// </summary>
    public class PpProcedureDescriptions : ICollection
    {
        ArrayList List = new ArrayList();
        /// <summary>
        /// The cast throws if a non-PpProcedureDescription was ever stored, which the typed Add and
        /// Insert below prevent.
        /// </summary>
        public PpProcedureDescription this[int index] => (PpProcedureDescription)List[index];

        public void CopyTo(Array a, int index)
        {
            List.CopyTo(a, index);
        }
        public int Count => List.Count;

        public object SyncRoot => this;

        public bool IsSynchronized => false;

        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }
        /// <summary>
        /// Matching ignores case by lowering both sides, so "Main" and "MAIN" match. A null
        /// ProcName argument, or a stored entry with a null ProcName, throws on ToLower. Returns
        /// false for an empty collection.
        /// </summary>
        public bool ContainsProcName(string ProcName)
        {
            for (int Num = 0; Num < Count; Num++)
            {
                if (this[Num].ProcName.ToLower() == ProcName.ToLower())
                {
                    return true;
                }
            }
            return false;
        }
        public void Add(PpProcedureDescription ProcedureDescription)
        {
            List.Add(ProcedureDescription);
        }
        public void Insert(int Index, PpProcedureDescription ProcedureDescription)
        {
            List.Insert(Index, ProcedureDescription);
        }
        public void RemoveAt(int Index)
        {
            List.RemoveAt(Index);
        }

    }

    /// <summary>
    /// One procedure: its name, target module, path type and the ordered instructions. ModuleName
    /// defaults to "Module1" and PathType to Invalid until set.
    /// </summary>
    public class PpProcedureDescription
    {
        public string ProcName = "";
        public string ModuleName = "Module1";
        public int SyncAsInlineDataSetting;
        public ProcessPac.TreeViewNodeData.NodeBase.ENodeType PathType = ProcessPac.TreeViewNodeData.NodeBase.ENodeType.Invalid;
        public bool IsCompletePath;
        public InstructionList InstructionList = new InstructionList();
        /// <summary>
        /// Stays null unless assigned; HasMenuDataDescription reports whether it was.
        /// </summary>
        public ProcessPac.ObjectLogic.PpGenericDataDescription MenuDataDescription;

        public PpProcedureDescription()
        {

        }

        public PpProcedureDescription(string ProcName)
        {
            this.ProcName = ProcName;
        }

        public bool HasMenuDataDescription
        {
            get
            {
                if (MenuDataDescription != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Rewrites process definition and template names on motion instructions by type code: 8
        /// takes Approach, 16 Depart, 32 Start, 64 Via and 128 End from NewProcess. Any other code,
        /// and every non-motion instruction, is left untouched. Target data is not changed.
        /// </summary>
        public void ApplyNewProcess(ProcessPac.InstTemplates.Process NewProcess)
        {
            foreach (PpInstructionDescription InstDes in InstructionList)
            {
                if (InstDes.IsMotionInstruction)
                {
                    switch (InstDes.InstructionType)
                    {
                        case 8:
                            InstDes.ProcessDefinitionName = NewProcess.Approach.DefinitionName;
                            InstDes.ProcessTemplateName = NewProcess.Approach.TemplateName;
                            break;
                        case 16:
                            InstDes.ProcessDefinitionName = NewProcess.Depart.DefinitionName;
                            InstDes.ProcessTemplateName = NewProcess.Depart.TemplateName;
                            break;
                        case 32:
                            InstDes.ProcessDefinitionName = NewProcess.Start.DefinitionName;
                            InstDes.ProcessTemplateName = NewProcess.Start.TemplateName;
                            break;
                        case 64:
                            InstDes.ProcessDefinitionName = NewProcess.Via.DefinitionName;
                            InstDes.ProcessTemplateName = NewProcess.Via.TemplateName;
                            break;
                        case 128:
                            InstDes.ProcessDefinitionName = NewProcess.End.DefinitionName;
                            InstDes.ProcessTemplateName = NewProcess.End.TemplateName;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Only ProcStart, ProcVia and ProcEnd motion instructions are moved, so approach and
        /// depart points keep their frames. The offset and angles replace the stored ones rather
        /// than adding to them.
        /// </summary>
        public void ApplyOffsetAngleOnProcessSection(Vector3 Offset, Vector3 AngleXYS)
        {
            foreach (PpInstructionDescription InstDes in InstructionList)
            {
                if (InstDes.IsMotionInstruction)
                {
                    if ((InstDes.InstructionType == (int)ProcessPac.ObjectLogic.LgTarget.e_InstructionType.ProcStart) ||
                        (InstDes.InstructionType == (int)ProcessPac.ObjectLogic.LgTarget.e_InstructionType.ProcVia) ||
                        (InstDes.InstructionType == (int)ProcessPac.ObjectLogic.LgTarget.e_InstructionType.ProcEnd))
                    {
                        InstDes.TargetData.ApplyNewOffsetAngle(Offset, AngleXYS);
                    }
                }
            }
        }

        /// <summary>
        /// Scans for the first ProcStart. StartIndex remembers the most recent Approach seen, and
        /// that Approach counts as belonging to the ProcStart only when it sits directly before it.
        /// </summary>
        public void ApplyApproachPointSetings(ProcessPac.InstTemplates.Process Process, bool AddApproach, Vector3 ApproachOffset)

        {
            int StartIndex = -1;
            for (int Cnt = 0; Cnt < InstructionList.Count; Cnt++)
            {
                PpInstructionDescription inst = InstructionList[Cnt];
                if (inst.IsMotionInstruction)
                {
                    if (inst.InstructionType == (int)ProcessPac.ObjectLogic.LgTarget.e_InstructionType.Approach)
                    {
                        StartIndex = Cnt;
                    }
                    else if (inst.InstructionType == (int)ProcessPac.ObjectLogic.LgTarget.e_InstructionType.ProcStart)
                    {
                        // Example: Approach at 3 and ProcStart at 4. With AddApproach the Approach
                        // is rebuilt from the ProcStart point. Without it, the Approach at 3 is
                        // removed. Either way the scan stops.
                        if ((StartIndex >= 0) && (StartIndex == (Cnt - 1)))
                        {
                            if (AddApproach)
                            {
                                PpInstructionDescription instApp = InstructionList[StartIndex];
                                instApp.TargetData.MotionType = (int)Process.Approach.MotionType;
                                // The approach point is recomputed from the process start target
                                // and ApproachOffset, so it follows the start point after the
                                // start has moved.
                                instApp.TargetData.ToPoint = new PpTargetDescription(inst.TargetData.ToPoint, ApproachOffset);

                            }
                            else
                            {
                                // Removing shifts later instructions down by one; the break that
                                // follows keeps the loop from running on with stale indices.
                                InstructionList.RemoveAt(StartIndex);
                            }
                            break;
                        }
                        else
                        {
                            // No adjacent Approach was found. With AddApproach a new one using
                            // type code 8 is inserted at the ProcStart's index, pushing the
                            // ProcStart one place later. Without it nothing happens and the scan
                            // goes on to any later ProcStart.
                            if (AddApproach)
                            {
                                PpInstructionDescription NewInstruction = new PpInstructionDescription(8, Process.Approach, inst, ApproachOffset);
                                InstructionList.Insert(Cnt, NewInstruction);
                                break;
                            }

                        }
                    }

                }
            }
        }

        /// <summary>
        /// Walks the motion instructions in order. If a Depart is met before any ProcEnd, it is
        /// removed and the method ends, whatever AddDepart says. When AddDepart is true, the first
        /// ProcEnd reached either refreshes the Depart that directly follows it or gets a new
        /// Depart inserted after it.
        /// </summary>
        public void ApplyDepartPointSetings(ProcessPac.InstTemplates.Process Process, bool AddDepart, Vector3 DepartOffset)
        {
            for (int Cnt = 0; Cnt < InstructionList.Count; Cnt++)
            {
                PpInstructionDescription inst = InstructionList[Cnt];
                if (inst.IsMotionInstruction)
                {
                    if (inst.InstructionType == (int)ProcessPac.ObjectLogic.LgTarget.e_InstructionType.Depart)
                    {
                        InstructionList.RemoveAt(Cnt);
                        break;
                    }
                    else if (AddDepart)
                    {
                        if (inst.InstructionType == (int)ProcessPac.ObjectLogic.LgTarget.e_InstructionType.ProcEnd)
                        {
                            int NextIndex = Cnt + 1;
                            // A Depart right after the ProcEnd is updated in place with the
                            // process depart motion type and a point offset from the ProcEnd
                            // target.
                            if (NextIndex < InstructionList.Count)
                            {
                                PpInstructionDescription instNext = InstructionList[NextIndex];
                                if (instNext.IsMotionInstruction)
                                {
                                    if (instNext.InstructionType == (int)ProcessPac.ObjectLogic.LgTarget.e_InstructionType.Depart)
                                    {
                                        instNext.TargetData.MotionType = (int)Process.Depart.MotionType;
                                        instNext.TargetData.ToPoint = new PpTargetDescription(inst.TargetData.ToPoint, DepartOffset);


                                        break;
                                    }
                                }
                            }
                            // The new Depart uses type code 16, matching the Depart branch in
                            // ApplyNewProcess. It is appended when the ProcEnd is last, otherwise
                            // inserted right after it. For example, with ProcEnd at 5 of 6 items,
                            // it is appended as item 6.
                            PpInstructionDescription NewInstruction = new PpInstructionDescription(16, Process.Depart, inst, DepartOffset);
                            if (InstructionList.Count > (Cnt + 1))
                            {
                                InstructionList.Insert((Cnt + 1), NewInstruction);
                            }
                            else
                            {
                                InstructionList.Add(NewInstruction);
                            }
                            break;
                        }

                    }

                }
            }

        }
    }

    /// <summary>
    /// Typed ArrayList wrapper for a procedure's instructions. Order matters, because approach and
    /// depart handling relies on adjacent indices.
    /// </summary>
    public class InstructionList : ICollection
    {
        ArrayList List = new ArrayList();
        public PpInstructionDescription this[int index] => (PpInstructionDescription)List[index];

        public void CopyTo(Array a, int index)
        {
            List.CopyTo(a, index);
        }
        public int Count => List.Count;

        public object SyncRoot => this;

        public bool IsSynchronized => false;

        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }
        public void Add(PpInstructionDescription InstructionDescription)
        {
            List.Add(InstructionDescription);
        }
        public void Insert(int Index, PpInstructionDescription InstructionDescription)
        {
            List.Insert(Index, InstructionDescription);
        }
        public void RemoveAt(int Index)
        {
            List.RemoveAt(Index);
        }
    }

    /// <summary>
    /// One instruction in a procedure. A non-null TargetData makes it a motion instruction;
    /// otherwise it is a plain instruction with arguments only.
    /// </summary>
    public class PpInstructionDescription
    {
        public int InstructionType;
        public string ProcessDefinitionName;
        public string ProcessTemplateName;
        public bool IsPathProcedureCall;
        public PpTargetData TargetData;
        public ArgumentList Arguments = new ArgumentList();
        /// <summary>
        /// Filled in by UpdateGeometrySize from this instruction and the previous one.
        /// </summary>
        public double GeometrySize;
        public PpInstructionDescription()
        {

        }

        /// <summary>
        /// Leaves TargetData null, so the instruction is non-motion unless target data is attached
        /// later.
        /// </summary>
        public PpInstructionDescription(int InstructionType, string ProcessDefinitionName, string ProcessTemplateName)
        {
            this.InstructionType = InstructionType;
            this.ProcessDefinitionName = ProcessDefinitionName;
            this.ProcessTemplateName = ProcessTemplateName;
            IsPathProcedureCall = false;
        }

        public PpInstructionDescription(int InstructionType, string ProcessDefinitionName, string ProcessTemplateName, bool IsPathProcedureCall)
        {
            this.InstructionType = InstructionType;
            this.ProcessDefinitionName = ProcessDefinitionName;
            this.ProcessTemplateName = ProcessTemplateName;
            this.IsPathProcedureCall = IsPathProcedureCall;
        }

        /// <summary>
        /// Builds an approach or depart style motion instruction. Names and motion type come from
        /// the process definition, and the target is derived from the reference instruction's
        /// ToPoint shifted by Offset. The reference instruction must have TargetData with a
        /// non-null ToPoint.
        /// </summary>
        public PpInstructionDescription(int InstructionType, ProcessPac.InstTemplates.Definition PpDefinition, PpInstructionDescription ReferenceInstructionDescription, Vector3 Offset)
        {
            this.InstructionType = InstructionType;
            ProcessDefinitionName = PpDefinition.DefinitionName;
            ProcessTemplateName = PpDefinition.TemplateName;
            IsPathProcedureCall = false;
            TargetData = new PpTargetData((int)PpDefinition.MotionType, ReferenceInstructionDescription.TargetData, Offset);
        }

        public bool IsMotionInstruction
        {
            get
            {
                if (TargetData != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// GeometrySize stays unchanged when there is no previous instruction or either one is
        /// non-motion. Otherwise it is reset to 0 and stays 0 if either ToPoint is missing. With a
        /// CircPoint and a solvable circle, it becomes diameter times 1000; for example, radius 0.1
        /// gives 200.
        /// </summary>
        public void UpdateGeometrySize(PpInstructionDescription PreviousInstDesc)
        {
            if (PreviousInstDesc == null)
            {
                return;
            }
            if (!IsMotionInstruction || !PreviousInstDesc.IsMotionInstruction)
            {
                return;
            }
            this.GeometrySize = 0;
            Vector3 posMoveTarget;
            if (!this.GetToPointPosFromTarget(false, out posMoveTarget))
            {
                return;
            }
            Vector3 posPrevTarget;
            if (!PreviousInstDesc.GetToPointPosFromTarget(false, out posPrevTarget))
            {
                return;
            }
            Vector3 posVia;
            if (this.GetToPointPosFromTarget(true, out posVia))
            {
                double radius = 0;
                Vector3 center = default(Vector3);
                Vector3 normal = default(Vector3);
                if (MathFunctions.ThreePointCircle(posPrevTarget, posVia, posMoveTarget, ref radius, ref center, ref normal))
                {
                    this.GeometrySize = radius * 2 * 1000;
                    return;

                }
            }
            // Straight-line fallback, also used when the three points give no circle. For example,
            // previous (0,0,0) and current (0.3,0.4,0) give a length of 0.5, which becomes 500.
            this.GeometrySize = ((posMoveTarget.Subtract(posPrevTarget)).Length()) * 1000;
        }

        /// <summary>
        /// Returns the translation of the chosen point's reference frame, not of its target offset.
        /// Returns false with a zero vector when that point is null. Callers must ensure TargetData
        /// is non-null.
        /// </summary>
        private bool GetToPointPosFromTarget(bool isViaCircle, out Vector3 pos)
        {
            bool IsValid = true;
            pos = Vector3.ZeroVector;
            if(isViaCircle)
            {
                if (TargetData.CircPoint != null)
                {
                    pos = this.TargetData.CircPoint.ReferenceFrame.Translation;
                }
                else
                {
                    IsValid = false;
                }
            }
            else
            { 
                if (this.TargetData.ToPoint != null)
                {
                    pos = this.TargetData.ToPoint.ReferenceFrame.Translation;
                }
                else
                {
                    IsValid = false;
                }
            }

            return IsValid;
        }
    }

    /// <summary>
    /// Motion target data for one instruction. Only the points a given constructor sets are
    /// non-null; the others stay null.
    /// </summary>
    public class PpTargetData
    {
        public int MotionType;
        public string ToolName;
        public string WorkObjectName;
        public PpTargetDescription ToPoint;
        public PpTargetDescription CircPoint;
        public PpTargetDescription ViaPoint;
        public PpJointTargetDescription ToJointPoint;
        public PpJointTargetDescription ViaJointPoint;

        public PpTargetData()
        {

        }

        public PpTargetData(PpTargetDescription ToPoint, int MotionType, string ToolName, string WorkObjectName)
        {
            this.ToPoint = ToPoint;
            this.MotionType = MotionType;
            this.ToolName = ToolName;
            this.WorkObjectName = WorkObjectName;
        }
        public PpTargetData(PpJointTargetDescription ToJointPoint, int MotionType, string ToolName, string WorkObjectName)
        {
            this.ToJointPoint = ToJointPoint;
            this.MotionType = MotionType;
            this.ToolName = ToolName;
            this.WorkObjectName = WorkObjectName;
        }


        /// <summary>
        /// The circular form stores both the circle point and the end point and fixes MotionType to
        /// 2.
        /// </summary>
        public PpTargetData(PpTargetDescription CircPoint, PpTargetDescription ToPoint, string ToolName, string WorkObjectName)
        {
            this.CircPoint = CircPoint;
            this.ToPoint = ToPoint;
            MotionType = 2;
            this.ToolName = ToolName;
            this.WorkObjectName = WorkObjectName;
        }

        /// <summary>
        /// Copies tool and work object names from the reference and derives ToPoint by offsetting
        /// the reference ToPoint. CircPoint, ViaPoint and joint points stay null. The reference
        /// ToPoint must be non-null.
        /// </summary>
        public PpTargetData(int MotionType, PpTargetData ReferencePpTargetData, Vector3 Offset)
        {
            this.MotionType = MotionType;
            ToolName = ReferencePpTargetData.ToolName;
            WorkObjectName = ReferencePpTargetData.WorkObjectName;
            ToPoint = new PpTargetDescription(ReferencePpTargetData.ToPoint, Offset);
        }

        /// <summary>
        /// Overwrites the target frame of every Cartesian point present. Joint points have no
        /// target frame and are not affected.
        /// </summary>
        public void ApplyNewOffsetAngle(Vector3 Offset, Vector3 AngleXYS)
        {
            if (ToPoint != null)
            {
                ToPoint.TargetFrame.ApplyNewOffsetAngle(Offset, AngleXYS);
            }
            if (CircPoint != null)
            {
                CircPoint.TargetFrame.ApplyNewOffsetAngle(Offset, AngleXYS);
            }
            if (ViaPoint != null)
            {
                ViaPoint.TargetFrame.ApplyNewOffsetAngle(Offset, AngleXYS);
            }
        }
    }

    /// <summary>
    /// Typed ArrayList wrapper for an instruction's arguments. It only supports appending.
    /// </summary>
    public class ArgumentList : ICollection
    {
        ArrayList List = new ArrayList();
        public PpArgumentDecription this[int index] => (PpArgumentDecription)List[index];

        public void CopyTo(Array a, int index)
        {
            List.CopyTo(a, index);
        }
        public int Count => List.Count;

        public object SyncRoot => this;

        public bool IsSynchronized => false;

        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }
        public void Add(PpArgumentDecription NewArgument)
        {
            List.Add(NewArgument);
        }
    }

    /// <summary>
    /// One instruction argument, held as three strings: data type, name and value.
    /// </summary>
    public class PpArgumentDecription
    {
        public string DataType;
        public string ArgumentName;
        public string ArgumentValue;

        public PpArgumentDecription()
        {

        }

        public PpArgumentDecription(string DataType, string ArgumentName, string ArgumentValue)
        {
            this.DataType = DataType;
            this.ArgumentName = ArgumentName;
            this.ArgumentValue = ArgumentValue;
        }
    }


    /// <summary>
    /// A Cartesian target. Its pose is stored as a reference frame (ReferenceFrame) plus a
    /// translation and orientation inside that frame (TargetFrame).
    /// </summary>
    public class PpTargetDescription
    {
        public string TargetName;
        public string ModuleName = "Module1";
        /// <summary>
        /// -1 and the 0.003 clear distance stay in place unless the target is captured from a
        /// Search instruction.
        /// </summary>
        public int SearchType = -1;
        public int RapidStorageType;
        public ABB.Robotics.RobotStudio.Stations.ConfigurationData Config;
        public int ConfigurationStatus;
        public ReferenceFrameData ReferenceFrame;
        public TargetFrameData TargetFrame;
        public ExternalAxisData ExternalAxis;
        public int SyncToModuleSetting;
        public double SearchClearDistance = 0.003;
        public bool GasCupSearch = false;

        public ProcessPac.RobotConfigurationTools.RobotConfiguration ConfigSetting;



        public PpTargetDescription()
        {

        }

        /// <summary>
        /// Captures a RobotStudio target, with its reference frame expressed relative to Reference.
        /// TargetFrame and configuration settings come from helper objects built on the same
        /// target.
        /// </summary>
        public PpTargetDescription(ABB.Robotics.RobotStudio.Stations.RsTarget Target, Matrix4 Reference)
        {
            TargetName = Target.Name;
            ModuleName = Target.RobTarget.ModuleName;
            RapidStorageType = (int)Target.RobTarget.StorageType;
            Config = Target.RobTarget.ConfigurationData;
            ConfigurationStatus = (int)Target.RobTarget.ConfigurationStatus;
            ReferenceFrame = new ReferenceFrameData(Target, Reference);
            ExternalAxis = new ExternalAxisData(Target);

            ProcessPac.ObjectLogic.LgTargetMath TargetMath = new ProcessPac.ObjectLogic.LgTargetMath(Target);
            TargetFrame = new TargetFrameData(TargetMath);
            ProcessPac.ObjectLogic.LgTarget LgTarget = new ProcessPac.ObjectLogic.LgTarget(Target);
            ConfigSetting = LgTarget.ConfigSetting;
            SyncToModuleSetting = LgTarget.SyncToModuleSetting;
            // Search fields are read only for Search targets; GetSearchClearDistance receives the
            // same 0.003 default used by the field.
            if (LgTarget.InstructionType == (int)ProcessPac.ObjectLogic.LgTarget.e_InstructionType.Search)
            {
                SearchType = LgTarget.SearchType;
                this.GasCupSearch = LgTarget.GasCupSearch;
                SearchClearDistance = LgTarget.GetSearchClearDistance(0.003);
            }


        }

        /// <summary>
        /// Creates a blank target in the given frame: empty name, zero offset and angles, default
        /// configuration and external axes.
        /// </summary>
        public PpTargetDescription(ReferenceFrameData ReferenceFrame)
        {
            this.ReferenceFrame = ReferenceFrame;
            TargetFrame = new TargetFrameData();
            TargetName = "";
            ModuleName = "Module1";
            RapidStorageType = 0;
            Config = new ABB.Robotics.RobotStudio.Stations.ConfigurationData();
            ConfigurationStatus = 0;
            ExternalAxis = new ExternalAxisData();
            ConfigSetting = new ProcessPac.RobotConfigurationTools.RobotConfiguration();
            SyncToModuleSetting = 2;
        }

        /// <summary>
        /// Derives an approach or depart target from ReferenceTargetDescription. Module, storage
        /// type and sync setting are taken over, and external axes and configuration setting go
        /// through Copy. Config is assigned from the reference. The name is empty and
        /// ConfigurationStatus is reset to 0. The reference's ExternalAxis and ConfigSetting must
        /// be non-null.
        /// </summary>
        public PpTargetDescription(PpTargetDescription ReferenceTargetDescription, Vector3 Offset)
        {
            TargetName = "";
            ModuleName = ReferenceTargetDescription.ModuleName;
            RapidStorageType = ReferenceTargetDescription.RapidStorageType;
            Config = ReferenceTargetDescription.Config;
            ConfigurationStatus = 0;
            ExternalAxis = ReferenceTargetDescription.ExternalAxis.Copy();
            ConfigSetting = ReferenceTargetDescription.ConfigSetting.Copy();
            SyncToModuleSetting = ReferenceTargetDescription.SyncToModuleSetting;
            SetAppDepPoint(ReferenceTargetDescription, Offset);
        }

        /// <summary>
        /// Rebuilds the reference target's global pose, reading its orientation as x, y, s angles.
        /// A new frame is centred on that point with Z opposite the target Z. The target pose is
        /// then expressed in that frame and its translation replaced by Offset, so orientation is
        /// kept. For example, Offset (0,0,0.05) lands 0.05 along the reversed target Z.
        /// </summary>
        private void SetAppDepPoint(PpTargetDescription ReferenceTargetDescription, Vector3 Offset)
        {
            ProcessPac.ObjectLogic.LgTargetMath RefTarMath = new ProcessPac.ObjectLogic.LgTargetMath(ReferenceTargetDescription.ReferenceFrame.ReferenceFrame);
            double x = ReferenceTargetDescription.TargetFrame.Orientation.Orientation.x;
            double y = ReferenceTargetDescription.TargetFrame.Orientation.Orientation.y;
            double s = ReferenceTargetDescription.TargetFrame.Orientation.Orientation.z;
            Vector3 Translation = ReferenceTargetDescription.TargetFrame.Translation;
            RefTarMath.SetTargetLocationInRefFrame(Translation, x, y, s);
            Matrix4 NewTarget = new Matrix4(RefTarMath.TargetMatrix.Translation);
            Vector3 RTCS_Z = new Vector3(RefTarMath.TargetMatrix.z);
            RTCS_Z = RTCS_Z.Multiply(-1);
            Vector3 RTCS_X = new Vector3(RefTarMath.RefMatrix.x);
            // Re-orthogonalises: Y is taken perpendicular to the new Z and the reference X, then X
            // is recomputed from Y and Z. This gives an orthonormal frame even when the reference
            // X is not perpendicular to Z.
            Vector3 RTCS_Y = RTCS_Z.Cross(RTCS_X);
            RTCS_Y.Normalize();
            RTCS_X = RTCS_Y.Cross(RTCS_Z);
            RTCS_X.Normalize();
            NewTarget.x = new Vector4(RTCS_X, 0);
            NewTarget.y = new Vector4(RTCS_Y, 0);
            NewTarget.z = new Vector4(RTCS_Z, 0);
            Matrix4 NewTargetInv = NewTarget.Inverse();
            Matrix4 NewAppDepTarget = NewTargetInv.Multiply(RefTarMath.TargetMatrix);
            NewAppDepTarget.Translation = Offset;
            // The new frame becomes this target's reference frame, and NewTarget times
            // NewAppDepTarget gives the offset pose back in global terms.
            ProcessPac.ObjectLogic.LgTargetMath NewRefTarMath = new ProcessPac.ObjectLogic.LgTargetMath(NewTarget, NewTarget.Multiply(NewAppDepTarget));
            ReferenceFrame = new ReferenceFrameData(NewRefTarMath.RefMatrix);
            TargetFrame = new TargetFrameData(NewRefTarMath);
        }

        /// <summary>
        /// Writes this description into Target, placing the stored reference frame under
        /// NewReference. With the "xys" convention the helper rebuilds the pose from x, y, s
        /// angles. Any other convention is read as Euler angles and composed directly as Rcs times
        /// the local matrix.
        /// </summary>
        public void UpdateTarget(ref ABB.Robotics.RobotStudio.Stations.RsTarget Target, Matrix4 NewReference)
        {
            Matrix4 Rcs = ReferenceFrame.GetRcsInNewReference(NewReference);
            ProcessPac.ObjectLogic.LgTargetMath TargetMath = new ProcessPac.ObjectLogic.LgTargetMath(Rcs);
            if (TargetFrame.Orientation.Convention == "xys")
            {
                double x = TargetFrame.Orientation.Orientation.x;
                double y = TargetFrame.Orientation.Orientation.y;
                double s = TargetFrame.Orientation.Orientation.z;
                Vector3 Translation = TargetFrame.Translation;
                TargetMath.SetTargetLocationInRefFrame(Translation, x, y, s);
            }
            else
            { 
                Vector3 EulerAngles = new Vector3();
                EulerAngles.x = TargetFrame.Orientation.Orientation.x;
                EulerAngles.y = TargetFrame.Orientation.Orientation.y;
                EulerAngles.z = TargetFrame.Orientation.Orientation.z;
                Vector3 Translation = TargetFrame.Translation;
                Matrix4 Mat = new Matrix4(Translation, EulerAngles);
                Matrix4 GlobalTargetMatrix = Rcs.Multiply(Mat);
                TargetMath.TargetMatrix = GlobalTargetMatrix;
            }
            TargetMath.UpdateTarget(ref Target);
        }
    }



    /// <summary>
    /// A joint-space target. RobotAxis is set only for robot joint targets; external axes are
    /// always captured by the capturing constructor.
    /// </summary>
    public class PpJointTargetDescription
    {
        public string TargetName;
        public string ModuleName = "Module1";
        public int RapidStorageType;
        public RobotAxisData RobotAxis;
        public ExternalAxisData ExternalAxis;
        public int SyncToModuleSetting;

        public PpJointTargetDescription()
        {

        }

        public PpJointTargetDescription(ABB.Robotics.RobotStudio.Stations.RsJointTarget JointTarget, bool IsRobot)
        {
            TargetName = JointTarget.Name;
            if (IsRobot)
            {
                RobotAxis = new RobotAxisData(JointTarget);
            }
            ExternalAxis = new ExternalAxisData(JointTarget);
            ModuleName = JointTarget.ModuleName;
            RapidStorageType = (int)JointTarget.StorageType;
            ProcessPac.ObjectLogic.LgPpJointTarget PpJointTarget = new ProcessPac.ObjectLogic.LgPpJointTarget(JointTarget);
            SyncToModuleSetting = PpJointTarget.SyncToModuleSetting;
        }
        public bool HasRobotAxisValues
        {
            get
            {
                if (this.RobotAxis != null)
                {
                    return true;
                }
                return false;
            }
        }



    }

    /// <summary>
    /// A reference frame stored as an origin plus unit X and Z axes; Y is always derived from them.
    /// X and Z are null after the parameterless and Vector3 constructors, and ReferenceFrame and
    /// GetRcsInNewReference need both to be set.
    /// </summary>
    public class ReferenceFrameData
    {
        public UnitVector X;
        public UnitVector Z;
        public Vector3 Translation = new Vector3(0.0, 0.0, 0.0);

        public ReferenceFrameData()
        {

        }

        public ReferenceFrameData(Vector3 Translation)
        {
            this.Translation = Translation;
        }

        /// <summary>
        /// Only the X and Z columns of RCS are kept, normalised through UnitVector; Y is rebuilt
        /// when read.
        /// </summary>
        public ReferenceFrameData(Matrix4 RCS)
        {
            Translation = RCS.Translation;
            X = new UnitVector(RCS.x);
            Z = new UnitVector(RCS.z);
        }

        /// <summary>
        /// Stores the target's reference frame relative to Reference, as inverse(Reference) times
        /// the global frame, so it can be placed under another base later.
        /// </summary>
        public ReferenceFrameData(ABB.Robotics.RobotStudio.Stations.RsTarget Target, Matrix4 Reference)
        {
            Matrix4 RefInv = Reference.Inverse();
            Matrix4 NewRcs = Target.ReferenceFrame.GlobalMatrix;
            Matrix4 RcsInNewBase = RefInv.Multiply(NewRcs);
            Translation = RcsInNewBase.Translation;
            X = new UnitVector(RcsInNewBase.x);
            Z = new UnitVector(RcsInNewBase.z);
        }

        /// <summary>
        /// Builds Y as Z cross X; this cross product is not normalised here, unlike in
        /// GetRcsInNewReference.
        /// </summary>
        public Matrix4 ReferenceFrame
        {
            get
            {
                Matrix4 R = new Matrix4();
                R.Translation = this.Translation;
                Vector3 CrossY = this.Z.Vector.Cross(this.X.Vector);
                R.x = new Vector4(this.X.Vector, 0);
                R.z = new Vector4(this.Z.Vector, 0);
                R.y = new Vector4(CrossY, 0);
                return R;
            }
        }

        /// <summary>
        /// Normalises X and Z and derives a normalised Y, then places the resulting frame under
        /// NewReference by pre-multiplying.
        /// </summary>
        public Matrix4 GetRcsInNewReference(Matrix4 NewReference)
        {
            Vector3 Z = this.Z.Vector;
            Z.Normalize();
            Vector3 X = this.X.Vector;
            X.Normalize();
            Vector3 Y = Z.Cross(X);
            Y.Normalize();
            Matrix4 Rcs = new Matrix4(this.Translation);
            Rcs.x = new Vector4(X, 0);
            Rcs.y = new Vector4(Y, 0);
            Rcs.z = new Vector4(Z, 0);
            return NewReference.Multiply(Rcs);
        }
    }

    /// <summary>
    /// A direction normalised on construction; the parameterless form points along +Z.
    /// </summary>
    public class UnitVector
    {
        public Vector3 Vector = new Vector3(0.0, 0.0, 1.0);

        public UnitVector()
        {

        }

        public UnitVector(Vector3 Vector)
        {
            this.Vector = Vector;
            this.Vector.Normalize();
        }

        public UnitVector(Vector4 Vector)
        {
            this.Vector = new Vector3(Vector);
            this.Vector.Normalize();
        }
    }

    /// <summary>
    /// A target's translation and orientation inside its reference frame. Both default to zero with
    /// the "xys" convention.
    /// </summary>
    public class TargetFrameData
    {
        public Vector3 Translation = new Vector3(0.0, 0.0, 0.0);
        public OrientationData Orientation = new OrientationData();

        public TargetFrameData()
        {

        }

        /// <summary>
        /// Reads the offset and x, y, s angles from the helper, so the stored convention is always
        /// "xys".
        /// </summary>
        public TargetFrameData(ProcessPac.ObjectLogic.LgTargetMath TargetMath)
        {
            this.Translation = TargetMath.Offset;
            this.Orientation = new OrientationData("xys", TargetMath.AngleXYS);
        }
        /// <summary>
        /// Replaces the offset and angles outright and resets the convention to "xys".
        /// </summary>
        public void ApplyNewOffsetAngle(Vector3 Offset, Vector3 AngleXYS)
        {
            this.Translation = Offset;
            this.Orientation = new OrientationData(AngleXYS);
        }

    }

    /// <summary>
    /// Angles plus the convention name that UpdateTarget uses to pick how the angles are read:
    /// "xys" or otherwise Euler.
    /// </summary>
    public class OrientationData
    {
        public string Convention = "xys";
        public Vector3 Orientation = new Vector3(0.0, 0.0, 0.0);

        public OrientationData()
        {

        }
        public OrientationData(string Convention, Vector3 Orientation)
        {
            this.Convention = Convention;
            this.Orientation = Orientation;

        }
        public OrientationData(Vector3 AngleXYS)
        {
            Convention = "xys";
            Orientation = AngleXYS;
        }
    }

    /// <summary>
    /// External axis values of a target. InSiUnit records that they were read with SI units
    /// requested.
    /// </summary>
    public class ExternalAxisData
    {
        public ABB.Robotics.RobotStudio.Stations.ExternalAxisValues Values;
        public bool InSiUnit = true;
        public ExternalAxisData()
        {

        }

        public ExternalAxisData(ABB.Robotics.RobotStudio.Stations.RsTarget Target)
        {
            InSiUnit = true;
            Values = Target.RobTarget.GetExternalAxes(InSiUnit);
        }

        public ExternalAxisData(ABB.Robotics.RobotStudio.Stations.RsJointTarget JointTarget)
        {
            InSiUnit = true;
            Values = JointTarget.GetExternalAxes(InSiUnit);
        }

        /// <summary>
        /// Copies InSiUnit and assigns the same Values into a new wrapper.
        /// </summary>
        public ExternalAxisData Copy()
        {
            ExternalAxisData Copy = new ExternalAxisData();
            Copy.InSiUnit = InSiUnit;
            Copy.Values = this.Values;
            return Copy;
        }
    }

    /// <summary>
    /// Robot axis values of a joint target, read with SI units requested.
    /// </summary>
    public class RobotAxisData
    {
        public ABB.Robotics.RobotStudio.Stations.RobotAxisValues Values;
        public bool InSiUnit = true;
        public RobotAxisData()
        {

        }

        public RobotAxisData(ABB.Robotics.RobotStudio.Stations.RsJointTarget JointTarget)
        {
            InSiUnit = true;
            Values = JointTarget.GetRobotAxes(InSiUnit);
        }

        /// <summary>
        /// Copies InSiUnit and assigns the same Values into a new wrapper.
        /// </summary>
        public RobotAxisData Copy()
        {
            RobotAxisData Copy = new RobotAxisData();
            Copy.InSiUnit = InSiUnit;
            Copy.Values = this.Values;
            return Copy;
        }

    }
}
