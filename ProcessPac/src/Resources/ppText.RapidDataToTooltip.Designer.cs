namespace ProcessPac.Resources {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class ppText {
        
        internal static string RapidDataDesc_zonedata_finep {
            get {
                return ResourceManager.GetString("RapidDataDesc_zonedata_finep", resourceCulture);
            }
        }
        
        internal static string RapidDataDesc_zonedata_pzone_eax {
            get {
                return ResourceManager.GetString("RapidDataDesc_zonedata_pzone_eax", resourceCulture);
            }
        }
        
        internal static string RapidDataDesc_zonedata_pzone_leax {
            get {
                return ResourceManager.GetString("RapidDataDesc_zonedata_pzone_leax", resourceCulture);
            }
        }
        
        internal static string RapidDataDesc_zonedata_pzone_ori {
            get {
                return ResourceManager.GetString("RapidDataDesc_zonedata_pzone_ori", resourceCulture);
            }
        }
        
        internal static string RapidDataDesc_zonedata_pzone_reax {
            get {
                return ResourceManager.GetString("RapidDataDesc_zonedata_pzone_reax", resourceCulture);
            }
        }
        
        internal static string RapidDataDesc_zonedata_pzone_tcp {
            get {
                return ResourceManager.GetString("RapidDataDesc_zonedata_pzone_tcp", resourceCulture);
            }
        }
        
        internal static string RapidDataDesc_zonedata_zone_ori {
            get {
                return ResourceManager.GetString("RapidDataDesc_zonedata_zone_ori", resourceCulture);
            }
        }
        
        internal static string RELATIVE_MODIFICATION {
            get {
                return ResourceManager.GetString("RELATIVE_MODIFICATION", resourceCulture);
            }
        }
        
        internal static string Ribbon_Create_2DShapeData {
            get {
                return ResourceManager.GetString("Ribbon_Create_2DShapeData", resourceCulture);
            }
        }
        
        internal static string Ribbon_Create_2DShapeData_Help {
            get {
                return ResourceManager.GetString("Ribbon_Create_2DShapeData_Help", resourceCulture);
            }
        }
        
        internal static string RIBBON_CREATE_CALIBRATION {
            get {
                return ResourceManager.GetString("RIBBON_CREATE_CALIBRATION", resourceCulture);
            }
        }
        
        internal static string RIBBON_CREATE_CALIBRATION_HELP {
            get {
                return ResourceManager.GetString("RIBBON_CREATE_CALIBRATION_HELP", resourceCulture);
            }
        }
        
        internal static string Ribbon_Create_Part {
            get {
                return ResourceManager.GetString("Ribbon_Create_Part", resourceCulture);
            }
        }
        
        internal static string Ribbon_Create_Part_Help {
            get {
                return ResourceManager.GetString("Ribbon_Create_Part_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_Create_PathSection {
            get {
                return ResourceManager.GetString("Ribbon_Create_PathSection", resourceCulture);
            }
        }
        
        internal static string Ribbon_Create_PathSection_Help {
            get {
                return ResourceManager.GetString("Ribbon_Create_PathSection_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_Create_ProcessPath {
            get {
                return ResourceManager.GetString("Ribbon_Create_ProcessPath", resourceCulture);
            }
        }
        
        internal static string Ribbon_Create_ProcessPath_Help {
            get {
                return ResourceManager.GetString("Ribbon_Create_ProcessPath_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_Create_ServicePath {
            get {
                return ResourceManager.GetString("Ribbon_Create_ServicePath", resourceCulture);
            }
        }
        
        internal static string Ribbon_Create_ServicePath_Help {
            get {
                return ResourceManager.GetString("Ribbon_Create_ServicePath_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_Create_SetupPath {
            get {
                return ResourceManager.GetString("Ribbon_Create_SetupPath", resourceCulture);
            }
        }
        
        internal static string Ribbon_Create_SetupPath_Help {
            get {
                return ResourceManager.GetString("Ribbon_Create_SetupPath_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_Cut_CadShape {
            get {
                return ResourceManager.GetString("Ribbon_Cut_CadShape", resourceCulture);
            }
        }
        
        internal static string Ribbon_Cut_CadShape_Help {
            get {
                return ResourceManager.GetString("Ribbon_Cut_CadShape_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_Cut_FreeForm {
            get {
                return ResourceManager.GetString("Ribbon_Cut_FreeForm", resourceCulture);
            }
        }
        
        internal static string Ribbon_Cut_FreeForm_Help {
            get {
                return ResourceManager.GetString("Ribbon_Cut_FreeForm_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_Cut_Hexagon {
            get {
                return ResourceManager.GetString("Ribbon_Cut_Hexagon", resourceCulture);
            }
        }
        
        internal static string Ribbon_Cut_Hexagon_Help {
            get {
                return ResourceManager.GetString("Ribbon_Cut_Hexagon_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_Cut_Hole {
            get {
                return ResourceManager.GetString("Ribbon_Cut_Hole", resourceCulture);
            }
        }
        
        internal static string Ribbon_Cut_Hole_Help {
            get {
                return ResourceManager.GetString("Ribbon_Cut_Hole_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_Cut_Rectangle {
            get {
                return ResourceManager.GetString("Ribbon_Cut_Rectangle", resourceCulture);
            }
        }
        
        internal static string Ribbon_Cut_Rectangle_Help {
            get {
                return ResourceManager.GetString("Ribbon_Cut_Rectangle_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_Cut_Slot {
            get {
                return ResourceManager.GetString("Ribbon_Cut_Slot", resourceCulture);
            }
        }
        
        internal static string Ribbon_Cut_Slot_Help {
            get {
                return ResourceManager.GetString("Ribbon_Cut_Slot_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_Cut_WristHole {
            get {
                return ResourceManager.GetString("Ribbon_Cut_WristHole", resourceCulture);
            }
        }
        
        internal static string Ribbon_Cut_WristHole_Help {
            get {
                return ResourceManager.GetString("Ribbon_Cut_WristHole_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_General_Help {
            get {
                return ResourceManager.GetString("Ribbon_General_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_General_Help_About {
            get {
                return ResourceManager.GetString("Ribbon_General_Help_About", resourceCulture);
            }
        }
        
        internal static string Ribbon_General_Help_Contents {
            get {
                return ResourceManager.GetString("Ribbon_General_Help_Contents", resourceCulture);
            }
        }
        
        internal static string Ribbon_Group_Create {
            get {
                return ResourceManager.GetString("Ribbon_Group_Create", resourceCulture);
            }
        }
        
        internal static string Ribbon_Group_Cut {
            get {
                return ResourceManager.GetString("Ribbon_Group_Cut", resourceCulture);
            }
        }
        
        internal static string Ribbon_Group_Freehand {
            get {
                return ResourceManager.GetString("Ribbon_Group_Freehand", resourceCulture);
            }
        }
        
        internal static string Ribbon_Group_General {
            get {
                return ResourceManager.GetString("Ribbon_Group_General", resourceCulture);
            }
        }
        
        internal static string Ribbon_Group_Optimize {
            get {
                return ResourceManager.GetString("Ribbon_Group_Optimize", resourceCulture);
            }
        }
        
        internal static string Ribbon_Group_Simulation {
            get {
                return ResourceManager.GetString("Ribbon_Group_Simulation", resourceCulture);
            }
        }
        
        internal static string Ribbon_Group_Task {
            get {
                return ResourceManager.GetString("Ribbon_Group_Task", resourceCulture);
            }
        }
        
        internal static string Ribbon_Group_VC {
            get {
                return ResourceManager.GetString("Ribbon_Group_VC", resourceCulture);
            }
        }
        
        internal static string Ribbon_Optimize_CheckReach {
            get {
                return ResourceManager.GetString("Ribbon_Optimize_CheckReach", resourceCulture);
            }
        }
        
        internal static string Ribbon_Optimize_CheckReach_InternalUse {
            get {
                return ResourceManager.GetString("Ribbon_Optimize_CheckReach_InternalUse", resourceCulture);
            }
        }
        
        internal static string Ribbon_Optimize_CheckReachHelp {
            get {
                return ResourceManager.GetString("Ribbon_Optimize_CheckReachHelp", resourceCulture);
            }
        }
        
        internal static string Ribbon_Optimize_CheckReachHelp_InternalUse {
            get {
                return ResourceManager.GetString("Ribbon_Optimize_CheckReachHelp_InternalUse", resourceCulture);
            }
        }
        
        internal static string Ribbon_Optimize_MoveTo {
            get {
                return ResourceManager.GetString("Ribbon_Optimize_MoveTo", resourceCulture);
            }
        }
        
        internal static string Ribbon_Optimize_MoveToHelp {
            get {
                return ResourceManager.GetString("Ribbon_Optimize_MoveToHelp", resourceCulture);
            }
        }
        
        internal static string Ribbon_Simulation_Play {
            get {
                return ResourceManager.GetString("Ribbon_Simulation_Play", resourceCulture);
            }
        }
        
        internal static string Ribbon_Simulation_Play_Help {
            get {
                return ResourceManager.GetString("Ribbon_Simulation_Play_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_Simulation_Reset {
            get {
                return ResourceManager.GetString("Ribbon_Simulation_Reset", resourceCulture);
            }
        }
        
        internal static string Ribbon_Simulation_Reset_Help {
            get {
                return ResourceManager.GetString("Ribbon_Simulation_Reset_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_Simulation_Stop {
            get {
                return ResourceManager.GetString("Ribbon_Simulation_Stop", resourceCulture);
            }
        }
        
        internal static string Ribbon_Simulation_Stop_Help {
            get {
                return ResourceManager.GetString("Ribbon_Simulation_Stop_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_Simulation_SynchToVC {
            get {
                return ResourceManager.GetString("Ribbon_Simulation_SynchToVC", resourceCulture);
            }
        }
        
        internal static string Ribbon_Simulation_SynchToVC_Help {
            get {
                return ResourceManager.GetString("Ribbon_Simulation_SynchToVC_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_Tab_ArcWeld {
            get {
                return ResourceManager.GetString("Ribbon_Tab_ArcWeld", resourceCulture);
            }
        }
        
        internal static string Ribbon_Task_DM {
            get {
                return ResourceManager.GetString("Ribbon_Task_DM", resourceCulture);
            }
        }
        
        internal static string Ribbon_Task_DM_Help {
            get {
                return ResourceManager.GetString("Ribbon_Task_DM_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_Task_LaserTable {
            get {
                return ResourceManager.GetString("Ribbon_Task_LaserTable", resourceCulture);
            }
        }
        
        internal static string Ribbon_Task_LaserTable_Help {
            get {
                return ResourceManager.GetString("Ribbon_Task_LaserTable_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_VC_EmptyVC {
            get {
                return ResourceManager.GetString("Ribbon_VC_EmptyVC", resourceCulture);
            }
        }
        
        internal static string Ribbon_VC_EmptyVC_Help {
            get {
                return ResourceManager.GetString("Ribbon_VC_EmptyVC_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_VC_Options {
            get {
                return ResourceManager.GetString("Ribbon_VC_Options", resourceCulture);
            }
        }
        
        internal static string Ribbon_VC_Options_Help {
            get {
                return ResourceManager.GetString("Ribbon_VC_Options_Help", resourceCulture);
            }
        }
        
        internal static string Ribbon_VC_SaveProgram {
            get {
                return ResourceManager.GetString("Ribbon_VC_SaveProgram", resourceCulture);
            }
        }
        
        internal static string Ribbon_VC_SaveProgram_Help {
            get {
                return ResourceManager.GetString("Ribbon_VC_SaveProgram_Help", resourceCulture);
            }
        }
        
        internal static string Search_on_the_Left_Side {
            get {
                return ResourceManager.GetString("Search_on_the_Left_Side", resourceCulture);
            }
        }
        
        internal static string Search_on_the_Right_Side {
            get {
                return ResourceManager.GetString("Search_on_the_Right_Side", resourceCulture);
            }
        }
        
        internal static string SelectedTargets_CopyAngle {
            get {
                return ResourceManager.GetString("SelectedTargets_CopyAngle", resourceCulture);
            }
        }
        
        internal static string SelectedTargets_CopyOrient {
            get {
                return ResourceManager.GetString("SelectedTargets_CopyOrient", resourceCulture);
            }
        }
        
        internal static string SelectedTargets_Group_CurrentTarget {
            get {
                return ResourceManager.GetString("SelectedTargets_Group_CurrentTarget", resourceCulture);
            }
        }
        
        internal static string SelectedTargets_Group_FirstTarget {
            get {
                return ResourceManager.GetString("SelectedTargets_Group_FirstTarget", resourceCulture);
            }
        }
        
        internal static string SelectedTargets_Group_LastTarget {
            get {
                return ResourceManager.GetString("SelectedTargets_Group_LastTarget", resourceCulture);
            }
        }
        
        internal static string SelectedTargets_Group_Operation {
            get {
                return ResourceManager.GetString("SelectedTargets_Group_Operation", resourceCulture);
            }
        }
        
        internal static string SelectedTargets_InterpOffset {
            get {
                return ResourceManager.GetString("SelectedTargets_InterpOffset", resourceCulture);
            }
        }
        
        internal static string SelectedTargets_InterpOrient {
            get {
                return ResourceManager.GetString("SelectedTargets_InterpOrient", resourceCulture);
            }
        }
        
        internal static string SelectedTargets_Lbl_Angle {
            get {
                return ResourceManager.GetString("SelectedTargets_Lbl_Angle", resourceCulture);
            }
        }
        
        internal static string SelectedTargets_ModifyOffsetOrient {
            get {
                return ResourceManager.GetString("SelectedTargets_ModifyOffsetOrient", resourceCulture);
            }
        }
        
        internal static string setupModuleName {
            get {
                return ResourceManager.GetString("setupModuleName", resourceCulture);
            }
        }
        
        internal static string ShapeData_Center {
            get {
                return ResourceManager.GetString("ShapeData_Center", resourceCulture);
            }
        }
        
        internal static string ShapeData_CreateCut {
            get {
                return ResourceManager.GetString("ShapeData_CreateCut", resourceCulture);
            }
        }
        
        internal static string ShapeData_CutDir {
            get {
                return ResourceManager.GetString("ShapeData_CutDir", resourceCulture);
            }
        }
        
        internal static string ShapeData_DlgCaption {
            get {
                return ResourceManager.GetString("ShapeData_DlgCaption", resourceCulture);
            }
        }
        
        internal static string ShapeData_Edge {
            get {
                return ResourceManager.GetString("ShapeData_Edge", resourceCulture);
            }
        }
        
        internal static string ShapeData_EntryPoint {
            get {
                return ResourceManager.GetString("ShapeData_EntryPoint", resourceCulture);
            }
        }
        
        internal static string ShapeData_LeadData {
            get {
                return ResourceManager.GetString("ShapeData_LeadData", resourceCulture);
            }
        }
        
        internal static string ShapeData_LeadPreview {
            get {
                return ResourceManager.GetString("ShapeData_LeadPreview", resourceCulture);
            }
        }
        
        internal static string ShapeData_Location {
            get {
                return ResourceManager.GetString("ShapeData_Location", resourceCulture);
            }
        }
        
        internal static string ShapeData_PathFrame {
            get {
                return ResourceManager.GetString("ShapeData_PathFrame", resourceCulture);
            }
        }
        
        internal static string ShapeData_PickNearestPt {
            get {
                return ResourceManager.GetString("ShapeData_PickNearestPt", resourceCulture);
            }
        }
        
        internal static string ShapeData_PointInEdge {
            get {
                return ResourceManager.GetString("ShapeData_PointInEdge", resourceCulture);
            }
        }
        
        internal static string ShapeData_RefCoordSys {
            get {
                return ResourceManager.GetString("ShapeData_RefCoordSys", resourceCulture);
            }
        }
        
        internal static string ShapeData_ShowEntryPoint {
            get {
                return ResourceManager.GetString("ShapeData_ShowEntryPoint", resourceCulture);
            }
        }
        
        internal static string ShapeData_ShowPathFrame {
            get {
                return ResourceManager.GetString("ShapeData_ShowPathFrame", resourceCulture);
            }
        }
        
        internal static string ShapeData_ShowTool {
            get {
                return ResourceManager.GetString("ShapeData_ShowTool", resourceCulture);
            }
        }
        
        internal static string Simulation_Current {
            get {
                return ResourceManager.GetString("Simulation_Current", resourceCulture);
            }
        }
        
        internal static string Simulation_Depth {
            get {
                return ResourceManager.GetString("Simulation_Depth", resourceCulture);
            }
        }
        
        internal static string Simulation_Leg {
            get {
                return ResourceManager.GetString("Simulation_Leg", resourceCulture);
            }
        }
        
        internal static string Simulation_Throat {
            get {
                return ResourceManager.GetString("Simulation_Throat", resourceCulture);
            }
        }
        
        internal static string Simulation_Voltage {
            get {
                return ResourceManager.GetString("Simulation_Voltage", resourceCulture);
            }
        }
        
        internal static string SimulationLog_PlaySpeed_Label {
            get {
                return ResourceManager.GetString("SimulationLog_PlaySpeed_Label", resourceCulture);
            }
        }
        
        internal static string Speed_Fast {
            get {
                return ResourceManager.GetString("Speed_Fast", resourceCulture);
            }
        }
        
        internal static string Speed_Fastest {
            get {
                return ResourceManager.GetString("Speed_Fastest", resourceCulture);
            }
        }
        
        internal static string Speed_Normal {
            get {
                return ResourceManager.GetString("Speed_Normal", resourceCulture);
            }
        }
        
        internal static string Speed_Slow {
            get {
                return ResourceManager.GetString("Speed_Slow", resourceCulture);
            }
        }
        
        internal static string Speed_Slowest {
            get {
                return ResourceManager.GetString("Speed_Slowest", resourceCulture);
            }
        }
        
        internal static string STRING {
            get {
                return ResourceManager.GetString("STRING", resourceCulture);
            }
        }
        
        internal static string SYSTEM_MODULE {
            get {
                return ResourceManager.GetString("SYSTEM_MODULE", resourceCulture);
            }
        }
        
        internal static string TAB_WINDOW_NAME {
            get {
                return ResourceManager.GetString("TAB_WINDOW_NAME", resourceCulture);
            }
        }
        
        internal static string TaskProperty_Application {
            get {
                return ResourceManager.GetString("TaskProperty_Application", resourceCulture);
            }
        }
        
        internal static string TaskProperty_ArcWeldingProcessBlocking {
            get {
                return ResourceManager.GetString("TaskProperty_ArcWeldingProcessBlocking", resourceCulture);
            }
        }
        
        internal static string TaskProperty_BlockTracking {
            get {
                return ResourceManager.GetString("TaskProperty_BlockTracking", resourceCulture);
            }
        }
        
        internal static string TaskProperty_BlockWeaving {
            get {
                return ResourceManager.GetString("TaskProperty_BlockWeaving", resourceCulture);
            }
        }
        
        internal static string TaskProperty_BlockWelding {
            get {
                return ResourceManager.GetString("TaskProperty_BlockWelding", resourceCulture);
            }
        }
        
        internal static string TaskProperty_CalibrationDataModule {
            get {
                return ResourceManager.GetString("TaskProperty_CalibrationDataModule", resourceCulture);
            }
        }
        
        internal static string TaskProperty_DefaultMoveToHomeProcedure {
            get {
                return ResourceManager.GetString("TaskProperty_DefaultMoveToHomeProcedure", resourceCulture);
            }
        }
        
        internal static string TaskProperty_DefaultPathColor {
            get {
                return ResourceManager.GetString("TaskProperty_DefaultPathColor", resourceCulture);
            }
        }
        
        internal static string TaskProperty_ExecuteWithoutProcess {
            get {
                return ResourceManager.GetString("TaskProperty_ExecuteWithoutProcess", resourceCulture);
            }
        }
        
        internal static string TaskProperty_ProcessDataModule {
            get {
                return ResourceManager.GetString("TaskProperty_ProcessDataModule", resourceCulture);
            }
        }
        
        internal static string Template_ArcProcess {
            get {
                return ResourceManager.GetString("Template_ArcProcess", resourceCulture);
            }
        }
        
        internal static string Template_ObjectConfiguration {
            get {
                return ResourceManager.GetString("Template_ObjectConfiguration", resourceCulture);
            }
        }
        
        internal static string Template_PowerSource {
            get {
                return ResourceManager.GetString("Template_PowerSource", resourceCulture);
            }
        }
        
        internal static string Template_SimulationData {
            get {
                return ResourceManager.GetString("Template_SimulationData", resourceCulture);
            }
        }
        
        internal static string Template_templates {
            get {
                return ResourceManager.GetString("Template_templates", resourceCulture);
            }
        }
        
        internal static string Template_WeldData {
            get {
                return ResourceManager.GetString("Template_WeldData", resourceCulture);
            }
        }
        
        internal static string Text_FromIndex {
            get {
                return ResourceManager.GetString("Text_FromIndex", resourceCulture);
            }
        }
        
        internal static string Text_GeneralCuttingTemplateName {
            get {
                return ResourceManager.GetString("Text_GeneralCuttingTemplateName", resourceCulture);
            }
        }
        
        internal static string Text_InstructionType_Air {
            get {
                return ResourceManager.GetString("Text_InstructionType_Air", resourceCulture);
            }
        }
        
        internal static string Text_InstructionType_Approach {
            get {
                return ResourceManager.GetString("Text_InstructionType_Approach", resourceCulture);
            }
        }
        
        internal static string Text_InstructionType_Depart {
            get {
                return ResourceManager.GetString("Text_InstructionType_Depart", resourceCulture);
            }
        }
        
        internal static string Text_InstructionType_ProcEnd {
            get {
                return ResourceManager.GetString("Text_InstructionType_ProcEnd", resourceCulture);
            }
        }
        
        internal static string Text_InstructionType_ProcStart {
            get {
                return ResourceManager.GetString("Text_InstructionType_ProcStart", resourceCulture);
            }
        }
        
        internal static string Text_InstructionType_ProcVia {
            get {
                return ResourceManager.GetString("Text_InstructionType_ProcVia", resourceCulture);
            }
        }
        
        internal static string Text_LaserCuttingTemplateName {
            get {
                return ResourceManager.GetString("Text_LaserCuttingTemplateName", resourceCulture);
            }
        }
        
        internal static string Text_ToIndex {
            get {
                return ResourceManager.GetString("Text_ToIndex", resourceCulture);
            }
        }
        
        internal static string Text_UseTargetSettings {
            get {
                return ResourceManager.GetString("Text_UseTargetSettings", resourceCulture);
            }
        }
        
        internal static string TextAddApproach {
            get {
                return ResourceManager.GetString("TextAddApproach", resourceCulture);
            }
        }
        
        internal static string TextAddDepart {
            get {
                return ResourceManager.GetString("TextAddDepart", resourceCulture);
            }
        }
        
        internal static string TextAfter {
            get {
                return ResourceManager.GetString("TextAfter", resourceCulture);
            }
        }
        
        internal static string TextAlign {
            get {
                return ResourceManager.GetString("TextAlign", resourceCulture);
            }
        }
        
        internal static string TextAlongYNegAxis {
            get {
                return ResourceManager.GetString("TextAlongYNegAxis", resourceCulture);
            }
        }
        
        internal static string TextAlongYPosAxis {
            get {
                return ResourceManager.GetString("TextAlongYPosAxis", resourceCulture);
            }
        }
        
        internal static string TextAngle {
            get {
                return ResourceManager.GetString("TextAngle", resourceCulture);
            }
        }
        
        internal static string TextApplyOn {
            get {
                return ResourceManager.GetString("TextApplyOn", resourceCulture);
            }
        }
        
        internal static string TextApplyOnProcInst {
            get {
                return ResourceManager.GetString("TextApplyOnProcInst", resourceCulture);
            }
        }
        
        internal static string TextBasePlate {
            get {
                return ResourceManager.GetString("TextBasePlate", resourceCulture);
            }
        }
        
        internal static string TextBasePlateNormal {
            get {
                return ResourceManager.GetString("TextBasePlateNormal", resourceCulture);
            }
        }
        
        internal static string TextCircPoint {
            get {
                return ResourceManager.GetString("TextCircPoint", resourceCulture);
            }
        }
        
        internal static string TextCorner {
            get {
                return ResourceManager.GetString("TextCorner", resourceCulture);
            }
        }
        
        internal static string TextDataInput {
            get {
                return ResourceManager.GetString("TextDataInput", resourceCulture);
            }
        }
        
        internal static string TextDistance {
            get {
                return ResourceManager.GetString("TextDistance", resourceCulture);
            }
        }
        
        internal static string TextEnable {
            get {
                return ResourceManager.GetString("TextEnable", resourceCulture);
            }
        }
        
        internal static string TextEndCircle {
            get {
                return ResourceManager.GetString("TextEndCircle", resourceCulture);
            }
        }
        
        internal static string TextImportReferencePos {
            get {
                return ResourceManager.GetString("TextImportReferencePos", resourceCulture);
            }
        }
        
        internal static string TextInstruction {
            get {
                return ResourceManager.GetString("TextInstruction", resourceCulture);
            }
        }
        
        internal static string TextInvert {
            get {
                return ResourceManager.GetString("TextInvert", resourceCulture);
            }
        }
        
        internal static string TextLinkToTargetRef {
            get {
                return ResourceManager.GetString("TextLinkToTargetRef", resourceCulture);
            }
        }
        
        internal static string TextNormalVector {
            get {
                return ResourceManager.GetString("TextNormalVector", resourceCulture);
            }
        }
        
        internal static string TextOverlap {
            get {
                return ResourceManager.GetString("TextOverlap", resourceCulture);
            }
        }
        
        internal static string TextParameter {
            get {
                return ResourceManager.GetString("TextParameter", resourceCulture);
            }
        }
        
        internal static string TextPositionXYZ {
            get {
                return ResourceManager.GetString("TextPositionXYZ", resourceCulture);
            }
        }
        
        internal static string TextPreviousPosition {
            get {
                return ResourceManager.GetString("TextPreviousPosition", resourceCulture);
            }
        }
        
        internal static string TextProcess {
            get {
                return ResourceManager.GetString("TextProcess", resourceCulture);
            }
        }
        
        internal static string TextRadius {
            get {
                return ResourceManager.GetString("TextRadius", resourceCulture);
            }
        }
        
        internal static string TextRotateAround {
            get {
                return ResourceManager.GetString("TextRotateAround", resourceCulture);
            }
        }
        
        internal static string Textrotation {
            get {
                return ResourceManager.GetString("Textrotation", resourceCulture);
            }
        }
        
        internal static string TextRotationXYS {
            get {
                return ResourceManager.GetString("TextRotationXYS", resourceCulture);
            }
        }
        
        internal static string TextSeamName {
            get {
                return ResourceManager.GetString("TextSeamName", resourceCulture);
            }
        }
        
        internal static string TextSearchVector {
            get {
                return ResourceManager.GetString("TextSearchVector", resourceCulture);
            }
        }
        
        internal static string TextSet {
            get {
                return ResourceManager.GetString("TextSet", resourceCulture);
            }
        }
        
        internal static string TextStartCircle {
            get {
                return ResourceManager.GetString("TextStartCircle", resourceCulture);
            }
        }
        
        internal static string TextTargetSettings {
            get {
                return ResourceManager.GetString("TextTargetSettings", resourceCulture);
            }
        }
        
        internal static string TextTemplate {
            get {
                return ResourceManager.GetString("TextTemplate", resourceCulture);
            }
        }
        
        internal static string TextToPoint {
            get {
                return ResourceManager.GetString("TextToPoint", resourceCulture);
            }
        }
        
        internal static string Textvector {
            get {
                return ResourceManager.GetString("Textvector", resourceCulture);
            }
        }
        
        internal static string TextWeldEnd {
            get {
                return ResourceManager.GetString("TextWeldEnd", resourceCulture);
            }
        }
        
        internal static string TextWeldStart {
            get {
                return ResourceManager.GetString("TextWeldStart", resourceCulture);
            }
        }
        
        internal static string ToolProperty_BottomOfGasCup {
            get {
                return ResourceManager.GetString("ToolProperty_BottomOfGasCup", resourceCulture);
            }
        }
        
        internal static string ToolProperty_EndOfContactTip {
            get {
                return ResourceManager.GetString("ToolProperty_EndOfContactTip", resourceCulture);
            }
        }
        
        internal static string ToolProperty_GasCupClearanceForWireSearch {
            get {
                return ResourceManager.GetString("ToolProperty_GasCupClearanceForWireSearch", resourceCulture);
            }
        }
        
        internal static string ToolProperty_GasCupHitPoint {
            get {
                return ResourceManager.GetString("ToolProperty_GasCupHitPoint", resourceCulture);
            }
        }
        
        internal static string ToolProperty_WireClearanceForGasCupSearch {
            get {
                return ResourceManager.GetString("ToolProperty_WireClearanceForGasCupSearch", resourceCulture);
            }
        }
        
        internal static string ToolProperty_WireDiameter {
            get {
                return ResourceManager.GetString("ToolProperty_WireDiameter", resourceCulture);
            }
        }
        
        internal static string Tooltip_AddApproach {
            get {
                return ResourceManager.GetString("Tooltip_AddApproach", resourceCulture);
            }
        }
        
        internal static string Tooltip_AddDepart {
            get {
                return ResourceManager.GetString("Tooltip_AddDepart", resourceCulture);
            }
        }
        
        internal static string Tooltip_AdvPart {
            get {
                return ResourceManager.GetString("Tooltip_AdvPart", resourceCulture);
            }
        }
        
        internal static string Tooltip_AirAsInline {
            get {
                return ResourceManager.GetString("Tooltip_AirAsInline", resourceCulture);
            }
        }
        
        internal static string Tooltip_AppDepAsInline {
            get {
                return ResourceManager.GetString("Tooltip_AppDepAsInline", resourceCulture);
            }
        }
        
        internal static string Tooltip_Arm1 {
            get {
                return ResourceManager.GetString("Tooltip_Arm1", resourceCulture);
            }
        }
        
        internal static string Tooltip_Arm2 {
            get {
                return ResourceManager.GetString("Tooltip_Arm2", resourceCulture);
            }
        }
        
        internal static string Tooltip_Arm3 {
            get {
                return ResourceManager.GetString("Tooltip_Arm3", resourceCulture);
            }
        }
        
        internal static string Tooltip_Arm4 {
            get {
                return ResourceManager.GetString("Tooltip_Arm4", resourceCulture);
            }
        }
        
        internal static string Tooltip_AUTO_OK {
            get {
                return ResourceManager.GetString("Tooltip_AUTO_OK", resourceCulture);
            }
        }
        
        internal static string Tooltip_AutoDelayTime {
            get {
                return ResourceManager.GetString("Tooltip_AutoDelayTime", resourceCulture);
            }
        }
        
        internal static string Tooltip_AutoReplyUserMsg {
            get {
                return ResourceManager.GetString("Tooltip_AutoReplyUserMsg", resourceCulture);
            }
        }
        
        internal static string Tooltip_BaseRSProcessDefinitions {
            get {
                return ResourceManager.GetString("Tooltip_BaseRSProcessDefinitions", resourceCulture);
            }
        }
        
        internal static string Tooltip_BypassUserMsg {
            get {
                return ResourceManager.GetString("Tooltip_BypassUserMsg", resourceCulture);
            }
        }
        
        internal static string Tooltip_ChangedFromPrevious {
            get {
                return ResourceManager.GetString("Tooltip_ChangedFromPrevious", resourceCulture);
            }
        }
        
        internal static string Tooltip_ControllerData {
            get {
                return ResourceManager.GetString("Tooltip_ControllerData", resourceCulture);
            }
        }
    }
}
