/*
 * Lets the user edit the targets of a selected range of path items in one of five modes: copy the
 * current target's X axis, copy its orientation, change offset and angles per axis, or interpolate
 * orientation or offset between the first and last motion targets. ActivateControl records the
 * current item and the two range ends. SetControlVisibility then turns the checked radio button
 * into _RadioType, lays out the groups and has RefreshGroup load the targets into LgTargetMath
 * working copies, position boxes and angle sliders. Slider, text box and graphic-pick handlers
 * edit the working copies, and UpdateOutputBoxes writes them back to the controls under
 * _blockEventFlag and moves the preview markers. OnFinished writes the working copies into the
 * items first and then runs the chosen operation, refreshing the item list from the index the
 * operation reports.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.ObjectLogic;
using ProcessPac.ppSupport;
using ProcessPac.ppUserControls;
using ProcessPac.UI;

namespace ProcessPac.PathViews.UserControls.Edit
{
	/// <summary>
	/// Panel that holds the mode choice, the current or first target group and the last target
	/// group, plus preview markers that live only while the panel has a selected range.
	/// </summary>
	public class ucModifySelectedTargets : CommonUCInterface
	{
		/// <summary>
		/// One value per radio button. None is set only when no radio is checked, and it stops both
		/// reloads in RefreshGroup and drawing in UpdateIndicator.
		/// </summary>
		internal enum eRadioType : int
		{
			None = 0,
			CopyAngle = 1,
			CopyOrient = 2,
			ModifyOffsetOrient = 3,
			InterpOrient = 4,
			InterpOffset = 5,
		}

		/// <summary>
		/// Stays false for all of BuildControl, so CheckedChanged events raised while the default
		/// radio is set do not call SetControlVisibility before the lists and tags are ready.
		/// </summary>
		private bool _FormInitialized;
		/// <summary>
		/// Set only by SetControlVisibility. RefreshGroup, UpdateOutputBoxes, UpdateIndicator,
		/// OnFinished and UpdateReferenceTargets all branch on it.
		/// </summary>
		private eRadioType _RadioType;
		/// <summary>
		/// The mode seen by the previous SetControlVisibility run. RefreshGroup compares it with
		/// _RadioType to decide whether the boxes are reloaded from the path.
		/// </summary>
		private eRadioType _PrevRadioType;
		/// <summary>
		/// Unedited copy of the loaded current or first target. UpdateReferenceTargets uses it to
		/// put back a type 8 or 16 item unchanged. It stays null until a reset loads a target.
		/// </summary>
		private LgTargetMath _FirstTargetOriginalData;
		/// <summary>
		/// The view's active item at activation. The one-group modes load from it in ResetOneGroup
		/// and write back to it in UpdateReferenceTargets.
		/// </summary>
		private PathItem _CurPathItem;
		/// <summary>
		/// Ends of the selected range as reported by the item lists. They are set to null when
		/// there is no range, which makes ResetTwoGroups return early.
		/// </summary>
		private PathItem _FirstMotionPathItem;
		private PathItem _LastMotionPathItem;
		/// <summary>
		/// Preview markers, created on first use by the Update indicator methods and set back to
		/// null when removed, so a null field means nothing is drawn.
		/// </summary>
		private IndicatorObject _FirstIndicatorReference;
		private IndicatorObject _FirstIndicatorTool;
		private IndicatorObject _LastIndicatorReference;
		private IndicatorObject _LastIndicatorTool;
		/// <summary>
		/// Triangle label inside the first position box, found by name in BuildControl. It stays
		/// null if no such child exists, and every use checks for that.
		/// </summary>
		private System.Windows.Forms.Label _FirstInputArrow;
		/// <summary>
		/// Set after ModifyOffsetOrient is applied. While it is true, the reset methods and
		/// UpdateOutputBoxes leave the first position box as the user typed it.
		/// SetControlVisibility clears it again.
		/// </summary>
		private bool _KeepFirstOffset;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupOperations;
		private System.Windows.Forms.RadioButton radCopyAngle;
		private System.Windows.Forms.ComboBox cmbInterpOrient;
		private System.Windows.Forms.RadioButton radInterpOffset;
		private System.Windows.Forms.RadioButton radInterpOrient;
		private System.Windows.Forms.RadioButton radModifyOffsetOrient;
		private System.Windows.Forms.RadioButton radCopyOrient;
		private System.Windows.Forms.GroupBox groupFirstTarget;
		private System.Windows.Forms.GroupBox groupLastTarget;
		private ProcessPac.UI.SliderEx sliderExFirstZ;
		private ProcessPac.UI.SliderEx sliderExFirstY;
		private System.Windows.Forms.Label lblAngle1;
		private ProcessPac.ppUserControls.PosInput posInputFirstTarget;
		private ProcessPac.UI.SliderEx sliderExFirstX;
		private ProcessPac.UI.SliderEx sliderExLastZ;
		private ProcessPac.UI.SliderEx sliderExLastY;
		private System.Windows.Forms.Label lblAngle2;
		private ProcessPac.ppUserControls.PosInput posInputLastTarget;
		private ProcessPac.UI.SliderEx sliderExLastX;
		private System.Windows.Forms.Button m_Apply;
		private System.Windows.Forms.Button m_Cancel;
		private System.Windows.Forms.CheckBox chkOffsetX;
		private System.Windows.Forms.CheckBox chkAngleZ;
		private System.Windows.Forms.CheckBox chkAngleY;
		private System.Windows.Forms.CheckBox chkAngleX;
		private System.Windows.Forms.CheckBox chkOffsetZ;
		private System.Windows.Forms.CheckBox chkOffsetY;
		/// <summary>
		/// Working copies of the current or first target and of the last target. Every slider, text
		/// box and pick edit lands here, and nothing reaches the path items until OnFinished.
		/// </summary>
		private LgTargetMath _FirstTargetData = new LgTargetMath();
		private LgTargetMath _LastTargetData = new LgTargetMath();
		/// <summary>
		/// Display data handed to each position box on activation. A graphic pick replaces it with
		/// the box's active data.
		/// </summary>
		private PosInputData _FirstTargetPosInputData = new PosInputData(ResManager.GetString("Label_Text_OFFSET"), string.Empty, 16, 1, false, true);
		private PosInputData _LastTargetPosInputData = new PosInputData(ResManager.GetString("Label_Text_OFFSET"), string.Empty, 16, 1, false, true);
		/// <summary>
		/// Both lists are indexed by the Tag values set in BuildControl. The sliders are first X,
		/// Y, Z then last X, Y, Z, and the checkboxes are offset X, Y, Z then angle X, Y, Z.
		/// </summary>
		private List<SliderEx> _ListSliderEx = new List<SliderEx>();
		private List<System.Windows.Forms.CheckBox> _ListCheckBtn = new List<System.Windows.Forms.CheckBox>();

		/// <summary>
		/// BuildControl must follow InitializeComponent, because it reads and tags the controls
		/// created there.
		/// </summary>
		public ucModifySelectedTargets()
		{
			UserControlHeader = ResManager.GetString("PathView_Edit") + " " + ResManager.GetString("PathView_Edit_SelectedTargets");
			UserControlType = eUserControlType.EditTarget;
			InitializeComponent();
			BuildControl();
		}

		/// <summary>
		/// Localizes captions, registers Apply and Cancel with InterfaceHelper, tags the inputs and
		/// fills the index lists, then selects CopyAngle as the default mode.
		/// </summary>
		private void BuildControl()
		{
			groupOperations.Text = ResManager.GetString("SelectedTargets_Group_Operation");
			radCopyAngle.Text = ResManager.GetString("SelectedTargets_CopyAngle");
			radCopyOrient.Text = ResManager.GetString("SelectedTargets_CopyOrient");
			radModifyOffsetOrient.Text = ResManager.GetString("SelectedTargets_ModifyOffsetOrient");
			radInterpOrient.Text = ResManager.GetString("SelectedTargets_InterpOrient");
			radInterpOffset.Text = ResManager.GetString("SelectedTargets_InterpOffset");
			groupFirstTarget.Text = ResManager.GetString("SelectedTargets_Group_CurrentTarget");
			lblAngle1.Text = ResManager.GetString("SelectedTargets_Lbl_Angle");
			groupLastTarget.Text = ResManager.GetString("SelectedTargets_Group_LastTarget");
			lblAngle2.Text = ResManager.GetString("SelectedTargets_Lbl_Angle");
			InterfaceHelper.DefineButton(this, m_Cancel, 4, -1);
			InterfaceHelper.DefineButton(this, m_Apply, 512, -1);
			// Setting SelectedIndex on an empty combo would throw, so the first entry is selected
			// only when items exist.
			if (cmbInterpOrient.Items.Count > 0)
			{
				cmbInterpOrient.SelectedIndex = 0;
			}
			// PosInput_Select and PosInput_ValueChanged read these tags: 0 for the first box and 1
			// for the last.
			int inputIndex = 0;
			posInputFirstTarget.Tag = inputIndex;
			inputIndex++;
			posInputLastTarget.Tag = inputIndex;
			_ListSliderEx.Clear();
			_ListSliderEx.Add(sliderExFirstX);
			_ListSliderEx.Add(sliderExFirstY);
			_ListSliderEx.Add(sliderExFirstZ);
			_ListSliderEx.Add(sliderExLastX);
			_ListSliderEx.Add(sliderExLastY);
			_ListSliderEx.Add(sliderExLastZ);
			_ListCheckBtn.Clear();
			_ListCheckBtn.Add(chkOffsetX);
			_ListCheckBtn.Add(chkOffsetY);
			_ListCheckBtn.Add(chkOffsetZ);
			_ListCheckBtn.Add(chkAngleX);
			_ListCheckBtn.Add(chkAngleY);
			_ListCheckBtn.Add(chkAngleZ);
			// Tags 0-2 are the offset checkboxes and the first-target sliders; tags 3-5 are the
			// angle checkboxes and the last-target sliders. CheckBtn_CheckedChanged and
			// Sliders_ValueChanged split on index 3, so the add order above must match.
			for (int i = 0; i < 6; i++)
			{
				_ListCheckBtn[i].Tag = i;
				_ListSliderEx[i].Tag = i;
			}
			// This raises CheckedChanged, but _FormInitialized is still false, so the layout is
			// applied by the direct call that follows.
			radCopyAngle.Checked = true;
			SetControlVisibility();
			// Set only after the default radio is checked and SetControlVisibility has run once.
			// The CheckedChanged events raised while building are ignored.
			_FormInitialized = true;
			// The arrow label is looked up by child name. If it is missing, _FirstInputArrow stays
			// null and the arrow logic in UpdateCheckbuttonsState is skipped.
			if (posInputFirstTarget.Controls.ContainsKey("m_LabelTriangle"))
			{
				_FirstInputArrow = posInputFirstTarget.Controls["m_LabelTriangle"] as System.Windows.Forms.Label;
			}
		}

		public override void ActivateControl(PathItemLists ItemLists)
		{
			base.ActivateControl(ItemLists);
			// Taken before any reset runs, because ResetOneGroup loads from this item whenever a
			// one-group mode is checked.
			_CurPathItem = _itemLists.ActiveView.ActivePathItem;
			// Resetting to None makes the next RefreshGroup treat any mode as new, so the boxes
			// reload from the targets of this activation instead of keeping the last session's
			// values.
			_PrevRadioType = eRadioType.None;
			// Without a selected range, the first and last items are cleared and every input is
			// disabled. Apply cannot act on an empty selection.
			if (_itemLists.ActiveView.RangeSelected)
			{
				// EnableControls turns Apply off, so a new activation has nothing to apply until
				// the user changes something.
				EnableControls();
				// The range ends must be known before the next call, because ResetTwoGroups reads
				// them when an interpolation mode is already checked.
				_itemLists.GetFirstLastMotionItemInSelectedRange(out _FirstMotionPathItem, out _LastMotionPathItem);
				// With _PrevRadioType reset to None, this call loads the boxes for whichever mode
				// is checked.
				SetControlVisibility();
				return;
			}
			_FirstMotionPathItem = null;
			_LastMotionPathItem = null;
			// Disabling also removes any preview markers left from an earlier session.
			DisableControls();
		}

		public override void DeactivateControl()
		{
			// After the base call, input is disabled and every preview marker is removed through
			// DisableControls.
			base.DeactivateControl();
			DisableControls();
		}

		private void EnableControls()
		{
			groupOperations.Enabled = true;
			groupFirstTarget.Enabled = true;
			groupLastTarget.Enabled = true;
			// Apply stays off until an edit goes through UpdateOutputBoxes.
			m_Apply.Enabled = false;
		}

		private void DisableControls()
		{
			groupOperations.Enabled = false;
			groupFirstTarget.Enabled = false;
			groupLastTarget.Enabled = false;
			m_Apply.Enabled = false;
			RemoveIndicator();
		}

		/// <summary>
		/// Derives _RadioType from the radios, shows or hides the last group, combo and checkboxes,
		/// reloads through RefreshGroup and moves Apply and Cancel. Example: in an interpolation
		/// mode the last group sits at Y 332 with height 155, so the buttons go to 507. In the
		/// other modes the first group gives 172 + 154 + 20 = 346.
		/// </summary>
		private void SetControlVisibility()
		{
			int buttonTop = 0;
			// The checkboxes start hidden, and only the ModifyOffsetOrient branch shows them
			// again.
			SetCheckbuttonsVisable(false);
			// The interpolation modes use both the first and the last target. All other modes edit
			// only the current one.
			if (radInterpOrient.Checked || radInterpOffset.Checked)
			{
				groupLastTarget.Visible = true;
				if (radInterpOrient.Checked)
				{
					cmbInterpOrient.Visible = true;
					_RadioType = eRadioType.InterpOrient;
				}
				else
				{
					cmbInterpOrient.Visible = false;
					_RadioType = eRadioType.InterpOffset;
				}
				// The buttons move below whichever group is the lowest visible one, 20 pixels
				// under it.
				buttonTop = groupLastTarget.Location.Y + groupLastTarget.Height + 20;
			}
			else
			{
				groupLastTarget.Visible = false;
				cmbInterpOrient.Visible = false;
				if (radCopyAngle.Checked)
				{
					_RadioType = eRadioType.CopyAngle;
				}
				else if (radCopyOrient.Checked)
				{
					_RadioType = eRadioType.CopyOrient;
				}
				else if (radModifyOffsetOrient.Checked)
				{
					_RadioType = eRadioType.ModifyOffsetOrient;
					SetCheckbuttonsVisable(true);
				}
				else
				{
					_RadioType = eRadioType.None;
				}
				buttonTop = groupFirstTarget.Location.Y + groupFirstTarget.Height + 20;
			}
			RefreshGroup();
			// RefreshGroup compares against _PrevRadioType, so it must run before this assignment.
			// Otherwise the mode never looks changed and nothing reloads.
			_PrevRadioType = _RadioType;
			// ResetOneGroup and ResetTwoGroups read _KeepFirstOffset through RefreshGroup above,
			// so it is cleared only after they have run.
			_KeepFirstOffset = false;
			m_Apply.Location = new System.Drawing.Point(m_Apply.Location.X, buttonTop);
			m_Cancel.Location = new System.Drawing.Point(m_Cancel.Location.X, buttonTop);
		}

		/// <summary>
		/// Chooses between ResetOneGroup and ResetTwoGroups from the old and new modes, then always
		/// updates which boxes and sliders are enabled.
		/// </summary>
		private void RefreshGroup()
		{
			// Reloads the boxes only when the mode moves between the one-group and two-group
			// layouts, or on the first mode after activation. Switching between CopyAngle,
			// CopyOrient and ModifyOffsetOrient keeps the values already edited.
			if (_RadioType == _PrevRadioType || _RadioType == eRadioType.None)
			{
				return;
			}
			// Example: going from InterpOffset to InterpOrient keeps two groups, so ResetTwoGroups
			// is skipped and the edited values stay. Going from CopyAngle to InterpOffset reloads
			// both range ends.
			if (IsShowTwoGroups(_RadioType))
			{
				if (!IsShowTwoGroups(_PrevRadioType))
				{
					ResetTwoGroups();
				}
			}
			else if (_PrevRadioType == eRadioType.None || IsShowTwoGroups(_PrevRadioType))
			{
				ResetOneGroup();
			}
			// Runs on every real mode change, so the enabled states follow the new mode even when
			// no reload happens.
			UpdateCheckbuttonsState();
		}

		/// <summary>
		/// True for the two interpolation modes only. Those are the modes that show and edit the
		/// last target.
		/// </summary>
		private bool IsShowTwoGroups(eRadioType type)
		{
			if (type == eRadioType.InterpOffset || type == eRadioType.InterpOrient)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Loads the current item's target into _FirstTargetData, the first position box and the
		/// first three sliders.
		/// </summary>
		private void ResetOneGroup()
		{
			// Without a current item the boxes keep their previous contents.
			if (_CurPathItem == null)
			{
				return;
			}
			groupFirstTarget.Text = ResManager.GetString("SelectedTargets_Group_CurrentTarget");
			PathItem itm = _CurPathItem;
			// If the item has no target, the previous _FirstTargetData and its original copy are
			// kept as they were.
			if (itm.HasTarget)
			{
				// Two separate LgTargetMath objects are built, so edits to the working copy leave
				// the restore copy as loaded.
				_FirstTargetData = new LgTargetMath(itm.LgTarget.Target);
				_FirstTargetOriginalData = new LgTargetMath(itm.LgTarget.Target);
			}
			if (!_KeepFirstOffset)
			{
				// The box is bound to the target's reference frame, then shown with the target
				// matrix, and it does not recenter the view on its own.
				posInputFirstTarget.InitControl(2, 0, _FirstTargetData.RefMatrix);
				posInputFirstTarget.ActivateControl(_FirstTargetPosInputData, AppSettings.Global.TemporaryObjectSizes.SphereRadius, _FirstTargetData.TargetMatrix, false);
				posInputFirstTarget.AutoViewCenter = false;
			}
			// The sliders show angles in the active display unit. Y is limited to ±90 and X and Z
			// to ±180 by the slider limits.
			Vector3 angles = _FirstTargetData.AngleXYS;
			// ConvertFromSI turns the SI angles into the active display unit. For example, π/2
			// becomes 90 when degrees are shown.
			sliderExFirstX.Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(angles.x);
			sliderExFirstY.Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(angles.y);
			sliderExFirstZ.Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(angles.z);
		}

		/// <summary>
		/// Loads both ends of the selected range into the two groups. Both working copies and the
		/// restore copy are replaced.
		/// </summary>
		private void ResetTwoGroups()
		{
			// Both ends of the selected range are needed. If either is missing, the boxes keep
			// their previous contents.
			if (_FirstMotionPathItem == null || _LastMotionPathItem == null)
			{
				return;
			}
			// The first group's caption changes from current target to first target, and
			// ResetOneGroup changes it back.
			groupFirstTarget.Text = ResManager.GetString("SelectedTargets_Group_FirstTarget");
			PathItem firstItem = _FirstMotionPathItem;
			_FirstTargetData = new LgTargetMath(firstItem.LgTarget.Target);
			_FirstTargetOriginalData = new LgTargetMath(firstItem.LgTarget.Target);
			if (!_KeepFirstOffset)
			{
				posInputFirstTarget.InitControl(2, 0, _FirstTargetData.RefMatrix);
				posInputFirstTarget.ActivateControl(_FirstTargetPosInputData, AppSettings.Global.TemporaryObjectSizes.SphereRadius, _FirstTargetData.TargetMatrix, false);
				posInputFirstTarget.AutoViewCenter = false;
			}
			Vector3 angles = _FirstTargetData.AngleXYS;
			sliderExFirstX.Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(angles.x);
			sliderExFirstY.Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(angles.y);
			sliderExFirstZ.Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(angles.z);
			PathItem lastItem = _LastMotionPathItem;
			_LastTargetData = new LgTargetMath(lastItem.LgTarget.Target);
			// The last box is always rebound. _KeepFirstOffset guards only the first box.
			posInputLastTarget.InitControl(2, 0, _LastTargetData.RefMatrix);
			posInputLastTarget.ActivateControl(_LastTargetPosInputData, AppSettings.Global.TemporaryObjectSizes.SphereRadius, _LastTargetData.TargetMatrix, false);
			posInputLastTarget.AutoViewCenter = false;
			angles = _LastTargetData.AngleXYS;
			sliderExLastX.Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(angles.x);
			sliderExLastY.Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(angles.y);
			sliderExLastZ.Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(angles.z);
		}

		private void SetCheckbuttonsVisable(bool bVisable)
		{
			// All six checkboxes are shown or hidden together, and ModifyOffsetOrient is the only
			// mode that shows them.
			chkAngleX.Visible = bVisable;
			chkAngleY.Visible = bVisable;
			chkAngleZ.Visible = bVisable;
			chkOffsetX.Visible = bVisable;
			chkOffsetY.Visible = bVisable;
			chkOffsetZ.Visible = bVisable;
		}

		/// <summary>
		/// In ModifyOffsetOrient, each offset text box and each first-target slider follows its
		/// checkbox. In the other modes all three of each are enabled.
		/// </summary>
		private void UpdateCheckbuttonsState()
		{
			if (_RadioType == eRadioType.ModifyOffsetOrient)
			{
				// Example: X and Z offsets checked and Y unchecked. The Y box is disabled, the
				// flag becomes false at i = 1 and stays false, so the arrow is hidden and
				// ShowArrow is turned off.
				bool allOffsetsChecked = true;
				for (int i = 0; i < 3; i++)
				{
					posInputFirstTarget.NumTextBoxArray[i].Enabled = _ListCheckBtn[i].Checked;
					if (allOffsetsChecked)
					{
						allOffsetsChecked = _ListCheckBtn[i].Checked;
					}
					// In ModifyOffsetOrient the angle checkbox at i + 3 enables first-target
					// slider i. The last-target sliders are hidden in this mode.
					_ListSliderEx[i].Enabled = _ListCheckBtn[i + 3].Checked;
				}
				if (_FirstInputArrow != null)
				{
					if (!allOffsetsChecked)
					{
						posInputFirstTarget.ShowArrow = false;
					}
					// The pick arrow is offered only when all three offset axes are enabled,
					// because a graphic pick sets the whole translation at once.
					_FirstInputArrow.Visible = allOffsetsChecked;
				}
			}
			else
			{
				// Outside ModifyOffsetOrient the checkboxes are hidden, so their states are
				// ignored and everything on the first target is enabled.
				if (_FirstInputArrow != null)
				{
					_FirstInputArrow.Visible = true;
				}
				for (int i = 0; i < 3; i++)
				{
					posInputFirstTarget.NumTextBoxArray[i].Enabled = true;
					_ListSliderEx[i].Enabled = true;
				}
			}
		}

		private void RadioButton_CheckedChanged(object sender, EventArgs e)
		{
			// Events raised while BuildControl sets the default radio are ignored here.
			if (_FormInitialized)
			{
				SetControlVisibility();
			}
		}

		/// <summary>
		/// A click on a slider ends any pick in progress and refreshes all outputs, with no slider
		/// excluded.
		/// </summary>
		private void Sliders_Click(object sender, EventArgs e)
		{
			if (_blockEventFlag)
			{
				return;
			}
			DisableGraphicPick();
			UpdateOutputBoxes(true, false, -1);
		}

		/// <summary>
		/// Moves the slider's angle triple into the matching working copy. Example: dragging
		/// sliderExLastY (tag 4) selects _LastTargetData with base 3, reads sliders 3, 4 and 5, and
		/// then rewrites every slider except index 4.
		/// </summary>
		private void Sliders_ValueChanged(object sender, EventArgs e)
		{
			if (_blockEventFlag)
			{
				return;
			}
			// Tags 0-2 edit _FirstTargetData and 3-5 edit _LastTargetData. All three sliders of
			// that group are read, so one moved slider rewrites the full angle triple.
			int sliderIndex = (int)((SliderEx)sender).Tag;
			int firstSlider = 0;
			LgTargetMath targetData = _FirstTargetData;
			if (sliderIndex >= 3)
			{
				targetData = _LastTargetData;
				firstSlider = 3;
			}
			// The triple is read first so the working copy keeps any other angle data. Its x, y
			// and z values are then overwritten from the sliders in SI.
			Vector3 angles = targetData.AngleXYS;
			angles.x = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(_ListSliderEx[firstSlider].Value);
			angles.y = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(_ListSliderEx[firstSlider + 1].Value);
			angles.z = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(_ListSliderEx[firstSlider + 2].Value);
			targetData.SetAngleXYS(angles);
			// The slider being dragged is excluded from the write-back so that its own value is
			// not reset while it moves.
			UpdateOutputBoxes(true, false, sliderIndex);
		}

		private void PosInput_Select(object sender, EventArgs e)
		{
			// Tag 0 is the first-target box and 1 the last-target box. Selecting a box whose arrow
			// already shows turns picking off, so the select event acts as a toggle.
			if ((int)((PosInput)sender).Tag == 0)
			{
				if (posInputFirstTarget.ShowArrow)
				{
					DisableGraphicPick();
					return;
				}
				// Picking is ended before this box's arrow is shown, so the next pick goes to this
				// box.
				DisableGraphicPick();
				posInputFirstTarget.ShowArrow = true;
				EnableGraphicPick();
				// Refreshing also enables Apply and moves the preview markers to the current
				// working copies.
				UpdateOutputBoxes(true, false, -1);
				return;
			}
			if (posInputLastTarget.ShowArrow)
			{
				DisableGraphicPick();
				return;
			}
			DisableGraphicPick();
			posInputLastTarget.ShowArrow = true;
			EnableGraphicPick();
			UpdateOutputBoxes(true, false, -1);
		}

		/// <summary>
		/// A typed value replaces the whole target matrix of the matching working copy. The sliders
		/// are then redrawn from the new matrix.
		/// </summary>
		private void PosInput_ValueChanged(object sender, EventArgs e)
		{
			if (_blockEventFlag)
			{
				return;
			}
			if ((int)((PosInput)sender).Tag == 0)
			{
				_FirstTargetData.TargetMatrix = posInputFirstTarget.Matrix;
			}
			else
			{
				_LastTargetData.TargetMatrix = posInputLastTarget.Matrix;
			}
			DisableGraphicPick();
			UpdateOutputBoxes(true, false, -1);
		}

		private void CheckBtn_CheckedChanged(object sender, EventArgs e)
		{
			if (_blockEventFlag)
			{
				return;
			}
			System.Windows.Forms.CheckBox checkBox = (System.Windows.Forms.CheckBox)sender;
			int checkIndex = (int)checkBox.Tag;
			// Indices 0-2 gate the first offset text boxes, and 3-5 gate the first angle sliders
			// at index - 3.
			if (checkIndex < 3)
			{
				posInputFirstTarget.NumTextBoxArray[checkIndex].Enabled = checkBox.Checked;
			}
			else
			{
				_ListSliderEx[checkIndex - 3].Enabled = checkBox.Checked;
			}
			// Recomputes all gates and the arrow, so the arrow shows again only when all three
			// offset boxes are enabled.
			UpdateCheckbuttonsState();
		}

		/// <summary>
		/// Hides any shown arrow before the base class ends pick mode, so no box waits for a pick
		/// that will never come.
		/// </summary>
		public override void DisableGraphicPick()
		{
			// The arrows are hidden only while pick mode is active. The base call then ends pick
			// mode.
			if (_GraphicPickModeActive)
			{
				if (posInputFirstTarget.ShowArrow)
				{
					posInputFirstTarget.ShowArrow = false;
				}
				if (posInputLastTarget.ShowArrow)
				{
					posInputLastTarget.ShowArrow = false;
				}
			}
			base.DisableGraphicPick();
		}

		protected override void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
		{
			// Only the box whose arrow is showing takes the picked point. Only the translation
			// changes and the orientation is kept.
			if (posInputFirstTarget.ShowArrow)
			{
				// The box's active display data is stored in the field before the working copy's
				// translation is replaced.
				_FirstTargetPosInputData = posInputFirstTarget.GetActivePosInputData();
				_FirstTargetData.SetTargetMatrixTranslation(e.PickedPosition);
				DisableGraphicPick();
				UpdateOutputBoxes(true, true, -1);
				return;
			}
			if (posInputLastTarget.ShowArrow)
			{
				_LastTargetPosInputData = posInputLastTarget.GetActivePosInputData();
				_LastTargetData.SetTargetMatrixTranslation(e.PickedPosition);
				DisableGraphicPick();
				UpdateOutputBoxes(true, true, -1);
			}
		}

		/// <summary>
		/// Writes the working copies back into the boxes and sliders. ExcludeSlider is a slider tag
		/// left untouched, and -1 rewrites every slider that is written.
		/// </summary>
		private void UpdateOutputBoxes(bool StoreRefMatrix, bool SetFocusToApply, int ExcludeSlider)
		{
			// Apply is enabled and the preview moved only when this is not a nested call made from
			// inside a blocked update.
			if (!_blockEventFlag)
			{
				m_Apply.Enabled = true;
				// Draws both the reference marker and the tool marker at the current working
				// copies.
				UpdateIndicator(false);
			}
			// The flag stays set while sliders and position boxes are written from code, so their
			// change events return at once instead of feeding back into the target data.
			_blockEventFlag = true;
			// After an apply in ModifyOffsetOrient the first offset box keeps what the user typed.
			// Writing the target matrix here would overwrite it.
			if (!_KeepFirstOffset)
			{
				posInputFirstTarget.MatrixUpdate(_FirstTargetData.TargetMatrix, _FirstTargetData.RefMatrix);
			}
			posInputLastTarget.MatrixUpdate(_LastTargetData.TargetMatrix, _LastTargetData.RefMatrix);
			Vector3 angles = _FirstTargetData.AngleXYS;
			// Example: ExcludeSlider 1, meaning the first Y slider is being dragged. Only the
			// first X and Z sliders are rewritten here.
			if (ExcludeSlider != 0)
			{
				sliderExFirstX.Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(angles.x);
			}
			if (ExcludeSlider != 1)
			{
				sliderExFirstY.Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(angles.y);
			}
			if (ExcludeSlider != 2)
			{
				sliderExFirstZ.Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(angles.z);
			}
			// The last-target sliders are refreshed only in the interpolation modes, where that
			// group is visible.
			if (IsShowTwoGroups(_RadioType))
			{
				angles = _LastTargetData.AngleXYS;
				if (ExcludeSlider != 3)
				{
					sliderExLastX.Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(angles.x);
				}
				if (ExcludeSlider != 4)
				{
					sliderExLastY.Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(angles.y);
				}
				if (ExcludeSlider != 5)
				{
					sliderExLastZ.Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(angles.z);
				}
			}
			// Cleared only after every control write, so change events raised during those writes
			// all returned early.
			_blockEventFlag = false;
		}

		/// <summary>
		/// Creates or moves the first reference and tool markers. Any exception is logged and
		/// swallowed, so a failed preview does not stop the edit.
		/// </summary>
		private void UpdateFirstIndicator(bool ShowRefMatrixOnly)
		{
			try
			{
				// Markers are created on first use and then moved by setting Position, so repeated
				// edits do not add new objects to the station.
				if (_FirstIndicatorReference == null)
				{
					_FirstIndicatorReference = new IndicatorObject(4, false, _FirstTargetData.RefMatrix, 2.0 * AppSettings.Global.TemporaryObjectSizes.RefFrame, 1);
				}
				else
				{
					_FirstIndicatorReference.Position = _FirstTargetData.RefMatrix;
				}
				// With ShowRefMatrixOnly set, the tool marker is neither created nor moved, but an
				// existing one stays where it was.
				if (!ShowRefMatrixOnly)
				{
					if (_FirstIndicatorTool == null)
					{
						_FirstIndicatorTool = new IndicatorObject(1, false, _FirstTargetData.TargetMatrix, AppSettings.Global.TemporaryObjectSizes.ModifyToolHeight, 7);
					}
					else
					{
						_FirstIndicatorTool.Position = _FirstTargetData.TargetMatrix;
					}
				}
			}
			catch (Exception ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Error, "Update First Indicator: ", ex.Message);
			}
		}

		/// <summary>
		/// Same handling as UpdateFirstIndicator, but drawn from _LastTargetData.
		/// </summary>
		private void UpdateLastIndicator(bool ShowRefMatrixOnly)
		{
			try
			{
				if (_LastIndicatorReference == null)
				{
					_LastIndicatorReference = new IndicatorObject(4, false, _LastTargetData.RefMatrix, 2.0 * AppSettings.Global.TemporaryObjectSizes.RefFrame, 1);
				}
				else
				{
					_LastIndicatorReference.Position = _LastTargetData.RefMatrix;
				}
				if (!ShowRefMatrixOnly)
				{
					if (_LastIndicatorTool == null)
					{
						_LastIndicatorTool = new IndicatorObject(1, false, _LastTargetData.TargetMatrix, AppSettings.Global.TemporaryObjectSizes.ModifyToolHeight, 7);
					}
					else
					{
						_LastIndicatorTool.Position = _LastTargetData.TargetMatrix;
					}
				}
			}
			catch (Exception ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Error, "Update Last Indicator: ", ex.Message);
			}
		}

		/// <summary>
		/// Each marker is removed from the scene and its field set to null, so the next update
		/// creates a new one.
		/// </summary>
		private void RemoveFirstIndicator()
		{
			if (_FirstIndicatorReference != null)
			{
				_FirstIndicatorReference.Remove();
				_FirstIndicatorReference = null;
			}
			if (_FirstIndicatorTool != null)
			{
				_FirstIndicatorTool.Remove();
				_FirstIndicatorTool = null;
			}
		}

		private void RemoveLastIndicator()
		{
			if (_LastIndicatorReference != null)
			{
				_LastIndicatorReference.Remove();
				_LastIndicatorReference = null;
			}
			if (_LastIndicatorTool != null)
			{
				_LastIndicatorTool.Remove();
				_LastIndicatorTool = null;
			}
		}

		/// <summary>
		/// Chooses which preview markers to draw for the current mode.
		/// </summary>
		private void UpdateIndicator(bool ShowRefMatrixOnly)
		{
			// With no mode chosen nothing is drawn. In one-group modes any last-target markers are
			// removed so that stale preview does not remain.
			if (_RadioType == eRadioType.None)
			{
				return;
			}
			UpdateFirstIndicator(ShowRefMatrixOnly);
			if (IsShowTwoGroups(_RadioType))
			{
				UpdateLastIndicator(ShowRefMatrixOnly);
				return;
			}
			RemoveLastIndicator();
		}

		/// <summary>
		/// Clears both sets of preview markers. It is called whenever input is disabled.
		/// </summary>
		private void RemoveIndicator()
		{
			RemoveFirstIndicator();
			RemoveLastIndicator();
		}

		public override void OnFinished()
		{
			// The edited first/last or current target is written back first, because each
			// operation below takes that target as its reference.
			UpdateReferenceTargets();
			int refreshFrom;
			// If _RadioType is None, no case matches and only UpdateReferenceTargets runs, which
			// also writes nothing for None.
			switch (_RadioType)
			{
				case eRadioType.CopyAngle:
					// The list is refreshed only when the operation reports a change, starting
					// from the index it returns.
					if (_itemLists.AlignToolXtoSelectedToolX(out refreshFrom))
					{
						_itemLists.ActiveView.RefreshItemList(refreshFrom, false);
					}
					break;
				case eRadioType.CopyOrient:
					if (_itemLists.ApplyOrientationFromSelected(out refreshFrom))
					{
						_itemLists.ActiveView.RefreshItemList(refreshFrom, false);
					}
					break;
				case eRadioType.ModifyOffsetOrient:
					ApplyModifyOffsetAngle();
					break;
				case eRadioType.InterpOrient:
					ApplyInterpolateOrientation();
					break;
				case eRadioType.InterpOffset:
					if (_itemLists.InterpolateTargetOffset(out refreshFrom, false))
					{
						_itemLists.ActiveView.RefreshItemList(refreshFrom, false);
					}
					break;
			}
		}

		/// <summary>
		/// Applies the first group's offset and angles to the qualifying items in the selected
		/// range. Example: with millimetres shown, offsets 10, 0, 5 and only X and Z checked,
		/// SetOffset gets (0.01, 0, 0.005) with mask {true, false, true} and leaves each item's Y
		/// offset as it was.
		/// </summary>
		private void ApplyModifyOffsetAngle()
		{
			// Offsets and angles are read from the controls in display units and converted to SI
			// before they are applied.
			Vector3 vec3Offset = new Vector3();
			// Disabled boxes are still read. The masks below decide which axes are written.
			vec3Offset.x = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(posInputFirstTarget.NumTextBoxArray[0].Value);
			vec3Offset.y = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(posInputFirstTarget.NumTextBoxArray[1].Value);
			vec3Offset.z = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(posInputFirstTarget.NumTextBoxArray[2].Value);
			Vector3 vec3Angle = new Vector3();
			vec3Angle.x = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(_ListSliderEx[0].Value);
			vec3Angle.y = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(_ListSliderEx[1].Value);
			vec3Angle.z = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(_ListSliderEx[2].Value);
			bool[] offsetXYZ = new bool[] { chkOffsetX.Checked, chkOffsetY.Checked, chkOffsetZ.Checked };
			bool[] angleXYZ = new bool[] { chkAngleX.Checked, chkAngleY.Checked, chkAngleZ.Checked };
			// Only items between the selection bounds that are selected or marked are changed.
			for (int i = _itemLists.ActiveView.SelectedIndexMin; i <= _itemLists.ActiveView.SelectedIndexMax; i++)
			{
				PathItem itm = (PathItem)_itemLists.ActiveView.pnItemList.Controls[i];
				if (!itm.Selected && !itm.Marked)
				{
					continue;
				}
				// In a process section only the instruction types listed are changed. Outside one,
				// an item must match the current item's instruction type and must not be type 8 or
				// 16.
				if (itm.IsProcessSection)
				{
					bool doChange = false;
					switch (itm.InstructionType)
					{
						case (int)LgTarget.e_InstructionType.ProcStart:
						case (int)LgTarget.e_InstructionType.ProcVia:
						case (int)LgTarget.e_InstructionType.ProcEnd:
							doChange = true;
							break;
					}
					if (!doChange)
					{
						continue;
					}
				}
				else if (itm.InstructionType != _CurPathItem.InstructionType
					|| itm.InstructionType == (int)LgTarget.e_InstructionType.Approach
					|| itm.InstructionType == (int)LgTarget.e_InstructionType.Depart)
				{
					continue;
				}
				// Items without a target are skipped, as are items whose approach or depart point
				// would otherwise be updated.
				if (itm.HasTarget)
				{
					// Each axis is written only if its checkbox is on. Unchecked axes keep the
					// item's own value.
					itm.LgTarget.SetOffset(vec3Offset, offsetXYZ); // offsetXYZ only use chkOffsetX/Y/Z.Checked
					itm.LgTarget.SetAngleXYS(vec3Angle, angleXYZ); // angleXYZ only use chkAngleX/Y/Z.Checked
					// The approach or depart point follows the changed target.
					_itemLists.ActiveView.UpdateApproachOrDepartPoint(itm.Index);
				}
			}
			// Set so the next one-group reset leaves the first offset box as the user typed it.
			_KeepFirstOffset = true;
		}
		/// <summary>
		/// Passes the reference choice from the combo to InterpolateTargetAngles, and refreshes the
		/// list only when it reports a change.
		/// </summary>
		private void ApplyInterpolateOrientation()
		{
			// Does nothing unless the combo is visible, which SetControlVisibility allows only in
			// InterpOrient.
			if (!cmbInterpOrient.Visible)
			{
				return;
			}
			bool isUsingTool0 = false;
			bool isUsingWObj = false;
			// Index 0 sets the work-object flag and index 2 the tool0 flag. Index 1 passes neither
			// flag.
			switch (cmbInterpOrient.SelectedIndex)
			{
				case 0:
					isUsingWObj = true;
					break;
				case 2:
					isUsingTool0 = true;
					break;
			}
			int refreshFrom;
			// The two trailing false arguments are passed as they stand. refreshFrom is used only
			// when the call returns true.
			if (_itemLists.InterpolateTargetAngles(out refreshFrom, isUsingTool0, isUsingWObj, false, false))
			{
				_itemLists.ActiveView.RefreshItemList(refreshFrom, false);
			}
		}
		/// <summary>
		/// Copies the edited working copies into the path items before OnFinished runs the
		/// operation on the range.
		/// </summary>
		private void UpdateReferenceTargets()
		{
			switch (_RadioType)
			{
				case eRadioType.InterpOrient:
				case eRadioType.InterpOffset:
					// The interpolation modes write both ends, each guarded against a missing item
					// or an item without a target.
					if (_FirstMotionPathItem != null && _FirstMotionPathItem.HasTarget)
					{
						_FirstMotionPathItem.LgTarget.SetTargetMatrix(_FirstTargetData);
					}
					if (_LastMotionPathItem != null && _LastMotionPathItem.HasTarget)
					{
						_LastMotionPathItem.LgTarget.SetTargetMatrix(_LastTargetData);
					}
					break;
				case eRadioType.CopyAngle:
				case eRadioType.CopyOrient:
					// The one-group modes write the current item's target from the first group.
					if (_CurPathItem.HasTarget)
					{
						_CurPathItem.LgTarget.SetTargetMatrix(_FirstTargetData);
					}
					break;
				case eRadioType.ModifyOffsetOrient:
					if (_CurPathItem.HasTarget)
					{
						int typeNo = _CurPathItem.InstructionType;
						// Items of type 8 or 16 are skipped by ApplyModifyOffsetAngle, so the
						// current target is restored from the copy taken at reset instead of
						// taking the edited data.
						if (typeNo == 8 || typeNo == 16)
						{
							// The restore copy is null if no reset has loaded a target yet. In
							// that case the item is left untouched.
							if (_FirstTargetOriginalData != null)
							{
								_CurPathItem.LgTarget.SetTargetMatrix(_FirstTargetOriginalData);
							}
						}
						else
						{
							_CurPathItem.LgTarget.SetTargetMatrix(_FirstTargetData);
						}
					}
					break;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// InitializeComponent here never assigns components, so it stays null and only the
			// base dispose runs.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupOperations = new System.Windows.Forms.GroupBox();
			this.cmbInterpOrient = new System.Windows.Forms.ComboBox();
			this.radInterpOffset = new System.Windows.Forms.RadioButton();
			this.radInterpOrient = new System.Windows.Forms.RadioButton();
			this.radModifyOffsetOrient = new System.Windows.Forms.RadioButton();
			this.radCopyOrient = new System.Windows.Forms.RadioButton();
			this.radCopyAngle = new System.Windows.Forms.RadioButton();
			this.groupFirstTarget = new System.Windows.Forms.GroupBox();
			this.chkAngleZ = new System.Windows.Forms.CheckBox();
			this.chkAngleY = new System.Windows.Forms.CheckBox();
			this.chkAngleX = new System.Windows.Forms.CheckBox();
			this.chkOffsetZ = new System.Windows.Forms.CheckBox();
			this.chkOffsetY = new System.Windows.Forms.CheckBox();
			this.chkOffsetX = new System.Windows.Forms.CheckBox();
			this.sliderExFirstZ = new ProcessPac.UI.SliderEx();
			this.sliderExFirstY = new ProcessPac.UI.SliderEx();
			this.lblAngle1 = new System.Windows.Forms.Label();
			this.posInputFirstTarget = new ProcessPac.ppUserControls.PosInput();
			this.sliderExFirstX = new ProcessPac.UI.SliderEx();
			this.groupLastTarget = new System.Windows.Forms.GroupBox();
			this.sliderExLastZ = new ProcessPac.UI.SliderEx();
			this.sliderExLastY = new ProcessPac.UI.SliderEx();
			this.lblAngle2 = new System.Windows.Forms.Label();
			this.posInputLastTarget = new ProcessPac.ppUserControls.PosInput();
			this.sliderExLastX = new ProcessPac.UI.SliderEx();
			this.m_Apply = new System.Windows.Forms.Button();
			this.m_Cancel = new System.Windows.Forms.Button();
			this.groupOperations.SuspendLayout();
			this.groupFirstTarget.SuspendLayout();
			this.groupLastTarget.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupOperations
			// 
			this.groupOperations.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupOperations.Controls.Add(this.cmbInterpOrient);
			this.groupOperations.Controls.Add(this.radInterpOffset);
			this.groupOperations.Controls.Add(this.radInterpOrient);
			this.groupOperations.Controls.Add(this.radModifyOffsetOrient);
			this.groupOperations.Controls.Add(this.radCopyOrient);
			this.groupOperations.Controls.Add(this.radCopyAngle);
			this.groupOperations.Location = new System.Drawing.Point(12, 1);
			this.groupOperations.Name = "groupOperations";
			this.groupOperations.Size = new System.Drawing.Size(401, 161);
			this.groupOperations.TabIndex = 0;
			this.groupOperations.TabStop = false;
			this.groupOperations.Text = "Operations";
			// 
			// cmbInterpOrient
			//             
			this.cmbInterpOrient.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbInterpOrient.FormattingEnabled = true;
			this.cmbInterpOrient.Items.AddRange(new object[] {
            "RCS",
            "WObj",
            "World"});
			this.cmbInterpOrient.Location = new System.Drawing.Point(290, 101);
			this.cmbInterpOrient.Name = "cmbInterpOrient";
			this.cmbInterpOrient.Size = new System.Drawing.Size(82, 24);
			this.cmbInterpOrient.TabIndex = 5;
			// 
			// radInterpOffset
			// 
			this.radInterpOffset.AutoSize = true;
			this.radInterpOffset.Location = new System.Drawing.Point(19, 130);
			this.radInterpOffset.Name = "radInterpOffset";
			this.radInterpOffset.Size = new System.Drawing.Size(185, 21);
			this.radInterpOffset.TabIndex = 4;
			this.radInterpOffset.TabStop = true;
			this.radInterpOffset.Text = "Interpolate Offset in RCS";
			this.radInterpOffset.UseVisualStyleBackColor = true;
			this.radInterpOffset.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// radInterpOrient
			// 
			this.radInterpOrient.AutoSize = true;
			this.radInterpOrient.Location = new System.Drawing.Point(19, 102);
			this.radInterpOrient.Name = "radInterpOrient";
			this.radInterpOrient.Size = new System.Drawing.Size(265, 21);
			this.radInterpOrient.TabIndex = 3;
			this.radInterpOrient.TabStop = true;
			this.radInterpOrient.Text = "Interpolation Orientation (Z axis fixed)";
			this.radInterpOrient.UseVisualStyleBackColor = true;
			this.radInterpOrient.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// radModifyOffsetOrient
			// 
			this.radModifyOffsetOrient.AutoSize = true;
			this.radModifyOffsetOrient.Location = new System.Drawing.Point(19, 75);
			this.radModifyOffsetOrient.Name = "radModifyOffsetOrient";
			this.radModifyOffsetOrient.Size = new System.Drawing.Size(195, 21);
			this.radModifyOffsetOrient.TabIndex = 2;
			this.radModifyOffsetOrient.TabStop = true;
			this.radModifyOffsetOrient.Text = "Modify offset/angle in RCS";
			this.radModifyOffsetOrient.UseVisualStyleBackColor = true;
			this.radModifyOffsetOrient.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// radCopyOrient
			// 
			this.radCopyOrient.AutoSize = true;
			this.radCopyOrient.Location = new System.Drawing.Point(19, 48);
			this.radCopyOrient.Name = "radCopyOrient";
			this.radCopyOrient.Size = new System.Drawing.Size(254, 21);
			this.radCopyOrient.TabIndex = 1;
			this.radCopyOrient.TabStop = true;
			this.radCopyOrient.Text = "Copy orientation of current selected";
			this.radCopyOrient.UseVisualStyleBackColor = true;
			this.radCopyOrient.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// radCopyAngle
			// 
			this.radCopyAngle.AutoSize = true;
			this.radCopyAngle.Location = new System.Drawing.Point(19, 21);
			this.radCopyAngle.Name = "radCopyAngle";
			this.radCopyAngle.Size = new System.Drawing.Size(308, 21);
			this.radCopyAngle.TabIndex = 0;
			this.radCopyAngle.TabStop = true;
			this.radCopyAngle.Text = "Copy X axis of current selected (Z axis fixed)";
			this.radCopyAngle.UseVisualStyleBackColor = true;
			this.radCopyAngle.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// groupFirstTarget
			// 
			this.groupFirstTarget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupFirstTarget.Controls.Add(this.chkAngleZ);
			this.groupFirstTarget.Controls.Add(this.chkAngleY);
			this.groupFirstTarget.Controls.Add(this.chkAngleX);
			this.groupFirstTarget.Controls.Add(this.chkOffsetZ);
			this.groupFirstTarget.Controls.Add(this.chkOffsetY);
			this.groupFirstTarget.Controls.Add(this.chkOffsetX);
			this.groupFirstTarget.Controls.Add(this.sliderExFirstZ);
			this.groupFirstTarget.Controls.Add(this.sliderExFirstY);
			this.groupFirstTarget.Controls.Add(this.lblAngle1);
			this.groupFirstTarget.Controls.Add(this.posInputFirstTarget);
			this.groupFirstTarget.Controls.Add(this.sliderExFirstX);
			this.groupFirstTarget.Location = new System.Drawing.Point(12, 172);
			this.groupFirstTarget.Name = "groupFirstTarget";
			this.groupFirstTarget.Size = new System.Drawing.Size(401, 154);
			this.groupFirstTarget.TabIndex = 1;
			this.groupFirstTarget.TabStop = false;
			this.groupFirstTarget.Text = "Current Selected Target [RCS]";
			// 
			// chkAngleZ
			// 
			this.chkAngleZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.chkAngleZ.AutoSize = true;
			this.chkAngleZ.Checked = true;
			this.chkAngleZ.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAngleZ.Location = new System.Drawing.Point(350, 125);
			this.chkAngleZ.Name = "chkAngleZ";
			this.chkAngleZ.Size = new System.Drawing.Size(39, 21);
			this.chkAngleZ.TabIndex = 9;
			this.chkAngleZ.Text = "Z";
			this.chkAngleZ.UseVisualStyleBackColor = true;
			this.chkAngleZ.CheckedChanged += new System.EventHandler(this.CheckBtn_CheckedChanged);
			// 
			// chkAngleY
			// 
			this.chkAngleY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.chkAngleY.AutoSize = true;
			this.chkAngleY.Checked = true;
			this.chkAngleY.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAngleY.Location = new System.Drawing.Point(350, 105);
			this.chkAngleY.Name = "chkAngleY";
			this.chkAngleY.Size = new System.Drawing.Size(39, 21);
			this.chkAngleY.TabIndex = 8;
			this.chkAngleY.Text = "Y";
			this.chkAngleY.UseVisualStyleBackColor = true;
			this.chkAngleY.CheckedChanged += new System.EventHandler(this.CheckBtn_CheckedChanged);
			// 
			// chkAngleX
			// 
			this.chkAngleX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.chkAngleX.AutoSize = true;
			this.chkAngleX.Checked = true;
			this.chkAngleX.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAngleX.Location = new System.Drawing.Point(350, 84);
			this.chkAngleX.Name = "chkAngleX";
			this.chkAngleX.Size = new System.Drawing.Size(39, 21);
			this.chkAngleX.TabIndex = 7;
			this.chkAngleX.Text = "X";
			this.chkAngleX.UseVisualStyleBackColor = true;
			this.chkAngleX.CheckedChanged += new System.EventHandler(this.CheckBtn_CheckedChanged);
			// 
			// chkOffsetZ
			// 
			this.chkOffsetZ.AutoSize = true;
			this.chkOffsetZ.Checked = true;
			this.chkOffsetZ.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkOffsetZ.Location = new System.Drawing.Point(355, 39);
			this.chkOffsetZ.Name = "chkOffsetZ";
			this.chkOffsetZ.Size = new System.Drawing.Size(39, 21);
			this.chkOffsetZ.TabIndex = 6;
			this.chkOffsetZ.Text = "Z";
			this.chkOffsetZ.UseVisualStyleBackColor = true;
			this.chkOffsetZ.CheckedChanged += new System.EventHandler(this.CheckBtn_CheckedChanged);
			// 
			// chkOffsetY
			// 
			this.chkOffsetY.AutoSize = true;
			this.chkOffsetY.Checked = true;
			this.chkOffsetY.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkOffsetY.Location = new System.Drawing.Point(319, 39);
			this.chkOffsetY.Name = "chkOffsetY";
			this.chkOffsetY.Size = new System.Drawing.Size(39, 21);
			this.chkOffsetY.TabIndex = 5;
			this.chkOffsetY.Text = "Y";
			this.chkOffsetY.UseVisualStyleBackColor = true;
			this.chkOffsetY.CheckedChanged += new System.EventHandler(this.CheckBtn_CheckedChanged);
			// 
			// chkOffsetX
			// 
			this.chkOffsetX.AutoSize = true;
			this.chkOffsetX.Checked = true;
			this.chkOffsetX.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkOffsetX.Location = new System.Drawing.Point(276, 39);
			this.chkOffsetX.Name = "chkOffsetX";
			this.chkOffsetX.Size = new System.Drawing.Size(39, 21);
			this.chkOffsetX.TabIndex = 4;
			this.chkOffsetX.Text = "X";
			this.chkOffsetX.UseVisualStyleBackColor = true;
			this.chkOffsetX.CheckedChanged += new System.EventHandler(this.CheckBtn_CheckedChanged);
			// 
			// sliderExFirstZ
			// 
			this.sliderExFirstZ.AllowEdit = true;
			this.sliderExFirstZ.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.sliderExFirstZ.BackColor = System.Drawing.Color.Transparent;
			this.sliderExFirstZ.FineTune = false;
			this.sliderExFirstZ.FineTuneDelta = 1D;
			this.sliderExFirstZ.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.sliderExFirstZ.InnerMaxLimit = 180D;
			this.sliderExFirstZ.InnerMinLimit = -180D;
			this.sliderExFirstZ.IsExtAxis = false;
			this.sliderExFirstZ.LargeDelta = 10D;
			this.sliderExFirstZ.Location = new System.Drawing.Point(19, 123);
			this.sliderExFirstZ.Name = "sliderExFirstZ";
			this.sliderExFirstZ.OuterMaxLimit = 180D;
			this.sliderExFirstZ.OuterMinLimit = -180D;
			this.sliderExFirstZ.RubberBandMode = false;
			this.sliderExFirstZ.ShowButtons = true;
			this.sliderExFirstZ.ShowLimits = true;
			this.sliderExFirstZ.ShowSliderValue = true;
			this.sliderExFirstZ.Size = new System.Drawing.Size(325, 18);
			this.sliderExFirstZ.SmallDelta = 1D;
			this.sliderExFirstZ.TabIndex = 1;
			this.sliderExFirstZ.Text = "sliderEx3";
			this.sliderExFirstZ.Value = 0D;
			this.sliderExFirstZ.ValueChanged += new System.EventHandler(this.Sliders_ValueChanged);
			this.sliderExFirstZ.Click += new System.EventHandler(this.Sliders_Click);
			// 
			// sliderExFirstY
			// 
			this.sliderExFirstY.AllowEdit = true;
			this.sliderExFirstY.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.sliderExFirstY.BackColor = System.Drawing.Color.Transparent;
			this.sliderExFirstY.FineTune = false;
			this.sliderExFirstY.FineTuneDelta = 1D;
			this.sliderExFirstY.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.sliderExFirstY.InnerMaxLimit = 90D;
			this.sliderExFirstY.InnerMinLimit = -90D;
			this.sliderExFirstY.IsExtAxis = false;
			this.sliderExFirstY.LargeDelta = 10D;
			this.sliderExFirstY.Location = new System.Drawing.Point(19, 105);
			this.sliderExFirstY.Name = "sliderExFirstY";
			this.sliderExFirstY.OuterMaxLimit = 90D;
			this.sliderExFirstY.OuterMinLimit = -90D;
			this.sliderExFirstY.RubberBandMode = false;
			this.sliderExFirstY.ShowButtons = true;
			this.sliderExFirstY.ShowLimits = true;
			this.sliderExFirstY.ShowSliderValue = true;
			this.sliderExFirstY.Size = new System.Drawing.Size(325, 18);
			this.sliderExFirstY.SmallDelta = 1D;
			this.sliderExFirstY.TabIndex = 1;
			this.sliderExFirstY.Text = "sliderEx2";
			this.sliderExFirstY.Value = 0D;
			this.sliderExFirstY.ValueChanged += new System.EventHandler(this.Sliders_ValueChanged);
			this.sliderExFirstY.Click += new System.EventHandler(this.Sliders_Click);
			// 
			// lblAngle1
			// 
			this.lblAngle1.AutoSize = true;
			this.lblAngle1.Location = new System.Drawing.Point(16, 66);
			this.lblAngle1.Name = "lblAngle1";
			this.lblAngle1.Size = new System.Drawing.Size(114, 17);
			this.lblAngle1.TabIndex = 3;
			this.lblAngle1.Text = "Angle x.y.z (deg)";
			// 
			// posInputFirstTarget
			// 
			this.posInputFirstTarget.Index = 0;
			this.posInputFirstTarget.IsActive = false;
			this.posInputFirstTarget.Location = new System.Drawing.Point(19, 21);
			this.posInputFirstTarget.Name = "posInputFirstTarget";
			this.posInputFirstTarget.ShowArrow = false;
			this.posInputFirstTarget.Size = new System.Drawing.Size(339, 45);
			this.posInputFirstTarget.TabIndex = 2;
			this.posInputFirstTarget.SelectPosInput += new ProcessPac.ppUserControls.PosInput.PosInputEventHandler(this.PosInput_Select);
			this.posInputFirstTarget.ValueChanged += new ProcessPac.ppUserControls.PosInput.PosInputEventHandler(this.PosInput_ValueChanged);
			// 
			// sliderExFirstX
			// 
			this.sliderExFirstX.AllowEdit = true;
			this.sliderExFirstX.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.sliderExFirstX.BackColor = System.Drawing.Color.Transparent;
			this.sliderExFirstX.FineTune = false;
			this.sliderExFirstX.FineTuneDelta = 0.1D;
			this.sliderExFirstX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.sliderExFirstX.InnerMaxLimit = 180D;
			this.sliderExFirstX.InnerMinLimit = -180D;
			this.sliderExFirstX.IsExtAxis = false;
			this.sliderExFirstX.LargeDelta = 10D;
			this.sliderExFirstX.Location = new System.Drawing.Point(19, 87);
			this.sliderExFirstX.Name = "sliderExFirstX";
			this.sliderExFirstX.OuterMaxLimit = 180D;
			this.sliderExFirstX.OuterMinLimit = -180D;
			this.sliderExFirstX.RubberBandMode = false;
			this.sliderExFirstX.ShowButtons = true;
			this.sliderExFirstX.ShowLimits = true;
			this.sliderExFirstX.ShowSliderValue = true;
			this.sliderExFirstX.Size = new System.Drawing.Size(325, 18);
			this.sliderExFirstX.SmallDelta = 1D;
			this.sliderExFirstX.TabIndex = 1;
			this.sliderExFirstX.Text = "sliderEx1";
			this.sliderExFirstX.Value = 0D;
			this.sliderExFirstX.ValueChanged += new System.EventHandler(this.Sliders_ValueChanged);
			this.sliderExFirstX.Click += new System.EventHandler(this.Sliders_Click);
			// 
			// groupLastTarget
			// 
			this.groupLastTarget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupLastTarget.Controls.Add(this.sliderExLastZ);
			this.groupLastTarget.Controls.Add(this.sliderExLastY);
			this.groupLastTarget.Controls.Add(this.lblAngle2);
			this.groupLastTarget.Controls.Add(this.posInputLastTarget);
			this.groupLastTarget.Controls.Add(this.sliderExLastX);
			this.groupLastTarget.Location = new System.Drawing.Point(12, 332);
			this.groupLastTarget.Name = "groupLastTarget";
			this.groupLastTarget.Size = new System.Drawing.Size(401, 155);
			this.groupLastTarget.TabIndex = 2;
			this.groupLastTarget.TabStop = false;
			this.groupLastTarget.Text = "Last Selected Motion Target [RCS]";
			// 
			// sliderExLastZ
			// 
			this.sliderExLastZ.AllowEdit = true;
			this.sliderExLastZ.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.sliderExLastZ.BackColor = System.Drawing.Color.Transparent;
			this.sliderExLastZ.FineTune = false;
			this.sliderExLastZ.FineTuneDelta = 1D;
			this.sliderExLastZ.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.sliderExLastZ.InnerMaxLimit = 180D;
			this.sliderExLastZ.InnerMinLimit = -180D;
			this.sliderExLastZ.IsExtAxis = false;
			this.sliderExLastZ.LargeDelta = 10D;
			this.sliderExLastZ.Location = new System.Drawing.Point(19, 125);
			this.sliderExLastZ.Name = "sliderExLastZ";
			this.sliderExLastZ.OuterMaxLimit = 180D;
			this.sliderExLastZ.OuterMinLimit = -180D;
			this.sliderExLastZ.RubberBandMode = false;
			this.sliderExLastZ.ShowButtons = true;
			this.sliderExLastZ.ShowLimits = true;
			this.sliderExLastZ.ShowSliderValue = true;
			this.sliderExLastZ.Size = new System.Drawing.Size(325, 18);
			this.sliderExLastZ.SmallDelta = 1D;
			this.sliderExLastZ.TabIndex = 6;
			this.sliderExLastZ.Text = "sliderEx4";
			this.sliderExLastZ.Value = 0D;
			this.sliderExLastZ.ValueChanged += new System.EventHandler(this.Sliders_ValueChanged);
			this.sliderExLastZ.Click += new System.EventHandler(this.Sliders_Click);
			// 
			// sliderExLastY
			// 
			this.sliderExLastY.AllowEdit = true;
			this.sliderExLastY.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.sliderExLastY.BackColor = System.Drawing.Color.Transparent;
			this.sliderExLastY.FineTune = false;
			this.sliderExLastY.FineTuneDelta = 1D;
			this.sliderExLastY.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.sliderExLastY.InnerMaxLimit = 90D;
			this.sliderExLastY.InnerMinLimit = -90D;
			this.sliderExLastY.IsExtAxis = false;
			this.sliderExLastY.LargeDelta = 10D;
			this.sliderExLastY.Location = new System.Drawing.Point(19, 107);
			this.sliderExLastY.Name = "sliderExLastY";
			this.sliderExLastY.OuterMaxLimit = 90D;
			this.sliderExLastY.OuterMinLimit = -90D;
			this.sliderExLastY.RubberBandMode = false;
			this.sliderExLastY.ShowButtons = true;
			this.sliderExLastY.ShowLimits = true;
			this.sliderExLastY.ShowSliderValue = true;
			this.sliderExLastY.Size = new System.Drawing.Size(325, 18);
			this.sliderExLastY.SmallDelta = 1D;
			this.sliderExLastY.TabIndex = 5;
			this.sliderExLastY.Text = "sliderEx5";
			this.sliderExLastY.Value = 0D;
			this.sliderExLastY.ValueChanged += new System.EventHandler(this.Sliders_ValueChanged);
			this.sliderExLastY.Click += new System.EventHandler(this.Sliders_Click);
			// 
			// lblAngle2
			// 
			this.lblAngle2.AutoSize = true;
			this.lblAngle2.Location = new System.Drawing.Point(16, 68);
			this.lblAngle2.Name = "lblAngle2";
			this.lblAngle2.Size = new System.Drawing.Size(114, 17);
			this.lblAngle2.TabIndex = 8;
			this.lblAngle2.Text = "Angle x.y.z (deg)";
			// 
			// posInputLastTarget
			// 
			this.posInputLastTarget.Index = 0;
			this.posInputLastTarget.IsActive = false;
			this.posInputLastTarget.Location = new System.Drawing.Point(19, 23);
			this.posInputLastTarget.Name = "posInputLastTarget";
			this.posInputLastTarget.ShowArrow = false;
			this.posInputLastTarget.Size = new System.Drawing.Size(339, 45);
			this.posInputLastTarget.TabIndex = 7;
			this.posInputLastTarget.SelectPosInput += new ProcessPac.ppUserControls.PosInput.PosInputEventHandler(this.PosInput_Select);
			this.posInputLastTarget.ValueChanged += new ProcessPac.ppUserControls.PosInput.PosInputEventHandler(this.PosInput_ValueChanged);
			// 
			// sliderExLastX
			// 
			this.sliderExLastX.AllowEdit = true;
			this.sliderExLastX.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.sliderExLastX.BackColor = System.Drawing.Color.Transparent;
			this.sliderExLastX.FineTune = false;
			this.sliderExLastX.FineTuneDelta = 0.1D;
			this.sliderExLastX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.sliderExLastX.InnerMaxLimit = 180D;
			this.sliderExLastX.InnerMinLimit = -180D;
			this.sliderExLastX.IsExtAxis = false;
			this.sliderExLastX.LargeDelta = 10D;
			this.sliderExLastX.Location = new System.Drawing.Point(19, 89);
			this.sliderExLastX.Name = "sliderExLastX";
			this.sliderExLastX.OuterMaxLimit = 180D;
			this.sliderExLastX.OuterMinLimit = -180D;
			this.sliderExLastX.RubberBandMode = false;
			this.sliderExLastX.ShowButtons = true;
			this.sliderExLastX.ShowLimits = true;
			this.sliderExLastX.ShowSliderValue = true;
			this.sliderExLastX.Size = new System.Drawing.Size(325, 18);
			this.sliderExLastX.SmallDelta = 1D;
			this.sliderExLastX.TabIndex = 4;
			this.sliderExLastX.Text = "sliderEx6";
			this.sliderExLastX.Value = 0D;
			this.sliderExLastX.ValueChanged += new System.EventHandler(this.Sliders_ValueChanged);
			this.sliderExLastX.Click += new System.EventHandler(this.Sliders_Click);
			// 
			// m_Apply
			// 
			this.m_Apply.Location = new System.Drawing.Point(154, 493);
			this.m_Apply.Name = "m_Apply";
			this.m_Apply.Size = new System.Drawing.Size(75, 38);
			this.m_Apply.TabIndex = 3;
			this.m_Apply.Text = "Ok";
			this.m_Apply.UseVisualStyleBackColor = true;
			// 
			// m_Cancel
			// 
			this.m_Cancel.Location = new System.Drawing.Point(272, 493);
			this.m_Cancel.Name = "m_Cancel";
			this.m_Cancel.Size = new System.Drawing.Size(75, 38);
			this.m_Cancel.TabIndex = 4;
			this.m_Cancel.Text = "Cancel";
			this.m_Cancel.UseVisualStyleBackColor = true;
			// 
			// ucModifySelectedTargets
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMargin = new System.Drawing.Size(4, 4);
			this.AutoScrollMinSize = new System.Drawing.Size(410, 510);
			this.Controls.Add(this.m_Cancel);
			this.Controls.Add(this.m_Apply);
			this.Controls.Add(this.groupLastTarget);
			this.Controls.Add(this.groupFirstTarget);
			this.Controls.Add(this.groupOperations);
			this.Name = "ucModifySelectedTargets";
			this.Size = new System.Drawing.Size(423, 540);
			this.groupOperations.ResumeLayout(false);
			this.groupOperations.PerformLayout();
			this.groupFirstTarget.ResumeLayout(false);
			this.groupFirstTarget.PerformLayout();
			this.groupLastTarget.ResumeLayout(false);
			this.groupLastTarget.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
