/*
 * Gives each path-view command an id string equal to one of PathViewInterfaceHelper's menu or
 * button keys. The same string is a menu item's Name and the key for its resource text. Every
 * member is a const copied from a constant, so the ids are compile-time constants and can serve as
 * case labels where the view switches on an operation id.
 */
namespace ProcessPac.PathViews
{
    /// <summary>
    /// The path view's menu ids, by their resource key: a menu item's Name holds the id and its
    /// text is the key's resource text. The keys are those of PathViewInterfaceHelper.
    /// </summary>
    public static class MenuNames
    {
        /// <summary>
        /// Each value is whatever string the matching helper constant holds. Renaming a field here
        /// changes no id, but changing a helper constant changes both the id and the resource key
        /// its text is read from.
        /// </summary>
        public const string PathView_Adjust_CircPoint = PathViewInterfaceHelper.cMenuAdjustCirclePoint;
        public const string PathView_Check_MultiMove = PathViewInterfaceHelper.cMenuCheckMultiMove;
        public const string PathView_Convert_Air_To_Approach = PathViewInterfaceHelper.cMenuConvertAirToApp;
        public const string PathView_Convert_Air_To_Depart = PathViewInterfaceHelper.cMenuConvertAirToDep;
        public const string PathView_Convert_Air_To_Weld = PathViewInterfaceHelper.cMenuConvertAirToWeld;
        public const string PathView_Convert_AppDep_To_Air = PathViewInterfaceHelper.cMenuConvertAppDepToAir;
        public const string PathView_Convert_Circular_To_Linear = PathViewInterfaceHelper.cMenuConvertCircToLin;
        public const string PathView_Convert_Joint_To_Linear = PathViewInterfaceHelper.cMenuConvertJointToLin;
        public const string PathView_Convert_Linear_To_Circular = PathViewInterfaceHelper.cMenuConvertLinToCirc;
        public const string PathView_Convert_Linear_To_Joint = PathViewInterfaceHelper.cMenuConvertLinToJoint;
        public const string PathView_Convert_To_Via = PathViewInterfaceHelper.cMenuConvertToProcVia;
        public const string PathView_Convert_Weld_To_Air = PathViewInterfaceHelper.cMenuConvertWeldToAir;
        /// <summary>
        /// The Create ids are the Name values that AddToCreateMenu puts on Create submenu items and
        /// that mnuCreateMenu_Click dispatches on. Which of them appear depends on the active
        /// view's state when the menu is built.
        /// </summary>
        public const string PathView_Create_AbsJoint_Instruction = PathViewInterfaceHelper.cMenuCreateAbsJoint;
        public const string PathView_Create_Action_Instruction = PathViewInterfaceHelper.cMenuCreateActionInst;
        public const string PathView_Create_Air_Instruction = PathViewInterfaceHelper.cMenuCreateAirInst;
        public const string PathView_Create_Approach_Instruction = PathViewInterfaceHelper.cMenuCreateApproachInst;
        public const string PathView_Create_Cut2DShape_Instruction = PathViewInterfaceHelper.cMenuCreateCut2DShape;
        public const string PathView_Create_CutHexagon_Instruction = PathViewInterfaceHelper.cMenuCreateCutHexagon;
        public const string PathView_Create_CutHole_Instruction = PathViewInterfaceHelper.cMenuCreateCutHole;
        public const string PathView_Create_CutRectangle_Instruction = PathViewInterfaceHelper.cMenuCreateCutRectangle;
        public const string PathView_Create_CutSlot_Instruction = PathViewInterfaceHelper.cMenuCreateCutSlot;
        public const string PathView_Create_CutWristHole_Instruction = PathViewInterfaceHelper.cMenuCreateCutWristHole;
        /// <summary>
        /// Both cutting create ids take their values from the helper's weld keys (cMenuCreateWeld
        /// and cMenuCreateWeldInst). A cutting item therefore carries the same id string, and reads
        /// the same resource text, as those weld keys.
        /// </summary>
        public const string PathView_Create_Cutting = PathViewInterfaceHelper.cMenuCreateWeld;
        public const string PathView_Create_Cutting_Instruction = PathViewInterfaceHelper.cMenuCreateWeldInst;
        public const string PathView_Create_Depart_Instruction = PathViewInterfaceHelper.cMenuCreateDepartInst;
        public const string PathView_Create_MultiMove = PathViewInterfaceHelper.cMenuCreateMultiMove;
        public const string PathView_Create_Procedure_Call = PathViewInterfaceHelper.cMenuCreateProcCall;
        public const string PathView_Create_Search_Instruction = PathViewInterfaceHelper.cMenuCreateSearch;
        /// <summary>
        /// Besides naming a menu item, this id is passed to StartOperation to run the configuration
        /// check on a timer tick. Its resource text also prefixes each configuration warning
        /// written to the output.
        /// </summary>
        public const string PathView_Edit_Config_Check = PathViewInterfaceHelper.cMenuEditConfigCheck;
        public const string PathView_Edit_Config_Set = PathViewInterfaceHelper.cMenuEditConfigSet;
        public const string PathView_Edit_ExternalAxes = PathViewInterfaceHelper.cMenuEditExtAxes;
        public const string PathView_Edit_Instruction = PathViewInterfaceHelper.cMenuEditInst;
        public const string PathView_Edit_JointTarget = PathViewInterfaceHelper.cMenuEditJointTarget;
        public const string PathView_Edit_Offset = PathViewInterfaceHelper.cMenuEditOffset;
        public const string PathView_Edit_RCS_Pos = PathViewInterfaceHelper.cMenuEditRcsPos;
        public const string PathView_Edit_RCS_Rot = PathViewInterfaceHelper.cMenuEditRcsRot;
        public const string PathView_Edit_RefVect = PathViewInterfaceHelper.cMenuEditRefVect;
        public const string PathView_Edit_SelectedTargets = PathViewInterfaceHelper.cMenuEditSelectedTargets;
        public const string PathView_Edit_StickOut = PathViewInterfaceHelper.cMenuEditStickOut;
        public const string PathView_Edit_Target = PathViewInterfaceHelper.cMenuEditTarget;
        public const string PathView_Edit_target_Pos = PathViewInterfaceHelper.cMenuEditTargetPos;
        public const string PathView_Import_PathSection = PathViewInterfaceHelper.cMenuImportPathSection;
        public const string PathView_Interpolate_ExternalAxes = PathViewInterfaceHelper.cMenuInterpolateExtAxes;
        public const string PathView_Optimize_SelectedTargets = PathViewInterfaceHelper.cMenuOptimizeSelectedTargets;
        public const string PathView_Resequence_MultiMove = PathViewInterfaceHelper.cMenuReSquenceMultiMove;
        /// <summary>
        /// The three button ids are StartOperation ids. The timer tick switches on them, and each
        /// one's resource text, after the task name, becomes the undo step name for the run.
        /// </summary>
        public const string PathView_Button_Execute_JumpTo = PathViewInterfaceHelper.cButtonExecJumpTo;
        public const string PathView_Button_Execute_MoveTo = PathViewInterfaceHelper.cButtonExecMoveTo;
        public const string PathView_Button_Execute_Simulate = PathViewInterfaceHelper.cButtonExecSimulate;
        /// <summary>
        /// Its resource text, after the task name, names the undo step that wraps a delete of the
        /// selected items.
        /// </summary>
        public const string PathView_Delete_Item = PathViewInterfaceHelper.cMenuDeleteItem;
    }
}
