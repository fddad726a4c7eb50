namespace ProcessPac.Resources {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    internal partial class ppText {
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_CREATE_CIRC_SEGMENT {
            get {
                return ResourceManager.GetString("Tooltip_CREATE_CIRC_SEGMENT", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_Data {
            get {
                return ResourceManager.GetString("Tooltip_Data", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_Description {
            get {
                return ResourceManager.GetString("Tooltip_Description", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_EdgeList {
            get {
                return ResourceManager.GetString("ToolTip_EdgeList", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_EnableRCMode {
            get {
                return ResourceManager.GetString("Tooltip_EnableRCMode", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_ExportPath_Description {
            get {
                return ResourceManager.GetString("ToolTip_ExportPath_Description", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_ExportPath_IncludedPaths_I {
            get {
                return ResourceManager.GetString("ToolTip_ExportPath_IncludedPaths_I", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_ExportPath_IncludedPaths_II {
            get {
                return ResourceManager.GetString("ToolTip_ExportPath_IncludedPaths_II", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_ExportPath_RefCoordSys {
            get {
                return ResourceManager.GetString("ToolTip_ExportPath_RefCoordSys", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_ExportPath_SaveAsTemplate {
            get {
                return ResourceManager.GetString("ToolTip_ExportPath_SaveAsTemplate", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_Face_RemoveAll {
            get {
                return ResourceManager.GetString("Tooltip_Face_RemoveAll", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_Face_RemoveOne {
            get {
                return ResourceManager.GetString("Tooltip_Face_RemoveOne", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_FacetLengthTolerance {
            get {
                return ResourceManager.GetString("ToolTip_FacetLengthTolerance", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_FacetMaxAngle {
            get {
                return ResourceManager.GetString("ToolTip_FacetMaxAngle", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_FacetMaxLength {
            get {
                return ResourceManager.GetString("ToolTip_FacetMaxLength", resourceCulture);
            }
        }        

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_ImportPath_CreateNewProgramData {
            get {
                return ResourceManager.GetString("ToolTip_ImportPath_CreateNewProgramData", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_ImportPath_ImportReference {
            get {
                return ResourceManager.GetString("ToolTip_ImportPath_ImportReference", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_ImportPath_RestoreConfigSetting_I {
            get {
                return ResourceManager.GetString("ToolTip_ImportPath_RestoreConfigSetting_I", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_ImportPath_RestoreConfigSetting_II {
            get {
                return ResourceManager.GetString("ToolTip_ImportPath_RestoreConfigSetting_II", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_IncludePartData {
            get {
                return ResourceManager.GetString("Tooltip_IncludePartData", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_InlineRobJointTargets {
            get {
                return ResourceManager.GetString("Tooltip_InlineRobJointTargets", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_InlineSetting {
            get {
                return ResourceManager.GetString("Tooltip_InlineSetting", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_IsImageFile {
            get {
                return ResourceManager.GetString("Tooltip_IsImageFile", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_ItemText {
            get {
                return ResourceManager.GetString("Tooltip_ItemText", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_KeepSyncAsInlineSetting {
            get {
                return ResourceManager.GetString("Tooltip_KeepSyncAsInlineSetting", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_LaunchVirtArc {
            get {
                return ResourceManager.GetString("Tooltip_LaunchVirtArc", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_Modify {
            get {
                return ResourceManager.GetString("Tooltip_Modify", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_ModifyData {
            get {
                return ResourceManager.GetString("Tooltip_ModifyData", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_ModuleName {
            get {
                return ResourceManager.GetString("Tooltip_ModuleName", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_MoveToSpeedControl {
            get {
                return ResourceManager.GetString("Tooltip_MoveToSpeedControl", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_NAILED_UP {
            get {
                return ResourceManager.GetString("Tooltip_NAILED_UP", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_NewPathPartName {
            get {
                return ResourceManager.GetString("ToolTip_NewPathPartName", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_NoDataSelected {
            get {
                return ResourceManager.GetString("Tooltip_NoDataSelected", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_NotDeclaredInTheStation {
            get {
                return ResourceManager.GetString("Tooltip_NotDeclaredInTheStation", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_Offset {
            get {
                return ResourceManager.GetString("Tooltip_Offset", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OnlyAffectsDataDefinedAsProgramData {
            get {
                return ResourceManager.GetString("Tooltip_OnlyAffectsDataDefinedAsProgramData", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Angle_Step {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Angle_Step", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Angle_Step_Number {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Angle_Step_Number", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Axis5_Min_Angle {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Axis5_Min_Angle", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Check_Axis5_MinAngle {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Check_Axis5_MinAngle", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Check_Axis5_Sign_To_JointMoves {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Check_Axis5_Sign_To_JointMoves", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Copy_Ori_From_Selected {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Copy_Ori_From_Selected", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Copy_X_From_Selected {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Copy_X_From_Selected", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Interpolate_ExternalAxes {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Interpolate_ExternalAxes", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Interpolate_RobotWrist {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Interpolate_RobotWrist", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Interpolate_Targets {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Interpolate_Targets", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Interpolate_Targets_Object {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Interpolate_Targets_Object", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Interpolate_Targets_RCS_AllAxes {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Interpolate_Targets_RCS_AllAxes", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Interpolate_Targets_RCS_ZFixed {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Interpolate_Targets_RCS_ZFixed", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Interpolate_Targets_World {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Interpolate_Targets_World", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Minimize_Axes_Move {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Minimize_Axes_Move", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_OptimizeTargets_Pivot_ToolX {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_OptimizeTargets_Pivot_ToolX", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Pivot_ToolX_Align {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Pivot_ToolX_Align", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Pivot_ToolX_AngleMax {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Pivot_ToolX_AngleMax", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Pivot_ToolX_AngleMin {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Pivot_ToolX_AngleMin", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Set_Axis2_To_Zero {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Set_Axis2_To_Zero", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Spin_X_To_RobotBase {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Spin_X_To_RobotBase", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OptimizeTargets_Weight_Axes {
            get {
                return ResourceManager.GetString("Tooltip_OptimizeTargets_Weight_Axes", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_OutputDecimalNumber {
            get {
                return ResourceManager.GetString("Tooltip_OutputDecimalNumber", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_PartName {
            get {
                return ResourceManager.GetString("Tooltip_PartName", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_PartUrl {
            get {
                return ResourceManager.GetString("Tooltip_PartUrl", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_Path_LoopSelect {
            get {
                return ResourceManager.GetString("Tooltip_Path_LoopSelect", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_Path_RemoveAllEdges {
            get {
                return ResourceManager.GetString("Tooltip_Path_RemoveAllEdges", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_Path_RemoveLastEdge {
            get {
                return ResourceManager.GetString("Tooltip_Path_RemoveLastEdge", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_Path_ReversePath {
            get {
                return ResourceManager.GetString("Tooltip_Path_ReversePath", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_Path_SetEndPointInfo {
            get {
                return ResourceManager.GetString("Tooltip_Path_SetEndPointInfo", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_Path_SkipGap {
            get {
                return ResourceManager.GetString("Tooltip_Path_SkipGap", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_Path_TangentSelect {
            get {
                return ResourceManager.GetString("Tooltip_Path_TangentSelect", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_PathAfter {
            get {
                return ResourceManager.GetString("Tooltip_PathAfter", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_PathAngle {
            get {
                return ResourceManager.GetString("Tooltip_PathAngle", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_PathBaseNormal {
            get {
                return ResourceManager.GetString("ToolTip_PathBaseNormal", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_PathBefore {
            get {
                return ResourceManager.GetString("Tooltip_PathBefore", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_PathImportTool_I {
            get {
                return ResourceManager.GetString("ToolTip_PathImportTool_I", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_PathImportTool_II {
            get {
                return ResourceManager.GetString("ToolTip_PathImportTool_II", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_PathImportWorkObject_I {
            get {
                return ResourceManager.GetString("ToolTip_PathImportWorkObject_I", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_PathImportWorkObject_II {
            get {
                return ResourceManager.GetString("ToolTip_PathImportWorkObject_II", resourceCulture);
            }
        }        
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_PathReverse {
            get {
                return ResourceManager.GetString("ToolTip_PathReverse", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_PlcCode {
            get {
                return ResourceManager.GetString("Tooltip_PlcCode", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_PreviousConfig {
            get {
                return ResourceManager.GetString("Tooltip_PreviousConfig", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_ProcessAsInline {
            get {
                return ResourceManager.GetString("Tooltip_ProcessAsInline", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_ProcessName {
            get {
                return ResourceManager.GetString("Tooltip_ProcessName", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_ProcessParametersNOTEnabled {
            get {
                return ResourceManager.GetString("Tooltip_ProcessParametersNOTEnabled", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_Range {
            get {
                return ResourceManager.GetString("Tooltip_Range", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_SearchAsInline {
            get {
                return ResourceManager.GetString("Tooltip_SearchAsInline", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_SearchForTheBasePlateAutomatically {
            get {
                return ResourceManager.GetString("Tooltip_SearchForTheBasePlateAutomatically", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_SelectImageFile {
            get {
                return ResourceManager.GetString("Tooltip_SelectImageFile", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_SelectObjectName {
            get {
                return ResourceManager.GetString("Tooltip_SelectObjectName", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_SetProperties {
            get {
                return ResourceManager.GetString("Tooltip_SetProperties", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_ShowUserMsg {
            get {
                return ResourceManager.GetString("Tooltip_ShowUserMsg", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_SideSeamToSearchForBasePlate {
            get {
                return ResourceManager.GetString("Tooltip_SideSeamToSearchForBasePlate", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_SLIDER_ANGLE_X {
            get {
                return ResourceManager.GetString("Tooltip_SLIDER_ANGLE_X", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_SLIDER_ANGLE_Y {
            get {
                return ResourceManager.GetString("Tooltip_SLIDER_ANGLE_Y", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_SLIDER_ANGLE_Z {
            get {
                return ResourceManager.GetString("Tooltip_SLIDER_ANGLE_Z", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_SLIDER_SEARCH_CLEAR_DIST {
            get {
                return ResourceManager.GetString("Tooltip_SLIDER_SEARCH_CLEAR_DIST", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_Solutions {
            get {
                return ResourceManager.GetString("Tooltip_Solutions", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_StationData {
            get {
                return ResourceManager.GetString("Tooltip_StationData", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_StickOut {
            get {
                return ResourceManager.GetString("Tooltip_StickOut", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_StringMaxLength {
            get {
                return ResourceManager.GetString("Tooltip_StringMaxLength", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_SyncAsInlineData {
            get {
                return ResourceManager.GetString("Tooltip_SyncAsInlineData", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_SyncToCalibrationDataModule {
            get {
                return ResourceManager.GetString("Tooltip_SyncToCalibrationDataModule", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_SyncToModule {
            get {
                return ResourceManager.GetString("Tooltip_SyncToModule", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_SyncToProcessDataModule {
            get {
                return ResourceManager.GetString("Tooltip_SyncToProcessDataModule", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_SyncToProgramModule {
            get {
                return ResourceManager.GetString("Tooltip_SyncToProgramModule", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_SyncToStation {
            get {
                return ResourceManager.GetString("Tooltip_SyncToStation", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_Tool1 {
            get {
                return ResourceManager.GetString("Tooltip_Tool1", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_Tool2 {
            get {
                return ResourceManager.GetString("Tooltip_Tool2", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_Tool3 {
            get {
                return ResourceManager.GetString("Tooltip_Tool3", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_ToolAngle {
            get {
                return ResourceManager.GetString("Tooltip_ToolAngle", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_TypeString {
            get {
                return ResourceManager.GetString("Tooltip_TypeString", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_UpdateStnData {
            get {
                return ResourceManager.GetString("Tooltip_UpdateStnData", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_UpdateSyncRefOnly {
            get {
                return ResourceManager.GetString("Tooltip_UpdateSyncRefOnly", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_UpdateVCData {
            get {
                return ResourceManager.GetString("Tooltip_UpdateVCData", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_UseProcessParameters {
            get {
                return ResourceManager.GetString("Tooltip_UseProcessParameters", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolTip_UseTargetSettings {
            get {
                return ResourceManager.GetString("ToolTip_UseTargetSettings", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_ValidOnStations {
            get {
                return ResourceManager.GetString("Tooltip_ValidOnStations", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_VariableType {
            get {
                return ResourceManager.GetString("Tooltip_VariableType", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_VcInRcMod {
            get {
                return ResourceManager.GetString("Tooltip_VcInRcMod", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_VirtualArcTemplateName {
            get {
                return ResourceManager.GetString("Tooltip_VirtualArcTemplateName", resourceCulture);
            }
        }     
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_Wrist1 {
            get {
                return ResourceManager.GetString("Tooltip_Wrist1", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Tooltip_Wrist2 {
            get {
                return ResourceManager.GetString("Tooltip_Wrist2", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_ConvertToProcess {
            get {
                return ResourceManager.GetString("ToolWindow_ConvertToProcess", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_CreateAbsInstruction {
            get {
                return ResourceManager.GetString("ToolWindow_CreateAbsInstruction", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_CreateActionInstruction {
            get {
                return ResourceManager.GetString("ToolWindow_CreateActionInstruction", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_CreateAirInstruction {
            get {
                return ResourceManager.GetString("ToolWindow_CreateAirInstruction", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_CreateCut {
            get {
                return ResourceManager.GetString("ToolWindow_CreateCut", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_CreateCutting {
            get {
                return ResourceManager.GetString("ToolWindow_CreateCutting", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_CreateMultiMoveSection {
            get {
                return ResourceManager.GetString("ToolWindow_CreateMultiMoveSection", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_CreateProcCall {
            get {
                return ResourceManager.GetString("ToolWindow_CreateProcCall", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_CreateSearch {
            get {
                return ResourceManager.GetString("ToolWindow_CreateSearch", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_CreateWeld {
            get {
                return ResourceManager.GetString("ToolWindow_CreateWeld", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_CreateWeldInstruction {
            get {
                return ResourceManager.GetString("ToolWindow_CreateWeldInstruction", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_EditAxesValues {
            get {
                return ResourceManager.GetString("ToolWindow_EditAxesValues", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_EditInst {
            get {
                return ResourceManager.GetString("ToolWindow_EditInst", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_EditTarget {
            get {
                return ResourceManager.GetString("ToolWindow_EditTarget", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_ImportPathSection {
            get {
                return ResourceManager.GetString("ToolWindow_ImportPathSection", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_ModifyExtAxes {
            get {
                return ResourceManager.GetString("ToolWindow_ModifyExtAxes", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_ModifyOffset {
            get {
                return ResourceManager.GetString("ToolWindow_ModifyOffset", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_ModifyRcsPos {
            get {
                return ResourceManager.GetString("ToolWindow_ModifyRcsPos", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_ModifyRcsRot {
            get {
                return ResourceManager.GetString("ToolWindow_ModifyRcsRot", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_ModifyStickOut {
            get {
                return ResourceManager.GetString("ToolWindow_ModifyStickOut", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_SetConfiguration {
            get {
                return ResourceManager.GetString("ToolWindow_SetConfiguration", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string ToolWindow_ShowItemInfo {
            get {
                return ResourceManager.GetString("ToolWindow_ShowItemInfo", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TOPMENU_ABOUT_ARCWELD {
            get {
                return ResourceManager.GetString("TOPMENU_ABOUT_ARCWELD", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TOPMENU_ARCWELD_APPNAME {
            get {
                return ResourceManager.GetString("TOPMENU_ARCWELD_APPNAME", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TOPMENU_ARCWELD_HELP {
            get {
                return ResourceManager.GetString("TOPMENU_ARCWELD_HELP", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TreeNode_SimulationLog_Collisions {
            get {
                return ResourceManager.GetString("TreeNode_SimulationLog_Collisions", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TreeNode_SimulationLog_Events {
            get {
                return ResourceManager.GetString("TreeNode_SimulationLog_Events", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TreeNode_SimulationLog_ExtAxes_Motion {
            get {
                return ResourceManager.GetString("TreeNode_SimulationLog_ExtAxes_Motion", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TreeNode_SimulationLog_Robot_Motion {
            get {
                return ResourceManager.GetString("TreeNode_SimulationLog_Robot_Motion", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_CALIB_INPUTPICNAME {
            get {
                return ResourceManager.GetString("TXT_CALIB_INPUTPICNAME", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_CALIB_NEW {
            get {
                return ResourceManager.GetString("TXT_CALIB_NEW", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_CALIB_PREVIEW {
            get {
                return ResourceManager.GetString("TXT_CALIB_PREVIEW", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_CALIB_SELECTPART {
            get {
                return ResourceManager.GetString("TXT_CALIB_SELECTPART", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_CALIB_SELECTWOBJ {
            get {
                return ResourceManager.GetString("TXT_CALIB_SELECTWOBJ", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_CALIB_TITLE {
            get {
                return ResourceManager.GetString("TXT_CALIB_TITLE", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_COMMON_GOOD {
            get {
                return ResourceManager.GetString("TXT_COMMON_GOOD", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_COMMON_GROUP {
            get {
                return ResourceManager.GetString("TXT_COMMON_GROUP", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_COMMON_INST {
            get {
                return ResourceManager.GetString("TXT_COMMON_INST", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_COMMON_INVALIDTABLE {
            get {
                return ResourceManager.GetString("TXT_COMMON_INVALIDTABLE", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_COMMON_OUTOFRANGE {
            get {
                return ResourceManager.GetString("TXT_COMMON_OUTOFRANGE", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_COMMON_PATH {
            get {
                return ResourceManager.GetString("TXT_COMMON_PATH", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_COMMON_PROGRAM {
            get {
                return ResourceManager.GetString("TXT_COMMON_PROGRAM", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_COMMON_STATUS {
            get {
                return ResourceManager.GetString("TXT_COMMON_STATUS", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_COMMON_TASK {
            get {
                return ResourceManager.GetString("TXT_COMMON_TASK", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_COMMON_TOPT {
            get {
                return ResourceManager.GetString("TXT_COMMON_TOPT", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_CuttingTable_CutPower {
            get {
                return ResourceManager.GetString("TXT_CuttingTable_CutPower", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_CuttingTable_FocalLength {
            get {
                return ResourceManager.GetString("TXT_CuttingTable_FocalLength", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_CuttingTable_FocalPoint {
            get {
                return ResourceManager.GetString("TXT_CuttingTable_FocalPoint", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_CuttingTable_LaserType {
            get {
                return ResourceManager.GetString("TXT_CuttingTable_LaserType", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_CuttingTable_Material {
            get {
                return ResourceManager.GetString("TXT_CuttingTable_Material", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_CuttingTable_Name {
            get {
                return ResourceManager.GetString("TXT_CuttingTable_Name", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_CuttingTable_Nozzle {
            get {
                return ResourceManager.GetString("TXT_CuttingTable_Nozzle", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_CuttingTable_Thickness {
            get {
                return ResourceManager.GetString("TXT_CuttingTable_Thickness", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_FirstPtOnXAxis {
            get {
                return ResourceManager.GetString("TXT_FirstPtOnXAxis", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_InternalUse {
            get {
                return ResourceManager.GetString("TXT_InternalUse", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_PtOnYAxis {
            get {
                return ResourceManager.GetString("TXT_PtOnYAxis", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_RULE_LARGE_SHAPE {
            get {
                return ResourceManager.GetString("TXT_RULE_LARGE_SHAPE", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_RULE_SHAPE_TYPE {
            get {
                return ResourceManager.GetString("TXT_RULE_SHAPE_TYPE", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_RULE_SMALL_SHAPE {
            get {
                return ResourceManager.GetString("TXT_RULE_SMALL_SHAPE", resourceCulture);
            }
        }
     
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_SecondPtOnXAxis {
            get {
                return ResourceManager.GetString("TXT_SecondPtOnXAxis", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_TABLE_ACTIVE {
            get {
                return ResourceManager.GetString("TXT_TABLE_ACTIVE", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_TABLE_STATUS {
            get {
                return ResourceManager.GetString("TXT_TABLE_STATUS", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string TXT_TABLEEDITOR_TABLEHEAD {
            get {
                return ResourceManager.GetString("TXT_TABLEEDITOR_TABLEHEAD", resourceCulture);
            }
        }
    }
}
