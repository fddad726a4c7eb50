namespace ProcessPac.Resources {
    
    
    internal partial class ppText {
        
        internal static string Label_ObjectsA {
            get {
                return ResourceManager.GetString("Label_ObjectsA", resourceCulture);
            }
        }
        
        internal static string Label_ObjectsB {
            get {
                return ResourceManager.GetString("Label_ObjectsB", resourceCulture);
            }
        }
        
        internal static string Label_Offset {
            get {
                return ResourceManager.GetString("Label_Offset", resourceCulture);
            }
        }
        
        internal static string Label_OutputDecimalNumber {
            get {
                return ResourceManager.GetString("Label_OutputDecimalNumber", resourceCulture);
            }
        }
        
        internal static string Label_PartComponent {
            get {
                return ResourceManager.GetString("Label_PartComponent", resourceCulture);
            }
        }
        
        internal static string Label_PartName {
            get {
                return ResourceManager.GetString("Label_PartName", resourceCulture);
            }
        }
        
        internal static string Label_PartUrl {
            get {
                return ResourceManager.GetString("Label_PartUrl", resourceCulture);
            }
        }
        
        internal static string Label_Path {
            get {
                return ResourceManager.GetString("Label_Path", resourceCulture);
            }
        }
        
        internal static string Label_PathAfter {
            get {
                return ResourceManager.GetString("Label_PathAfter", resourceCulture);
            }
        }
        
        internal static string Label_PathAngle {
            get {
                return ResourceManager.GetString("Label_PathAngle", resourceCulture);
            }
        }
        
        internal static string Label_PathBefore {
            get {
                return ResourceManager.GetString("Label_PathBefore", resourceCulture);
            }
        }
        
        internal static string Label_PathList {
            get {
                return ResourceManager.GetString("Label_PathList", resourceCulture);
            }
        }
        
        internal static string Label_PathName {
            get {
                return ResourceManager.GetString("Label_PathName", resourceCulture);
            }
        }
        
        internal static string Label_PathProcedureName {
            get {
                return ResourceManager.GetString("Label_PathProcedureName", resourceCulture);
            }
        }
        
        internal static string Label_PlcCode {
            get {
                return ResourceManager.GetString("Label_PlcCode", resourceCulture);
            }
        }
        
        internal static string Label_Pos {
            get {
                return ResourceManager.GetString("Label_Pos", resourceCulture);
            }
        }
        
        internal static string Label_ProcessAsInline {
            get {
                return ResourceManager.GetString("Label_ProcessAsInline", resourceCulture);
            }
        }
        
        internal static string Label_ProcessPathsNames {
            get {
                return ResourceManager.GetString("Label_ProcessPathsNames", resourceCulture);
            }
        }
        
        internal static string Label_ProcessTemplate {
            get {
                return ResourceManager.GetString("Label_ProcessTemplate", resourceCulture);
            }
        }
        
        internal static string Label_ProductionManager {
            get {
                return ResourceManager.GetString("Label_ProductionManager", resourceCulture);
            }
        }
        
        internal static string Label_ReferenceFrame {
            get {
                return ResourceManager.GetString("Label_ReferenceFrame", resourceCulture);
            }
        }
        
        internal static string Label_ReferenceType {
            get {
                return ResourceManager.GetString("Label_ReferenceType", resourceCulture);
            }
        }
        
        internal static string Label_Relative {
            get {
                return ResourceManager.GetString("Label_Relative", resourceCulture);
            }
        }
        
        internal static string Label_RestoreConfigurationStatus {
            get {
                return ResourceManager.GetString("Label_RestoreConfigurationStatus", resourceCulture);
            }
        }
        
        internal static string Label_ReversePath {
            get {
                return ResourceManager.GetString("Label_ReversePath", resourceCulture);
            }
        }
        
        internal static string Label_RobotAxes {
            get {
                return ResourceManager.GetString("Label_RobotAxes", resourceCulture);
            }
        }
        
        internal static string Label_RobotConfig_Change {
            get {
                return ResourceManager.GetString("Label_RobotConfig_Change", resourceCulture);
            }
        }
        
        internal static string Label_RobotConfig_Current {
            get {
                return ResourceManager.GetString("Label_RobotConfig_Current", resourceCulture);
            }
        }
        
        internal static string Label_RobotConfig_New {
            get {
                return ResourceManager.GetString("Label_RobotConfig_New", resourceCulture);
            }
        }
        
        internal static string Label_RobotConfiguration {
            get {
                return ResourceManager.GetString("Label_RobotConfiguration", resourceCulture);
            }
        }
        
        internal static string Label_RobotHolds {
            get {
                return ResourceManager.GetString("Label_RobotHolds", resourceCulture);
            }
        }
        
        internal static string Label_RunInTasks {
            get {
                return ResourceManager.GetString("Label_RunInTasks", resourceCulture);
            }
        }
        
        internal static string Label_SaveAsWeldTemplate {
            get {
                return ResourceManager.GetString("Label_SaveAsWeldTemplate", resourceCulture);
            }
        }
        
        internal static string Label_SeamName {
            get {
                return ResourceManager.GetString("Label_SeamName", resourceCulture);
            }
        }
        
        internal static string Label_SearchAsInline {
            get {
                return ResourceManager.GetString("Label_SearchAsInline", resourceCulture);
            }
        }
        
        internal static string Label_SearchBasePlate {
            get {
                return ResourceManager.GetString("Label_SearchBasePlate", resourceCulture);
            }
        }
        
        internal static string Label_SelectPart {
            get {
                return ResourceManager.GetString("Label_SelectPart", resourceCulture);
            }
        }
        
        internal static string Label_ShowUserMsg {
            get {
                return ResourceManager.GetString("Label_ShowUserMsg", resourceCulture);
            }
        }
        
        internal static string Label_Stationary {
            get {
                return ResourceManager.GetString("Label_Stationary", resourceCulture);
            }
        }
        
        internal static string Label_StationData {
            get {
                return ResourceManager.GetString("Label_StationData", resourceCulture);
            }
        }
        
        internal static string Label_StickOut {
            get {
                return ResourceManager.GetString("Label_StickOut", resourceCulture);
            }
        }
        
        internal static string Label_StickOutOffset {
            get {
                return ResourceManager.GetString("Label_StickOutOffset", resourceCulture);
            }
        }
        
        internal static string Label_SyncToModule {
            get {
                return ResourceManager.GetString("Label_SyncToModule", resourceCulture);
            }
        }
        
        internal static string Label_Text_ADD_PDISPOFF_BEFORE {
            get {
                return ResourceManager.GetString("Label_Text_ADD_PDISPOFF_BEFORE", resourceCulture);
            }
        }
        
        internal static string Label_Text_ADD_PDISPSET_AFTER {
            get {
                return ResourceManager.GetString("Label_Text_ADD_PDISPSET_AFTER", resourceCulture);
            }
        }
        
        internal static string Label_Text_ANGLE_CLEARDIST_SPIN {
            get {
                return ResourceManager.GetString("Label_Text_ANGLE_CLEARDIST_SPIN", resourceCulture);
            }
        }
        
        internal static string Label_Text_ANGLE_XYS {
            get {
                return ResourceManager.GetString("Label_Text_ANGLE_XYS", resourceCulture);
            }
        }
        
        internal static string Label_Text_AUTO_OK {
            get {
                return ResourceManager.GetString("Label_Text_AUTO_OK", resourceCulture);
            }
        }
        
        internal static string Label_Text_DATA_INPUT {
            get {
                return ResourceManager.GetString("Label_Text_DATA_INPUT", resourceCulture);
            }
        }
        
        internal static string Label_Text_FROM {
            get {
                return ResourceManager.GetString("Label_Text_FROM", resourceCulture);
            }
        }
        
        internal static string Label_Text_LINK_TO_REFERENCE {
            get {
                return ResourceManager.GetString("Label_Text_LINK_TO_REFERENCE", resourceCulture);
            }
        }
        
        internal static string Label_Text_LINK_TO_TARGET {
            get {
                return ResourceManager.GetString("Label_Text_LINK_TO_TARGET", resourceCulture);
            }
        }
        
        internal static string Label_Text_OFFSET {
            get {
                return ResourceManager.GetString("Label_Text_OFFSET", resourceCulture);
            }
        }
        
        internal static string Label_Text_OFFSET_XYZ {
            get {
                return ResourceManager.GetString("Label_Text_OFFSET_XYZ", resourceCulture);
            }
        }
        
        internal static string Label_Text_POSITION {
            get {
                return ResourceManager.GetString("Label_Text_POSITION", resourceCulture);
            }
        }
        
        internal static string Label_Text_REFERENCE {
            get {
                return ResourceManager.GetString("Label_Text_REFERENCE", resourceCulture);
            }
        }
        
        internal static string Label_Text_ROTATION {
            get {
                return ResourceManager.GetString("Label_Text_ROTATION", resourceCulture);
            }
        }
        
        internal static string Label_Text_SEARCH_LENGTH {
            get {
                return ResourceManager.GetString("Label_Text_SEARCH_LENGTH", resourceCulture);
            }
        }
        
        internal static string Label_Text_SEARCH_NAME {
            get {
                return ResourceManager.GetString("Label_Text_SEARCH_NAME", resourceCulture);
            }
        }
        
        internal static string Label_Text_SEARCH_SPEED {
            get {
                return ResourceManager.GetString("Label_Text_SEARCH_SPEED", resourceCulture);
            }
        }
        
        internal static string Label_Text_SEARCH_TEMPLATE {
            get {
                return ResourceManager.GetString("Label_Text_SEARCH_TEMPLATE", resourceCulture);
            }
        }
        
        internal static string Label_Text_TARGET {
            get {
                return ResourceManager.GetString("Label_Text_TARGET", resourceCulture);
            }
        }
        
        internal static string Label_Text_TARGET_REFERENCE {
            get {
                return ResourceManager.GetString("Label_Text_TARGET_REFERENCE", resourceCulture);
            }
        }
        
        internal static string Label_Text_TO {
            get {
                return ResourceManager.GetString("Label_Text_TO", resourceCulture);
            }
        }
        
        internal static string Label_Tool {
            get {
                return ResourceManager.GetString("Label_Tool", resourceCulture);
            }
        }
        
        internal static string Label_ToolAngle {
            get {
                return ResourceManager.GetString("Label_ToolAngle", resourceCulture);
            }
        }
        
        internal static string Label_ToolOffset {
            get {
                return ResourceManager.GetString("Label_ToolOffset", resourceCulture);
            }
        }
        
        internal static string Label_UpdateSyncRefOnly {
            get {
                return ResourceManager.GetString("Label_UpdateSyncRefOnly", resourceCulture);
            }
        }
        
        internal static string Label_UseProcessParameters {
            get {
                return ResourceManager.GetString("Label_UseProcessParameters", resourceCulture);
            }
        }
        
        internal static string Label_ValidOnStations {
            get {
                return ResourceManager.GetString("Label_ValidOnStations", resourceCulture);
            }
        }
        
        internal static string Label_VariableType {
            get {
                return ResourceManager.GetString("Label_VariableType", resourceCulture);
            }
        }
        
        internal static string Label_Vector {
            get {
                return ResourceManager.GetString("Label_Vector", resourceCulture);
            }
        }
        
        internal static string Label_VirtualArcTemplateName {
            get {
                return ResourceManager.GetString("Label_VirtualArcTemplateName", resourceCulture);
            }
        }
        
        internal static string Label_WeldSpeed {
            get {
                return ResourceManager.GetString("Label_WeldSpeed", resourceCulture);
            }
        }
        
        internal static string Label_WeldTemplate {
            get {
                return ResourceManager.GetString("Label_WeldTemplate", resourceCulture);
            }
        }
        
        internal static string Label_WeldVoltage {
            get {
                return ResourceManager.GetString("Label_WeldVoltage", resourceCulture);
            }
        }
        
        internal static string Label_WireFeedSpeed {
            get {
                return ResourceManager.GetString("Label_WireFeedSpeed", resourceCulture);
            }
        }
        
        internal static string Label_WorkObject {
            get {
                return ResourceManager.GetString("Label_WorkObject", resourceCulture);
            }
        }
        
        internal static string Lable_part {
            get {
                return ResourceManager.GetString("Lable_part", resourceCulture);
            }
        }
        
        internal static string LaserTable_DeletionError {
            get {
                return ResourceManager.GetString("LaserTable_DeletionError", resourceCulture);
            }
        }
        
        internal static string LINK_TO_REFERENCE_TOOLTIP {
            get {
                return ResourceManager.GetString("LINK_TO_REFERENCE_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string LINK_TO_TARGET_TOOLTIP {
            get {
                return ResourceManager.GetString("LINK_TO_TARGET_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string LOG_text_ControllerInNonAutoMode {
            get {
                return ResourceManager.GetString("LOG_text_ControllerInNonAutoMode", resourceCulture);
            }
        }
        
        internal static string LS_CUT_TABLE_TEMPLATE {
            get {
                return ResourceManager.GetString("LS_CUT_TABLE_TEMPLATE", resourceCulture);
            }
        }
        
        internal static string LS_TABLE_ACTIVE {
            get {
                return ResourceManager.GetString("LS_TABLE_ACTIVE", resourceCulture);
            }
        }
        
        internal static string LsCuttingTable_CutPower {
            get {
                return ResourceManager.GetString("LsCuttingTable_CutPower", resourceCulture);
            }
        }
        
        internal static string LsCuttingTable_FocalLength {
            get {
                return ResourceManager.GetString("LsCuttingTable_FocalLength", resourceCulture);
            }
        }
        
        internal static string LsCuttingTable_FocalPoint {
            get {
                return ResourceManager.GetString("LsCuttingTable_FocalPoint", resourceCulture);
            }
        }
        
        internal static string LsCuttingTable_LaserType {
            get {
                return ResourceManager.GetString("LsCuttingTable_LaserType", resourceCulture);
            }
        }
        
        internal static string LsCuttingTable_Material {
            get {
                return ResourceManager.GetString("LsCuttingTable_Material", resourceCulture);
            }
        }
        
        internal static string LsCuttingTable_Nozzle {
            get {
                return ResourceManager.GetString("LsCuttingTable_Nozzle", resourceCulture);
            }
        }
        
        internal static string LsCuttingTable_Thickness {
            get {
                return ResourceManager.GetString("LsCuttingTable_Thickness", resourceCulture);
            }
        }
        
        internal static string Menu_Synchronize_To_VC {
            get {
                return ResourceManager.GetString("Menu_Synchronize_To_VC", resourceCulture);
            }
        }
        
        internal static string MSG_ActiveToolWillBeUsed {
            get {
                return ResourceManager.GetString("MSG_ActiveToolWillBeUsed", resourceCulture);
            }
        }
        
        internal static string MSG_ActiveWorkObjectsWillBeUsed {
            get {
                return ResourceManager.GetString("MSG_ActiveWorkObjectsWillBeUsed", resourceCulture);
            }
        }
        
        internal static string MSG_AddMissingTemplatesAndTryToImportAgain {
            get {
                return ResourceManager.GetString("MSG_AddMissingTemplatesAndTryToImportAgain", resourceCulture);
            }
        }
        
        internal static string MSG_AddMissingTools {
            get {
                return ResourceManager.GetString("MSG_AddMissingTools", resourceCulture);
            }
        }
        
        internal static string MSG_AddMissingWorkObjects {
            get {
                return ResourceManager.GetString("MSG_AddMissingWorkObjects", resourceCulture);
            }
        }
        
        internal static string MSG_AlreadyExists {
            get {
                return ResourceManager.GetString("MSG_AlreadyExists", resourceCulture);
            }
        }
        
        internal static string MSG_AlreadyExistsToolData {
            get {
                return ResourceManager.GetString("MSG_AlreadyExistsToolData", resourceCulture);
            }
        }
        
        internal static string MSG_AlreadyExistsWobj {
            get {
                return ResourceManager.GetString("MSG_AlreadyExistsWobj", resourceCulture);
            }
        }
        
        internal static string MSG_AndAddToServiceNode {
            get {
                return ResourceManager.GetString("MSG_AndAddToServiceNode", resourceCulture);
            }
        }
        
        internal static string MSG_AndInstruction {
            get {
                return ResourceManager.GetString("MSG_AndInstruction", resourceCulture);
            }
        }
        
        internal static string MSG_AutoLoadTemplate_I {
            get {
                return ResourceManager.GetString("MSG_AutoLoadTemplate_I", resourceCulture);
            }
        }
        
        internal static string MSG_AutoLoadTemplate_II {
            get {
                return ResourceManager.GetString("MSG_AutoLoadTemplate_II", resourceCulture);
            }
        }
        
        internal static string MSG_AutoLoadTemplate_III {
            get {
                return ResourceManager.GetString("MSG_AutoLoadTemplate_III", resourceCulture);
            }
        }
        
        internal static string MSG_CalibrationEmptyRoutineName {
            get {
                return ResourceManager.GetString("MSG_CalibrationEmptyRoutineName", resourceCulture);
            }
        }
        
        internal static string MSG_CalibrationInvalidRoutineName {
            get {
                return ResourceManager.GetString("MSG_CalibrationInvalidRoutineName", resourceCulture);
            }
        }
        
        internal static string MSG_CAN_NOT_BE_CIRCULAR {
            get {
                return ResourceManager.GetString("MSG_CAN_NOT_BE_CIRCULAR", resourceCulture);
            }
        }
        
        internal static string MSG_ChangeRSDefinition_I {
            get {
                return ResourceManager.GetString("MSG_ChangeRSDefinition_I", resourceCulture);
            }
        }
        
        internal static string MSG_ChangeRSDefinition_II {
            get {
                return ResourceManager.GetString("MSG_ChangeRSDefinition_II", resourceCulture);
            }
        }
        
        internal static string MSG_ChangeRSDefinition_III {
            get {
                return ResourceManager.GetString("MSG_ChangeRSDefinition_III", resourceCulture);
            }
        }
        
        internal static string MSG_CHECK_REACH_FAILED {
            get {
                return ResourceManager.GetString("MSG_CHECK_REACH_FAILED", resourceCulture);
            }
        }
        
        internal static string MSG_CirularAngleLessThan180Deg {
            get {
                return ResourceManager.GetString("MSG_CirularAngleLessThan180Deg", resourceCulture);
            }
        }
        
        internal static string MSG_ClearAllEdges {
            get {
                return ResourceManager.GetString("MSG_ClearAllEdges", resourceCulture);
            }
        }
        
        internal static string MSG_CollisionSet_NameEmpty {
            get {
                return ResourceManager.GetString("MSG_CollisionSet_NameEmpty", resourceCulture);
            }
        }
        
        internal static string MSG_CollisionSet_NameExisted {
            get {
                return ResourceManager.GetString("MSG_CollisionSet_NameExisted", resourceCulture);
            }
        }
        
        internal static string MSG_ControllerNotInAutoMode {
            get {
                return ResourceManager.GetString("MSG_ControllerNotInAutoMode", resourceCulture);
            }
        }
        
        internal static string MSG_ControllerNotReady {
            get {
                return ResourceManager.GetString("MSG_ControllerNotReady", resourceCulture);
            }
        }
        
        internal static string MSG_CouldNotBeFoundInStation {
            get {
                return ResourceManager.GetString("MSG_CouldNotBeFoundInStation", resourceCulture);
            }
        }
        
        internal static string MSG_CreateCut_AdjustPoints1 {
            get {
                return ResourceManager.GetString("MSG_CreateCut_AdjustPoints1", resourceCulture);
            }
        }
        
        internal static string MSG_CreateCut_AdjustPoints2 {
            get {
                return ResourceManager.GetString("MSG_CreateCut_AdjustPoints2", resourceCulture);
            }
        }
        
        internal static string MSG_CreateCut_Collinear {
            get {
                return ResourceManager.GetString("MSG_CreateCut_Collinear", resourceCulture);
            }
        }
        
        internal static string MSG_CreateCut_Hex_ShortDist {
            get {
                return ResourceManager.GetString("MSG_CreateCut_Hex_ShortDist", resourceCulture);
            }
        }
        
        internal static string MSG_CreateCut_MaximumShape1 {
            get {
                return ResourceManager.GetString("MSG_CreateCut_MaximumShape1", resourceCulture);
            }
        }
        
        internal static string MSG_CreateCut_MinimumShape {
            get {
                return ResourceManager.GetString("MSG_CreateCut_MinimumShape", resourceCulture);
            }
        }
        
        internal static string MSG_CreateCut_Rect_Collinear {
            get {
                return ResourceManager.GetString("MSG_CreateCut_Rect_Collinear", resourceCulture);
            }
        }
        
        internal static string MSG_CreateCut_Rect_InvalidPoint {
            get {
                return ResourceManager.GetString("MSG_CreateCut_Rect_InvalidPoint", resourceCulture);
            }
        }
        
        internal static string MSG_CreateCut_Rect_ShortDist {
            get {
                return ResourceManager.GetString("MSG_CreateCut_Rect_ShortDist", resourceCulture);
            }
        }
        
        internal static string MSG_CUTNAME_EXIST {
            get {
                return ResourceManager.GetString("MSG_CUTNAME_EXIST", resourceCulture);
            }
        }
        
        internal static string MSG_Data {
            get {
                return ResourceManager.GetString("MSG_Data", resourceCulture);
            }
        }
        
        internal static string MSG_DataAlreadyPresent {
            get {
                return ResourceManager.GetString("MSG_DataAlreadyPresent", resourceCulture);
            }
        }
        
        internal static string MSG_DelayTimeMustBeANumber {
            get {
                return ResourceManager.GetString("MSG_DelayTimeMustBeANumber", resourceCulture);
            }
        }
        
        internal static string MSG_DELETE {
            get {
                return ResourceManager.GetString("MSG_DELETE", resourceCulture);
            }
        }
        
        internal static string MSG_DELETE_ACTION_ITEM {
            get {
                return ResourceManager.GetString("MSG_DELETE_ACTION_ITEM", resourceCulture);
            }
        }
        
        internal static string MSG_DELETE_CALIBRATION {
            get {
                return ResourceManager.GetString("MSG_DELETE_CALIBRATION", resourceCulture);
            }
        }
        
        internal static string MSG_DELETE_GEN_DATA {
            get {
                return ResourceManager.GetString("MSG_DELETE_GEN_DATA", resourceCulture);
            }
        }

        internal static string MSG_DELETE_ITEM_RANGE {
            get {
                return ResourceManager.GetString("MSG_DELETE_ITEM_RANGE", resourceCulture);
            }
        }

        internal static string MSG_DELETE_ITEM_RANGE_WITH_DATA {
            get {
                return ResourceManager.GetString("MSG_DELETE_ITEM_RANGE_WITH_DATA", resourceCulture);
            }
        }

        internal static string MSG_DELETE_JOINT_TARGET_ITEM {
            get {
                return ResourceManager.GetString("MSG_DELETE_JOINT_TARGET_ITEM", resourceCulture);
            }
        }
        
        internal static string MSG_DELETE_PART {
            get {
                return ResourceManager.GetString("MSG_DELETE_PART", resourceCulture);
            }
        }
        
        internal static string MSG_DELETE_PATH {
            get {
                return ResourceManager.GetString("MSG_DELETE_PATH", resourceCulture);
            }
        }
        
        internal static string MSG_DELETE_PPPROCESS1 {
            get {
                return ResourceManager.GetString("MSG_DELETE_PPPROCESS1", resourceCulture);
            }
        }

        internal static string MSG_DELETE_PPPROCESS2 {
            get {
                return ResourceManager.GetString("MSG_DELETE_PPPROCESS2", resourceCulture);
            }
        }
        
        internal static string MSG_DELETE_TARGET_ITEM {
            get {
                return ResourceManager.GetString("MSG_DELETE_TARGET_ITEM", resourceCulture);
            }
        }

        internal static string MSG_DELETE_WORKOBJ {
            get {
                return ResourceManager.GetString("MSG_DELETE_WORKOBJ", resourceCulture);
            }
        }

        internal static string MSG_DENY_EDIT_PATHSECTION {
            get {
                return ResourceManager.GetString("MSG_DENY_EDIT_PATHSECTION", resourceCulture);
            }
        }
        
        internal static string MSG_DisableShapeAndLaserTable {
            get {
                return ResourceManager.GetString("MSG_DisableShapeAndLaserTable", resourceCulture);
            }
        }
        
        internal static string MSG_DoYouWantToReplaceIt {
            get {
                return ResourceManager.GetString("MSG_DoYouWantToReplaceIt", resourceCulture);
            }
        }
        
        internal static string MSG_Duplicated_FeatureId {
            get {
                return ResourceManager.GetString("MSG_Duplicated_FeatureId", resourceCulture);
            }
        }
        
        internal static string MSG_DuplicateName {
            get {
                return ResourceManager.GetString("MSG_DuplicateName", resourceCulture);
            }
        }
        
        internal static string MSG_ENTRY_POINT_CHANGED {
            get {
                return ResourceManager.GetString("MSG_ENTRY_POINT_CHANGED", resourceCulture);
            }
        }
        
        internal static string MSG_FailedToCreate {
            get {
                return ResourceManager.GetString("MSG_FailedToCreate", resourceCulture);
            }
        }
        
        internal static string MSG_FailedToCreateResultVariable {
            get {
                return ResourceManager.GetString("MSG_FailedToCreateResultVariable", resourceCulture);
            }
        }
        
        internal static string MSG_FailedToExport {
            get {
                return ResourceManager.GetString("MSG_FailedToExport", resourceCulture);
            }
        }
        
        internal static string MSG_FailedToMoveObjectRobot {
            get {
                return ResourceManager.GetString("MSG_FailedToMoveObjectRobot", resourceCulture);
            }
        }
        
        internal static string MSG_FailedToRemoveModule {
            get {
                return ResourceManager.GetString("MSG_FailedToRemoveModule", resourceCulture);
            }
        }
        
        internal static string MSG_FileNotValid {
            get {
                return ResourceManager.GetString("MSG_FileNotValid", resourceCulture);
            }
        }
        
        internal static string MSG_FirstCannotBeDepart {
            get {
                return ResourceManager.GetString("MSG_FirstCannotBeDepart", resourceCulture);
            }
        }
        
        internal static string MSG_FollowingTemplatesAreMissing {
            get {
                return ResourceManager.GetString("MSG_FollowingTemplatesAreMissing", resourceCulture);
            }
        }
        
        internal static string MSG_FollowingToolsAreMissing {
            get {
                return ResourceManager.GetString("MSG_FollowingToolsAreMissing", resourceCulture);
            }
        }
        
        internal static string MSG_FollowingWorkObjectsAreMissing {
            get {
                return ResourceManager.GetString("MSG_FollowingWorkObjectsAreMissing", resourceCulture);
            }
        }
        
        internal static string MSG_HasArgumentNameMissMatch {
            get {
                return ResourceManager.GetString("MSG_HasArgumentNameMissMatch", resourceCulture);
            }
        }
        
        internal static string MSG_HelpManualInvalidPath {
            get {
                return ResourceManager.GetString("MSG_HelpManualInvalidPath", resourceCulture);
            }
        }
        
        internal static string MSG_HelpParentPropertyNotSet {
            get {
                return ResourceManager.GetString("MSG_HelpParentPropertyNotSet", resourceCulture);
            }
        }
        
        internal static string MSG_ImportNewInstructionDescriptionToCorrectTheProblem {
            get {
                return ResourceManager.GetString("MSG_ImportNewInstructionDescriptionToCorrectTheProblem", resourceCulture);
            }
        }
        
        internal static string MSG_ImportPartNoDefinition {
            get {
                return ResourceManager.GetString("MSG_ImportPartNoDefinition", resourceCulture);
            }
        }
        
        internal static string MSG_ImportProblem {
            get {
                return ResourceManager.GetString("MSG_ImportProblem", resourceCulture);
            }
        }
        
        internal static string MSG_InstParam_InvalidParam {
            get {
                return ResourceManager.GetString("MSG_InstParam_InvalidParam", resourceCulture);
            }
        }
        
        internal static string MSG_InstParam_InvalidValue {
            get {
                return ResourceManager.GetString("MSG_InstParam_InvalidValue", resourceCulture);
            }
        }
        
        internal static string MSG_InstParam_ParamText {
            get {
                return ResourceManager.GetString("MSG_InstParam_ParamText", resourceCulture);
            }
        }
        
        internal static string MSG_InstParam_ValueText {
            get {
                return ResourceManager.GetString("MSG_InstParam_ValueText", resourceCulture);
            }
        }
        
        internal static string MSG_Instruction {
            get {
                return ResourceManager.GetString("MSG_Instruction", resourceCulture);
            }
        }
        
        internal static string MSG_InstructionNotPresentInStation {
            get {
                return ResourceManager.GetString("MSG_InstructionNotPresentInStation", resourceCulture);
            }
        }
        
        internal static string MSG_INTERPOLATE_ERROR {
            get {
                return ResourceManager.GetString("MSG_INTERPOLATE_ERROR", resourceCulture);
            }
        }
        
        internal static string MSG_Invalid {
            get {
                return ResourceManager.GetString("MSG_Invalid", resourceCulture);
            }
        }
        
        internal static string MSG_INVALID_ENTRY {
            get {
                return ResourceManager.GetString("MSG_INVALID_ENTRY", resourceCulture);
            }
        }
        
        internal static string MSG_Invalid_PathName_I {
            get {
                return ResourceManager.GetString("MSG_Invalid_PathName_I", resourceCulture);
            }
        }
        
        internal static string MSG_Invalid_PathName_II {
            get {
                return ResourceManager.GetString("MSG_Invalid_PathName_II", resourceCulture);
            }
        }
        
        internal static string MSG_Invalid_PathName_III {
            get {
                return ResourceManager.GetString("MSG_Invalid_PathName_III", resourceCulture);
            }
        }
        
        internal static string MSG_Invalid_PathName_IV {
            get {
                return ResourceManager.GetString("MSG_Invalid_PathName_IV", resourceCulture);
            }
        }
        
        internal static string MSG_INVALID_RAPID_NAME {
            get {
                return ResourceManager.GetString("MSG_INVALID_RAPID_NAME", resourceCulture);
            }
        }
        
        internal static string MSG_INVALID_TASKLIST_COUNT {
            get {
                return ResourceManager.GetString("MSG_INVALID_TASKLIST_COUNT", resourceCulture);
            }
        }
        
        internal static string MSG_InvalidAngleBetweenWelds {
            get {
                return ResourceManager.GetString("MSG_InvalidAngleBetweenWelds", resourceCulture);
            }
        }
        
        internal static string MSG_InvalidCircleSegment {
            get {
                return ResourceManager.GetString("MSG_InvalidCircleSegment", resourceCulture);
            }
        }
        
        internal static string MSG_InvalidInput {
            get {
                return ResourceManager.GetString("MSG_InvalidInput", resourceCulture);
            }
        }
        
        internal static string MSG_InvalidPathItem {
            get {
                return ResourceManager.GetString("MSG_InvalidPathItem", resourceCulture);
            }
        }
        
        internal static string MSG_InvalidRangeSelected {
            get {
                return ResourceManager.GetString("MSG_InvalidRangeSelected", resourceCulture);
            }
        }
        
        internal static string MSG_InvalidSelection {
            get {
                return ResourceManager.GetString("MSG_InvalidSelection", resourceCulture);
            }
        }
        
        internal static string MSG_ItemThatMovesTheObjectCouldNotBeFound {
            get {
                return ResourceManager.GetString("MSG_ItemThatMovesTheObjectCouldNotBeFound", resourceCulture);
            }
        }
        
        internal static string MSG_JUMP_TO_FAILED {
            get {
                return ResourceManager.GetString("MSG_JUMP_TO_FAILED", resourceCulture);
            }
        }
        
        internal static string MSG_LastCannotBeApproach {
            get {
                return ResourceManager.GetString("MSG_LastCannotBeApproach", resourceCulture);
            }
        }
        
        internal static string MSG_LastCannotBeCircOrVia {
            get {
                return ResourceManager.GetString("MSG_LastCannotBeCircOrVia", resourceCulture);
            }
        }
        
        internal static string MSG_LicenseNotFound {
            get {
                return ResourceManager.GetString("MSG_LicenseNotFound", resourceCulture);
            }
        }
        
        internal static string MSG_LOAD_EMPTY_PROGRAM {
            get {
                return ResourceManager.GetString("MSG_LOAD_EMPTY_PROGRAM", resourceCulture);
            }
        }

        internal static string MSG_Load_Error {
            get {
                return ResourceManager.GetString("MSG_Load_Error", resourceCulture);
            }
        }

        internal static string MSG_LOAD_PROGRAM {
            get {
                return ResourceManager.GetString("MSG_LOAD_PROGRAM", resourceCulture);
            }
        }
        
        internal static string MSG_MayBeReadOnlyOrOpenByOtherApplication {
            get {
                return ResourceManager.GetString("MSG_MayBeReadOnlyOrOpenByOtherApplication", resourceCulture);
            }
        }
    }
}
