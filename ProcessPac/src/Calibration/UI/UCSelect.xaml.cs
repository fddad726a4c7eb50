/*
 * Drives a WPF panel for teaching calibration targets, either creating a new set or editing one
 * that already exists. A target pose comes from the active tool frame or from a click in the 3D
 * view, and it is kept in the shared data field. The create/modify button turns that pose into a
 * robot target or a joint target and records it as a TargetInfo in calibInfo.AllTargetInfos,
 * advancing through the teach targets in order. Targets whose label contains "Cad" are copied from
 * the first half of the list into the second half. When the list is complete, Confirm hands
 * calibInfo to UCVerifyCalibInstruction. The reference-frame combo and the environment's frame
 * commands are kept in step through ExecutedCommand.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.ObjectLogic;
using ProcessPac.RobotConfigurationTools;
using ProcessPac.Calibration.Data;
using ProcessPac.ppUserControls;
using ProcessPac.ppSupport;
using ProcessPac.Calibration.Common;
using ProcessPac.OtherForms;
using ProcessPac.GUISupport;
using ProcessPac.InstTemplates;
using Xceed.Wpf.Toolkit;
using Application = System.Windows.Application;
using Window = System.Windows.Window;
using MessageBox = System.Windows.MessageBox;
using Grid = System.Windows.Controls.Grid;
using UserControl = System.Windows.Controls.UserControl;

namespace ProcessPac.Calibration.UI
{
    public partial class UCSelect
    {
		/// <summary>
		/// These indices follow the item order of cbReference. Index 2 is the active work object
		/// and index 3 is UCS, so any reordering of the combo items must be mirrored here and in
		/// UIEnvironment_ExecutedCommand.
		/// </summary>
		private const int LOCAL_COORD_SYSTEM = 0;
		private const int WORLD_COORD_SYSTEM = 1;
		private const int ACTIVE_WORKOBJECT_COORD_SYSTEM = 2;
		private const int UCS_COORD_SYSTEM = 3;
		/// <summary>
		/// Built on an empty RsRobTarget in the active work object. SetCurrentDisplayMatrix reads
		/// its frame-specific matrices from it.
		/// </summary>
		private TargetTransformationRS targetTransformation;
		/// <summary>
		/// Holds the matrix for the selected reference frame. It stays unchanged when the frame
		/// matches no case in SetCurrentDisplayMatrix.
		/// </summary>
		private Matrix4 currentDisplayMatrix;
		private readonly CalibrationInfo calibInfo;
		private GraphicControl m_GraphicControl;
		private PosInputData airPosInputData;
		private IndicatorObject m_Indicator;
		private RefCoordSys refCoordSys;
		/// <summary>
		/// The working target pose. It is shared by the pick handler, CreateAirMove, the Modify
		/// branch and UpdateNumTextBoxArrays, and replaced by every SetInputDataAsActiveTool call.
		/// </summary>
		private LgTargetMath data;
		/// <summary>
		/// Guards against subscribing GraphicPick twice. UCSelect_OnUnloaded clears it so that a
		/// later Loaded can subscribe again.
		/// </summary>
		protected bool _GraphicPickModeActive = false;

		/// <summary>
		/// Set by a graphic pick and cleared after each create/modify click. The Modify branch
		/// changes nothing unless a pick happened since the last click.
		/// </summary>
		public bool bPositionUpdated = false;
		/// <summary>
		/// Static, so it is shared by every UCSelect instance, and the most recently constructed
		/// panel decides create or edit behaviour for all of them.
		/// </summary>
		public static bool bEdit = false;

		/// <summary>
		/// Filled by the edit constructor or by the name of the parent of a picked face's body. It
		/// is passed on to UCVerifyCalibInstruction on Confirm.
		/// </summary>
		public string part_name = string.Empty;
		private LgTarget lg;
		/// <summary>
		/// Create mode: the CalibrationInfo comes from the DataContext set up by
		/// InitializeComponent. If that is not a CalibrationInfo, calibInfo stays null and
		/// PopulateControlsDefaultValue returns at once.
		/// </summary>
		public UCSelect(LgTask lgTask)
        {
			bEdit = false;
			InitializeComponent();
			Unloaded += UCSelect_OnUnloaded;
			// Must run after InitializeComponent, because the DataContext only exists once the
			// XAML has been loaded.
			calibInfo = DataContext as CalibrationInfo;
			if (calibInfo != null) calibInfo.LgTask = lgTask;
			PopulateControlsDefaultValue();
		}

		//edit calibration instruction
		public UCSelect(CalibrationInfo calibInfoCreated, Data.Callibration selectedTarget, string partName)
        {
			// Edit mode: the caller's CalibrationInfo replaces the XAML DataContext, and the
			// selected calibration's values are loaded into mostly disabled controls.
			bEdit = true;
			InitializeComponent();
			Unloaded += UCSelect_OnUnloaded;
			// ModifyButtonText is usable here even though it is declared below, because field
			// initializers run before the constructor body.
			btnCreateTarget.Content = ModifyButtonText;

			calibInfo = calibInfoCreated;

			this.DataContext = calibInfo;
			part_name = partName;
			PopulateControlsDefaultValue(selectedTarget);
		}

		/// <summary>
		/// Button captions double as mode markers; ButtonCreateTarget_OnClick decides create or
		/// modify by comparing the button content with these strings.
		/// </summary>
		private readonly string DefaultModule = "mSetup";
		private readonly string CreateButtonText = "Create Target and Go Next";
		private readonly string ModifyButtonText = "Modify Target";

		/// <summary>
		/// Create-mode setup. It picks default combo entries, builds the target transformation,
		/// seeds data from the active tool, shows it in the number boxes and starts listening for
		/// graphic picks.
		/// </summary>
		private void PopulateControlsDefaultValue()
        {
			if (calibInfo == null) return;

			if (calibInfo.Types.Count > 0) cbType.SelectedIndex = 0;

			// The module "mSetup" is preferred when calibInfo offers it; otherwise the first
			// module is selected.
			if (calibInfo.Modules.Contains(DefaultModule))
			{
				calibInfo.Module = new WELSAVO.ppModuleInfo(DefaultModule, false, false);
				cbModule.SelectedValue = calibInfo.Module;
			}
			else
				cbModule.SelectedIndex = 0;

			if (Helper.ActiveTool != null)
			{
				calibInfo.Tool = Helper.ActiveTool;
				cbTool.SelectedValue = calibInfo.Tool;
			}
			else
				cbTool.SelectedIndex = 0;

			if (Helper.ActiveWorkObject != null)
			{
				calibInfo.WorkObject = Helper.ActiveWorkObject;
				cbWorkObject.SelectedValue = calibInfo.WorkObject;
			}
			else
				cbWorkObject.SelectedIndex = 0;

			// An empty robot target in the active work object gives targetTransformation something
			// to compute frame matrices from before any target exists.
			var target = new RsRobTarget();
			var rsTarget = new RsTarget(Station.ActiveStation.ActiveTask.ActiveWorkObject, target);
			targetTransformation = new TargetTransformationRS(rsTarget);
			refCoordSys = new RefCoordSys();
			// ResetTranslation and ResetRotation both need targetTransformation and
			// calibInfo.ReferenceFrame. In the Local frame they only lock the boxes and return.
			ResetTranslation(false);
			ResetRotation(false);
			// data must be set before UpdateNumTextBoxArrays, which reads data.TargetMatrix to
			// place the indicator and fill the position boxes.
			SetInputDataAsActiveTool();
			UpdateNumTextBoxArrays();

			// The picker's selection and snap modes are taken from a PosInputData built with fixed
			// arguments, which are copied back into it on each pick.
			m_GraphicControl = GraphicHelper.GetGraphicControl();
			airPosInputData = new PosInputData("Position", string.Empty, 16, 0, false, true);
			m_GraphicControl.Picker.SelectionMode = (SelectionModes)airPosInputData.SelectionMode;
			m_GraphicControl.Picker.SnapMode = (SnapMode)airPosInputData.SnapMode;

			EnableGraphicPick();
		}

		/// <summary>
		/// Edit-mode setup. Each combo is set to the entry matching the stored calibration by name
		/// and then disabled, so only position and rotation can be changed.
		/// </summary>
		private void PopulateControlsDefaultValue(Data.Callibration infoTobeEdited)
        {
			if (calibInfo == null || infoTobeEdited == null) return;

			//<editor-fold desc="Populate combo boxes">
			if (cbType.Items.Count > 0)
				foreach (CalibrationType calibrationType in cbType.Items)
					if (calibrationType == infoTobeEdited.SelectedType)
						cbType.SelectedIndex = cbType.Items.IndexOf(calibrationType);
			// The type loop has no break, so the last item that compares equal with == decides the
			// selection.
			cbType.IsEnabled = false;

			if (cbTemplate.Items.Count > 0)
				foreach (var item in cbTemplate.Items)
					if (item is PpActionInstructionTemplate template && template.DescriptionName == infoTobeEdited.TemplateDescriptionName)
					{
						cbTemplate.SelectedIndex = cbTemplate.Items.IndexOf(template);
						break;
					}
			cbTemplate.IsEnabled = false;

			if (cbModule.Items.Count > 0)
				foreach (var item in cbModule.Items)
					if (((WELSAVO.ppModuleInfo)item).Name == infoTobeEdited.ModuleName)
					{
						cbModule.SelectedIndex = cbModule.Items.IndexOf((WELSAVO.ppModuleInfo)item);
						break;
					}
			cbModule.IsEnabled = false;

			if (cbTool.Items.Count > 0)
				foreach (var item in cbTool.Items)
					if (((RsToolData)item).Name == infoTobeEdited.ToolName)
					{
						cbTool.SelectedIndex = cbTool.Items.IndexOf((RsToolData)item);
						break;
					}
			cbTool.IsEnabled = false;

			if (cbWorkObject.Items.Count > 0)
				foreach (var item in cbWorkObject.Items)
					if (((RsWorkObject)item).Name == infoTobeEdited.WorkobjectName)
					{
						cbWorkObject.SelectedIndex = cbWorkObject.Items.IndexOf((RsWorkObject)item);
						break;
					}
			cbWorkObject.IsEnabled = false;

			// In edit mode the pose boxes are the only editable inputs, whatever reference frame
			// is selected.
			numPositionX.IsEnabled = true;
			numPositionY.IsEnabled = true;
			numPositionZ.IsEnabled = true;
			numRotationX.IsEnabled = true;
			numRotationY.IsEnabled = true;
			numRotationZ.IsEnabled = true;

			if (cbTeachTarget.Items.Count > 0)
				foreach (var item in cbTeachTarget.Items)
					if (((PpInstructionArgumentData)item).ParameterName == infoTobeEdited.SelectedTargetName)
					{
						calibInfo.TargetLabel = ((PpInstructionArgumentData)item);
						cbTeachTarget.SelectedIndex = cbTeachTarget.Items.IndexOf((PpInstructionArgumentData)item);
						// cbTargetName is assumed to list its items in the same order as
						// cbTeachTarget, so the same index is used for both.
						cbTargetName.SelectedIndex = cbTeachTarget.SelectedIndex;
						break;
					}
			cbTeachTarget.IsEnabled = false;
			cbTargetName.IsEnabled = false;

			cbInstruction.IsEnabled = false;
			cbReference.IsEnabled = false;
			//</editor-fold>

			var target = new RsRobTarget();
			var rsTarget = new RsTarget(Station.ActiveStation.ActiveTask.ActiveWorkObject, target);
			targetTransformation = new TargetTransformationRS(rsTarget);
			refCoordSys = new RefCoordSys();
			ResetTranslation(false);
			ResetRotation(false);
			SetInputDataAsActiveTool();

			// This runs after SetInputDataAsActiveTool, so the stored matrix overrides the tool
			// frame. With several matches, the last one in the list wins.
			foreach (var item in calibInfo.AllTargetInfos)
            {
				if(item.Target.DisplayName == infoTobeEdited.SelectedTarget)
                {
					calibInfo.Target = item.Target.DisplayName;
					data.TargetMatrix = item.TargetMatrix4;
				}
            }
			UpdateNumTextBoxArrays();

			m_GraphicControl = GraphicHelper.GetGraphicControl();
			airPosInputData = new PosInputData("Position", string.Empty, 16, 0, false, true);
			m_GraphicControl.Picker.SelectionMode = (SelectionModes)airPosInputData.SelectionMode;
			m_GraphicControl.Picker.SnapMode = (SnapMode)airPosInputData.SnapMode;

			EnableGraphicPick();
		}

        /// <summary>
        /// Subscribes once. A repeat call while the flag is set does nothing, so Loaded after the
        /// constructor does not double the handler.
        /// </summary>
        private void EnableGraphicPick()
        {
			//<editor-fold desc="Enable graphic pick">
			if (!_GraphicPickModeActive)
            {
                GraphicPicker.GraphicPick += GraphicPicker_GraphicPick;
                _GraphicPickModeActive = true;
            }
			//</editor-fold>
		}

        /// <summary>
        /// Resets data to the active tool's global frame, using a matrix built from a zero vector
        /// as the reference, and then rebuilds the reference from the target.
        /// </summary>
        private void SetInputDataAsActiveTool()
        {
			//<editor-fold desc="Set input data as active tool">

			var targetMatrix = calibInfo.Tool.Frame.GlobalMatrix;

			 data = new LgTargetMath(new Matrix4(new Vector3()), targetMatrix);
			data.SetRefMatrixInvertOfTarget();
			//</editor-fold>
		}

        /// <summary>
        /// Turns a click in the 3D view into a new target pose. data is first reset to the tool
        /// frame, then moved to the picked point, and the number boxes are refreshed.
        /// </summary>
        void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
			try
			{
				bPositionUpdated = true;
				SetInputDataAsActiveTool();
				airPosInputData.SelectionMode = (int)m_GraphicControl.Picker.SelectionMode;
				airPosInputData.SnapMode = (int)m_GraphicControl.Picker.SnapMode;

				// Only face picks change part_name; picks of other objects keep the previous
				// value.
				if (e.PickedObject is Face face)
					part_name = face.Body.Parent.Name;

				if (e.PickedObject is Face)
				{
					var anglerface = new LgPpFace((Face)e.PickedObject);
					// When UpdateNormalVector returns false, no translation is applied and data
					// keeps the tool frame set above.
					if (anglerface.UpdateNormalVector(e.PickedPosition))
					{
						data.SetTargetMatrixTranslation(e.PickedPosition);
						data.SetRefMatrixInvertOfTarget();
						data.RefMatrix_SetZ(anglerface.NormalVector, true);
					}
				}
				else
				{
					// Picks that are not faces only move the translation; the orientation stays
					// that of the tool frame.
					data.SetTargetMatrixTranslation(e.PickedPosition);
					data.SetRefMatrixInvertOfTarget();
				}

				UpdateNumTextBoxArrays();
			}
			catch (Exception ex)
			{
				// Exceptions are logged with the control's Name and do not reach the picker.
				MainClass.OutputLog(LogMessageSeverity.Error, Name + "Graphic Pick", ex.Message);
			}
		}

		/// <summary>
		/// Adds one TargetInfo for the current teach target from data. It returns false only when a
		/// joint target cannot be reached, and the caller then stays on the same teach target.
		/// </summary>
		private bool CreateAirMove(RsTask Task, RobotConfiguration ConfigSetting)
        {
			//<editor-fold desc="Insert air move instruction">
			bool valueReturned = true;

			LgTask lgActiveTask = new LgTask(Task);
			Definition AirMoveDefinition = calibInfo.MoveInstruction;
			// For point moves, a robot target is created in "wobj0" through calibInfo.LgTask. The
			// Task argument is only used to look up that work object.
			if (AirMoveDefinition.HasToPoint)
			{
				// Create robot target
				RsWorkObject Wobj = lgActiveTask.FindWorkObject("wobj0");
				RsTarget Target = calibInfo.LgTask.CreateTarget(data, ConfigSetting, 1, Wobj);

				// Construct TargetInfo
				TargetInfo targetInfo = new TargetInfo
				{
					Instruction = calibInfo.MoveInstruction,
					Target = Target,
					TargetLabel = calibInfo.TargetLabel,
					ReferenceFrame = calibInfo.ReferenceFrame,

					TargetMatrix4 = data.TargetMatrix
				};

				calibInfo.AllTargetInfos.Add(targetInfo);
			}
			else if (AirMoveDefinition.HasToJointPos)
			{
				// For joint moves, the absolute pose is turned into joint values by inverse
				// kinematics and stored in a new joint target.
				Mechanism mechanism = Task.Mechanism;

				// The initializer only compiles when Constants.MaxJoints equals its six values, so
				// six joint values fill the robot axes below.
				double[] jointValues = new double[Constants.MaxJoints] { 0, 0, 0, 0, 0, 0 };

				var tempMatrix = data.TargetMatrix; // Absolute value
				// The absolute matrix is added to the static JointTargetMatrices list before
				// inverse kinematics runs, so it is added even when the point proves unreachable.
				CalibrationInfo.JointTargetMatrices.Add(tempMatrix);

				var identityMatrix = new Matrix4(new Vector3());
				var toolMatrix = mechanism.Transform.Matrix;
				toolMatrix = toolMatrix.Inverse();
				// Multiplying by the inverse mechanism transform expresses the absolute target
				// relative to the mechanism base, which is the frame given to
				// CalculateInverseKinematics.
				var fromBaseToTarget = toolMatrix.Multiply(tempMatrix);
				var TargetUsed = new LgTargetMath(identityMatrix, fromBaseToTarget); // Relative value
				TargetUsed.SetRefMatrixInvertOfTarget();

				// jointValues is filled through ref only when the solver succeeds; the result is
				// used with the active tool's frame matrix.
				if (mechanism.CalculateInverseKinematics(TargetUsed.TargetMatrix, Task.ActiveTool.Frame.Matrix, false, ref jointValues))
				{
					RsJointTarget target = new RsJointTarget();
					// The joint target is named from the configured prefix by GetJointTargetName
					// and then added to the task's data declarations before its axes are set.
					target.Name = lgActiveTask.GetJointTargetName(AppSettings.Global.CreateDefaults.JointTargetPrefix);

					Task.DataDeclarations.Add(target);

					RobotAxisValues jValue;
					jValue = new RobotAxisValues();
					jValue.Rax_1 = jointValues[0]; jValue.Rax_2 = jointValues[1]; jValue.Rax_3 = jointValues[2];
					jValue.Rax_4 = jointValues[3]; jValue.Rax_5 = jointValues[4]; jValue.Rax_6 = jointValues[5];

					target.SetRobotAxes(jValue, true);

					// External axes are taken from their present values in the task rather than
					// being solved for.
					target.SetExternalAxes(lgActiveTask.GetPresentExtAxValues(), true);

					TargetInfo targetInfo = new TargetInfo
					{
						Instruction = calibInfo.MoveInstruction,
						Target = target,
						TargetLabel = calibInfo.TargetLabel,
						ReferenceFrame = calibInfo.ReferenceFrame,

						TargetMatrix4 = data.TargetMatrix
					};

					calibInfo.AllTargetInfos.Add(targetInfo);
				}
				else
				{
					// An unreachable point adds no TargetInfo and returns false. The button
					// handler then stays on the current teach target.
					valueReturned = false;
					var content = new[] { ResManager.GetString("OUTPUT_ApproachPointUnReachable") };
					var userMessage = new UserMessage(ResManager.GetString("OUTPUT_CreateAirInstruction"), content, true);
					MainClass.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("OUTPUT_CreateAirInstruction"), ResManager.GetString("OUTPUT_PointUnReachable"));
				}

			}
			// If the move definition has neither a to-point nor a to-joint position, nothing is
			// added and true is returned.
			return valueReturned;
			//</editor-fold>
		}

		/// <summary>
		/// Shows data in the 3D indicator and the position boxes. Any exception is only logged,
		/// leaving the boxes as they were.
		/// </summary>
		private void UpdateNumTextBoxArrays()
        {
			try
			{
				if (m_Indicator == null)
				{
					// The indicator is created on the first call and only moved on later calls.
					m_Indicator = new IndicatorObject(1, false, data.TargetMatrix,
					  AppSettings.Global.TemporaryObjectSizes.ModifyToolHeight, 2);
				}
				else
				{
					m_Indicator.Position = data.TargetMatrix;
				}
				Matrix4 target = data.TargetMatrix;
				// Translation is stored in SI units and shown in the active length unit.
				numPositionX.Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(target.Translation.x);
				numPositionY.Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(target.Translation.y);
				numPositionZ.Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(target.Translation.z);

				// Rotation boxes always show zero here, whatever the orientation in data.
				numRotationX.Value = 0;
				numRotationY.Value = 0;
				numRotationZ.Value = 0;

			}
			catch
            { MainClass.OutputLog("UpdateNumTextBoxArrays: catch"); }
		 
		}

		/// <summary>
		/// Re-subscribes on each load. The removal before adding keeps ExecutedCommand from being
		/// attached twice when Loaded fires more than once.
		/// </summary>
		private void UCSelect_OnLoaded(object sender, RoutedEventArgs e)
		{
			if (calibInfo == null || airPosInputData == null) return;
			EnableGraphicPick();
			// Removing the handler first keeps it subscribed exactly once.
			UIEnvironment.ExecutedCommand -= UIEnvironment_ExecutedCommand;
			UIEnvironment.ExecutedCommand += UIEnvironment_ExecutedCommand;
		}

		/// <summary>
		/// Detaches both event handlers and clears the pick flag, so a later Loaded can attach them
		/// again.
		/// </summary>
		private void UCSelect_OnUnloaded(object sender, RoutedEventArgs e)
		{
			GraphicPicker.GraphicPick -= GraphicPicker_GraphicPick;
			_GraphicPickModeActive = false;
			UIEnvironment.ExecutedCommand -= UIEnvironment_ExecutedCommand;
		}

		/// <summary>
		/// Sets up the position boxes for the current reference frame. Local locks and dims them at
		/// half opacity and returns without changing values.
		/// </summary>
		private void ResetTranslation(bool isButtonClicked)
        {
			SetCurrentDisplayMatrix();

			numPositionX.FormatString = "F";
			numPositionY.FormatString = "F";
			numPositionZ.FormatString = "F";

			if (calibInfo.ReferenceFrame == ReferenceFrame.Local)
			{
				numPositionX.IsReadOnly = true;
				numPositionY.IsReadOnly = true;
				numPositionZ.IsReadOnly = true;

				numPositionX.Opacity = 0.5;
				numPositionY.Opacity = 0.5;
				numPositionZ.Opacity = 0.5;
				return;
			}
			else
            {
				numPositionX.IsReadOnly = false;
				numPositionY.IsReadOnly = false;
				numPositionZ.IsReadOnly = false;
				numPositionX.Opacity = 1;
				numPositionY.Opacity = 1;
				numPositionZ.Opacity = 1;
			}
			
			// Translations are multiplied by 1000 for display, so 0.25 becomes 250.
			numPositionX.Value = currentDisplayMatrix.Translation.x * 1000;
			numPositionY.Value = currentDisplayMatrix.Translation.y * 1000;
			numPositionZ.Value = currentDisplayMatrix.Translation.z * 1000;
		}

		/// <summary>
		/// Same frame rule as ResetTranslation. Outside Local, the rotations are written to
		/// calibInfo rather than to the boxes directly.
		/// </summary>
		private void ResetRotation(bool resetButtonClicked)
        {
			SetCurrentDisplayMatrix();

			numRotationX.FormatString = "F";
			numRotationY.FormatString = "F";
			numRotationZ.FormatString = "F";

			if (calibInfo.ReferenceFrame == ReferenceFrame.Local)
			{
				numRotationX.IsReadOnly = true;
				numRotationY.IsReadOnly = true;
				numRotationZ.IsReadOnly = true;

				numRotationX.Opacity = 0.5;
				numRotationY.Opacity = 0.5;
				numRotationZ.Opacity = 0.5;
				return;
			}
			else
            {
				numRotationX.IsReadOnly = false;
				numRotationY.IsReadOnly = false;
				numRotationZ.IsReadOnly = false;
				numRotationX.Opacity = 1;
				numRotationY.Opacity = 1;
				numRotationZ.Opacity = 1;
			}
			
			// EulerZYX is in radians and converted to degrees, so a value of π/2 becomes 90.
			calibInfo.RotationX = Globals.RadToDeg(currentDisplayMatrix.EulerZYX.x);
			calibInfo.RotationY = Globals.RadToDeg(currentDisplayMatrix.EulerZYX.y);
			calibInfo.RotationZ = Globals.RadToDeg(currentDisplayMatrix.EulerZYX.z);
		}

        /// <summary>
        /// Picks the matrix of targetTransformation that matches calibInfo.ReferenceFrame. Local
        /// uses GetAllValues; the others use the matching Ref matrix.
        /// </summary>
        private void SetCurrentDisplayMatrix()
        {
			switch (calibInfo.ReferenceFrame)
			{
				case ReferenceFrame.Local:
					currentDisplayMatrix = targetTransformation.GetAllValues();
					break;
				case ReferenceFrame.World:
					currentDisplayMatrix = targetTransformation.RefGlobalMatrix;
					break;
				case ReferenceFrame.Workobject:
					currentDisplayMatrix = targetTransformation.RefWorkobjectMatrix;
					break;
				case ReferenceFrame.Tool:
					currentDisplayMatrix = targetTransformation.RefToolMatrix;
					break;
				case ReferenceFrame.UCS:
					currentDisplayMatrix = targetTransformation.RefUserDefinedMatrix;
					break;
			}
		}
      
        /// <summary>
        /// Keeps the environment's frame command, the box editability and the shown values in line
        /// with the chosen frame. Any exception is caught without a log entry.
        /// </summary>
        private void cbReference_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (cbReference.SelectedItem == null)
                    return;
                // Unsubscribing while the frame command runs keeps UIEnvironment_ExecutedCommand
                // from setting cbReference.SelectedIndex again during this handler.
                UIEnvironment.ExecutedCommand -= UIEnvironment_ExecutedCommand;
                string id = null;
                // Indices outside 0 to 3 leave id null, so no command is executed for them.
                switch (cbReference.SelectedIndex)
                {
                    case LOCAL_COORD_SYSTEM:
                        id = UIHelper.GetCmdBarLocalCoordSystem().Id;
                        break;
                    case WORLD_COORD_SYSTEM:
                        id = UIHelper.GetCmdBarWorldCoordSystem().Id;
                        break;
                    case UCS_COORD_SYSTEM:
                        id = UIHelper.GetCmdBarUCSCoordSystem().Id;
                        break;
                    case ACTIVE_WORKOBJECT_COORD_SYSTEM:
                        id = UIHelper.GetCmdBarWorkObjectCoordSystem().Id;
                        break;
                }
                if (id != null) CommandBarButton.FromID(id).Execute();
                UIEnvironment.ExecutedCommand += UIEnvironment_ExecutedCommand;

                // SelectedItem is cast to ReferenceFrame, so the combo items must be
                // ReferenceFrame values.
                if ((ReferenceFrame)cbReference.SelectedItem == ReferenceFrame.Local)
                {
                    numPositionX.IsReadOnly = true;
                    numPositionY.IsReadOnly = true;
                    numPositionZ.IsReadOnly = true;
                    numRotationX.IsReadOnly = true;
                    numRotationY.IsReadOnly = true;
                    numRotationZ.IsReadOnly = true;
                    numPositionX.Opacity = 0.5;
                    numPositionY.Opacity = 0.5;
                    numPositionZ.Opacity = 0.5;
                    numRotationX.Opacity = 0.5;
                    numRotationY.Opacity = 0.5;
                    numRotationZ.Opacity = 0.5;
                }
                else
                {
                    // Returns early when the number boxes do not exist yet, which skips the
                    // recompute below.
                    if (numPositionX == null) return;
                    numPositionX.Opacity = 1;
                    numPositionY.Opacity = 1;
                    numPositionZ.Opacity = 1;
                    numRotationX.Opacity = 1;
                    numRotationY.Opacity = 1;
                    numRotationZ.Opacity = 1;
                    numPositionX.IsReadOnly = false;
                    numPositionY.IsReadOnly = false;
                    numPositionZ.IsReadOnly = false;
                    numPositionX.FormatString = "F";
                    numPositionY.FormatString = "F";
                    numPositionZ.FormatString = "F";
                    numRotationX.IsReadOnly = false;
                    numRotationX.FormatString = "F";
                    numRotationY.IsReadOnly = false;
                    numRotationY.FormatString = "F";
                    numRotationZ.IsReadOnly = false;
                    numRotationZ.FormatString = "F";
                }
                // currentDisplayMatrix is recomputed here, so the values follow the selected frame.
                SetCurrentDisplayMatrix();
                PopulatePosition();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes the display matrix into calibInfo: translation multiplied by 1000, rotation
        /// converted from radians to degrees.
        /// </summary>
        private void PopulatePosition()
        {
			UpdateTranslationValue(numPositionX, LocalAxis.X, currentDisplayMatrix.Translation.x * 1000);
			UpdateTranslationValue(numPositionY, LocalAxis.Y, currentDisplayMatrix.Translation.y * 1000);
			UpdateTranslationValue(numPositionZ, LocalAxis.Z, currentDisplayMatrix.Translation.z * 1000);

			UpdateRotationValue(numRotationX, LocalAxis.X, Globals.RadToDeg(currentDisplayMatrix.EulerZYX.x));
			UpdateRotationValue(numRotationY, LocalAxis.Y, Globals.RadToDeg(currentDisplayMatrix.EulerZYX.y));
			UpdateRotationValue(numRotationZ, LocalAxis.Z, Globals.RadToDeg(currentDisplayMatrix.EulerZYX.z));
        }

        /// <summary>
        /// Routes a value to calibInfo's position property for the given axis. The control argument
        /// is not written to.
        /// </summary>
        void UpdateTranslationValue(DoubleUpDown positionCtrl, LocalAxis axis, double ctrlValue)
        {
			switch (axis)
			{
				case LocalAxis.X:
					calibInfo.PositionX = ctrlValue;
					break;
				case LocalAxis.Y:
					calibInfo.PositionY = ctrlValue;
					break;
				case LocalAxis.Z:
					calibInfo.PositionZ = ctrlValue;
					break;
			}			
		}

        /// <summary>
        /// Routes a value to calibInfo's rotation property for the given axis.
        /// </summary>
        void UpdateRotationValue(DoubleUpDown rotationCtrl, LocalAxis axis, double ctrlValue)
        {
			switch (axis)
			{
				case LocalAxis.X:
					calibInfo.RotationX = ctrlValue;
					break;
				case LocalAxis.Y:
					calibInfo.RotationY = ctrlValue;
					break;
				case LocalAxis.Z:
					calibInfo.RotationZ = ctrlValue;
					break;
			}			
		}

		/// <summary>
		/// Maps the environment's frame command back to a cbReference index, which then runs
		/// cbReference_SelectionChanged. The tool frame command changes nothing.
		/// </summary>
		void UIEnvironment_ExecutedCommand(object sender, ExecutedCommandEventArgs e)
        {
			if (e.Control.Id == UIHelper.GetCmdBarLocalCoordSystem().Id)
				cbReference.SelectedIndex = LOCAL_COORD_SYSTEM;
			else if (e.Control.Id == UIHelper.GetCmdBarWorldCoordSystem().Id)
				cbReference.SelectedIndex = WORLD_COORD_SYSTEM;
			else if (e.Control.Id == UIHelper.GetCmdBarUCSCoordSystem().Id)
				cbReference.SelectedIndex = UCS_COORD_SYSTEM;
			else if (e.Control.Id == UIHelper.GetCmdBarWorkObjectCoordSystem().Id)
				cbReference.SelectedIndex = ACTIVE_WORKOBJECT_COORD_SYSTEM;
			else if (e.Control.Id == UIHelper.GetCmdBarToolCoordSystem().Id)
			{
			}
		}

        private void UpdateConfirmButtonVisibility()
        {
				//Make this button visible only once all target info is added to list.
				//Ensures that the move instruction is placed before modifying the position.
				if (calibInfo.AllTargetInfos.Count == calibInfo.GetTargetCount())
				{
					btnConfirm.Visibility = Visibility.Visible;
				}

			// A changed template hides the button even when the target count is complete. Nothing
			// else here hides it.
			if (calibInfo.IsTemplateChanged)
			{
				btnConfirm.Visibility = Visibility.Hidden;
				
			}
		}

		/// <summary>
		/// Creates or modifies the target for the selected teach target, depending on the button
		/// caption, and then advances in create mode.
		/// </summary>
		private void ButtonCreateTarget_OnClick(object sender, RoutedEventArgs e)
		{
			try
			{
				// Both the long caption and its two-word form set by
				// cbTeachTarget_OnSelectionChanged count as create mode.
				if (btnCreateTarget.Content.ToString().Equals(CreateButtonText) || btnCreateTarget.Content.ToString().Equals("Create Target"))
				{
					// An unreachable joint target returns here, skipping the confirm update and
					// the advance to the next teach target.
					if (!CreateAirMove(calibInfo.LgTask.Task, new RobotConfiguration()))
						return;
					// After the last teach target is created, the button switches to Modify.
					if (cbTeachTarget.SelectedIndex == calibInfo.GetTargetCount() - 1)
						btnCreateTarget.Content = ModifyButtonText;
				}
				else if (btnCreateTarget.Content.ToString().Equals(ModifyButtonText) || btnCreateTarget.Content.ToString().Equals("Modify Target"))
				{
					//Update target info in the arraylist
					foreach (TargetInfo targetInfo in calibInfo.AllTargetInfos)
					{

						// The TargetInfo to modify is matched by the label's ParameterName, not by
						// list position.
						PpInstructionArgumentData ppInstructionArgumentData = (PpInstructionArgumentData)cbTeachTarget.SelectedItem;

						if (targetInfo.TargetLabel.ParameterName.Equals(ppInstructionArgumentData.ParameterName))
						{
							// Without a pick since the last click, the matching TargetInfo is left
							// unchanged.
							if (!bPositionUpdated) break;
							var previousInstruction = targetInfo.Instruction;
							var previousReferenceFrame = targetInfo.ReferenceFrame;
							var previousMatrix = targetInfo.TargetMatrix4;
							targetInfo.Instruction = calibInfo.MoveInstruction;
							targetInfo.ReferenceFrame = calibInfo.ReferenceFrame;
							targetInfo.TargetMatrix4 = data.TargetMatrix;

							// The paired CAD entry receives the new instruction, frame and matrix
							// too.
							ModifyAssociatedCadTargets(targetInfo);
							// A robot target with the same display name is moved to data; a joint
							// target of that name is re-solved below.
							RsTarget target = calibInfo.LgTask.FindTarget(targetInfo.Target.DisplayName);
							if (target != null)
							{
								lg = new LgTarget(target);
								lg.SetTargetMatrix(data);
							}
							RsJointTarget jt = calibInfo.LgTask.FindJointTargetByName(targetInfo.Target.DisplayName);
							if (jt != null)
							{
								Mechanism mechanism = calibInfo.LgTask.Task.Mechanism;

								double[] jointValues = new double[Constants.MaxJoints] { 0, 0, 0, 0, 0, 0 };

								var tempMatrix = data.TargetMatrix; // Absolute value
								var identityMatrix = new Matrix4(new Vector3());
								var toolMatrix = mechanism.Transform.Matrix;
								toolMatrix = toolMatrix.Inverse();
								var fromBaseToTarget = toolMatrix.Multiply(tempMatrix);
								var TargetUsed = new LgTargetMath(identityMatrix, fromBaseToTarget); // Relative value
								TargetUsed.SetRefMatrixInvertOfTarget();

								if (mechanism.CalculateInverseKinematics(TargetUsed.TargetMatrix, calibInfo.LgTask.Task.ActiveTool.Frame.Matrix, false, ref jointValues))
								{
									RobotAxisValues jValue;
									jValue = new RobotAxisValues();
									jValue.Rax_1 = jointValues[0]; jValue.Rax_2 = jointValues[1]; jValue.Rax_3 = jointValues[2];
									jValue.Rax_4 = jointValues[3]; jValue.Rax_5 = jointValues[4]; jValue.Rax_6 = jointValues[5];
									jt.SetRobotAxes(jValue, true);
									jt.SetExternalAxes(calibInfo.LgTask.GetPresentExtAxValues(), true);
								}
								else
								{
									// If inverse kinematics fails, the TargetInfo and its CAD pair
									// are restored to their previous values and a warning is
									// logged; the joint target keeps its old axes.
									targetInfo.Instruction = previousInstruction;
									targetInfo.ReferenceFrame = previousReferenceFrame;
									targetInfo.TargetMatrix4 = previousMatrix;
									ModifyAssociatedCadTargets(targetInfo);
									MainClass.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("OUTPUT_CreateAirInstruction"), ResManager.GetString("OUTPUT_PointUnReachable"));
								}
							}
							break;
						}
					}
				}
				UpdateConfirmButtonVisibility();
				// The next Modify needs a fresh pick. Advancing the teach target (create mode
				// only) runs cbTeachTarget_OnSelectionChanged.
				bPositionUpdated = false;
				// this to move to next
				if (cbTeachTarget.SelectedIndex < calibInfo.GetTargetCount() - 1 && !bEdit)
					cbTeachTarget.SelectedIndex++;
			}

			catch (Exception ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Error, "Create/Modify Targets", ex.Message);
			}
		}

		/// <summary>
		/// Builds a new robot target in calibInfo.WorkObject from a stored matrix. The TargetLabel
		/// is not copied, so the caller must set it.
		/// </summary>
		private TargetInfo CreateAirMoveCopy(TargetInfo targetInfo)
		{
			// Create robot target
			var targetMathData = new LgTargetMath(new Matrix4(new Vector3()), targetInfo.TargetMatrix4);
			var target = calibInfo.LgTask.CreateTarget(targetMathData, new RobotConfiguration(), 1, calibInfo.WorkObject);

			// Construct TargetInfo
			TargetInfo newTargetInfo = new TargetInfo
			{
				Instruction = targetInfo.Instruction,
				Target = target,
				ReferenceFrame = targetInfo.ReferenceFrame,
				TargetMatrix4 = targetInfo.TargetMatrix4
			};

			return newTargetInfo;
		}

		/// <summary>
		/// Finds the CAD entry paired with a taught entry: half the target count plus the entry's
		/// position. It returns null if that index is out of range or the label there is not a CAD
		/// label.
		/// </summary>
		private TargetInfo GetCorrespondingCadTargetInfo(TargetInfo targetInfo)
		{
			// This counts the entries before the first one that Equals targetInfo. If none match,
			// it equals the list count.
			int indexDifference = calibInfo.AllTargetInfos.TakeWhile(allTargetInfo => !allTargetInfo.Equals(targetInfo)).Count();
			// For example, with 6 targets and the entry at index 1, the result is 6 / 2 + 1 = 4.
			int correspondingCadTargetIndex = calibInfo.GetTargetCount() / 2 + indexDifference;
			if (correspondingCadTargetIndex >= calibInfo.AllTargetInfos.Count) return null;

			var correspondingCadTargetInfo = calibInfo.AllTargetInfos[correspondingCadTargetIndex];
			if (IsCadTypeTarget(correspondingCadTargetInfo.TargetLabel)) return correspondingCadTargetInfo;

			return null;
		}

		/// <summary>
		/// Copies the instruction, frame and matrix into the paired CAD entry only. The CAD entry's
		/// robot target itself is not moved here.
		/// </summary>
		private void ModifyAssociatedCadTargets(TargetInfo targetInfo)
        {
			var correspondingCadTargetInfo = GetCorrespondingCadTargetInfo(targetInfo);
			if (correspondingCadTargetInfo == null || correspondingCadTargetInfo.Target == null) return;

			correspondingCadTargetInfo.Instruction = targetInfo.Instruction;
			correspondingCadTargetInfo.ReferenceFrame = targetInfo.ReferenceFrame;
			correspondingCadTargetInfo.TargetMatrix4 = targetInfo.TargetMatrix4;
		}

		/// <summary>
		/// Fills the CAD half of the list by copying the taught half. The create button is disabled
		/// on every call, even when no copies are made.
		/// </summary>
		private void CreateCadTargets()
        {
			btnCreateTarget.IsEnabled = false;
			// Copies are made only when exactly the taught half exists. Otherwise the CAD copies
			// exist already, or some taught targets are still missing.
			if (calibInfo.AllTargetInfos.Count != calibInfo.GetTargetCount() / 2)
				return;
			int size = calibInfo.AllTargetInfos.Count;
			for (int i = 0; i < size; i++)
			{
				var clonedTargetInfo = CreateAirMoveCopy(calibInfo.AllTargetInfos[i]);

				// Labels come from the template's list offset by size. With 3 taught targets, the
				// copies get labels 3, 4 and 5.
				clonedTargetInfo.TargetLabel = calibInfo.GetTargetLabelsByTemplate(calibInfo.Template)[i + size];

				calibInfo.AllTargetInfos.Add(clonedTargetInfo);
			}
			UpdateConfirmButtonVisibility();
		}

		/// <summary>
		/// Reacts to moving to another teach target. It re-enables the create button, creates the
		/// CAD copies when a CAD label is reached, syncs cbTargetName and adjusts the caption.
		/// </summary>
		private void cbTeachTarget_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var ppInstructionArgumentData = (PpInstructionArgumentData)cbTeachTarget.SelectedItem;

			btnCreateTarget.IsEnabled = true;
			UpdateConfirmButtonVisibility();

			//Create target for Cad type points so that it is associated with Cad Path.
			if (IsCadTypeTarget(ppInstructionArgumentData))
				CreateCadTargets();

			// Setting the index to -1 first makes the next assignment raise SelectionChanged even
			// when the index does not change. If the teach index is past the end of cbTargetName,
			// the old index is put back.
			int temp = cbTargetName.SelectedIndex;
			cbTargetName.SelectedIndex = -1;
			if (cbTeachTarget.SelectedIndex > (cbTargetName.Items.Count - 1))
				cbTargetName.SelectedIndex = temp;
			else
				cbTargetName.SelectedIndex = cbTeachTarget.SelectedIndex;

			if (cbTeachTarget.SelectedIndex == calibInfo.GetTargetCount() - 1)
			{
				var selection = btnCreateTarget.Content.ToString();
				var splittedStrings = selection.Split();
				// The caption is cut to its first two words, so "Create Target and Go Next"
				// becomes "Create Target". Captions with fewer than two words would throw here.
				selection = splittedStrings[0] + " " + splittedStrings[1];
				btnCreateTarget.Content = selection;
			}

			// In edit mode the caption is always Modify.
			if (bEdit)
				btnCreateTarget.Content = ModifyButtonText;
		}

		/// <summary>
		/// A label counts as CAD when its ParameterName contains "Cad", matched case-sensitively.
		/// </summary>
		private bool IsCadTypeTarget(PpInstructionArgumentData ppInstructionArgumentData)
		{
			if (ppInstructionArgumentData.ParameterName.Contains("Cad"))
				return true;

			return false;
		}

		/// <summary>
		/// Shows the stored values of an already created target and switches the button to Modify.
		/// If no TargetInfo matches, the caption stays the create text.
		/// </summary>
		private void cbTargetName_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			btnCreateTarget.Content = CreateButtonText;

			foreach (TargetInfo targetInfo in calibInfo.AllTargetInfos)
			{
				// The match compares against calibInfo.Target, not the combo's selected item
				// directly.
				if (targetInfo.Target.Name.Equals(calibInfo.Target))
				{
					cbInstruction.SelectedItem = targetInfo.Instruction;
					// Setting the reference frame runs cbReference_SelectionChanged. The position
					// boxes are then overwritten with the stored translation, multiplied by 1000.
					cbReference.SelectedItem = targetInfo.ReferenceFrame;
					numPositionX.Value = targetInfo.TargetMatrix4.Translation.x * 1000;
					numPositionY.Value = targetInfo.TargetMatrix4.Translation.y * 1000;
					numPositionZ.Value = targetInfo.TargetMatrix4.Translation.z * 1000;

					btnCreateTarget.Content = ModifyButtonText;
				}
			}
		}

		/// <summary>
		/// Rebuilds calibInfo.Targets from the labels in list order and opens the verification
		/// control in the right tool window.
		/// </summary>
		private void ButtonConfirm_OnClick(object sender, RoutedEventArgs e)
		{
			calibInfo.Targets = new System.Collections.ObjectModel.ObservableCollection<string>();
			for (int i = 0; i < calibInfo.AllTargetInfos.Count; i++)
				calibInfo.Targets.Add(calibInfo.AllTargetInfos[i].TargetLabel.ParameterName);

			// part_name is whatever the last face pick or the edit constructor set.
			var UcVerifyCalibInstruction = new UCVerifyCalibInstruction(calibInfo, part_name);
			var UcHost = new HostWpfUserControl.UCHost(UcVerifyCalibInstruction, "Calibration",
				new Size(UcVerifyCalibInstruction.Width, UcVerifyCalibInstruction.Height));
			HostWpfUserControl.UIManager.Instance.ShowUCIntoRightTW(UcHost);
		}
	}
}
