/*
 * Wraps a joint target and keeps two integers on it as object attributes: an instruction type,
 * read as MoveJoint when unset, and a sync setting, read as importAspdSetting when unset. The sync
 * setting gates SetSyncAsInlineDataSetting, which sets the target's IsInline flag from a bit mask.
 * ModifyExternalAxes merges new external axis values with the target's current ones.
 */
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.Math;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using ABB.Robotics.RobotStudio.Stations.Forms;
using System.Runtime.CompilerServices;
using ProcessPac.ppSupport;

namespace ProcessPac.ObjectLogic
{
    /// <summary>
    /// Summary description for LgPpJointTarget.
    /// </summary>
    internal class LgPpJointTarget  : IHasSyncToModuleSetting
    {
        public RsJointTarget JointTarget;
        const string cKeyInstructionType = "ppInstructionType";
        const string cKeySyncToModuleSetting = "ppKeySyncToModuleSetting";

        public LgPpJointTarget(RsJointTarget JointTarget)
        {
            this.JointTarget = JointTarget;
        }
        public int InstructionType
        {
            get
            {
                return ObjAttributes.ReadInt(JointTarget, cKeyInstructionType, (int) ppInstructionType.MoveJoint);
            }
            set
            {
                ObjAttributes.WriteInt(JointTarget, cKeyInstructionType, value);
            }
        }

        /// <summary>
        /// Acts only while the sync setting is importAspdSetting. None clears IsInline. A larger
        /// value is a mask, and the target goes inline when the mask shares a bit with
        /// InstructionType: type 4 with mask 6 gives 4 &amp; 6 = 4, so inline, while mask 3 gives
        /// 0, so not inline. Values below None change nothing.
        /// </summary>
        public void SetSyncAsInlineDataSetting(int SyncAsInlineDataSetting)
        {
            if (this.SyncToModuleSetting == (int)SyncAsInlineSetting.importAspdSetting)
            {
                if (SyncAsInlineDataSetting == (int)SyncAsInlineDataSettingType.None)
                {
                    JointTarget.IsInline = false;
                }
                else if (SyncAsInlineDataSetting > (int)SyncAsInlineDataSettingType.None)
                {
                    if ((this.InstructionType & SyncAsInlineDataSetting) != 0)
                    {
                        JointTarget.IsInline = true;
                    }
                    else
                    {
                        JointTarget.IsInline = false;
                    }
                }
            }
        }

        /// <summary>
        /// For each current axis, a set Mask entry keeps the given value, or adds the current value
        /// to it when ModRelative is set; a clear entry keeps the current value. Example: current
        /// 10 and 20, given 5 and 0, Mask true and false, relative, gives 15 and 20. Nothing
        /// changes when the target reports no axis values.
        /// </summary>
        public void ModifyExternalAxes(ExternalAxisValues ExternalAxisValues, bool[] Mask, bool ModRelative)
        {
            ExternalAxisValues CurrentExternalAxisValues = JointTarget.GetExternalAxes(true);
            double[] CurrentExtAxValues = CurrentExternalAxisValues.GetAxisValues();

            if (CurrentExtAxValues != null)
            {
                //Initiate with the original values
                double[] TargetValues = ExternalAxisValues.GetAxisValues();

                for (int i = 0; i < CurrentExtAxValues.Length; i++)
                {
                    if (Mask[i])
                    {
                        if (ModRelative)
                        {
                            TargetValues[i] += CurrentExtAxValues[i];
                        }
                    }
                    else
                    {
                        TargetValues[i] = CurrentExtAxValues[i];
                    }
                }
                JointTarget.SetExternalAxes(ConvertToExternalAxisValues(TargetValues), true);
            }
        }

        /// <summary>
        /// Copies only a six-value array; any other length yields ExternalAxisValues as its
        /// constructor makes them.
        /// </summary>
        private ExternalAxisValues ConvertToExternalAxisValues(double[] ExtAxValues)
        {
            ExternalAxisValues ExtAxVal = new ExternalAxisValues();

            if (ExtAxValues.Length == 6)
            {
                ExtAxVal.Eax_a = ExtAxValues[0];
                ExtAxVal.Eax_b = ExtAxValues[1];
                ExtAxVal.Eax_c = ExtAxValues[2];
                ExtAxVal.Eax_d = ExtAxValues[3];
                ExtAxVal.Eax_e = ExtAxValues[4];
                ExtAxVal.Eax_f = ExtAxValues[5];
            }

            return ExtAxVal;
        }



        public int SyncToModuleSetting
        {
            get
            {
                return ObjAttributes.ReadInt(JointTarget, cKeySyncToModuleSetting, (int)SyncAsInlineSetting.importAspdSetting);
            }
            set
            {
                ObjAttributes.WriteInt(JointTarget, cKeySyncToModuleSetting, value);
            }
        }
    }
}
