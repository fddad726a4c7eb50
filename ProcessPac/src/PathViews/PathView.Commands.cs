/*
 * Builds the path view's toolbar buttons and routes their execute events, by command id, to the
 * view's show, modify, start and stop methods. Every button made by AddCommandBarButtonById shares
 * cmd_ExecuteCommand, so a new command needs both a button with that Id and a matching case in the
 * switch. ItemView_UpdateToolbar refreshes open editors and toolbar state after selection changes,
 * except while the stop button is active. DisableToolBar switches off the strip, its buttons and
 * two ribbon commands. GetSelectedPathItemMotionType classifies the current selection through
 * GetSelectedPathItemList and fills _pathItemListToConvert as a side effect.
 */
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.Math;
using ProcessPac.EditForms;
using ProcessPac.ModifyUserControls;
using ProcessPac.OtherForms;
using ProcessPac.ppUserControls;
using ProcessPac.RobotConfigurationTools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Resources;
using System.Windows.Forms;
using PathItemList = ProcessPac.ppUserControls.PathItem;


namespace ProcessPac.PathViews
{
    public partial class PathView : UserControl
    {
        /// <summary>
        /// Id is used twice, as the command id and as the resource key for the caption; HelpId and
        /// ImageId are keys into ResManager and m_Icons. The handler is always cmd_ExecuteCommand,
        /// so Id must equal a case label there or clicks do nothing.
        /// </summary>
        private CommandBarButton AddCommandBarButtonById(CommandBar cb, string Id, string HelpId, string ImageId)
        {
            CommandBarButton button = new CommandBarButton(Id, ResManager.GetString(Id));
            button.Image = (System.Drawing.Image)m_Icons.GetObject(ImageId);
            button.HelpText = ResManager.GetString(HelpId);
            button.DefaultEnabled = true;
            button.ExecuteCommand += new ExecuteCommandEventHandler(cmd_ExecuteCommand);
            cb.Controls.Add(button);
            return button;
        }
        private void cmd_ExecuteCommand(object sender, ABB.Robotics.RobotStudio.Environment.ExecuteCommandEventArgs e)
        {
            // Ids with no matching case are ignored without error.
            switch (e.Id)
            {
                case "PathView_Create_Cutting":        // Cutting instruction menu
                    ShowCreateCut();
                    break;

                case ("PathView_Create_Cutting_Instruction"):
                    ShowCreateProcInst();
                    break;

                case "PathView_Create_Air_Instruction":
                    ShowCreateAirInst();
                    break;

                case "PathView_Create_AbsJoint_Instruction":
                    ShowCreateAbsInst();
                    break;

                case ("PathView_Create_Search_Instruction"):
                    ShowCreateSearch();
                    break;

                case ("PathView_Create_Action_Instruction"):
                    ShowCreateActionInst();
                    break;

                case ("PathView_Create_Procedure_Call"):
                    ShowCreateProcCall();
                    break;

                case ("PathView_Create_CutHole_Instruction"):
                    // The same method serves the wrist hole command, with the flag set to true.
                    ShowCreateCutHole(false);
                    break;

                case ("PathView_Create_CutWristHole_Instruction"):
                    ShowCreateCutHole(true);
                    break;
                case ("PathView_Create_CutRectangle_Instruction"):
                    ShowCreateCutRectangle();
                    break;

                case ("PathView_Create_CutSlot_Instruction"):
                    ShowCreateCutSlot();
                    break;

                case ("PathView_Create_Cut2DShape_Instruction"):
                    ShowCreateCut2DShape();
                    break;

                case ("PathView_Create_CutHexagon_Instruction"):
                    ShowCreateCutHexagon();
                    break;
                case ("PathView_Import_PathSection"):     // Import path section menu button
                    ImportProcessSection();
                    break;

                case ("PathView_Edit_Instruction"):
                    {
                        // Check if inputdata item and if more than one target is selected otherwise it is no matter
                        if (ItemLists.ActiveView.RangeSelected || ItemLists.ActiveView.SelectionIncludesItemFromPriorPath)
                        {
                            // The selection spans a range or reaches into the prior path, so the
                            // edit goes through the ToolEditInstruction command instead of the
                            // view's own editor.
                            pvSetCloseUC(m_ucEditInst);
                            CommandBarButton.FromID("ToolEditInstruction").Execute();  // Edit instruction                  
                        }
                        else
                        {
                            // For a single selection the ToolControlWindow is hidden before the
                            // view's own instruction editor opens.
                            UIEnvironment.Windows["ToolControlWindow"].Visible = false;
                            ShowEditInst();
                        }
                        break;
                    }

                case ("PathView_Edit_Target"):
                    {
                        ShowEditTarget();
                        break;
                    }

                case ("PathView_Edit_JointTarget"):
                    ShowEditAxesValues();
                    break;

                case ("PathView_Edit_RefVect"):
                    ShowEditRefVector();
                    break;

                case "PathView_Convert_Joint_To_Linear":   // Joint to Linear Motion conversion menu cmd
                    // The toolbar is refreshed only when the conversion reports success; otherwise
                    // its state is left as it was.
                    if (ModifyConvertToLinearMove())
                    {
                        UpdateToolBar(false);
                    }
                    break;
                case "PathView_Convert_Linear_To_Joint":   // Linear To Joint Motion conversion menu cmd
                    if (ModifyConvertToJointMove())
                    {
                        UpdateToolBar(false);
                    }
                    break;
                case ("PathView_Edit_Config_Set"):
                    {
                        ShowSetRobotConfigForm();   // Open module with possibilities to set checked configurations to targets or instructions.                            
                        // The second argument is true only when no range is selected.
                        m_ucSetRobConfForm.ActivateControl(this.ItemLists, !ItemLists.ActiveView.RangeSelected);

                        // With a single selection, the target and item info editors are refreshed
                        // only if they exist and are visible, then the tool and cut template
                        // indicators are updated.
                        if (!ItemLists.ActiveView.RangeSelected)
                        {
                            if (m_ucEditTarget != null && m_ucEditTarget.UserControlVisibleFlag)
                                m_ucEditTarget.ActivateControl(this.ItemLists.ActiveView);
                            if (m_ucItemInfo != null && m_ucItemInfo.UserControlVisibleFlag)
                                m_ucItemInfo.ActivateControl(this.ItemLists.ActiveView);
                            ToolIndicatorShow();
                            CutTemplatelIndicatorShow();
                        }
                        break;
                    }
                // These four ids share StartOperation, which gets the id to tell the operations
                // apart.
                case ("PathView_Edit_Config_Check"):
                case "PathView_Button_Execute_JumpTo":
                case "PathView_Button_Execute_MoveTo":
                case "PathView_Button_Execute_Simulate":   // Execute Simulation menu cmd
                    StartOperation(e.Id);
                    break;
                case "PathView_Button_Execute_Stop":    // StopTo menu cmd
                    StopOperation();
                    break;

                case ("PathView_Simulation_Setting_Use_Log"):        // Use Simulation Log (only for simulation)
                    // The sender is cast with as, so a sender that is not a CommandBarButton
                    // arrives as null.
                    SwitchSimulationLogEnable(sender as CommandBarButton);
                    break;

                case ("PathView_Simulation_Setting_Use_Viewer"):     // Use Simulation Viewer (only for simulation)
                    SwitchSimulationViewerEnable(sender as CommandBarButton);
                    break;

                case ("PathView_Simulation_Setting_Use_AutoJumpTo"):     // Use AutoJumpTo
                    SwitchAutoJumpToEnable(sender as CommandBarButton);
                    break;

                case "Auto View-Center On":
                    // Flips the checked state; nothing in this method reads it.
                    cbAutoViewCenterOn.DefaultChecked = !cbAutoViewCenterOn.DefaultChecked;
                    break;

                case "PathView_Toolbar_SetViewCenter":
                    SetViewCenterToTarget_ActiveTool();
                    break;
                case ("PathView_Edit_SelectedTargets"):
                    ShowModifySelectedTargets();
                    break;
            }
        }

        /// <summary>
        /// Selection changes are ignored while _StopButtonActive is set, so the toolbar is not
        /// re-enabled during a running operation. A range selection is first pushed into the
        /// station selection collection.
        /// </summary>
        private void ItemView_UpdateToolbar(object r, EventArgs e)
        {

            if (!_StopButtonActive)
            {
                if (ItemLists.ActiveView.RangeSelected)
                    pvAddToStationSelectionCollection();

                UpdateOpenedEditUC();
                UpdateToolBar(false);
            }
        }


        private void DisableToolBar()
        {
            // Disables top-level buttons and buttons inside top-level popups; only one level of
            // popup nesting is visited.
            for (int i = 0; i < m_ToolStrip.CommandBar.Controls.Count; i++)
            {
                if (m_ToolStrip.CommandBar.Controls[i] is CommandBarButton)
                    ((CommandBarButton)m_ToolStrip.CommandBar.Controls[i]).DefaultEnabled = false;
                else if (m_ToolStrip.CommandBar.Controls[i] is CommandBarPopup)
                {
                    CommandBarPopup popup = (CommandBarPopup)m_ToolStrip.CommandBar.Controls[i];
                    for (int j = 0; j < popup.Controls.Count; j++)
                    {
                        if (popup.Controls[j] is CommandBarButton)
                            ((CommandBarButton)popup.Controls[j]).DefaultEnabled = false;
                    }
                }
            }
            // Disables the strip as a whole and the PathSection and ShapeData ribbon commands.
            m_ToolStrip.Enabled = false;
            MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.PathSection, false);
            MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.ShapeData, false);
        }

        /// <summary>
        /// Returns Joint when every selected item is a joint move with a joint process template,
        /// Linear for the linear equivalent, Circular when items mix both valid kinds, and Any when
        /// at least one item fits neither. Example: two joint items with joint templates plus one
        /// linear item with a linear template give false, false, true, so Circular is returned and
        /// all three items are stored. All returns true on an empty sequence, so an empty selection
        /// yields Joint with an empty list.
        /// </summary>
        private MotionType GetSelectedPathItemMotionType()
        {
            // Cleared first so an Any result leaves the list empty and earlier results are never
            // kept.
            _pathItemListToConvert.Clear();

            // Each call to GetSelectedPathItemList rebuilds the list from the active view.
            var joinList = GetSelectedPathItemList().All(item => item.MotionType == (int)MotionType.Joint && item.HasJointProcTemplate);
            var linearList = GetSelectedPathItemList().All(item => item.MotionType == (int)MotionType.Linear && item.HasLinearProcTemplate);
            // && binds tighter than ||, so each item must be a joint move with a joint template or
            // a linear move with a linear template.
            var mixedList = GetSelectedPathItemList().All(item => item.MotionType == (int)MotionType.Joint && item.HasJointProcTemplate || item.MotionType == (int)MotionType.Linear && item.HasLinearProcTemplate);

            if (joinList)
            {
                _pathItemListToConvert.AddRange(GetSelectedPathItemList());
                return MotionType.Joint;
            }
            else if (linearList)
            {
                _pathItemListToConvert.AddRange(GetSelectedPathItemList());
                return MotionType.Linear;
            }
            else if (mixedList)
            {
                _pathItemListToConvert.AddRange(GetSelectedPathItemList());
                return MotionType.Circular;
            }
            else
            {
                return MotionType.Any;
            }
        }
        // Get items which are selected in path instructions
        public List<PathItemList> GetSelectedPathItemList()
        {
            var pathItemList = new List<PathItemList>();
            try
            {
                // Scans SelectedIndexMin to SelectedIndexMax inclusive and keeps items that are
                // Selected or Marked. Example: with min 2, max 5 and item 3 neither selected nor
                // marked, the result holds items 2, 4 and 5 in index order.
                for (int i = ItemLists.ActiveView.SelectedIndexMin; i <= ItemLists.ActiveView.SelectedIndexMax; i++)
                {
                    var item = ItemLists.ActiveView.GetPathItemByIndex(i);
                    if (item.Selected || item.Marked)
                    {
                        pathItemList.Add(item);
                    }
                }

                return pathItemList;
            }
            catch (Exception)
            {
                // Any exception during the scan yields an empty list, so callers see no selection
                // rather than a partial one.
                return new List<PathItemList>();
            }

        }
    }
}
