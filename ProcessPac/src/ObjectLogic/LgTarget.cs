/*
 * Wraps a RobotStudio RsTarget, or an RsJointTarget, and stores extra per-target values as
 * attributes on the target through ppSupport.ObjAttributes. Those values are the instruction type,
 * robot configuration setting, search type, gas-cup flag, clear distance, template name, sync
 * setting, optimization data and a static collision flag. Attribute-backed properties read or
 * write the attribute on every access and keep no cached copy. Geometry edits build a fresh
 * LgTargetMath from Target, apply one change, then write the result back with UpdateTarget.
 * Several edits also reset the configuration status to Uninitialized and raise Modified. Approach
 * and depart placement depends on _ReferenceTarget, which SetAppDepPoint and the Convert methods
 * set or clear.
 */
using System;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;

namespace ProcessPac.ObjectLogic{
	
	/// <summary>
	/// Wrapping a RsTarget object adding a few extra properties read/write from/to the RobotStudio attribute-system.
	/// </summary>
	public class LgTarget:IHasSyncToModuleSetting {
		
		/// <summary>
		/// Raised only from SendTargetModifiedEvent, with this wrapper as sender and empty
		/// EventArgs; whether a method raises it differs from method to method, as noted on each.
		/// </summary>
		public event LgTargetEventHandler Modified;
		public delegate void LgTargetEventHandler ( object r , EventArgs e );
		
		/// <summary>
		/// Every attribute-backed property and every geometry method works on this object, which is
		/// passed by ref into LgTargetMath.UpdateTarget.
		/// </summary>
		public RsTarget Target;
		/// <summary>
		/// Set only by the joint-target constructor; no other member here reads it.
		/// </summary>
		public RsJointTarget JointTarget;
		/// <summary>
		/// Target that approach and depart points are placed from; null means none, and the
		/// SetAppDepPoint overloads that take no reference do nothing while it is null.
		/// </summary>
		RsTarget _ReferenceTarget;
		
		/// <summary>
		/// Each key names one attribute on Target; reads and writes must use the same key, so
		/// renaming one leaves values saved under the old name unread.
		/// </summary>
		private const string cKeyArmConfig			            = "ppArmConfig";
		private const string cKeyWristConfig		            = "ppWristConfig";
		private const string cKeyToolConfig			            = "ppToolConfig";
        private const string cKeyInstructionType                = "ppInstructionType";
        private const string cKeyStoredProcessTemplateName      = "ppProcessTemplateName";
        private const string cKeySearchType                     = "ppSearchType";
        private const string cKeyGasCupSearch                   = "ppGasCupSearch";
        private const string cKeySearchClearDistance            = "ppSearchClearDistance";
        /// <summary>
        /// Read and written by SyncToModuleSetting, which SetSyncAsInlineDataSetting checks before
        /// it changes IsInline.
        /// </summary>
        private const string cKeySyncToModuleSetting            = "ppKeySyncToModuleSetting";
        /// <summary>
        /// Holds the optimization data as one string, produced and parsed by
        /// ppSupport.TargetOptimizeData.
        /// </summary>
        private const string cKeyOptimizationInitData           = "ppKeyOptimizationInitData";

		/// <summary>
		/// Values are distinct powers of two so SetSyncAsInlineDataSetting can test InstructionType
		/// against a bitmask; the text and reference-type switches compare for exact equality, so a
		/// combined value such as 9 falls to their default case.
		/// </summary>
		[Flags()]public enum  e_InstructionType {Air=1, Search=2, SingleProc=4, Approach=8, Depart=16, ProcStart=32, ProcVia=64, ProcEnd=128, None=256}
		/// <summary>
		/// Stored as an int in SearchType; Normal is 0, Grove is 1.
		/// </summary>
		public enum  eSearchType {Normal, Grove}
		/// <summary>
		/// Returned as an int by TargetReferenceType, from Air = 0 to Process = 5.
		/// </summary>
		public enum  eTargetReferenceType {Air,NormalSearch,GroveSearch,SingleProc,ApproachDepart, Process}

        #region ppPath Target management
        //--------------------------------------------------------------
        //----- Implementation for ppPath target management functions.
        //--------------------------------------------------------------
        // instantiation to be used when A new target object is created
        public LgTarget(RsTarget Target)
        {
            // Writes no attributes, so properties return whatever is already stored on the target,
            // or their fallbacks, e.g. InstructionType reads as Air (1) if never set.
            this.Target = Target;
            this._ReferenceTarget = null;
        }

        /// <summary>
        /// Target stays null here, while all attribute properties and geometry methods dereference
        /// Target.
        /// </summary>
        public LgTarget(RsJointTarget Target)
        {
            this.JointTarget = Target;
            this._ReferenceTarget = null;
        }

        /// <summary>
        /// Stores instruction type and configuration setting as attributes straight away, then
        /// marks the robtarget configuration Uninitialized so it has to be solved again.
        /// </summary>
        public LgTarget(RsTarget Target, int InstructionType, RobotConfigurationTools.RobotConfiguration ConfigSetting)
        {
            this.Target = Target;
            this._ReferenceTarget = null;

            this.InstructionType = InstructionType;
            this.ConfigSetting = ConfigSetting;
            // The status is reset after the attribute writes; the target's old configuration
            // result no longer matches the new setting.
            this.Target.RobTarget.ConfigurationStatus = ConfigurationStatus.Uninitialized;
        }

        /// <summary>
        /// Same as the previous constructor, then places the target inside RefFrame: the offset and
        /// the three angles (x, y and spin, as in AngleXYS) are applied through LgTargetMath and
        /// written back into Target.
        /// </summary>
        public LgTarget(RsTarget Target, int InstructionType, RobotConfigurationTools.RobotConfiguration ConfigSetting, Matrix4 RefFrame, Vector3 Offset, Vector3 AngleXYS)
        {
            this.Target = Target;
            this._ReferenceTarget = null;

            this.InstructionType = InstructionType;
            this.ConfigSetting = ConfigSetting;
            this.Target.RobTarget.ConfigurationStatus = ConfigurationStatus.Uninitialized;

            LgTargetMath tData = new LgTargetMath(RefFrame);
            tData.SetTargetLocationInRefFrame(Offset, AngleXYS.x, AngleXYS.y, AngleXYS.z);
            tData.UpdateTarget(ref this.Target);
        }

        /// <summary>
        /// Same as above, but the pose comes from an already prepared LgTargetMath instead of a
        /// frame, offset and angles.
        /// </summary>
        public LgTarget(RsTarget Target, int InstructionType, RobotConfigurationTools.RobotConfiguration ConfigSetting, LgTargetMath TargetMatrixData)
        {
            this.Target = Target;
            this._ReferenceTarget = null;

            this.InstructionType = InstructionType;
            this.ConfigSetting = ConfigSetting;
            this.Target.RobTarget.ConfigurationStatus = ConfigurationStatus.Uninitialized;

            TargetMatrixData.UpdateTarget(ref this.Target);
        }

        /// <summary>
        /// Write-only; stores the reference without moving the target, for later use by
        /// SetAppDepPoint(Boolean) and SetAppDepPoint(Double, Boolean).
        /// </summary>
        public RsTarget ReferenceTarget
        {
            set { _ReferenceTarget = value; }
        }

        /// <summary>
        /// Requires Target.Parent to be an RsTask, otherwise the cast throws InvalidCastException.
        /// Adds a new robtarget declaration to the task, builds a new RsTarget on work object
        /// "wobj0" with this target's global reference frame, global transform and configuration
        /// data, names it after the new declaration and adds it to the task. This target is left
        /// unchanged and the new one is returned.
        /// </summary>
        public RsTarget xxGetTargetCopyInWOBj0()
        {
            RsTask rsTask = (RsTask)Target.Parent;
            LgTask tLg = new LgTask(rsTask);

            RsRobTarget rt = new RsRobTarget();
            Int32 NrTargets = rsTask.Targets.Count;
            // The declaration is added to the task before the new RsTarget is built on it.
            rsTask.DataDeclarations.Add(rt);

            RsTarget rt2 = new RsTarget(tLg.FindWorkObject("wobj0"), rt);
            rt2.ReferenceFrame.GlobalMatrix = Target.ReferenceFrame.GlobalMatrix;
            rt2.Transform.GlobalMatrix = Target.Transform.GlobalMatrix;
            rt2.RobTarget.ConfigurationData = Target.RobTarget.ConfigurationData;
            rt2.Name = rt.Name;
            rt2.ShowReferenceFrame = true;
            rsTask.Targets.Add(rt2);
            return rt2;
        }

        /// <summary>
        /// Computes Frame * (Target^-1 * Reference): the reference frame expressed in target
        /// coordinates, premultiplied by the robtarget frame matrix, and formats it as a
        /// RAPID-style pose [[x,y,z],[q1,q2,q3,q4]].
        /// </summary>
        public String RefFrameAsPose
        {
            get
            {
                Matrix4 ReverseTarget = Target.Transform.GlobalMatrix.Inverse();
                Matrix4 WOobjSpace = Target.RobTarget.Frame.Matrix.Multiply(ReverseTarget.Multiply(Target.ReferenceFrame.GlobalMatrix));
                // Translation is scaled by 1000, so a 0.25 value becomes 250 in the string.
                double x = WOobjSpace.Translation.x * 1000;
                double y = WOobjSpace.Translation.y * 1000;
                double z = WOobjSpace.Translation.z * 1000;
                // InvariantCulture keeps '.' as the decimal separator whatever the machine locale,
                // so the text stays valid RAPID syntax.
                String s = "[["
                           + x.ToString(System.Globalization.CultureInfo.InvariantCulture) + ","
                           + y.ToString(System.Globalization.CultureInfo.InvariantCulture) + ","
                           + z.ToString(System.Globalization.CultureInfo.InvariantCulture) + "],["
                           + WOobjSpace.Quaternion.q1.ToString(System.Globalization.CultureInfo.InvariantCulture) + ","
                           + WOobjSpace.Quaternion.q2.ToString(System.Globalization.CultureInfo.InvariantCulture) + ","
                           + WOobjSpace.Quaternion.q3.ToString(System.Globalization.CultureInfo.InvariantCulture) + ","
                           + WOobjSpace.Quaternion.q4.ToString(System.Globalization.CultureInfo.InvariantCulture) + "]]";
                return s;
            }
        }

        /// <summary>
        /// Same matrix as RefFrameAsPose; returns its X axis vector with four decimals, e.g.
        /// "[1.0000,0.0000,0.0000]" for an identity matrix.
        /// </summary>
        public String RefVectXAsPos
        {
            get
            {
                Matrix4 ReverseTarget = Target.Transform.GlobalMatrix.Inverse();
                Matrix4 WOobjSpace = Target.RobTarget.Frame.Matrix.Multiply(ReverseTarget.Multiply(Target.ReferenceFrame.GlobalMatrix));
                return "[" + WOobjSpace.x.x.ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture) + "," + WOobjSpace.x.y.ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture) + "," + WOobjSpace.x.z.ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture) + "]";
            }
        }

        /// <summary>
        /// As RefVectXAsPos, but for the Y axis vector.
        /// </summary>
        public String RefVectYAsPos
        {
            get
            {
                Matrix4 ReverseTarget = Target.Transform.GlobalMatrix.Inverse();
                Matrix4 WOobjSpace = Target.RobTarget.Frame.Matrix.Multiply(ReverseTarget.Multiply(Target.ReferenceFrame.GlobalMatrix));
                return "[" + WOobjSpace.y.x.ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture) + "," + WOobjSpace.y.y.ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture) + "," + WOobjSpace.y.z.ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture) + "]";
            }
        }

        /// <summary>
        /// As RefVectXAsPos, but for the Z axis vector.
        /// </summary>
        public String RefVectZAsPos
        {
            get
            {
                Matrix4 ReverseTarget = Target.Transform.GlobalMatrix.Inverse();
                Matrix4 WOobjSpace = Target.RobTarget.Frame.Matrix.Multiply(ReverseTarget.Multiply(Target.ReferenceFrame.GlobalMatrix));
                return "[" + WOobjSpace.z.x.ToString("0.0000",System.Globalization.CultureInfo.InvariantCulture) + "," + WOobjSpace.z.y.ToString("0.0000",System.Globalization.CultureInfo.InvariantCulture) + "," + WOobjSpace.z.z.ToString("0.0000",System.Globalization.CultureInfo.InvariantCulture) + "]";
            }
        }

        /// <summary>
        /// True when the configuration status is IKResult or IKRequest; every other status gives
        /// false.
        /// </summary>
        public bool HasSolution
        {
            get
            {
                if (Target.RobTarget.ConfigurationStatus == ConfigurationStatus.IKResult)
                    return (true);
                else if (Target.RobTarget.ConfigurationStatus == ConfigurationStatus.IKRequest)
                    return (true);
                return (false);
            }
        }

        /// <summary>
        /// Acts only when SyncToModuleSetting is 2, which is also its fallback when the attribute
        /// is missing. 0 clears IsInline; a positive value is a bitmask of instruction types, e.g.
        /// 3 (Air|Search) makes Air and Search targets inline and an Approach (8) target not
        /// inline. A negative value leaves IsInline untouched.
        /// </summary>
        public void SetSyncAsInlineDataSetting(int SyncAsInlineDataSetting)
        {
            if (SyncToModuleSetting == 2)
            {
                if (SyncAsInlineDataSetting == 0)
                    Target.RobTarget.IsInline = false;
                else if (SyncAsInlineDataSetting > 0)
                {
                    if ((this.InstructionType & SyncAsInlineDataSetting) != 0)
                        Target.RobTarget.IsInline = true;
                    else
                        Target.RobTarget.IsInline = false;
                }
            }
        }

        /// <summary>
        /// Moves the target from the description relative to NewReference, then writes the
        /// instruction type, configuration setting, sync setting and, when given, the search
        /// values.
        /// </summary>
        public void ApplyTargetDescription(PathImportExport.PpTargetDescription TargetDescription, int InstructionType, Matrix4 NewReference, RobotConfigurationTools.RobotConfiguration ConfigSetting, bool RestoreConfigSetting)
        {
            TargetDescription.UpdateTarget(ref Target, NewReference);
            this.InstructionType = InstructionType;
            
            // A non-null ConfigSetting from the caller takes precedence over the one in the
            // description.
            if (ConfigSetting != null)
                this.ConfigSetting = ConfigSetting.Copy();
            else
                this.ConfigSetting = TargetDescription.ConfigSetting.Copy();
            
            this.SyncToModuleSetting = TargetDescription.SyncToModuleSetting;
            // A SearchType of -1 in the description means no search data, so the existing search
            // attributes on the target are kept.
            if (TargetDescription.SearchType != -1)
            {
                SearchType = TargetDescription.SearchType;
                GasCupSearch = TargetDescription.GasCupSearch;
                this.SearchClearDistance = TargetDescription.SearchClearDistance;
            }
            
            // When restoring, the stored int maps -1 to IKError, 0 to Uninitialized, 1 to
            // IKRequest and 2 to IKResult; any other number, e.g. 7, gives Uninitialized.
            if (RestoreConfigSetting)
            {
                switch (TargetDescription.ConfigurationStatus)
                {
                    case -1:
                        Target.RobTarget.ConfigurationStatus = ConfigurationStatus.IKError;
                        break;
                    case 0:
                        Target.RobTarget.ConfigurationStatus = ConfigurationStatus.Uninitialized;
                        break;
                    case 1:
                        Target.RobTarget.ConfigurationStatus = ConfigurationStatus.IKRequest;
                        break;
                    case 2:
                        Target.RobTarget.ConfigurationStatus = ConfigurationStatus.IKResult;
                        break;
                    default:
                        Target.RobTarget.ConfigurationStatus = ConfigurationStatus.Uninitialized;
                        break;
                }
            }
            else
            {
                Target.RobTarget.ConfigurationStatus = ConfigurationStatus.Uninitialized;
            }
        }

        /// <summary>
        /// Stores the reference for later calls, copies the reference's external axes onto this
        /// target so both share them, then places this point relative to the reference by a vector
        /// offset.
        /// </summary>
        public void SetAppDepPoint(RsTarget ReferenceTarget, Vector3 Offset, Boolean SendModifyEvent)
        {
            _ReferenceTarget = ReferenceTarget;

            Target.RobTarget.SetExternalAxes(_ReferenceTarget.RobTarget.GetExternalAxes(false), false);
            LgTargetMath tData = new LgTargetMath(Target);
            tData.SetAppDepPoint(_ReferenceTarget, Offset);
            tData.UpdateTarget(ref Target);

            // The pose has changed, so any earlier IK result is discarded; the event is sent only
            // on request.
            Target.RobTarget.ConfigurationStatus = ConfigurationStatus.Uninitialized;
            if (SendModifyEvent) SendTargetModifiedEvent();
        }

        /// <summary>
        /// Same steps as the vector overload, but with a single scalar offset passed to
        /// LgTargetMath.
        /// </summary>
        public void SetAppDepPoint(RsTarget ReferenceTarget, Double zvOffset, Boolean SendModifyEvent)
        {
            _ReferenceTarget = ReferenceTarget;

            Target.RobTarget.SetExternalAxes(_ReferenceTarget.RobTarget.GetExternalAxes(false), false);
            LgTargetMath tData = new LgTargetMath(Target);
            tData.SetAppDepPoint(_ReferenceTarget, zvOffset);
            tData.UpdateTarget(ref Target);

            Target.RobTarget.ConfigurationStatus = ConfigurationStatus.Uninitialized;
            if (SendModifyEvent) SendTargetModifiedEvent();
        }

        /// <summary>
        /// Same steps, but uses ModifyAppDepPoint with no offset argument.
        /// </summary>
        public void SetAppDepPoint(RsTarget ReferenceTarget, Boolean SendModifyEvent)
        {
            _ReferenceTarget = ReferenceTarget;
            Target.RobTarget.SetExternalAxes(_ReferenceTarget.RobTarget.GetExternalAxes(false), false);
            LgTargetMath tData = new LgTargetMath(Target);
            tData.ModifyAppDepPoint(_ReferenceTarget);
            tData.UpdateTarget(ref Target);

            Target.RobTarget.ConfigurationStatus = ConfigurationStatus.Uninitialized;
            if (SendModifyEvent) SendTargetModifiedEvent();
        }

        /// <summary>
        /// Reuses the stored reference; when it is null nothing happens, including no status reset
        /// and no event.
        /// </summary>
        public void SetAppDepPoint(Double zvOffset, Boolean SendModifyEvent)
        {
            if (_ReferenceTarget != null)
            {
                Target.RobTarget.SetExternalAxes(_ReferenceTarget.RobTarget.GetExternalAxes(false), false);
                LgTargetMath tData = new LgTargetMath(Target);
                tData.SetAppDepPoint(_ReferenceTarget, zvOffset);
                tData.UpdateTarget(ref Target);

                Target.RobTarget.ConfigurationStatus = ConfigurationStatus.Uninitialized;
                if (SendModifyEvent) SendTargetModifiedEvent();
            }
        }

        /// <summary>
        /// As above, using ModifyAppDepPoint with the stored reference; a null reference makes this
        /// a no-op.
        /// </summary>
        public void SetAppDepPoint(Boolean SendModifyEvent)
        {
            if (_ReferenceTarget != null)
            {
                Target.RobTarget.SetExternalAxes(_ReferenceTarget.RobTarget.GetExternalAxes(false), false);
                LgTargetMath tData = new LgTargetMath(Target);
                tData.ModifyAppDepPoint(_ReferenceTarget);
                tData.UpdateTarget(ref Target);

                Target.RobTarget.ConfigurationStatus = ConfigurationStatus.Uninitialized;
                if (SendModifyEvent) SendTargetModifiedEvent();
            }
        }

        /// <summary>
        /// Merges new external-axis values with the current ones, read with conversion true. For
        /// each current axis, a true mask entry takes the new value, or adds it to the current one
        /// when ModRelative is set; a false entry keeps the current value. E.g. current 100, new
        /// 10, mask true, relative gives 110. Mask and the new values need at least as many entries
        /// as the current array.
        /// </summary>
        public void ModifyExternalAxes(ExternalAxisValues ExternalAxisValues, Boolean SendModifyEvent, Boolean[] Mask, Boolean ModRelative)
        {
            ExternalAxisValues CurrExtAx = Target.RobTarget.GetExternalAxes(true);
            double[] aCurrent = CurrExtAx.GetAxisValues();
            // A null current array leaves the target unchanged and sends no event.
            if (aCurrent != null)
            {
                double[] aValues = ExternalAxisValues.GetAxisValues();
                for (int i = 0; i < aCurrent.Length; i++)
                {
                    if (Mask[i])
                    {
                        if (ModRelative) aValues[i] = aValues[i] + aCurrent[i];
                    }
                    else
                        aValues[i] = aCurrent[i];
                }
                // The axes are always written here; only the status reset and event depend on
                // SendModifyEvent.
                Target.RobTarget.SetExternalAxes(ConvertToExternalAxisValues(aValues), true);
                if (SendModifyEvent)
                {
                    Target.RobTarget.ConfigurationStatus = ConfigurationStatus.Uninitialized;
                    SendTargetModifiedEvent();
                }
            }
        }

        /// <summary>
        /// Copies exactly six values into Eax_a to Eax_f; any other length returns a new
        /// ExternalAxisValues with none of those fields set.
        /// </summary>
        private ExternalAxisValues ConvertToExternalAxisValues(double[] ExtAxValues)
        {
            ExternalAxisValues tmp = new ExternalAxisValues();
            if (ExtAxValues.Length == 6)
            {
                tmp.Eax_a = ExtAxValues[0];
                tmp.Eax_b = ExtAxValues[1];
                tmp.Eax_c = ExtAxValues[2];
                tmp.Eax_d = ExtAxValues[3];
                tmp.Eax_e = ExtAxValues[4];
                tmp.Eax_f = ExtAxValues[5];
            }
            return (tmp);
        }

        /// <summary>
        /// Passes the conversion flag straight through; the status reset and event happen only when
        /// SendModifyEvent is set.
        /// </summary>
        public void SetExternalAxes(ExternalAxisValues ExternalAxisValues, Boolean convertSIToRapidData, Boolean SendModifyEvent)
        {
            Target.RobTarget.SetExternalAxes(ExternalAxisValues, convertSIToRapidData);
            if (SendModifyEvent)
            {
                Target.RobTarget.ConfigurationStatus = ConfigurationStatus.Uninitialized;
                SendTargetModifiedEvent();
            }
        }

        /// <summary>
        /// Stores the reference, rebuilds the reference matrix from it and writes the instruction
        /// type 8 (Approach); the configuration status is left as it is, while the event is always
        /// raised.
        /// </summary>
        public void ConvertToApproachInstruction(RsTarget ReferenceTarget)
        {
            _ReferenceTarget = ReferenceTarget;
            LgTargetMath tM = new LgTargetMath(Target);
            tM.SetRefMatrixAsAppDep(ReferenceTarget);
            tM.UpdateTarget(ref Target, true);
            InstructionType = 8;
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Same as ConvertToApproachInstruction but writes 16 (Depart).
        /// </summary>
        public void ConvertToDepartInstruction(RsTarget ReferenceTarget)
        {
            _ReferenceTarget = ReferenceTarget;
            LgTargetMath tM = new LgTargetMath(Target);
            tM.SetRefMatrixAsAppDep(ReferenceTarget);
            tM.UpdateTarget(ref Target, true);
            InstructionType = 16;
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Clears the reference target, rebuilds the reference matrix as the inverse of the target
        /// and writes instruction type 1 (Air); the configuration status is not reset.
        /// </summary>
        public void ConvertToAirInstruction()
        {
            _ReferenceTarget = null;
            LgTargetMath tM = new LgTargetMath(Target);
            tM.SetRefMatrixInvertOfTarget();
            tM.UpdateTarget(ref Target, true);
            InstructionType = 1;
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Same matrix step as ConvertToAirInstruction, without changing the instruction type or
        /// raising the event.
        /// </summary>
        public void SetRefMatrixInvertOfTarget()
        {
            LgTargetMath tX = new LgTargetMath(Target);
            tX.SetRefMatrixInvertOfTarget();
            tX.UpdateTarget(ref Target, true);
            _ReferenceTarget = null;
        }

        /// <summary>
        /// Formats the robtarget configuration as RAPID confdata text in the order cf1, cf4, cf6,
        /// cfx.
        /// </summary>
        public String ConfigurationAsText
        {
            get
            {
                ConfigurationData c = Target.RobTarget.ConfigurationData;
                String s = "[" + c.Cf1.ToString(System.Globalization.CultureInfo.InvariantCulture) + ","
                                 + c.Cf4.ToString(System.Globalization.CultureInfo.InvariantCulture) + ","
                                 + c.Cf6.ToString(System.Globalization.CultureInfo.InvariantCulture) + ","
                                 + c.Cfx.ToString(System.Globalization.CultureInfo.InvariantCulture) + "]";
                return s;
            }
        }

        /// <summary>
        /// Exact-value switch; None (256), combined flags and unknown numbers all fall to "Air".
        /// </summary>
        public String InstructionTypeAsText
        {
            get
            {
                switch (InstructionType)
                {
                    case (int)e_InstructionType.Air:
                        return "Air";
                    case (int)e_InstructionType.Approach:
                        return "Approach";
                    case (int)e_InstructionType.ProcStart:
                        return "ProcStart";
                    case (int)e_InstructionType.ProcVia:
                        return "ProcVia";
                    case (int)e_InstructionType.ProcEnd:
                        return "ProcEnd";
                    case (int)e_InstructionType.Depart:
                        return "Depart";
                    case (int)e_InstructionType.Search:
                        return "Search";
                    case (int)e_InstructionType.SingleProc:
                        return "SingleProc";
                    default:
                        return "Air";
                }
            }
        }

        /// <summary>
        /// Attribute-backed with fallback Air (1); the setter writes only the attribute, sends no
        /// event and does not move the target.
        /// </summary>
        public Int32 InstructionType
        {
            get { return (ppSupport.ObjAttributes.ReadInt(Target, cKeyInstructionType, (int)e_InstructionType.Air)); }
            set { ppSupport.ObjAttributes.WriteInt(Target, cKeyInstructionType, value); }
        }

        /// <summary>
        /// Fallback Normal (0); read by TargetReferenceType to tell the two search kinds apart.
        /// </summary>
        public int SearchType
        {
            get { return (ppSupport.ObjAttributes.ReadInt(Target, cKeySearchType, (int)eSearchType.Normal)); }
            set { ppSupport.ObjAttributes.WriteInt(Target, cKeySearchType, value); }
        }
        
        /// <summary>
        /// Attribute-backed flag with fallback false; ApplyTargetDescription sets it with the other
        /// search values.
        /// </summary>
        public bool GasCupSearch
        {
            get { return (ppSupport.ObjAttributes.ReadBool(Target, cKeyGasCupSearch, false)); }
            set { ppSupport.ObjAttributes.WriteBool(Target, cKeyGasCupSearch, value); }
        }

        /// <summary>
        /// Reads InstructionType once per call and maps it to an eTargetReferenceType int.
        /// </summary>
        public Int32 TargetReferenceType
        {
            get
            {
                // Process start, via and end all share the Process reference type; Approach and
                // Depart share the ApproachDepart reference type.
                switch (InstructionType)
                {
                    case (int)e_InstructionType.Air:
                        return (int)eTargetReferenceType.Air;
                    case (int)e_InstructionType.Approach:
                    case (int)e_InstructionType.Depart:
                        return (int)eTargetReferenceType.ApproachDepart;
                    case (int)e_InstructionType.ProcStart:
                        return (int)eTargetReferenceType.Process; //5
                    case (int)e_InstructionType.ProcVia:
                        return (int)eTargetReferenceType.Process; //5
                    case (int)e_InstructionType.ProcEnd:
                        return (int)eTargetReferenceType.Process; //5
                    // Search targets split by SearchType: 0 gives NormalSearch (1), any other
                    // value gives GroveSearch (2).
                    case (int)e_InstructionType.Search:
                        if (SearchType == (int)eSearchType.Normal)
                            return (int)eTargetReferenceType.NormalSearch;
                        else
                            return (int)eTargetReferenceType.GroveSearch;
                    case (int)e_InstructionType.SingleProc:
                        return (int)eTargetReferenceType.SingleProc;
                    // Unrecognized or combined instruction types, e.g. None, are treated as Air.
                    default:
                        return (int)eTargetReferenceType.Air;
                }
            }
        }

        /// <summary>
        /// The caller chooses the fallback, since the clear distance has no getter of its own.
        /// </summary>
        public double GetSearchClearDistance(double DefaultClearDistance)
        {
            return ppSupport.ObjAttributes.ReadDouble(Target, cKeySearchClearDistance, DefaultClearDistance);
        }

        /// <summary>
        /// Write-only; read it back with GetSearchClearDistance.
        /// </summary>
        public double SearchClearDistance
        {
            set { ppSupport.ObjAttributes.WriteDouble(Target, cKeySearchClearDistance, value); }
        }

        /// <summary>
        /// Read with no explicit fallback; what it returns when the attribute is missing depends on
        /// ppSupport.ObjAttributes.ReadString.
        /// </summary>
        public String StoredProcessTemplateName
        {
            get { return (ppSupport.ObjAttributes.ReadString(Target, cKeyStoredProcessTemplateName)); }
            set { ppSupport.ObjAttributes.WriteString(Target, cKeyStoredProcessTemplateName, value); }
        }

        /// <summary>
        /// Exact comparison with 8 or 16; a combined flag value is not counted.
        /// </summary>
        public Boolean IsApproachDepart
        {
            get
            {
                if (InstructionType == (int)e_InstructionType.Approach || InstructionType == (int)e_InstructionType.Depart)
                    return (true);
                else
                    return (false);
            }
        }
    
        /// <summary>
        /// Exact comparison with 32, 64 or 128.
        /// </summary>
        public Boolean IsProcessSection
        {
            get
            {
                if (InstructionType == (int)e_InstructionType.ProcStart ||
                    InstructionType == (int)e_InstructionType.ProcVia ||
                    InstructionType == (int)e_InstructionType.ProcEnd)
                    return (true);
                else
                    return (false);
            }
        }
        
        /// <summary>
        /// With ModifyTargetMatrix set, the target moves with the new reference, its status is
        /// reset and the event sent; without it only the reference frame changes and no event is
        /// sent.
        /// </summary>
        public void RefMatrixSet(Matrix4 RefMatrix, Boolean ModifyTargetMatrix)
        {
            LgTargetMath tMath = new LgTargetMath(Target);
            tMath.RefMatrix_Set(RefMatrix, ModifyTargetMatrix);
            if (ModifyTargetMatrix)
            {
                tMath.UpdateTarget(ref Target);
                Target.RobTarget.ConfigurationStatus = ConfigurationStatus.Uninitialized;
                SendTargetModifiedEvent();
            }
            else
                tMath.UpdateTarget(ref Target,true);
        }

        /// <summary>
        /// Sets both matrices directly in global coordinates, reference first, then resets the
        /// status and raises the event.
        /// </summary>
        public void SetTargetMatrix(Matrix4 RefMatrix, Matrix4 TargetMatrix)
        {
            Target.ReferenceFrame.GlobalMatrix = RefMatrix;
            Target.Transform.GlobalMatrix = TargetMatrix;
            Target.RobTarget.ConfigurationStatus = ConfigurationStatus.Uninitialized;
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// As the two-matrix overload, taking both matrices from an LgTargetMath.
        /// </summary>
        public void SetTargetMatrix(LgTargetMath Data)
        {
            Target.ReferenceFrame.GlobalMatrix = Data.RefMatrix;
            Target.Transform.GlobalMatrix = Data.TargetMatrix;
            Target.RobTarget.ConfigurationStatus = ConfigurationStatus.Uninitialized;
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Like the edits that follow, this leaves the configuration status unchanged and always
        /// raises Modified.
        /// </summary>
        public void SetRcsPosition(Vector3 NewPos, Boolean[] Mask, Boolean ModifyTargetMatrix)
        {
            LgTargetMath tMath = new LgTargetMath(Target);
            tMath.SetRcsPosition(NewPos, Mask, ModifyTargetMatrix);
            tMath.UpdateTarget(ref Target);
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Position change expressed in a given Reference frame; the mask and relative flag are
        /// handled by LgTargetMath.
        /// </summary>
        public void SetRcsPosition(Matrix4 Reference, Vector3 NewPos, Boolean[] Mask, Boolean ModRelative, Boolean ModifyTargetMatrix)
        {
            LgTargetMath tMath = new LgTargetMath(Target);
            tMath.SetRcsPosition(Reference, NewPos, Mask, ModRelative, ModifyTargetMatrix);
            tMath.UpdateTarget(ref Target);
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Changes the target position, not the RCS position, in the given Reference frame.
        /// </summary>
        public void SetTargetPosition(Matrix4 Reference, Vector3 NewPos, Boolean[] Mask, Boolean ModRelative)
        {
            LgTargetMath tMath = new LgTargetMath(Target);
            tMath.SetTargetPosition(Reference, NewPos, Mask, ModRelative);
            tMath.UpdateTarget(ref Target);
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Offset computed by LgTargetMath from a stick-out offset and the nominal stick-out.
        /// </summary>
        public void SetOffsetFromStickOut(Vector3 OffsetStickOut, double NominalStickout)
        {
            LgTargetMath tMath = new LgTargetMath(Target);
            tMath.SetOffsetFromStickOut(OffsetStickOut, NominalStickout);
            tMath.UpdateTarget(ref Target);
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Rotates the reference matrix about its X axis towards Vector; ModifyTargetMatrix is
        /// passed on to LgTargetMath.
        /// </summary>
        public void RefMatrix_RotateAround_X_To_Vector(Vector3 Vector, Boolean ModifyTargetMatrix)
        {
            LgTargetMath tMath = new LgTargetMath(Target);
            tMath.RefMatrix_RotateAround_X_To_Vector(Vector, ModifyTargetMatrix);
            tMath.UpdateTarget(ref Target);
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Local XYZ rotation of the reference matrix, passed on to LgTargetMath.
        /// </summary>
        public void RefMatrixRotateXYZ_Local(Vector3 Rotation, Boolean ModifyTargetMatrix)
        {
            LgTargetMath tMath = new LgTargetMath(Target);
            tMath.RefMatrix_RotateXYZ_Local(Rotation, ModifyTargetMatrix);
            tMath.UpdateTarget(ref Target);
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// VectorIndex 0 sets X, 1 sets Y, and any other value, e.g. 5 or -1, sets Z.
        /// </summary>
        public void RefMatrixSet_Vector(Vector3 Vector, Boolean ModifyTargetMatrix, Int32 VectorIndex)
        {
            LgTargetMath tMath = new LgTargetMath(Target);
            switch (VectorIndex)
            {
                case 0:
                    tMath.RefMatrix_SetX(Vector, ModifyTargetMatrix);
                    break;
                case 1:
                    tMath.RefMatrix_SetY(Vector, ModifyTargetMatrix);
                    break;
                default:
                    tMath.RefMatrix_SetZ(Vector, ModifyTargetMatrix);
                    break;
            }
            tMath.UpdateTarget(ref Target);
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Offset in the reference frame, absolute or added to the current one as AddRelative says.
        /// </summary>
        public void SetOffset(Vector3 NewOffset, Boolean AddRelative)
        {
            LgTargetMath tMath = new LgTargetMath(Target);
            tMath.SetOffset(NewOffset, AddRelative);
            tMath.UpdateTarget(ref Target);
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Masked variant; which components change is decided by LgTargetMath.
        /// </summary>
        public void SetOffset(Vector3 NewOffset, Boolean[] Mask)
        {
            LgTargetMath tMath = new LgTargetMath(Target);
            tMath.SetOffset(NewOffset, Mask);
            tMath.UpdateTarget(ref Target);
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Sets the X, Y and spin angles of the target in its reference frame.
        /// </summary>
        public void SetAngleXYS(Vector3 NewAngleXYS)
        {
            LgTargetMath tMath = new LgTargetMath(Target);
            tMath.SetAngleXYS(NewAngleXYS);
            tMath.UpdateTarget(ref Target);
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Masked variant of SetAngleXYS.
        /// </summary>
        public void SetAngleXYS(Vector3 NewAngleXYS, Boolean[] Mask)
        {
            LgTargetMath tMath = new LgTargetMath(Target);
            tMath.SetAngleXYS(NewAngleXYS, Mask);
            tMath.UpdateTarget(ref Target);
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Read a configSetting for a RsTarget.
        /// </summary>
        private RobotConfigurationTools.RobotConfiguration ReadRobotConfiguration()
        {
            // Builds a new object on every call with fallbacks arm 1, wrist 1, tool 0, so changing
            // the returned object does not change the attributes; assign it back through
            // ConfigSetting.
            RobotConfigurationTools.RobotConfiguration rc = new RobotConfigurationTools.RobotConfiguration();
            rc.ArmConfig = ppSupport.ObjAttributes.ReadInt(Target, cKeyArmConfig, 1);
            rc.WristConfig = ppSupport.ObjAttributes.ReadInt(Target, cKeyWristConfig, 1);
            rc.ToolConfig = ppSupport.ObjAttributes.ReadInt(Target, cKeyToolConfig, 0);
            return rc;
        }

        /// <summary>
        /// Write ConfigSetting attributes.
        /// </summary>
        private void WriteRobotConfiguration(RobotConfigurationTools.RobotConfiguration ConfigSetting)
        {
            // ConfigSetting must not be null; the three ints are written as separate attributes.
            ppSupport.ObjAttributes.WriteInt(Target, cKeyArmConfig, ConfigSetting.ArmConfig);
            ppSupport.ObjAttributes.WriteInt(Target, cKeyWristConfig, ConfigSetting.WristConfig);
            ppSupport.ObjAttributes.WriteInt(Target, cKeyToolConfig, ConfigSetting.ToolConfig);
        }
        /// <summary>
        /// Each get reads the attributes again; each set writes them and sends no event.
        /// </summary>
        public RobotConfigurationTools.RobotConfiguration ConfigSetting
        {
            get { return (this.ReadRobotConfiguration()); }
            set { this.WriteRobotConfiguration(value); }
        }

        /// <summary>
        /// True only when both the reference frame translation and its EulerXYZ angles compare
        /// equal to a new zero Vector3.
        /// </summary>
        public Boolean ReferenceFrameIsZerro
        {
            get
            {
                Vector3 zero = new Vector3();
                if (Target.ReferenceFrame.GlobalMatrix.Translation == zero)
                {
                    if (Target.ReferenceFrame.GlobalMatrix.EulerXYZ == zero)
                        return (true);
                    else
                        return (false);
                }
                return (false);
            }
        }

        /// <summary>
        /// 999 is passed as the fallback; if the read returns it, the arm setting is treated as
        /// absent. Only the arm key is checked.
        /// </summary>
        public Boolean HasConfigSetting
        {
            get
            {
                Int32 NotExist = 999;
                if (NotExist == ppSupport.ObjAttributes.ReadInt(Target, cKeyArmConfig, NotExist))
                    return (false);
                else
                    return (true);
            }
        }

        /// <summary>
        /// Unlike the ConfigSetting setter, this also resets the status and raises Modified.
        /// </summary>
        public void SetConfigSetting(RobotConfigurationTools.RobotConfiguration ConfigSetting)
        {
            this.ConfigSetting = ConfigSetting;
            Target.RobTarget.ConfigurationStatus = ConfigurationStatus.Uninitialized;
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Sets the status as given, without resetting anything else.
        /// </summary>
        public void SetConfiguration(ConfigurationStatus ConfigurationStatus)
        {
            Target.RobTarget.ConfigurationStatus = ConfigurationStatus;
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Configuration data is written before the status.
        /// </summary>
        public void SetConfiguration(ConfigurationData ConfigData, ConfigurationStatus ConfigurationStatus)
        {
            Target.RobTarget.ConfigurationData = ConfigData;
            Target.RobTarget.ConfigurationStatus = ConfigurationStatus;
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Writes the configuration data, the setting attributes and the status, in that order,
        /// then raises Modified.
        /// </summary>
        public void SetConfiguration(ConfigurationData ConfigData, RobotConfigurationTools.RobotConfiguration ConfigSetting, ConfigurationStatus ConfigurationStatus)
        {
            Target.RobTarget.ConfigurationData = ConfigData;
            this.ConfigSetting = ConfigSetting;
            Target.RobTarget.ConfigurationStatus = ConfigurationStatus;
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Sets the global transform first; for an Air target the reference matrix is then rebuilt
        /// as the inverse of the new transform, so it follows the target. After that come the
        /// configuration data, setting and status.
        /// </summary>
        public void UpdateTarget(Matrix4 TargetMatrix, ConfigurationData ConfigData, RobotConfigurationTools.RobotConfiguration ConfigSetting, ConfigurationStatus ConfigurationStatus)
        {
            Target.Transform.GlobalMatrix = TargetMatrix;
            if (InstructionType == (int)e_InstructionType.Air)
            {
                LgTargetMath tX = new LgTargetMath(Target);
                tX.SetRefMatrixInvertOfTarget();
                tX.UpdateTarget(ref Target);
            }
            Target.RobTarget.ConfigurationData = ConfigData;
            this.ConfigSetting = ConfigSetting;
            Target.RobTarget.ConfigurationStatus = ConfigurationStatus;
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Only the transform matrix is copied from LgTargetMath; the reference frame is left as it
        /// is.
        /// </summary>
        public void SetTargetLocationInRefFrame(Vector3 Pos, double RX, double RY, double Spin)
        {
            LgTargetMath tX = new LgTargetMath(Target);
            tX.SetTargetLocationInRefFrame(Pos, RX, RY, Spin);
            Target.Transform.GlobalMatrix = tX.TargetMatrix;
            Target.RobTarget.ConfigurationStatus = ConfigurationStatus.Uninitialized;
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Uses the rotation of ReferenceMatrix and keeps the target's current translation, so the
        /// target turns in place.
        /// </summary>
        public void ApplyOrientFromReference(Matrix4 ReferenceMatrix)
        {
            ReferenceMatrix.Translation = Target.Transform.GlobalMatrix.Translation;
            Target.Transform.GlobalMatrix = ReferenceMatrix;
            Target.RobTarget.ConfigurationStatus = ConfigurationStatus.Uninitialized;
            SendTargetModifiedEvent();
        }

        /// <summary>
        /// Target position in its reference frame, computed as Reference^-1 * Target. E.g.
        /// reference at (1,0,0) with no rotation and target at (1.2,0,0) gives (0.2,0,0).
        /// </summary>
        public Vector3 Offset
        {
            get { return (TargetOffset()); }
        }

        /// <summary>
        /// Computed by a fresh LgTargetMath from the current target on each read.
        /// </summary>
        public Vector3 AngleXYS
        {
            get
            {
                LgTargetMath tX = new LgTargetMath(Target);
                return (tX.AngleXYS);
            }
        }

        /// <summary>
        /// With no subscribers nothing happens.
        /// </summary>
        private void SendTargetModifiedEvent()
        {
            EventArgs e = new EventArgs();

            if (Modified != null)
                Modified(this, e);
        }

        private Vector3 TargetOffset()
        {
            Matrix4 ReverseReference = Target.ReferenceFrame.GlobalMatrix.Inverse();
            Matrix4 TargetGlobalMatrix = Target.Transform.GlobalMatrix;
            Matrix4 TargetInReference = ReverseReference.Multiply(TargetGlobalMatrix);
            Vector3 TargetWOTranslation = TargetInReference.Translation;
            return (TargetWOTranslation);
        }

        /// <summary>
        /// Negates x, y and z and keeps w, e.g. (1,2,3,4) becomes (-1,-2,-3,4).
        /// </summary>
        private Vector4 Reverse(Vector4 v)
        {
            Vector4 tmp = new Vector4(-v.x, -v.y, -v.z, v.w);
            return (tmp);
        }

        /// <summary>
        /// Degrees to radians, e.g. 90 gives π/2 ≈ 1.5708.
        /// </summary>
        private double RAD(double Degrees)
        {
            return (Degrees * Math.PI / 180.0);
        }
        #endregion Target managment

        #region "Target properties related to optimization""
        /// <summary>
        /// Returns null when no data is stored; assigning null stores an empty string.
        /// </summary>
        public ppSupport.TargetOptimizeData OptimizationData
        {
            get { return ReadOptimizationData(); }
            set { WriteOptimizationData(value); }
        }

        /// <summary>
        /// An empty or missing string means no data and gives null, so it is never parsed.
        /// </summary>
        private ppSupport.TargetOptimizeData ReadOptimizationData()
        {
            string dataString = ppSupport.ObjAttributes.ReadString(Target, cKeyOptimizationInitData, string.Empty);
            if (string.IsNullOrEmpty(dataString))
                return null;
            else
                return (ppSupport.TargetOptimizeData.GetObjectFromAttributeString(dataString));
        }

        /// <summary>
        /// A null value is written as an empty string, which ReadOptimizationData turns back into
        /// null.
        /// </summary>
        private void WriteOptimizationData(ppSupport.TargetOptimizeData optData)
        {
            string dataString = string.Empty;
            if (optData != null)
            {
                dataString = ppSupport.TargetOptimizeData.GetAttributeString(optData);
            }
            ppSupport.ObjAttributes.WriteString(Target, cKeyOptimizationInitData, dataString);
        }
        #endregion

        #region Define SyncToModule settings per target.
        /// <summary>
        /// Fallback 2 equals the value SetSyncAsInlineDataSetting requires, so targets without this
        /// attribute are handled by it.
        /// </summary>
        public int SyncToModuleSetting
        {
            get { return (ppSupport.ObjAttributes.ReadInt(Target, cKeySyncToModuleSetting, 2)); }
            set { ppSupport.ObjAttributes.WriteInt(Target, cKeySyncToModuleSetting, value); }
        }
        #endregion

        #region Collision flag for path targets.
        // A flag is set if a target has a collision issue.
        private static string cKeyCollisionFlag = "ppKeyCollisionFlag";

        /// <summary>
        /// Static so it works on any RsTarget without a wrapper; a null target is ignored.
        /// </summary>
        public static void SetCollisionFlagToRsTarget(RsTarget rsTarget)
        {
            // Set flag to indicate collision issue. 
            if (rsTarget != null)
                ppSupport.ObjAttributes.WriteBool(rsTarget, LgTarget.cKeyCollisionFlag, true);
        }

        /// <summary>
        /// Removes the attribute instead of writing false; the key check avoids removing a key that
        /// does not exist.
        /// </summary>
        public static void ClearCollisionFlagForRsTarget(RsTarget rsTarget)
        { 
            // Reset flag for collision issue.
            if (rsTarget != null && rsTarget.Attributes.ContainsAttributeKey(LgTarget.cKeyCollisionFlag))
                rsTarget.Attributes.Remove(LgTarget.cKeyCollisionFlag);
        }

        /// <summary>
        /// A null target or a missing key gives false; otherwise the stored bool is returned.
        /// </summary>
        public static bool IsCollisionFlagSetInRsTarget(RsTarget rsTarget)
        {
            bool setFlag = false;
            // Test if flag is set. 
            if (rsTarget == null || !rsTarget.Attributes.ContainsAttributeKey(LgTarget.cKeyCollisionFlag))
                setFlag = false;
            else
                setFlag = ppSupport.ObjAttributes.ReadBool(rsTarget, LgTarget.cKeyCollisionFlag, false);

            return setFlag;
        }
        #endregion
    }
}
