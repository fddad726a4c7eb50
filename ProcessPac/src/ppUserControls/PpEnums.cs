/*
 * Gives other names to members of PathItem.eType, PathItem.eCursorImage,
 * LgTarget.e_InstructionType and MotionType. Each member here holds the int value of its source
 * member, so a cast between the two enums keeps the value, and a member here changes whenever its
 * source changes.
 */
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ObjectLogic;

namespace ProcessPac.ppUserControls
{
    /// <summary>
    /// The values that PathItemHelper picks the item images by: action item types (the action
    /// flags of PathItem.eType), cursor states (PathItem.eCursorImage), target instruction types
    /// (the flags of LgTarget.e_InstructionType) and motion types.
    /// </summary>
    public static class PpEnums
    {
        /// <summary>
        /// The names do not follow their sources (ptWaitTime holds the value of ActUnit), so use
        /// the values to map these members, not the names.
        /// </summary>
        public enum pathItemType
        {
            ptActionBasic = (int)PathItem.eType.Rapid,
            ptActionOutput = (int)PathItem.eType.RecoveryPosReset,
            ptActionIO = (int)PathItem.eType.RecoveryPosSet,
            ptMotionSetup = (int)PathItem.eType.SyncMoveOff,
            ptMotionSetupSync = (int)PathItem.eType.SyncMoveOn,
            ptWaitSync = (int)PathItem.eType.WaitSyncTask,
            ptWaitTime = (int)PathItem.eType.ActUnit,
            ptExecHandler = (int)PathItem.eType.DeactUnit
        }

        public enum ppCursorDisplay
        {
            cursorDefaultView = (int)PathItem.eCursorImage.Nothing,
            cursorCurrentPosition = (int)PathItem.eCursorImage.Cursor,
            cursorProgramPointer = (int)PathItem.eCursorImage.PP
        }

        /// <summary>
        /// This is a separate type from ProcessPac.ppSupport.ppInstructionType; its itMoveNone and
        /// that enum's MoveJoint both hold the value of Air.
        /// </summary>
        public enum ppInstructionType
        {
            itMoveNone = (int)LgTarget.e_InstructionType.Air,
            itMoveLeadIn = (int)LgTarget.e_InstructionType.Search,
            itMoveAction = (int)LgTarget.e_InstructionType.SingleProc,
            itMoveStartApproach = (int)LgTarget.e_InstructionType.Approach,
            itMoveEndDepart = (int)LgTarget.e_InstructionType.Depart,
            itMoveStart = (int)LgTarget.e_InstructionType.ProcStart,
            itMoveViaPoint = (int)LgTarget.e_InstructionType.ProcVia,
            itMoveEnd = (int)LgTarget.e_InstructionType.ProcEnd
        }

        public enum ppInstructionMotion
        {
            itmMoveJoint = (int)MotionType.Joint,
            itmMoveLinear = (int)MotionType.Linear,
            itmMoveCircular = (int)MotionType.Circular
        }
    }
}
