namespace ProcessPac.Resources {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal partial class ppText {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ppText() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ProcessPac.Resources.ppText", typeof(ppText).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string _FAILED {
            get {
                return ResourceManager.GetString("_FAILED", resourceCulture);
            }
        }
        
        internal static string AlongEdge_AddEdge {
            get {
                return ResourceManager.GetString("AlongEdge_AddEdge", resourceCulture);
            }
        }
        
        internal static string AlongEdge_ClearAllPoints {
            get {
                return ResourceManager.GetString("AlongEdge_ClearAllPoints", resourceCulture);
            }
        }
        
        internal static string AlongEdge_EdgeList {
            get {
                return ResourceManager.GetString("AlongEdge_EdgeList", resourceCulture);
            }
        }
        
        internal static string ARC_WELD_POWERPAC_LOADED {
            get {
                return ResourceManager.GetString("ARC_WELD_POWERPAC_LOADED", resourceCulture);
            }
        }
        
        internal static string ArcProcess_GasType {
            get {
                return ResourceManager.GetString("ArcProcess_GasType", resourceCulture);
            }
        }
        
        internal static string ArcProcess_Material {
            get {
                return ResourceManager.GetString("ArcProcess_Material", resourceCulture);
            }
        }
        
        internal static string ArcProcess_Mode {
            get {
                return ResourceManager.GetString("ArcProcess_Mode", resourceCulture);
            }
        }
        
        internal static string ArcProcess_Type {
            get {
                return ResourceManager.GetString("ArcProcess_Type", resourceCulture);
            }
        }
        
        internal static string ArcProcess_WireSize {
            get {
                return ResourceManager.GetString("ArcProcess_WireSize", resourceCulture);
            }
        }
        
        internal static string ArcProcess_WireStandard {
            get {
                return ResourceManager.GetString("ArcProcess_WireStandard", resourceCulture);
            }
        }
        
        internal static string ArcProcess_WireType {
            get {
                return ResourceManager.GetString("ArcProcess_WireType", resourceCulture);
            }
        }
        
        internal static string ARCWELD_PATH_VIEW_FORM {
            get {
                return ResourceManager.GetString("ARCWELD_PATH_VIEW_FORM", resourceCulture);
            }
        }
        
        internal static string BOOLEAN {
            get {
                return ResourceManager.GetString("BOOLEAN", resourceCulture);
            }
        }
        
        internal static string BROWSER_CUTTING_PARAM_TABLE_RULE_TEMPLATES {
            get {
                return ResourceManager.GetString("BROWSER_CUTTING_PARAM_TABLE_RULE_TEMPLATES", resourceCulture);
            }
        }
        
        internal static string BROWSER_CUTTING_PARAM_TABLE_TEMPLATES {
            get {
                return ResourceManager.GetString("BROWSER_CUTTING_PARAM_TABLE_TEMPLATES", resourceCulture);
            }
        }
        
        internal static string BROWSER_EDIT_GEN_DATA {
            get {
                return ResourceManager.GetString("BROWSER_EDIT_GEN_DATA", resourceCulture);
            }
        }
        
        internal static string BROWSER_EDIT_PROPERTIES_GEN_DATA {
            get {
                return ResourceManager.GetString("BROWSER_EDIT_PROPERTIES_GEN_DATA", resourceCulture);
            }
        }
        
        internal static string BROWSER_GEOMETRY_TEMPLATES {
            get {
                return ResourceManager.GetString("BROWSER_GEOMETRY_TEMPLATES", resourceCulture);
            }
        }
        
        internal static string BROWSER_PART_CYCLES {
            get {
                return ResourceManager.GetString("BROWSER_PART_CYCLES", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_CLOSE_PATH {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_CLOSE_PATH", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_COPY_PROC_TMPL {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_COPY_PROC_TMPL", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_CREATE_PART {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_CREATE_PART", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_CREATE_PROCESS_PATH {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_CREATE_PROCESS_PATH", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_CREATE_SERVICE_PATH {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_CREATE_SERVICE_PATH", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_CREATE_SETUP_PATH {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_CREATE_SETUP_PATH", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_DELETE {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_DELETE", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_EDIT {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_EDIT", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_EXECUTE {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_EXECUTE", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_HIDE_PATH {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_HIDE_PATH", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_IMPORT_ACTION_INSTRUCTION {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_IMPORT_ACTION_INSTRUCTION", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_IMPORT_CUTTING_PARAM_TABLE_FORM {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_IMPORT_CUTTING_PARAM_TABLE_FORM", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_IMPORT_MOVE_INSTRUCTION {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_IMPORT_MOVE_INSTRUCTION", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_IMPORT_PROC_TMPL {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_IMPORT_PROC_TMPL", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_IMPORT_PROC_TMPL_FORM {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_IMPORT_PROC_TMPL_FORM", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_IMPORT_PROCESS_DEFINITION {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_IMPORT_PROCESS_DEFINITION", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_IMPORT_SEARCH_TMPL_FORM {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_IMPORT_SEARCH_TMPL_FORM", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_LOAD_EMPTY_PROGRAM_IN_VC {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_LOAD_EMPTY_PROGRAM_IN_VC", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_MODIFY_TOOL_PROPERTIES_FORM {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_MODIFY_TOOL_PROPERTIES_FORM", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_OPEN_PATH {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_OPEN_PATH", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_OPTIMIZE_PATH {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_OPTIMIZE_PATH", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_PATH_VISIBLE {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_PATH_VISIBLE", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_PROPERTIES {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_PROPERTIES", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_REFRESH {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_REFRESH", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_RELOAD_TMPL {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_RELOAD_TMPL", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_RENAME {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_RENAME", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_SAVE_CUT_PARAM_TABLE_FORM {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_SAVE_CUT_PARAM_TABLE_FORM", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_SAVE_CUTTING_PARAM_TABLE {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_SAVE_CUTTING_PARAM_TABLE", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_SAVE_PROC_TMPL {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_SAVE_PROC_TMPL", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_SAVE_PROC_TMPL_FORM {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_SAVE_PROC_TMPL_FORM", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_SET_AS_ENTRY_POINT {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_SET_AS_ENTRY_POINT", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_SET_ENTRY_POINT_TO_MAIN {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_SET_ENTRY_POINT_TO_MAIN", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_SHOW_PATH {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_SHOW_PATH", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_SREENSHOT {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_SREENSHOT", resourceCulture);
            }
        }
        
        internal static string BROWSER_POPUPMENU_SYNC_PROCESS_DATA_TO_STATION {
            get {
                return ResourceManager.GetString("BROWSER_POPUPMENU_SYNC_PROCESS_DATA_TO_STATION", resourceCulture);
            }
        }
        
        internal static string BROWSER_PROCESS_TEMPLATES {
            get {
                return ResourceManager.GetString("BROWSER_PROCESS_TEMPLATES", resourceCulture);
            }
        }
        
        internal static string BROWSER_SEARCH_TEMPLATES {
            get {
                return ResourceManager.GetString("BROWSER_SEARCH_TEMPLATES", resourceCulture);
            }
        }
        
        internal static string BROWSER_SERVICE_PROCEDURES {
            get {
                return ResourceManager.GetString("BROWSER_SERVICE_PROCEDURES", resourceCulture);
            }
        }
        
        internal static string BROWSER_SETUP_PROCEDURES {
            get {
                return ResourceManager.GetString("BROWSER_SETUP_PROCEDURES", resourceCulture);
            }
        }
        
        internal static string BROWSER_TEMPLATES {
            get {
                return ResourceManager.GetString("BROWSER_TEMPLATES", resourceCulture);
            }
        }
        
        internal static string BROWSER_TOOL_PROPERTIES {
            get {
                return ResourceManager.GetString("BROWSER_TOOL_PROPERTIES", resourceCulture);
            }
        }
        
        internal static string BRW_NODE_CALIBRATIONS {
            get {
                return ResourceManager.GetString("BRW_NODE_CALIBRATIONS", resourceCulture);
            }
        }
        
        internal static string Button_ClearImage {
            get {
                return ResourceManager.GetString("Button_ClearImage", resourceCulture);
            }
        }
        
        internal static string CalibCreate {
            get {
                return ResourceManager.GetString("CalibCreate", resourceCulture);
            }
        }
        
        internal static string CalibData_MODULE_NAME {
            get {
                return ResourceManager.GetString("CalibData_MODULE_NAME", resourceCulture);
            }
        }
        
        internal static string CalibPtNum {
            get {
                return ResourceManager.GetString("CalibPtNum", resourceCulture);
            }
        }
        
        internal static string CCPt {
            get {
                return ResourceManager.GetString("CCPt", resourceCulture);
            }
        }
        
        internal static string Center {
            get {
                return ResourceManager.GetString("Center", resourceCulture);
            }
        }
        
        internal static string CHECK_SyncAsInlineData {
            get {
                return ResourceManager.GetString("CHECK_SyncAsInlineData", resourceCulture);
            }
        }
        
        internal static string CHECK_SyncToCalibrationDataModule {
            get {
                return ResourceManager.GetString("CHECK_SyncToCalibrationDataModule", resourceCulture);
            }
        }
        
        internal static string CHECK_SyncToProcessDataModule {
            get {
                return ResourceManager.GetString("CHECK_SyncToProcessDataModule", resourceCulture);
            }
        }
        
        internal static string CHECK_SyncToProgramModule {
            get {
                return ResourceManager.GetString("CHECK_SyncToProgramModule", resourceCulture);
            }
        }
        
        internal static string CirclePt {
            get {
                return ResourceManager.GetString("CirclePt", resourceCulture);
            }
        }
        
        internal static string CirclrPts {
            get {
                return ResourceManager.GetString("CirclrPts", resourceCulture);
            }
        }
        
        internal static string Combo_Reference_ManualInput {
            get {
                return ResourceManager.GetString("Combo_Reference_ManualInput", resourceCulture);
            }
        }
        
        internal static string COMMAND_BUTTON_SYNC_TO_STATION {
            get {
                return ResourceManager.GetString("COMMAND_BUTTON_SYNC_TO_STATION", resourceCulture);
            }
        }
        
        internal static string COMMAND_BUTTON_TEXT_ADD {
            get {
                return ResourceManager.GetString("COMMAND_BUTTON_TEXT_ADD", resourceCulture);
            }
        }
        
        internal static string COMMAND_BUTTON_TEXT_APPLY {
            get {
                return ResourceManager.GetString("COMMAND_BUTTON_TEXT_APPLY", resourceCulture);
            }
        }
        
        internal static string COMMAND_BUTTON_TEXT_CANCEL {
            get {
                return ResourceManager.GetString("COMMAND_BUTTON_TEXT_CANCEL", resourceCulture);
            }
        }
        
        internal static string COMMAND_BUTTON_TEXT_CLOSE {
            get {
                return ResourceManager.GetString("COMMAND_BUTTON_TEXT_CLOSE", resourceCulture);
            }
        }
        
        internal static string COMMAND_BUTTON_TEXT_MODIFY {
            get {
                return ResourceManager.GetString("COMMAND_BUTTON_TEXT_MODIFY", resourceCulture);
            }
        }
        
        internal static string COMMAND_BUTTON_TEXT_OK {
            get {
                return ResourceManager.GetString("COMMAND_BUTTON_TEXT_OK", resourceCulture);
            }
        }
        
        internal static string COMMAND_BUTTON_TEXT_PRESENT {
            get {
                return ResourceManager.GetString("COMMAND_BUTTON_TEXT_PRESENT", resourceCulture);
            }
        }
        
        internal static string ConvertToProcess_Tooltip_ApplyNewProcess {
            get {
                return ResourceManager.GetString("ConvertToProcess_Tooltip_ApplyNewProcess", resourceCulture);
            }
        }
        
        internal static string CREATE_NEW_GEN_DATA {
            get {
                return ResourceManager.GetString("CREATE_NEW_GEN_DATA", resourceCulture);
            }
        }
        
        internal static string CUTTING_PATH_OPTIMIZATION_FROM {
            get {
                return ResourceManager.GetString("CUTTING_PATH_OPTIMIZATION_FROM", resourceCulture);
            }
        }
        
        internal static string DEFAULT_LASER_TABLE_CANNOTBEDELETED {
            get {
                return ResourceManager.GetString("DEFAULT_LASER_TABLE_CANNOTBEDELETED", resourceCulture);
            }
        }
        
        internal static string DEFAULT_SEAMNAME {
            get {
                return ResourceManager.GetString("DEFAULT_SEAMNAME", resourceCulture);
            }
        }
        
        internal static string DEFAULT_SEARCH_PRE_FIX {
            get {
                return ResourceManager.GetString("DEFAULT_SEARCH_PRE_FIX", resourceCulture);
            }
        }
        
        internal static string DEFAULT_WELD_PRE_FIX {
            get {
                return ResourceManager.GetString("DEFAULT_WELD_PRE_FIX", resourceCulture);
            }
        }
        
        internal static string DirTableModFiles {
            get {
                return ResourceManager.GetString("DirTableModFiles", resourceCulture);
            }
        }
        
        internal static string DOUBLE {
            get {
                return ResourceManager.GetString("DOUBLE", resourceCulture);
            }
        }
        
        internal static string EdgeSelection_AppenToPreviousList {
            get {
                return ResourceManager.GetString("EdgeSelection_AppenToPreviousList", resourceCulture);
            }
        }
        
        internal static string EdgeSelection_DeleteAll {
            get {
                return ResourceManager.GetString("EdgeSelection_DeleteAll", resourceCulture);
            }
        }
        
        internal static string EdgeSelection_DeleteAllSteps {
            get {
                return ResourceManager.GetString("EdgeSelection_DeleteAllSteps", resourceCulture);
            }
        }
        
        internal static string EdgeSelection_MSG_EndEdge {
            get {
                return ResourceManager.GetString("EdgeSelection_MSG_EndEdge", resourceCulture);
            }
        }
        
        internal static string EdgeSelection_MSG_EndEdgeAll {
            get {
                return ResourceManager.GetString("EdgeSelection_MSG_EndEdgeAll", resourceCulture);
            }
        }
        
        internal static string EdgeSelection_MSG_Face {
            get {
                return ResourceManager.GetString("EdgeSelection_MSG_Face", resourceCulture);
            }
        }
        
        internal static string EdgeSelection_MSG_PreviousList {
            get {
                return ResourceManager.GetString("EdgeSelection_MSG_PreviousList", resourceCulture);
            }
        }
        
        internal static string EdgeSelection_MSG_StartEdge {
            get {
                return ResourceManager.GetString("EdgeSelection_MSG_StartEdge", resourceCulture);
            }
        }
        
        internal static string EdgeSelection_MSG_StartEdgeBound {
            get {
                return ResourceManager.GetString("EdgeSelection_MSG_StartEdgeBound", resourceCulture);
            }
        }
        
        internal static string EdgeSelection_Optional {
            get {
                return ResourceManager.GetString("EdgeSelection_Optional", resourceCulture);
            }
        }
        
        internal static string EdgeSelection_SelectEdge1 {
            get {
                return ResourceManager.GetString("EdgeSelection_SelectEdge1", resourceCulture);
            }
        }
        
        internal static string EdgeSelection_SelectEdge2 {
            get {
                return ResourceManager.GetString("EdgeSelection_SelectEdge2", resourceCulture);
            }
        }
        
        internal static string EdgeSelection_SelectFace {
            get {
                return ResourceManager.GetString("EdgeSelection_SelectFace", resourceCulture);
            }
        }
        
        internal static string EdgeSelection_SelectFaceLoop {
            get {
                return ResourceManager.GetString("EdgeSelection_SelectFaceLoop", resourceCulture);
            }
        }
        
        internal static string EdgeSelection_Step {
            get {
                return ResourceManager.GetString("EdgeSelection_Step", resourceCulture);
            }
        }
        
        internal static string ERROR_INVALID_LS_TABLE_FILE {
            get {
                return ResourceManager.GetString("ERROR_INVALID_LS_TABLE_FILE", resourceCulture);
            }
        }
        
        internal static string ErrorHeader_RenamePath {
            get {
                return ResourceManager.GetString("ErrorHeader_RenamePath", resourceCulture);
            }
        }
        
        internal static string ERRORMSG_MissingDataType {
            get {
                return ResourceManager.GetString("ERRORMSG_MissingDataType", resourceCulture);
            }
        }
        
        internal static string ERRORMSG_VCIsMissingDataOfType {
            get {
                return ResourceManager.GetString("ERRORMSG_VCIsMissingDataOfType", resourceCulture);
            }
        }
        
        internal static byte[] FILE_CALIBRATION_INSTRUCTION {
            get {
                object obj = ResourceManager.GetObject("FILE_CALIBRATION_INSTRUCTION", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] FILE_CALIBRATION_MODULE {
            get {
                object obj = ResourceManager.GetObject("FILE_CALIBRATION_MODULE", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static string FILECALIBNOTEXIST {
            get {
                return ResourceManager.GetString("FILECALIBNOTEXIST", resourceCulture);
            }
        }
        
        internal static string FILECOPYFAIL {
            get {
                return ResourceManager.GetString("FILECOPYFAIL", resourceCulture);
            }
        }
        
        internal static string FILECOPYPASS {
            get {
                return ResourceManager.GetString("FILECOPYPASS", resourceCulture);
            }
        }
        
        internal static string FileName_TableRuleXml {
            get {
                return ResourceManager.GetString("FileName_TableRuleXml", resourceCulture);
            }
        }
        
        internal static string FILENAME_TpsView_Calibration {
            get {
                return ResourceManager.GetString("FILENAME_TpsView_Calibration", resourceCulture);
            }
        }
        
        internal static string FILENAME_TpsView_Calibration_gtpu {
            get {
                return ResourceManager.GetString("FILENAME_TpsView_Calibration_gtpu", resourceCulture);
            }
        }
        
        internal static string FUNCTION_DISABLED {
            get {
                return ResourceManager.GetString("FUNCTION_DISABLED", resourceCulture);
            }
        }
        
        internal static string FUNCTION_ENABLED {
            get {
                return ResourceManager.GetString("FUNCTION_ENABLED", resourceCulture);
            }
        }
        
        internal static string GAP_SHOW_ALWAYS {
            get {
                return ResourceManager.GetString("GAP_SHOW_ALWAYS", resourceCulture);
            }
        }
        
        internal static string GAP_SHOW_NEVER {
            get {
                return ResourceManager.GetString("GAP_SHOW_NEVER", resourceCulture);
            }
        }
        
        internal static string GAP_SHOW_SAFE {
            get {
                return ResourceManager.GetString("GAP_SHOW_SAFE", resourceCulture);
            }
        }
        
        internal static string GAP_SHOW_SERVICE {
            get {
                return ResourceManager.GetString("GAP_SHOW_SERVICE", resourceCulture);
            }
        }
        
        internal static string GeneralPt {
            get {
                return ResourceManager.GetString("GeneralPt", resourceCulture);
            }
        }
        
        internal static string GROUP_CreateInTasks {
            get {
                return ResourceManager.GetString("GROUP_CreateInTasks", resourceCulture);
            }
        }
        
        internal static string GROUP_TaskList {
            get {
                return ResourceManager.GetString("GROUP_TaskList", resourceCulture);
            }
        }
        
        internal static string HELP_About {
            get {
                return ResourceManager.GetString("HELP_About", resourceCulture);
            }
        }
        
        internal static string HELP_LicenseValidUntil {
            get {
                return ResourceManager.GetString("HELP_LicenseValidUntil", resourceCulture);
            }
        }
        
        internal static string Help_NoLicensefound {
            get {
                return ResourceManager.GetString("Help_NoLicensefound", resourceCulture);
            }
        }
        
        internal static string Help_Software_Name {
            get {
                return ResourceManager.GetString("Help_Software_Name", resourceCulture);
            }
        }
        
        internal static string HELPFILENAME_CHM {
            get {
                return ResourceManager.GetString("HELPFILENAME_CHM", resourceCulture);
            }
        }
        
        internal static string INT {
            get {
                return ResourceManager.GetString("INT", resourceCulture);
            }
        }
        
        internal static string Label_ActionInstructionsAfter {
            get {
                return ResourceManager.GetString("Label_ActionInstructionsAfter", resourceCulture);
            }
        }
        
        internal static string Label_ActiveProcess {
            get {
                return ResourceManager.GetString("Label_ActiveProcess", resourceCulture);
            }
        }
        
        internal static string Label_AddApprDep {
            get {
                return ResourceManager.GetString("Label_AddApprDep", resourceCulture);
            }
        }
        
        internal static string Label_AddApproach {
            get {
                return ResourceManager.GetString("Label_AddApproach", resourceCulture);
            }
        }
        
        internal static string Label_AddDepart {
            get {
                return ResourceManager.GetString("Label_AddDepart", resourceCulture);
            }
        }
        
        internal static string Label_AdvPart {
            get {
                return ResourceManager.GetString("Label_AdvPart", resourceCulture);
            }
        }
        
        internal static string Label_AirAsInline {
            get {
                return ResourceManager.GetString("Label_AirAsInline", resourceCulture);
            }
        }
        
        internal static string Label_AppDepAsInline {
            get {
                return ResourceManager.GetString("Label_AppDepAsInline", resourceCulture);
            }
        }
        
        internal static string Label_ApproachOffset {
            get {
                return ResourceManager.GetString("Label_ApproachOffset", resourceCulture);
            }
        }
        
        internal static string Label_AutoDelayTime {
            get {
                return ResourceManager.GetString("Label_AutoDelayTime", resourceCulture);
            }
        }
        
        internal static string Label_AutoReplyUserMsg {
            get {
                return ResourceManager.GetString("Label_AutoReplyUserMsg", resourceCulture);
            }
        }
        
        internal static string Label_BaseRSProcessDefinitions {
            get {
                return ResourceManager.GetString("Label_BaseRSProcessDefinitions", resourceCulture);
            }
        }
        
        internal static string Label_BypassUserMsg {
            get {
                return ResourceManager.GetString("Label_BypassUserMsg", resourceCulture);
            }
        }
        
        internal static string Label_CircularSegment {
            get {
                return ResourceManager.GetString("Label_CircularSegment", resourceCulture);
            }
        }
        
        internal static string Label_CollisionSet {
            get {
                return ResourceManager.GetString("Label_CollisionSet", resourceCulture);
            }
        }
        
        internal static string Label_CollisionSetName {
            get {
                return ResourceManager.GetString("Label_CollisionSetName", resourceCulture);
            }
        }
        
        internal static string Label_ControllerData {
            get {
                return ResourceManager.GetString("Label_ControllerData", resourceCulture);
            }
        }
        
        internal static string Label_CreateCollisionSet {
            get {
                return ResourceManager.GetString("Label_CreateCollisionSet", resourceCulture);
            }
        }
        
        internal static string Label_CreateInstructions {
            get {
                return ResourceManager.GetString("Label_CreateInstructions", resourceCulture);
            }
        }
        
        internal static string Label_CreateNewProgramData {
            get {
                return ResourceManager.GetString("Label_CreateNewProgramData", resourceCulture);
            }
        }
        
        internal static string Label_CuttingTemplate {
            get {
                return ResourceManager.GetString("Label_CuttingTemplate", resourceCulture);
            }
        }
        
        internal static string Label_Deg {
            get {
                return ResourceManager.GetString("Label_Deg", resourceCulture);
            }
        }
        
        internal static string Label_DepartOffset {
            get {
                return ResourceManager.GetString("Label_DepartOffset", resourceCulture);
            }
        }
        
        internal static string Label_Description {
            get {
                return ResourceManager.GetString("Label_Description", resourceCulture);
            }
        }
        
        internal static string Label_EnableRCMode {
            get {
                return ResourceManager.GetString("Label_EnableRCMode", resourceCulture);
            }
        }
        
        internal static string Label_ExportedWithReferenceFrame {
            get {
                return ResourceManager.GetString("Label_ExportedWithReferenceFrame", resourceCulture);
            }
        }
        
        internal static string Label_Expression {
            get {
                return ResourceManager.GetString("Label_Expression", resourceCulture);
            }
        }
        
        internal static string Label_ExternalAxes {
            get {
                return ResourceManager.GetString("Label_ExternalAxes", resourceCulture);
            }
        }
        
        internal static string Label_FileName {
            get {
                return ResourceManager.GetString("Label_FileName", resourceCulture);
            }
        }
        
        internal static string Label_FineTune {
            get {
                return ResourceManager.GetString("Label_FineTune", resourceCulture);
            }
        }
        
        internal static string Label_ImageFile {
            get {
                return ResourceManager.GetString("Label_ImageFile", resourceCulture);
            }
        }
        
        internal static string Label_ImageSize {
            get {
                return ResourceManager.GetString("Label_ImageSize", resourceCulture);
            }
        }
        
        internal static string Label_ImportReferenceFrame {
            get {
                return ResourceManager.GetString("Label_ImportReferenceFrame", resourceCulture);
            }
        }
        
        internal static string Label_IncludedPaths {
            get {
                return ResourceManager.GetString("Label_IncludedPaths", resourceCulture);
            }
        }
        
        internal static string Label_IncludePartData {
            get {
                return ResourceManager.GetString("Label_IncludePartData", resourceCulture);
            }
        }
        
        internal static string Label_InlineRobJointTargets {
            get {
                return ResourceManager.GetString("Label_InlineRobJointTargets", resourceCulture);
            }
        }
        
        internal static string Label_InlineSetting {
            get {
                return ResourceManager.GetString("Label_InlineSetting", resourceCulture);
            }
        }
        
        internal static string Label_Instruction {
            get {
                return ResourceManager.GetString("Label_Instruction", resourceCulture);
            }
        }
        
        internal static string Label_InstructionTemplates {
            get {
                return ResourceManager.GetString("Label_InstructionTemplates", resourceCulture);
            }
        }
        
        internal static string Label_InstuctionArguments {
            get {
                return ResourceManager.GetString("Label_InstuctionArguments", resourceCulture);
            }
        }
        
        internal static string Label_KeepSyncAsInlineSetting {
            get {
                return ResourceManager.GetString("Label_KeepSyncAsInlineSetting", resourceCulture);
            }
        }
        
        internal static string Label_LaunchVirtArc {
            get {
                return ResourceManager.GetString("Label_LaunchVirtArc", resourceCulture);
            }
        }
        
        internal static string Label_MaxSegmentAngle {
            get {
                return ResourceManager.GetString("Label_MaxSegmentAngle", resourceCulture);
            }
        }
        
        internal static string Label_ModifyApproach {
            get {
                return ResourceManager.GetString("Label_ModifyApproach", resourceCulture);
            }
        }
        
        internal static string Label_ModifyDepart {
            get {
                return ResourceManager.GetString("Label_ModifyDepart", resourceCulture);
            }
        }
        
        internal static string Label_ModuleName {
            get {
                return ResourceManager.GetString("Label_ModuleName", resourceCulture);
            }
        }
        
        internal static string Label_MoveBy {
            get {
                return ResourceManager.GetString("Label_MoveBy", resourceCulture);
            }
        }
    }
}
