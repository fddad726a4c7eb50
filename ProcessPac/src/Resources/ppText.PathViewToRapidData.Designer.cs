namespace ProcessPac.Resources {
    /// <summary>
    ///   日本語 の複数の文字列をローカライズするためなどに使用する、厳密に型指定されたリソース クラス。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    internal partial class ppText {

        /// <summary>
        ///   パスの作成（関節種／リニア移動）に失敗しました。
        /// </summary>
        internal static string PathView_Convert_Linear_To_Joint {
            get {
                return ResourceManager.GetString("PathView_Convert_Linear_To_Joint", resourceCulture);
            }
        }

        /// <summary>
        ///   パスの作成（Via 位置）に失敗しました。
        /// </summary>
        internal static string PathView_Convert_To_Via {
            get {
                return ResourceManager.GetString("PathView_Convert_To_Via", resourceCulture);
            }
        }

        /// <summary>
        ///   パスの作成（溶接移動をノンリトラクト移動に変換）に失敗しました。
        /// </summary>
        internal static string PathView_Convert_Weld_To_Air {
            get {
                return ResourceManager.GetString("PathView_Convert_Weld_To_Air", resourceCulture);
            }
        }

        /// <summary>
        ///   パスの作成に失敗しました。
        /// </summary>
        internal static string PathView_Create {
            get {
                return ResourceManager.GetString("PathView_Create", resourceCulture);
            }
        }

        /// <summary>
        ///   パス素材デバイスの AbsJointTarget に変更を加え、SyncToRapid アトリビュートを true にしてください。
        /// </summary>
        internal static string PathView_Create_AbsJoint_Instruction {
            get {
                return ResourceManager.GetString("PathView_Create_AbsJoint_Instruction", resourceCulture);
            }
        }

        /// <summary>
        ///   パス素材デバイスの Program に Accept または Cancel を実行してください。
        /// </summary>
        internal static string PathView_Create_Action_Instruction {
            get {
                return ResourceManager.GetString("PathView_Create_Action_Instruction", resourceCulture);
            }
        }

        /// <summary>
        ///   移動命令を作成するにはリトラクト処理後に行ってください。
        /// </summary>
        internal static string PathView_Create_Air_Instruction {
            get {
                return ResourceManager.GetString("PathView_Create_Air_Instruction", resourceCulture);
            }
        }

        /// <summary>
        ///   アプローチ命令を作成するにはエアカット処理後に行ってください。
        /// </summary>
        internal static string PathView_Create_Approach_Instruction {
            get {
                return ResourceManager.GetString("PathView_Create_Approach_Instruction", resourceCulture);
            }
        }

        /// <summary>
        ///   切断処理時間の計算に失敗しました。
        /// </summary>
        internal static string PathView_Create_Cut {
            get {
                return ResourceManager.GetString("PathView_Create_Cut", resourceCulture);
            }
        }

        /// <summary>
        ///   パス素材デバイスの Program に Accept または Cancel を実行してください。
        /// </summary>
        internal static string PathView_Create_Cut_Instruction {
            get {
                return ResourceManager.GetString("PathView_Create_Cut_Instruction", resourceCulture);
            }
        }

        /// <summary>
        ///   パス素材デバイスの Cut2DShape のパラメータに変更を加え、Accep または Cancel を実行してください。
        /// </summary>
        internal static string PathView_Create_Cut2DShape_Instruction {
            get {
                return ResourceManager.GetString("PathView_Create_Cut2DShape_Instruction", resourceCulture);
            }
        }

        /// <summary>
        ///   パス素材デバイスの CutHexagon のパラメータに変更を加え、Accep または Cancel を実行してください。
        /// </summary>
        internal static string PathView_Create_CutHexagon_Instruction {
            get {
                return ResourceManager.GetString("PathView_Create_CutHexagon_Instruction", resourceCulture);
            }
        }

        /// <summary>
        ///   パス素材デバイスの CutHole のパラメータに変更を加え、Accep または Cancel を実行してください。
        /// </summary>
        internal static string PathView_Create_CutHole_Instruction {
            get {
                return ResourceManager.GetString("PathView_Create_CutHole_Instruction", resourceCulture);
            }
        }

        /// <summary>
        ///   パス素材デバイスの CutRectangle のパラメータに変更を加え、Accep または Cancel を実行してください。
        /// </summary>
        internal static string PathView_Create_CutRectangle_Instruction {
            get {
                return ResourceManager.GetString("PathView_Create_CutRectangle_Instruction", resourceCulture);
            }
        }

        /// <summary>
        ///   パス素材デバイスの CutSlot のパラメータに変更を加え、Accep または Cancel を実行してください。
        /// </summary>
        internal static string PathView_Create_CutSlot_Instruction {
            get {
                return ResourceManager.GetString("PathView_Create_CutSlot_Instruction", resourceCulture);
            }
        }

        /// <summary>
        ///   切断処理の作成に失敗しました。
        /// </summary>
        internal static string PathView_Create_Cutting {
            get {
                return ResourceManager.GetString("PathView_Create_Cutting", resourceCulture);
            }
        }

        /// <summary>
        ///   パス素材デバイスの Program に Accept または Cancel を実行してください。
        /// </summary>
        internal static string PathView_Create_Cutting_Instruction {
            get {
                return ResourceManager.GetString("PathView_Create_Cutting_Instruction", resourceCulture);
            }
        }

        /// <summary>
        ///   パス素材デバイスの CutWristHole のパラメータに変更を加え、Accep または Cancel を実行してください。
        /// </summary>
        internal static string PathView_Create_CutWristHole_Instruction {
            get {
                return ResourceManager.GetString("PathView_Create_CutWristHole_Instruction", resourceCulture);
            }
        }

        /// <summary>
        ///   パス素材デバイスの Program に Accept または Cancel を実行してください。
        /// </summary>
        internal static string PathView_Create_Depart_Instruction {
            get {
                return ResourceManager.GetString("PathView_Create_Depart_Instruction", resourceCulture);
            }
        }

        /// <summary>
        ///   マルチムーブの作成に失敗しました。
        /// </summary>
        internal static string PathView_Create_MultiMove {
            get {
                return ResourceManager.GetString("PathView_Create_MultiMove", resourceCulture);
            }
        }

        /// <summary>
        ///   プロシージャ呼出を作成するにはデータを入力後に行ってください。
        /// </summary>
        internal static string PathView_Create_Procedure_Call {
            get {
                return ResourceManager.GetString("PathView_Create_Procedure_Call", resourceCulture);
            }
        }

        /// <summary>
        ///   パス素材デバイスの Program に Accept または Cancel を実行してください。
        /// </summary>
        internal static string PathView_Create_Search_Instruction {
            get {
                return ResourceManager.GetString("PathView_Create_Search_Instruction", resourceCulture);
            }
        }

        /// <summary>
        ///    作成した移動命令は現在選択している行の後ろに挿入されます。
        /// プロシージャ呼出は最終行に挿入されます。
        /// </summary>
        internal static string PathView_Create_ToolTip {
            get {
                return ResourceManager.GetString("PathView_Create_ToolTip", resourceCulture);
            }
        }

        /// <summary>
        ///   溶接処理時間の計算に失敗しました。
        /// </summary>
        internal static string PathView_Create_Weld {
            get {
                return ResourceManager.GetString("PathView_Create_Weld", resourceCulture);
            }
        }

        /// <summary>
        ///   パス素材デバイスの Program に Accept または Cancel を実行してください。
        /// </summary>
        internal static string PathView_Create_Weld_Instruction {
            get {
                return ResourceManager.GetString("PathView_Create_Weld_Instruction", resourceCulture);
            }
        }

        /// <summary>
        ///   削除
        /// </summary>
        internal static string PathView_Delete_Item {
            get {
                return ResourceManager.GetString("PathView_Delete_Item", resourceCulture);
            }
        }

        /// <summary>
        ///   編集
        /// </summary>
        internal static string PathView_Edit {
            get {
                return ResourceManager.GetString("PathView_Edit", resourceCulture);
            }
        }

        /// <summary>
        ///   アプローチ距離
        /// </summary>
        internal static string PathView_Edit_Approach_Distance {
            get {
                return ResourceManager.GetString("PathView_Edit_Approach_Distance", resourceCulture);
            }
        }

        /// <summary>
        ///   コンフィグレーションデータ
        /// </summary>
        internal static string PathView_Edit_Config {
            get {
                return ResourceManager.GetString("PathView_Edit_Config", resourceCulture);
            }
        }

        /// <summary>
        ///   チェック
        /// </summary>
        internal static string PathView_Edit_Config_Check {
            get {
                return ResourceManager.GetString("PathView_Edit_Config_Check", resourceCulture);
            }
        }

        /// <summary>
        ///   セット
        /// </summary>
        internal static string PathView_Edit_Config_Set {
            get {
                return ResourceManager.GetString("PathView_Edit_Config_Set", resourceCulture);
            }
        }

        /// <summary>
        ///   ロボットのコンフィグレーションデータを変更します。
        /// </summary>
        internal static string PathView_Edit_Config_ToolTip {
            get {
                return ResourceManager.GetString("PathView_Edit_Config_ToolTip", resourceCulture);
            }
        }

        /// <summary>
        ///   デパート距離
        /// </summary>
        internal static string PathView_Edit_Depart_Distance {
            get {
                return ResourceManager.GetString("PathView_Edit_Depart_Distance", resourceCulture);
            }
        }

        /// <summary>
        ///   外部軸
        /// </summary>
        internal static string PathView_Edit_ExternalAxes {
            get {
                return ResourceManager.GetString("PathView_Edit_ExternalAxes", resourceCulture);
            }
        }

        /// <summary>
        ///   命令
        /// </summary>
        internal static string PathView_Edit_Instruction {
            get {
                return ResourceManager.GetString("PathView_Edit_Instruction", resourceCulture);
            }
        }

        /// <summary>
        ///   関節種目標位置
        /// </summary>
        internal static string PathView_Edit_JointTarget {
            get {
                return ResourceManager.GetString("PathView_Edit_JointTarget", resourceCulture);
            }
        }

        /// <summary>
        ///   ターゲットオフセット
        /// </summary>
        internal static string PathView_Edit_Offset {
            get {
                return ResourceManager.GetString("PathView_Edit_Offset", resourceCulture);
            }
        }

        /// <summary>
        ///   ロボットコントローラ座標値
        /// </summary>
        internal static string PathView_Edit_RCS_Pos {
            get {
                return ResourceManager.GetString("PathView_Edit_RCS_Pos", resourceCulture);
            }
        }

        /// <summary>
        ///   ロボットコントローラ回転行列値
        /// </summary>
        internal static string PathView_Edit_RCS_Rot {
            get {
                return ResourceManager.GetString("PathView_Edit_RCS_Rot", resourceCulture);
            }
        }

        /// <summary>
        ///   参照ベクトル
        /// </summary>
        internal static string PathView_Edit_RefVect {
            get {
                return ResourceManager.GetString("PathView_Edit_RefVect", resourceCulture);
            }
        }

        /// <summary>
        ///   選択命令
        /// </summary>
        internal static string PathView_Edit_SelectedInstructions {
            get {
                return ResourceManager.GetString("PathView_Edit_SelectedInstructions", resourceCulture);
            }
        }

        /// <summary>
        ///   選択ターゲット
        /// </summary>
        internal static string PathView_Edit_SelectedTargets {
            get {
                return ResourceManager.GetString("PathView_Edit_SelectedTargets", resourceCulture);
            }
        }

        /// <summary>
        ///   ワイヤ突出し長さ
        /// </summary>
        internal static string PathView_Edit_StickOut {
            get {
                return ResourceManager.GetString("PathView_Edit_StickOut", resourceCulture);
            }
        }

        /// <summary>
        ///   ターゲット値
        /// </summary>
        internal static string PathView_Edit_Target {
            get {
                return ResourceManager.GetString("PathView_Edit_Target", resourceCulture);
            }
        }

        /// <summary>
        ///   移動命令を選択した場合
        /// 選択命令のターゲットを変更します。
        /// 移動命令以外を選択した場合
        ///  オフセットを変更します。
        /// 
        ///  外部軸は制御外部軸を変更します。
        ///  制御外部軸が変更されると該当行以降の命令は編集できなくなります。
        ///  パスを反映する場合に再度制御外部軸を有効にしてください。
        /// </summary>
        internal static string PathView_Edit_Tooltip {
            get {
                return ResourceManager.GetString("PathView_Edit_Tooltip", resourceCulture);
            }
        }

        /// <summary>
        ///   パス情報のエクスポートに失敗しました。
        /// </summary>
        internal static string PathView_Export_PathSection {
            get {
                return ResourceManager.GetString("PathView_Export_PathSection", resourceCulture);
            }
        }

        /// <summary>
        ///   パス情報のインポートに失敗しました。
        /// </summary>
        internal static string PathView_Import_PathSection {
            get {
                return ResourceManager.GetString("PathView_Import_PathSection", resourceCulture);
            }
        }

        /// <summary>
        ///   外部軸の指定値が有効範囲を超えています。
        /// </summary>
        internal static string PathView_Interpolate_ExternalAxes {
            get {
                return ResourceManager.GetString("PathView_Interpolate_ExternalAxes", resourceCulture);
            }
        }

        /// <summary>
        ///   ジャンプ
        /// </summary>
        internal static string PathView_Menu_JumpTo {
            get {
                return ResourceManager.GetString("PathView_Menu_JumpTo", resourceCulture);
            }
        }

        /// <summary>
        ///   ムーブ
        /// </summary>
        internal static string PathView_Menu_MoveTo {
            get {
                return ResourceManager.GetString("PathView_Menu_MoveTo", resourceCulture);
            }
        }

        /// <summary>
        ///   選択のターゲットの最適化に失敗しました。
        /// 選択命令に移動命令のターゲットが含まれているか、確認してください。
        /// </summary>
        internal static string PathView_Optimize_SelectedTargets {
            get {
                return ResourceManager.GetString("PathView_Optimize_SelectedTargets", resourceCulture);
            }
        }

        /// <summary>
        ///   マルチムーブの再配置に失敗しました。
        /// </summary>
        internal static string PathView_Resequence_MultiMove {
            get {
                return ResourceManager.GetString("PathView_Resequence_MultiMove", resourceCulture);
            }
        }

        /// <summary>
        ///   命令選択処理に失敗しました。
        /// </summary>
        internal static string PathView_Select_Instructions {
            get {
                return ResourceManager.GetString("PathView_Select_Instructions", resourceCulture);
            }
        }

        /// <summary>
        ///   RCS ターゲットを UCS ターゲットに設定
        /// </summary>
        internal static string PathView_Set_RCS_As_UCS {
            get {
                return ResourceManager.GetString("PathView_Set_RCS_As_UCS", resourceCulture);
            }
        }

        /// <summary>
        ///   形状
        /// </summary>
        internal static string PathView_Shapes {
            get {
                return ResourceManager.GetString("PathView_Shapes", resourceCulture);
            }
        }

        /// <summary>
        ///   プロパティを変更します。
        /// １行だけ選択してください。
        /// </summary>
        internal static string PathView_Shapes_ToolTip {
            get {
                return ResourceManager.GetString("PathView_Shapes_ToolTip", resourceCulture);
            }
        }

        /// <summary>
        ///   情報
        /// </summary>
        internal static string PathView_Show_ItemInfo {
            get {
                return ResourceManager.GetString("PathView_Show_ItemInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   マルチムーブ制御
        /// </summary>
        internal static string PathView_Show_MultiMove {
            get {
                return ResourceManager.GetString("PathView_Show_MultiMove", resourceCulture);
            }
        }

        /// <summary>
        ///   シミュレーションの詳細設定
        /// </summary>
        internal static string PathView_Simulation_Setting {
            get {
                return ResourceManager.GetString("PathView_Simulation_Setting", resourceCulture);
            }
        }

        /// <summary>
        ///   実行ビュー、要因解析ログ表示のオンオフ設定を行います。
        /// </summary>
        internal static string PathView_Simulation_Setting_ToolTip {
            get {
                return ResourceManager.GetString("PathView_Simulation_Setting_ToolTip", resourceCulture);
            }
        }

        /// <summary>
        ///   ビュー切替を自動で行う
        /// </summary>
        internal static string PathView_Simulation_Setting_Use_AutoJumpTo {
            get {
                return ResourceManager.GetString("PathView_Simulation_Setting_Use_AutoJumpTo", resourceCulture);
            }
        }

        /// <summary>
        ///   要因解析ログを表示
        /// </summary>
        internal static string PathView_Simulation_Setting_Use_Log {
            get {
                return ResourceManager.GetString("PathView_Simulation_Setting_Use_Log", resourceCulture);
            }
        }

        /// <summary>
        ///   実行ビューを使用
        /// </summary>
        internal static string PathView_Simulation_Setting_Use_Viewer {
            get {
                return ResourceManager.GetString("PathView_Simulation_Setting_Use_Viewer", resourceCulture);
            }
        }

        /// <summary>
        ///   実行ビュー
        ///  シミュレーションウィンドウの表示中心を変更します。
        /// </summary>
        internal static string PathView_Toolbar_SetViewCenter {
            get {
                return ResourceManager.GetString("PathView_Toolbar_SetViewCenter", resourceCulture);
            }
        }

        /// <summary>
        ///   ビューの中心を変更します。
        /// </summary>
        internal static string PathView_Toolbar_SetViewCenter_Help {
            get {
                return ResourceManager.GetString("PathView_Toolbar_SetViewCenter_Help", resourceCulture);
            }
        }

        /// <summary>
        ///   メーカー名
        /// </summary>
        internal static string PowerSource_Manufacturer {
            get {
                return ResourceManager.GetString("PowerSource_Manufacturer", resourceCulture);
            }
        }

        /// <summary>
        ///   電源名
        /// </summary>
        internal static string PowerSource_Name {
            get {
                return ResourceManager.GetString("PowerSource_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   生産システムをロードしました。
        /// </summary>
        internal static string PP_LOAD_SUCCEED {
            get {
                return ResourceManager.GetString("PP_LOAD_SUCCEED", resourceCulture);
            }
        }

        /// <summary>
        ///   プロセス座標
        /// </summary>
        internal static string PREFIX_CALIBRATION_POINT {
            get {
                return ResourceManager.GetString("PREFIX_CALIBRATION_POINT", resourceCulture);
            }
        }

        /// <summary>
        ///   説明
        /// </summary>
        internal static string ProcessTemplateCopy_Description {
            get {
                return ResourceManager.GetString("ProcessTemplateCopy_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   プロセス名
        /// </summary>
        internal static string ProcessTemplateCopy_ProcessName {
            get {
                return ResourceManager.GetString("ProcessTemplateCopy_ProcessName", resourceCulture);
            }
        }

        /// <summary>
        ///   PROGRAM_MODULE
        /// </summary>
        internal static string PROGRAM_MODULE {
            get {
                return ResourceManager.GetString("PROGRAM_MODULE", resourceCulture);
            }
        }

        /// <summary>
        ///   実行
        /// </summary>
        internal static string PTH_MENU_EXECUTE_PATH {
            get {
                return ResourceManager.GetString("PTH_MENU_EXECUTE_PATH", resourceCulture);
            }
        }

        /// <summary>
        ///   パート情報のエクスポート
        /// </summary>
        internal static string PTH_MENU_EXPORT_PART {
            get {
                return ResourceManager.GetString("PTH_MENU_EXPORT_PART", resourceCulture);
            }
        }

        /// <summary>
        ///   パート情報
        /// </summary>
        internal static string PTH_MENU_EXPORT_PART_PATH {
            get {
                return ResourceManager.GetString("PTH_MENU_EXPORT_PART_PATH", resourceCulture);
            }
        }

        /// <summary>
        ///   パス情報のエクスポート
        /// </summary>
        internal static string PTH_MENU_EXPORT_PATH {
            get {
                return ResourceManager.GetString("PTH_MENU_EXPORT_PATH", resourceCulture);
            }
        }

        /// <summary>
        ///   パート情報のインポート
        /// </summary>
        internal static string PTH_MENU_IMPORT_PART {
            get {
                return ResourceManager.GetString("PTH_MENU_IMPORT_PART", resourceCulture);
            }
        }

        /// <summary>
        ///   パート情報
        /// </summary>
        internal static string PTH_MENU_IMPORT_PART_PATH {
            get {
                return ResourceManager.GetString("PTH_MENU_IMPORT_PART_PATH", resourceCulture);
            }
        }

        /// <summary>
        ///   パス情報のインポート
        /// </summary>
        internal static string PTH_MENU_IMPORT_PATH {
            get {
                return ResourceManager.GetString("PTH_MENU_IMPORT_PATH", resourceCulture);
            }
        }

        /// <summary>
        ///    すべての移動命令について、ロボットコントローラ上で成立しうるコンフィグレーションの配置を探索し、
        /// 作画作業が可能か、確認する処理を行います。
        ///  確認中は、確認中のワークパーツに変更できません。
        /// </summary>
        internal static string PTH_TOOLBAR_CONFIG_AUTO_CALC {
            get {
                return ResourceManager.GetString("PTH_TOOLBAR_CONFIG_AUTO_CALC", resourceCulture);
            }
        }

        /// <summary>
        ///    現在選択しているパス命令を変更せずに、命令（特にソースデバイスの命令）を追加します。
        ///  パス追加後に変更した命令の順番によって、元の命令とは異なる動作となります。
        ///  動作確認の上、ご利用ください。
        /// </summary>
        internal static string PTH_TOOLBAR_COPY {
            get {
                return ResourceManager.GetString("PTH_TOOLBAR_COPY", resourceCulture);
            }
        }

        /// <summary>
        ///   選択のパス命令を暫定的に削除します。
        /// 命令リストからは削除されません。
        /// </summary>
        internal static string PTH_TOOLBAR_CUT {
            get {
                return ResourceManager.GetString("PTH_TOOLBAR_CUT", resourceCulture);
            }
        }

        /// <summary>
        ///   直前の配置リストにジャンプします。
        /// </summary>
        internal static string PTH_TOOLBAR_EXECUTE_MOVE_TO_REV {
            get {
                return ResourceManager.GetString("PTH_TOOLBAR_EXECUTE_MOVE_TO_REV", resourceCulture);
            }
        }

        /// <summary>
        ///   パスを実行します。
        /// </summary>
        internal static string PTH_TOOLBAR_EXECUTE_PATH {
            get {
                return ResourceManager.GetString("PTH_TOOLBAR_EXECUTE_PATH", resourceCulture);
            }
        }

        /// <summary>
        ///   選択命令の前にコピー命令を追加します。
        /// </summary>
        internal static string PTH_TOOLBAR_PASTE {
            get {
                return ResourceManager.GetString("PTH_TOOLBAR_PASTE", resourceCulture);
            }
        }

        /// <summary>
        ///   ロボット選択の変更に伴い自動で表示されます。
        /// </summary>
        internal static string PTH_TOOLBAR_SHOW_ACTIVE_DATA {
            get {
                return ResourceManager.GetString("PTH_TOOLBAR_SHOW_ACTIVE_DATA", resourceCulture);
            }
        }

        /// <summary>
        ///   Iｘ
        /// </summary>
        internal static string RapidDataDesc_advPartData_Load_ix {
            get {
                return ResourceManager.GetString("RapidDataDesc_advPartData_Load_ix", resourceCulture);
            }
        }

        /// <summary>
        ///   Iｙ
        /// </summary>
        internal static string RapidDataDesc_advPartData_Load_iy {
            get {
                return ResourceManager.GetString("RapidDataDesc_advPartData_Load_iy", resourceCulture);
            }
        }

        /// <summary>
        ///   Iｚ
        /// </summary>
        internal static string RapidDataDesc_advPartData_Load_iz {
            get {
                return ResourceManager.GetString("RapidDataDesc_advPartData_Load_iz", resourceCulture);
            }
        }

        /// <summary>
        ///   質量
        /// </summary>
        internal static string RapidDataDesc_advPartData_Load_mass {
            get {
                return ResourceManager.GetString("RapidDataDesc_advPartData_Load_mass", resourceCulture);
            }
        }

        /// <summary>
        ///   回転軸１０
        /// </summary>
        internal static string RapidDataDesc_be_fixedaxes_Axis10 {
            get {
                return ResourceManager.GetString("RapidDataDesc_be_fixedaxes_Axis10", resourceCulture);
            }
        }

        /// <summary>
        ///   回転軸１１
        /// </summary>
        internal static string RapidDataDesc_be_fixedaxes_Axis11 {
            get {
                return ResourceManager.GetString("RapidDataDesc_be_fixedaxes_Axis11", resourceCulture);
            }
        }

        /// <summary>
        ///   回転軸１２
        /// </summary>
        internal static string RapidDataDesc_be_fixedaxes_Axis12 {
            get {
                return ResourceManager.GetString("RapidDataDesc_be_fixedaxes_Axis12", resourceCulture);
            }
        }

        /// <summary>
        ///   回転軸７
        /// </summary>
        internal static string RapidDataDesc_be_fixedaxes_Axis7 {
            get {
                return ResourceManager.GetString("RapidDataDesc_be_fixedaxes_Axis7", resourceCulture);
            }
        }

        /// <summary>
        ///   回転軸８
        /// </summary>
        internal static string RapidDataDesc_be_fixedaxes_Axis8 {
            get {
                return ResourceManager.GetString("RapidDataDesc_be_fixedaxes_Axis8", resourceCulture);
            }
        }

        /// <summary>
        ///   回転軸９
        /// </summary>
        internal static string RapidDataDesc_be_fixedaxes_Axis9 {
            get {
                return ResourceManager.GetString("RapidDataDesc_be_fixedaxes_Axis9", resourceCulture);
            }
        }

        /// <summary>
        ///   ブール値
        /// </summary>
        internal static string RapidDataDesc_bool_data {
            get {
                return ResourceManager.GetString("RapidDataDesc_bool_data", resourceCulture);
            }
        }

        /// <summary>
        ///   Iｘ
        /// </summary>
        internal static string RapidDataDesc_loaddata_ix {
            get {
                return ResourceManager.GetString("RapidDataDesc_loaddata_ix", resourceCulture);
            }
        }

        /// <summary>
        ///   Iｙ
        /// </summary>
        internal static string RapidDataDesc_loaddata_iy {
            get {
                return ResourceManager.GetString("RapidDataDesc_loaddata_iy", resourceCulture);
            }
        }

        /// <summary>
        ///   Iｚ
        /// </summary>
        internal static string RapidDataDesc_loaddata_iz {
            get {
                return ResourceManager.GetString("RapidDataDesc_loaddata_iz", resourceCulture);
            }
        }

        /// <summary>
        ///   質量
        /// </summary>
        internal static string RapidDataDesc_loaddata_mass {
            get {
                return ResourceManager.GetString("RapidDataDesc_loaddata_mass", resourceCulture);
            }
        }

        /// <summary>
        ///   エラー処理実行を許可
        /// </summary>
        internal static string RapidDataDesc_menudata_allowAfterError {
            get {
                return ResourceManager.GetString("RapidDataDesc_menudata_allowAfterError", resourceCulture);
            }
        }

        /// <summary>
        ///   タスク実行を無効に
        /// </summary>
        internal static string RapidDataDesc_menudata_blockOtherTasks {
            get {
                return ResourceManager.GetString("RapidDataDesc_menudata_blockOtherTasks", resourceCulture);
            }
        }

        /// <summary>
        ///   説明
        /// </summary>
        internal static string RapidDataDesc_menudata_description {
            get {
                return ResourceManager.GetString("RapidDataDesc_menudata_description", resourceCulture);
            }
        }

        /// <summary>
        ///   イメージファイル
        /// </summary>
        internal static string RapidDataDesc_menudata_image {
            get {
                return ResourceManager.GetString("RapidDataDesc_menudata_image", resourceCulture);
            }
        }

        /// <summary>
        ///   最低ユーザーレベル
        /// </summary>
        internal static string RapidDataDesc_menudata_minUserLevel {
            get {
                return ResourceManager.GetString("RapidDataDesc_menudata_minUserLevel", resourceCulture);
            }
        }

        /// <summary>
        ///   PLCコード
        /// </summary>
        internal static string RapidDataDesc_menudata_plcCode {
            get {
                return ResourceManager.GetString("RapidDataDesc_menudata_plcCode", resourceCulture);
            }
        }

        /// <summary>
        ///   処理名
        /// </summary>
        internal static string RapidDataDesc_menudata_procName {
            get {
                return ResourceManager.GetString("RapidDataDesc_menudata_procName", resourceCulture);
            }
        }

        /// <summary>
        ///   有効タスク一覧
        /// </summary>
        internal static string RapidDataDesc_menudata_taskList {
            get {
                return ResourceManager.GetString("RapidDataDesc_menudata_taskList", resourceCulture);
            }
        }

        /// <summary>
        ///   ポジションチェック
        /// </summary>
        internal static string RapidDataDesc_menudata_validPosition {
            get {
                return ResourceManager.GetString("RapidDataDesc_menudata_validPosition", resourceCulture);
            }
        }

        /// <summary>
        ///   ステーションチェック
        /// </summary>
        internal static string RapidDataDesc_menudata_validStation {
            get {
                return ResourceManager.GetString("RapidDataDesc_menudata_validStation", resourceCulture);
            }
        }

        /// <summary>
        ///   移動方向
        /// </summary>
        internal static string RapidDataDesc_multidata_Direction {
            get {
                return ResourceManager.GetString("RapidDataDesc_multidata_Direction", resourceCulture);
            }
        }

        /// <summary>
        ///   探査点のオフセット
        /// </summary>
        internal static string RapidDataDesc_navgeodata_SearchOffset {
            get {
                return ResourceManager.GetString("RapidDataDesc_navgeodata_SearchOffset", resourceCulture);
            }
        }

        /// <summary>
        ///   探査点の球半径
        /// </summary>
        internal static string RapidDataDesc_navgeodata_SphereRad {
            get {
                return ResourceManager.GetString("RapidDataDesc_navgeodata_SphereRad", resourceCulture);
            }
        }

        /// <summary>
        ///   数値配列
        /// </summary>
        internal static string RapidDataDesc_num_data {
            get {
                return ResourceManager.GetString("RapidDataDesc_num_data", resourceCulture);
            }
        }

        /// <summary>
        ///   範囲
        /// </summary>
        internal static string RapidDataDesc_num_data_limits {
            get {
                return ResourceManager.GetString("RapidDataDesc_num_data_limits", resourceCulture);
            }
        }

        /// <summary>
        ///   選択肢
        /// </summary>
        internal static string RapidDataDesc_num_data_selection {
            get {
                return ResourceManager.GetString("RapidDataDesc_num_data_selection", resourceCulture);
            }
        }

        /// <summary>
        ///   アドバンスト パート定義
        /// </summary>
        internal static string RapidDataDesc_partdata_advPart {
            get {
                return ResourceManager.GetString("RapidDataDesc_partdata_advPart", resourceCulture);
            }
        }

        /// <summary>
        ///   説明
        /// </summary>
        internal static string RapidDataDesc_partdata_description {
            get {
                return ResourceManager.GetString("RapidDataDesc_partdata_description", resourceCulture);
            }
        }

        /// <summary>
        ///   イメージファイル
        /// </summary>
        internal static string RapidDataDesc_partdata_Image {
            get {
                return ResourceManager.GetString("RapidDataDesc_partdata_Image", resourceCulture);
            }
        }

        /// <summary>
        ///   パス処理名
        /// </summary>
        internal static string RapidDataDesc_partdata_pathProcName {
            get {
                return ResourceManager.GetString("RapidDataDesc_partdata_pathProcName", resourceCulture);
            }
        }

        /// <summary>
        ///   PLC コード
        /// </summary>
        internal static string RapidDataDesc_partdata_plcCode {
            get {
                return ResourceManager.GetString("RapidDataDesc_partdata_plcCode", resourceCulture);
            }
        }

        /// <summary>
        ///   有効タスク一覧
        /// </summary>
        internal static string RapidDataDesc_partdata_taskList {
            get {
                return ResourceManager.GetString("RapidDataDesc_partdata_taskList", resourceCulture);
            }
        }

        /// <summary>
        ///   ステーションチェック
        /// </summary>
        internal static string RapidDataDesc_partdata_validStation {
            get {
                return ResourceManager.GetString("RapidDataDesc_partdata_validStation", resourceCulture);
            }
        }

        /// <summary>
        ///   アプローチ距離１
        /// </summary>
        internal static string RapidDataDesc_pm_calibdata_ApprDistance1 {
            get {
                return ResourceManager.GetString("RapidDataDesc_pm_calibdata_ApprDistance1", resourceCulture);
            }
        }

        /// <summary>
        ///   アプローチ距離２
        /// </summary>
        internal static string RapidDataDesc_pm_calibdata_ApprDistance2 {
            get {
                return ResourceManager.GetString("RapidDataDesc_pm_calibdata_ApprDistance2", resourceCulture);
            }
        }

        /// <summary>
        ///   説明タグ１
        /// </summary>
        internal static string RapidDataDesc_pm_calibdata_Description1 {
            get {
                return ResourceManager.GetString("RapidDataDesc_pm_calibdata_Description1", resourceCulture);
            }
        }

        /// <summary>
        ///   説明タグ２
        /// </summary>
        internal static string RapidDataDesc_pm_calibdata_Description2 {
            get {
                return ResourceManager.GetString("RapidDataDesc_pm_calibdata_Description2", resourceCulture);
            }
        }

        /// <summary>
        ///   イメージファイル１
        /// </summary>
        internal static string RapidDataDesc_pm_calibdata_Image1 {
            get {
                return ResourceManager.GetString("RapidDataDesc_pm_calibdata_Image1", resourceCulture);
            }
        }

        /// <summary>
        ///   イメージファイル２
        /// </summary>
        internal static string RapidDataDesc_pm_calibdata_Image2 {
            get {
                return ResourceManager.GetString("RapidDataDesc_pm_calibdata_Image2", resourceCulture);
            }
        }

        /// <summary>
        ///   メニュー表示名
        /// </summary>
        internal static string RapidDataDesc_pm_calibdata_MenuDataName {
            get {
                return ResourceManager.GetString("RapidDataDesc_pm_calibdata_MenuDataName", resourceCulture);
            }
        }

        /// <summary>
        ///   情報表示
        /// </summary>
        internal static string RapidDataDesc_pm_calibdata_ShowUserMessage {
            get {
                return ResourceManager.GetString("RapidDataDesc_pm_calibdata_ShowUserMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   アプローチ速度１
        /// </summary>
        internal static string RapidDataDesc_pm_calibdata_SlowSpeed1 {
            get {
                return ResourceManager.GetString("RapidDataDesc_pm_calibdata_SlowSpeed1", resourceCulture);
            }
        }

        /// <summary>
        ///   アプローチ速度２
        /// </summary>
        internal static string RapidDataDesc_pm_calibdata_SlowSpeed2 {
            get {
                return ResourceManager.GetString("RapidDataDesc_pm_calibdata_SlowSpeed2", resourceCulture);
            }
        }

        /// <summary>
        ///   セットアップ用
        /// </summary>
        internal static string RapidDataDesc_pm_calibdata_UseInSetupOnly {
            get {
                return ResourceManager.GetString("RapidDataDesc_pm_calibdata_UseInSetupOnly", resourceCulture);
            }
        }

        /// <summary>
        ///   指定方向へ絶対位置を指定する移動命令の移動方向-x
        /// </summary>
        internal static string RapidDataDesc_pm_calibdata_VectAbsJMove_x {
            get {
                return ResourceManager.GetString("RapidDataDesc_pm_calibdata_VectAbsJMove_x", resourceCulture);
            }
        }

        /// <summary>
        ///   指定方向へ絶対位置を指定する移動命令の移動方向-y
        /// </summary>
        internal static string RapidDataDesc_pm_calibdata_VectAbsJMove_y {
            get {
                return ResourceManager.GetString("RapidDataDesc_pm_calibdata_VectAbsJMove_y", resourceCulture);
            }
        }

        /// <summary>
        ///   指定方向へ絶対位置を指定する移動命令の移動方向-z
        /// </summary>
        internal static string RapidDataDesc_pm_calibdata_VectAbsJMove_z {
            get {
                return ResourceManager.GetString("RapidDataDesc_pm_calibdata_VectAbsJMove_z", resourceCulture);
            }
        }

        /// <summary>
        ///   セットアップ状態管理フラグ
        /// </summary>
        internal static string RapidDataDesc_pm_setupflag_menu_data_name {
            get {
                return ResourceManager.GetString("RapidDataDesc_pm_setupflag_menu_data_name", resourceCulture);
            }
        }

        /// <summary>
        ///   セットアップ完了
        /// </summary>
        internal static string RapidDataDesc_pm_setupflag_setup_done {
            get {
                return ResourceManager.GetString("RapidDataDesc_pm_setupflag_setup_done", resourceCulture);
            }
        }

        /// <summary>
        ///   実行開始の確認をする
        /// </summary>
        internal static string RapidDataDesc_pmAutoRunByCycle_ConfirmExec {
            get {
                return ResourceManager.GetString("RapidDataDesc_pmAutoRunByCycle_ConfirmExec", resourceCulture);
            }
        }

        /// <summary>
        ///   実行カウント数
        /// </summary>
        internal static string RapidDataDesc_pmAutoRunByCycle_CycleCount {
            get {
                return ResourceManager.GetString("RapidDataDesc_pmAutoRunByCycle_CycleCount", resourceCulture);
            }
        }

        /// <summary>
        ///   説明
        /// </summary>
        internal static string RapidDataDesc_pmAutoRunByCycle_Description {
            get {
                return ResourceManager.GetString("RapidDataDesc_pmAutoRunByCycle_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   有効
        /// </summary>
        internal static string RapidDataDesc_pmAutoRunByCycle_Enabled {
            get {
                return ResourceManager.GetString("RapidDataDesc_pmAutoRunByCycle_Enabled", resourceCulture);
            }
        }

        /// <summary>
        ///   実行指定カウント数
        /// </summary>
        internal static string RapidDataDesc_pmAutoRunByCycle_ExecAtCount {
            get {
                return ResourceManager.GetString("RapidDataDesc_pmAutoRunByCycle_ExecAtCount", resourceCulture);
            }
        }

        /// <summary>
        ///   実行 パート前
        /// </summary>
        internal static string RapidDataDesc_pmAutoRunByCycle_ExecBeforePart {
            get {
                return ResourceManager.GetString("RapidDataDesc_pmAutoRunByCycle_ExecBeforePart", resourceCulture);
            }
        }

        /// <summary>
        ///   実行 パート指定インデックス
        /// </summary>
        internal static string RapidDataDesc_pmAutoRunByCycle_ExecDuringIndex {
            get {
                return ResourceManager.GetString("RapidDataDesc_pmAutoRunByCycle_ExecDuringIndex", resourceCulture);
            }
        }

        /// <summary>
        ///   メニュー表示名
        /// </summary>
        internal static string RapidDataDesc_pmAutoRunByCycle_MenuDataName {
            get {
                return ResourceManager.GetString("RapidDataDesc_pmAutoRunByCycle_MenuDataName", resourceCulture);
            }
        }

        /// <summary>
        ///   時(Hour)
        /// </summary>
        internal static string RapidDataDesc_pmAutoRunByTime_AtHour {
            get {
                return ResourceManager.GetString("RapidDataDesc_pmAutoRunByTime_AtHour", resourceCulture);
            }
        }

        /// <summary>
        ///   分(Minute)
        /// </summary>
        internal static string RapidDataDesc_pmAutoRunByTime_AtMinute {
            get {
                return ResourceManager.GetString("RapidDataDesc_pmAutoRunByTime_AtMinute", resourceCulture);
            }
        }

        /// <summary>
        ///   実行開始の確認をする
        /// </summary>
        internal static string RapidDataDesc_pmAutoRunByTime_ConfirmExec {
            get {
                return ResourceManager.GetString("RapidDataDesc_pmAutoRunByTime_ConfirmExec", resourceCulture);
            }
        }

        /// <summary>
        ///   説明
        /// </summary>
        internal static string RapidDataDesc_pmAutoRunByTime_Description {
            get {
                return ResourceManager.GetString("RapidDataDesc_pmAutoRunByTime_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   有効
        /// </summary>
        internal static string RapidDataDesc_pmAutoRunByTime_Enabled {
            get {
                return ResourceManager.GetString("RapidDataDesc_pmAutoRunByTime_Enabled", resourceCulture);
            }
        }

        /// <summary>
        ///   実行済みを確認する
        /// </summary>
        internal static string RapidDataDesc_pmAutoRunByTime_Executed {
            get {
                return ResourceManager.GetString("RapidDataDesc_pmAutoRunByTime_Executed", resourceCulture);
            }
        }

        /// <summary>
        ///   メニュー表示名
        /// </summary>
        internal static string RapidDataDesc_pmAutoRunByTime_MenuDataName {
            get {
                return ResourceManager.GetString("RapidDataDesc_pmAutoRunByTime_MenuDataName", resourceCulture);
            }
        }

        /// <summary>
        ///   外部軸移動速度[mm/s]
        /// </summary>
        internal static string RapidDataDesc_speeddata_v_leax {
            get {
                return ResourceManager.GetString("RapidDataDesc_speeddata_v_leax", resourceCulture);
            }
        }

        /// <summary>
        ///   姿勢移動速度[deg/s]
        /// </summary>
        internal static string RapidDataDesc_speeddata_v_ori {
            get {
                return ResourceManager.GetString("RapidDataDesc_speeddata_v_ori", resourceCulture);
            }
        }

        /// <summary>
        ///   回転外部軸移動速度[deg/s]
        /// </summary>
        internal static string RapidDataDesc_speeddata_v_reax {
            get {
                return ResourceManager.GetString("RapidDataDesc_speeddata_v_reax", resourceCulture);
            }
        }

        /// <summary>
        ///   溶接指定動作制御移動時の先端方向移動速度[mm/s]
        /// </summary>
        internal static string RapidDataDesc_speeddata_v_tcp {
            get {
                return ResourceManager.GetString("RapidDataDesc_speeddata_v_tcp", resourceCulture);
            }
        }

        /// <summary>
        ///   ステアチェック偏差
        /// </summary>
        internal static string RapidDataDesc_stoppointdata_checkvalue {
            get {
                return ResourceManager.GetString("RapidDataDesc_stoppointdata_checkvalue", resourceCulture);
            }
        }

        /// <summary>
        ///   追従時間[s]
        /// </summary>
        internal static string RapidDataDesc_stoppointdata_followtime {
            get {
                return ResourceManager.GetString("RapidDataDesc_stoppointdata_followtime", resourceCulture);
            }
        }

        /// <summary>
        ///   同期最大時間[s]（inpos型）
        /// </summary>
        internal static string RapidDataDesc_stoppointdata_inpos_maxtime {
            get {
                return ResourceManager.GetString("RapidDataDesc_stoppointdata_inpos_maxtime", resourceCulture);
            }
        }

        /// <summary>
        ///   同期最小時間[s]（inpos型）
        /// </summary>
        internal static string RapidDataDesc_stoppointdata_inpos_mintime {
            get {
                return ResourceManager.GetString("RapidDataDesc_stoppointdata_inpos_mintime", resourceCulture);
            }
        }

        /// <summary>
        ///   位置精度
        /// </summary>
        internal static string RapidDataDesc_stoppointdata_inpos_position {
            get {
                return ResourceManager.GetString("RapidDataDesc_stoppointdata_inpos_position", resourceCulture);
            }
        }

        /// <summary>
        ///   速度精度
        /// </summary>
        internal static string RapidDataDesc_stoppointdata_inpos_speed {
            get {
                return ResourceManager.GetString("RapidDataDesc_stoppointdata_inpos_speed", resourceCulture);
            }
        }

        /// <summary>
        ///   プログラム同期最大時間[s]
        /// </summary>
        internal static string RapidDataDesc_stoppointdata_progsynch {
            get {
                return ResourceManager.GetString("RapidDataDesc_stoppointdata_progsynch", resourceCulture);
            }
        }

        /// <summary>
        ///   結合FINE後の移動開始までの待ち時間[s]（inrange型）
        /// </summary>
        internal static string RapidDataDesc_stoppointdata_relation {
            get {
                return ResourceManager.GetString("RapidDataDesc_stoppointdata_relation", resourceCulture);
            }
        }

        /// <summary>
        ///   未処理信号接点操作遅延時間[s]
        /// </summary>
        internal static string RapidDataDesc_stoppointdata_signal {
            get {
                return ResourceManager.GetString("RapidDataDesc_stoppointdata_signal", resourceCulture);
            }
        }

        /// <summary>
        ///   結合FINE移動の未到達での遅延時間[s]
        /// </summary>
        internal static string RapidDataDesc_stoppointdata_stoptime {
            get {
                return ResourceManager.GetString("RapidDataDesc_stoppointdata_stoptime", resourceCulture);
            }
        }

        /// <summary>
        ///   同期の種類
        /// </summary>
        internal static string RapidDataDesc_stoppointdata_type {
            get {
                return ResourceManager.GetString("RapidDataDesc_stoppointdata_type", resourceCulture);
            }
        }

        /// <summary>
        ///   文字列
        /// </summary>
        internal static string RapidDataDesc_string_data {
            get {
                return ResourceManager.GetString("RapidDataDesc_string_data", resourceCulture);
            }
        }

        /// <summary>
        ///   説明イメージファイル
        /// </summary>
        internal static string RapidDataDesc_string_data_image {
            get {
                return ResourceManager.GetString("RapidDataDesc_string_data_image", resourceCulture);
            }
        }

        /// <summary>
        ///   パス格納先
        /// </summary>
        internal static string RapidDataDesc_trackdata_store_path {
            get {
                return ResourceManager.GetString("RapidDataDesc_trackdata_store_path", resourceCulture);
            }
        }

        /// <summary>
        ///   溶接長[mm] （snake型時、delta値[mm]）
        /// </summary>
        internal static string RapidDataDesc_weavedata_weave_length {
            get {
                return ResourceManager.GetString("RapidDataDesc_weavedata_weave_length", resourceCulture);
            }
        }

        /// <summary>
        ///   形状
        /// </summary>
        internal static string RapidDataDesc_weavedata_weave_shape {
            get {
                return ResourceManager.GetString("RapidDataDesc_weavedata_weave_shape", resourceCulture);
            }
        }

        /// <summary>
        ///   タイプ
        /// </summary>
        internal static string RapidDataDesc_weavedata_weave_type {
            get {
                return ResourceManager.GetString("RapidDataDesc_weavedata_weave_type", resourceCulture);
            }
        }
    }
}
