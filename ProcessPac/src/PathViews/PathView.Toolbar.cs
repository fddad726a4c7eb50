/*
 * Keeps the path view's toolbar, ribbon commands and right-click menu in step with the current
 * selection and run state, and opens and closes path views from browser tree nodes. UpdateToolBar
 * reads the active item list view, its active path item and the task's mechanism type, then
 * enables or disables each command bar button by id through the two SetEnableComandBarButtonById
 * overloads. It ends by calling SetEnableShapesComandBarPopup, which takes its state from the
 * cutting button that UpdateToolBar has just set. The _StopButtonActive flag set in stop-only mode
 * is read by the item view event handlers, which then stop the running operation instead of doing
 * their usual work. OpenPath, unless undo steps are disabled, and ClosePath wrap their work in an
 * undo step, and OpenPath keeps all open paths on one controller.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using ABB.Robotics;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.MotionDomain;
using ABB.Robotics.Controllers.PC;
using ABB.Robotics.Controllers.PC.Files;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Controllers;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;

using ProcessPac.RobotConfigurationTools;
using ProcessPac.EditForms;
using ProcessPac.ppSupport;
using ProcessPac.WELSAVO;
using ProcessPac.PathLists;
using ProcessPac.ObjectLogic;
using ProcessPac.ppUserControls;
using System.Collections.Generic;
using Microsoft.Win32;
using static ProcessPac.PathViews.PpBrowser;

namespace ProcessPac.PathViews
{
    public partial class PathView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Works in two modes. With ShowStopButtonOnly true, all create, edit, config and execute
        /// buttons are disabled and only Stop and SetViewCenter stay on. Otherwise each button
        /// follows the active view, its selection and the active path item. Any exception is caught
        /// at the end and logged, so buttons set before the throw keep their new state and the rest
        /// keep their old one.
        /// </summary>
        private void UpdateToolBar( bool ShowStopButtonOnly )
        {
            try
            {
                // The strip and the PathSection ribbon command start enabled on every call, so the
                // branches below only have to turn them off.
                m_ToolStrip.Enabled = true;
                MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.PathSection, true);
                if ( ShowStopButtonOnly )
                {
                    // Stop-only mode, used while an operation runs: every command that could
                    // change or move the path is disabled.
                    SetEnableComandBarButtonById("PathView_Toolbar_SetViewCenter", true);
                    MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.PathSection, false);
                    SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Cutting", false);
                    SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Cutting_Instruction", false);
                    SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Air_Instruction", false);
                    SetEnableComandBarButtonById("PathView_Create", "PathView_Create_AbsJoint_Instruction", false);
                    SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Search_Instruction", false);
                    SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Action_Instruction", false);
                    SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Procedure_Call", false);

                    SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_Instruction", false);
                    SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_Target", false);
                    SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_JointTarget", false);
                    SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_RefVect", false);
                    SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_SelectedInstructions", false);
                    SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_SelectedTargets", false);

                    SetEnableComandBarButtonById("PathView_Edit_Config", "PathView_Edit_Config_Check", false);
                    SetEnableComandBarButtonById("PathView_Edit_Config", "PathView_Edit_Config_Set", false);
                    // The active configuration control is disabled together with the config
                    // buttons above it.
                    m_ActiveConfigSetting.DisableControl();

                    SetEnableComandBarButtonById("PathView_Button_Execute_JumpTo", false);
                    SetEnableComandBarButtonById("PathView_Button_Execute_MoveTo", false);
                    SetEnableComandBarButtonById("PathView_Button_Execute_Simulate", false);
                    SetEnableComandBarButtonById("PathView_Simulation_Setting", "PathView_Simulation_Setting_Use_Log", false);
                    SetEnableComandBarButtonById("PathView_Simulation_Setting", "PathView_Simulation_Setting_Use_Viewer", false);

                    // While _StopButtonActive is true, the ItemView click handlers call
                    // StopOperation instead of their normal action. The global stop request flag
                    // is cleared as this mode begins, before Stop is enabled.
                    _StopButtonActive = true;
                    AppSettings.StopOperation = false;
                    SetEnableComandBarButtonById("PathView_Button_Execute_Stop", true);
                    m_MoveToSpeed.Enabled = false;
                    cbAutoViewCenterOn.DefaultEnabled = false;
                    // Refresh repaints the strip so the new button states show at once.
                    m_ToolStrip.Refresh();
                }
                else
                {
                    // The task comes from the active view's controller and task indices, and is
                    // only used later to test the mechanism type of the single-item branch.
                    RsTask RsTask = ((Station)Project.ActiveProject).Irc5Controllers[ItemLists.ActiveView.ControllerIndex].Tasks[ItemLists.ActiveView.TaskIndex];                    
                    SetEnableComandBarButtonById("PathView_Toolbar_SetViewCenter", true);
                    // The configuration setting control is updated from the active view before any
                    // button logic runs.
                    m_ActiveConfigSetting.UpdateControl(ItemLists.ActiveView);
                    // Simulation and its log and viewer options need at least one open path view.
                    if ( ItemLists.HasOpenViews )
                    {
                        SetEnableComandBarButtonById("PathView_Button_Execute_Simulate", true);
                        SetEnableComandBarButtonById("PathView_Simulation_Setting", "PathView_Simulation_Setting_Use_Log", true );
                        SetEnableComandBarButtonById("PathView_Simulation_Setting", "PathView_Simulation_Setting_Use_Viewer", true );
                    }
                    else
                    {
                        SetEnableComandBarButtonById("PathView_Button_Execute_Simulate", false);
                        SetEnableComandBarButtonById("PathView_Simulation_Setting", "PathView_Simulation_Setting_Use_Log", false);
                        SetEnableComandBarButtonById("PathView_Simulation_Setting", "PathView_Simulation_Setting_Use_Viewer", false);
                    }

                    _StopButtonActive = false;
                    SetEnableComandBarButtonById("PathView_Button_Execute_Stop", false);
                    m_MoveToSpeed.Enabled = true;
                    // The name label is only overwritten when there is an active item; otherwise
                    // it keeps its previous text.
                    if ( ItemLists.ActiveView != null && ItemLists.ActiveView.ActivePathItem != null)
                    {
                        m_SelectedObjectName.Text = ItemLists.ActiveView.ActivePathItem.ItemNameWithID;
                    }
                    // Carriage returns and line feeds become spaces so a multi-line name fits the
                    // one-line label, e.g. "T10\r\nMoveL" becomes "T10  MoveL" with two spaces.
                    m_SelectedObjectName.Text = m_SelectedObjectName.Text.Replace('\r', ' ');
                    m_SelectedObjectName.Text = m_SelectedObjectName.Text.Replace('\n', ' ');
                    // Multi-selection branch, for a range or a selection that touches the prior
                    // path. No create command applies here, so all are disabled together with the
                    // PathSection ribbon command.
                    if (ItemLists.ActiveView.RangeSelected || ItemLists.ActiveView.SelectionIncludesItemFromPriorPath)
                    {
                        MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.PathSection, false);
                        SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Cutting", false);
                        SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Cutting_Instruction", false);
                        SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Air_Instruction", false);
                        SetEnableComandBarButtonById("PathView_Create", "PathView_Create_AbsJoint_Instruction", false);
                        SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Search_Instruction", false);
                        SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Action_Instruction", false);
                        SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Procedure_Call", false);

                        SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_Instruction", true);
                        // Edit Instruction starts on and is turned off by the first selected or
                        // marked item in the range that has neither a target nor a joint target.
                        // With min 3 and max 5, controls 3, 4 and 5 are checked. Items in the
                        // range that are neither selected nor marked are skipped.
                        for (int i = ItemLists.ActiveView.SelectedIndexMin; i <= ItemLists.ActiveView.SelectedIndexMax; i++)
                        {
                            PathItem Item = (PathItem)ItemLists.ActiveView.pnItemList.Controls[i];
                            if (!Item.HasTarget && !Item.HasJointTarget)
                            {
                                if (Item.Selected || Item.Marked) 
                                {
                                    SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_Instruction", false);
                                    break;
                                }
                            }
                        }
                        SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_Target", false);
                        SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_JointTarget", false);
                        SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_RefVect", false);
                        SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_SelectedInstructions", false);
                        // Edit Selected Targets is the only target edit left enabled for a range.
                        SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_SelectedTargets", true );

                        // Both conversions are cleared first, and the switch turns them on from
                        // the selection's common motion type: Joint enables joint-to-linear,
                        // Linear enables linear-to-joint, Circular enables both, Any keeps both
                        // off. Any other value also leaves both off, since the switch has no
                        // default.
                        SetEnableComandBarButtonById("PathView_Edit", "PathView_Convert_Linear_To_Joint", false);
                        SetEnableComandBarButtonById("PathView_Edit", "PathView_Convert_Joint_To_Linear", false);
                        MotionType MotionType = GetSelectedPathItemMotionType();
                        switch (MotionType)
                        {
                            case MotionType.Joint :
                                SetEnableComandBarButtonById("PathView_Edit", "PathView_Convert_Joint_To_Linear", true);
                                break;
                            case MotionType.Linear :
                                SetEnableComandBarButtonById("PathView_Edit", "PathView_Convert_Linear_To_Joint", true);
                                break;
                            case MotionType.Any :
                                SetEnableComandBarButtonById("PathView_Edit", "PathView_Convert_Joint_To_Linear", false);
                                SetEnableComandBarButtonById("PathView_Edit", "PathView_Convert_Linear_To_Joint", false);
                                break;
                            case MotionType.Circular :
                                SetEnableComandBarButtonById("PathView_Edit", "PathView_Convert_Joint_To_Linear", true);
                                SetEnableComandBarButtonById("PathView_Edit", "PathView_Convert_Linear_To_Joint", true);
                                break;
                        }

                        // Jump To stays available for any range, even one reaching into the prior
                        // path.
                        SetEnableComandBarButtonById("PathView_Button_Execute_JumpTo", true);

                        // Prior-path items can't be checked or moved to. Otherwise config Check
                        // and Move To are enabled, while config Set stays off for any range.
                        if (ItemLists.ActiveView.SelectionIncludesItemFromPriorPath )
                        {
                            SetEnableComandBarButtonById("PathView_Edit_Config", "PathView_Edit_Config_Check", false);
                            SetEnableComandBarButtonById("PathView_Edit_Config", "PathView_Edit_Config_Set", false);
                            SetEnableComandBarButtonById("PathView_Button_Execute_MoveTo", false);
                        }
                        else
                        {
                            SetEnableComandBarButtonById("PathView_Edit_Config", "PathView_Edit_Config_Check", true);
                            SetEnableComandBarButtonById("PathView_Edit_Config", "PathView_Edit_Config_Set", false);
                            SetEnableComandBarButtonById("PathView_Button_Execute_MoveTo", true);
                        }
                    }
                    else
                    {
                        // Single-item branch: the range-only edit commands and both conversions
                        // start disabled.
                        SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_SelectedInstructions", false);
                        SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_SelectedTargets", false);
                        SetEnableComandBarButtonById("PathView_Edit", "PathView_Convert_Linear_To_Joint", false);
                        SetEnableComandBarButtonById("PathView_Edit", "PathView_Convert_Joint_To_Linear", false);
                        // A conversion is offered only when the item has the opposite motion type
                        // and a process template of the target type. A linear item with a joint
                        // process template enables linear-to-joint. MotionType is stored as an
                        // int, hence the casts.
                        if (ItemLists.ActiveView.ActivePathItem.MotionType == (int)MotionType.Linear &&
                            ItemLists.ActiveView.ActivePathItem.HasJointProcTemplate)
                        {
                            SetEnableComandBarButtonById("PathView_Edit", "PathView_Convert_Linear_To_Joint", true);
                            SetEnableComandBarButtonById("PathView_Edit", "PathView_Convert_Joint_To_Linear", false);
                        }
                        if (ItemLists.ActiveView.ActivePathItem.MotionType == (int)MotionType.Joint &&
                            ItemLists.ActiveView.ActivePathItem.HasLinearProcTemplate)
                        {
                            SetEnableComandBarButtonById("PathView_Edit", "PathView_Convert_Joint_To_Linear", true);
                            SetEnableComandBarButtonById("PathView_Edit", "PathView_Convert_Linear_To_Joint", false);
                        }
                        // Jump To and Move To need something to move to, a Cartesian target or a
                        // joint target.
                        if (ItemLists.ActiveView.ActivePathItem.HasTarget || ItemLists.ActiveView.ActivePathItem.HasJointTarget)
                        {
                            SetEnableComandBarButtonById("PathView_Button_Execute_JumpTo", true);
                            SetEnableComandBarButtonById("PathView_Button_Execute_MoveTo", true);
                        }
                        else
                        {
                            SetEnableComandBarButtonById("PathView_Button_Execute_JumpTo", false);
                            SetEnableComandBarButtonById("PathView_Button_Execute_MoveTo", false);
                        }

                        // Serial-device tasks get the full create and edit logic; all other
                        // mechanism types take the reduced rules further down.
                        if (RsTask.Mechanism.MechanismType == MechanismType.SerialDevice)
                        {
                            // At a circle or via target no instruction can be inserted, so every
                            // create command is off.
                            if (ItemLists.ActiveView.ActiveItemIsCircOrViaTarget)
                            {
                                MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.PathSection, false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Cutting", false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Cutting_Instruction", false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Air_Instruction", false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_AbsJoint_Instruction", false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Search_Instruction", false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Action_Instruction", false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Procedure_Call", false);
                            }
                            else if (ItemLists.ActiveView.AllButProcCanbeAdded)
                            {
                                // The browser tool window's control is the PpBrowser that owns the
                                // template lists queried below.
                                PpBrowser Browser = (PpBrowser)MainClass.BrowserToolWindow.Control;
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Cutting", Browser.HasProcessTemplates(ItemLists.ActiveView.RsData));
                                if (ItemLists.ActiveView.ActivePathItem.InstructionType == (int)LgTarget.e_InstructionType.ProcEnd)
                                {
                                    SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Cutting_Instruction", true);
                                }
                                else
                                {
                                    SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Cutting_Instruction", false);
                                }
                                MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.PathSection, Browser.HasProcessTemplates(ItemLists.ActiveView.RsData));
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Search_Instruction", Browser.HasSearchTemplates(ItemLists.ActiveView.RsData));
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Air_Instruction", true);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_AbsJoint_Instruction", true);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Action_Instruction", true);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Procedure_Call", true);
                            }
                            else
                            {
                                // Restricted insertion point, e.g. inside a process section. Only
                                // Cutting Instruction and Action can be on. Both are off at an
                                // Approach item. Elsewhere Cutting Instruction is on and Action is
                                // on, except after ProcEnd, where ShowAddDepartInstructionMenu
                                // decides.
                                MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.PathSection, false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Cutting", false);
                                if (ItemLists.ActiveView.ActivePathItem.InstructionType == (int)LgTarget.e_InstructionType.Approach)
                                {
                                    SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Cutting_Instruction", false);
                                    SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Action_Instruction", false);
                                }
                                else
                                {
                                    SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Cutting_Instruction", true);
                                    if (ItemLists.ActiveView.ActivePathItem.InstructionType == (int)LgTarget.e_InstructionType.ProcEnd)
                                    {
                                        if (ItemLists.ActiveView.ShowAddDepartInstructionMenu)
                                        {
                                            SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Action_Instruction", true);
                                        }
                                        else
                                        {
                                            SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Action_Instruction", false);
                                        }
                                    }
                                    else
                                    {
                                        SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Action_Instruction", true);
                                    }
                                }
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Air_Instruction", false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_AbsJoint_Instruction", false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Search_Instruction", false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Procedure_Call", false);
                            }
                            // Path dividers have no instruction to edit; every other item type
                            // enables Edit Instruction.
                            if (ItemLists.ActiveView.ActivePathItem.ItemType != (int)PathItem.eType.PathDivider)
                            {
                                SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_Instruction", true);
                            }
                            else
                            {
                                SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_Instruction", false);
                            }
                            // Prior-path items can't be edited. A Cartesian target enables config
                            // check and set plus both target edits, and a joint-only item enables
                            // only the joint target edit. Target is tested first, so an item with
                            // both target kinds takes the first branch.
                            if (ItemLists.ActiveView.ActivePathItem.HasTarget && !ItemLists.ActiveView.ActivePathItem.PriorPath )
                            {
                                SetEnableComandBarButtonById("PathView_Edit_Config", "PathView_Edit_Config_Check", true);
                                SetEnableComandBarButtonById("PathView_Edit_Config", "PathView_Edit_Config_Set", true);
                                SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_Target", true);
                                SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_JointTarget", true);
                            }
                            else if (ItemLists.ActiveView.ActivePathItem.HasJointTarget && !ItemLists.ActiveView.ActivePathItem.PriorPath )
                            {
                                SetEnableComandBarButtonById("PathView_Edit_Config", "PathView_Edit_Config_Check", false);
                                SetEnableComandBarButtonById("PathView_Edit_Config", "PathView_Edit_Config_Set", false);
                                SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_Target", false);
                                SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_JointTarget", true);

                            }
                            else
                            {
                                SetEnableComandBarButtonById("PathView_Edit_Config", "PathView_Edit_Config_Check", false);
                                SetEnableComandBarButtonById("PathView_Edit_Config", "PathView_Edit_Config_Set", false);
                                SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_Target", false);
                                SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_JointTarget", false);
                            }
                            // Reference vector editing follows AcceptToEditRefVector for the
                            // active item.
                            SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_RefVect", AcceptToEditRefVector() );                            
                        }
                        else
                        {
                            // Non-serial mechanisms: PathSection and all create commands are off
                            // in both branches, except Action, which is allowed when there is no
                            // range and the item is not from the prior path.
                            if (ItemLists.ActiveView.RangeSelected || ItemLists.ActiveView.ItemFromPriorPath)
                            {
                                MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.PathSection, false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Cutting", false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Cutting_Instruction", false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Air_Instruction", false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_AbsJoint_Instruction", false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Search_Instruction", false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Action_Instruction", false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Procedure_Call", false);
                            }
                            else 
                            {
                                MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.PathSection, false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Cutting", false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Cutting_Instruction", false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Air_Instruction", false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_AbsJoint_Instruction", false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Search_Instruction", false);
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Action_Instruction", true );
                                SetEnableComandBarButtonById("PathView_Create", "PathView_Create_Procedure_Call", false);
                            }
                            if (ItemLists.ActiveView.ActivePathItem.ItemType != (int)PathItem.eType.PathDivider)
                            {
                                SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_Instruction", true);
                            }
                            else
                            {
                                SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_Instruction", false);
                            }
                            // Cartesian target editing and the configuration commands are always
                            // off for non-serial mechanisms. Only a joint target outside the prior
                            // path can be edited.
                            SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_Target", false);
                            if (ItemLists.ActiveView.ActivePathItem.HasJointTarget && !ItemLists.ActiveView.ActivePathItem.PriorPath )
                            {
                                SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_JointTarget", true);
                            }
                            else
                            {
                                SetEnableComandBarButtonById("PathView_Edit", "PathView_Edit_JointTarget", false);
                            }
                            SetEnableComandBarButtonById("PathView_Edit_Config", "PathView_Edit_Config_Check", false);
                            SetEnableComandBarButtonById("PathView_Edit_Config", "PathView_Edit_Config_Set", false);
                        }
                    }
                    // Must run after the Create_Cutting button has been set above, because the
                    // shapes popup copies that button's state.
                    SetEnableShapesComandBarPopup();
                    // Auto view centering is enabled again outside stop-only mode.
                    cbAutoViewCenterOn.DefaultEnabled = true;
                }
            }
            catch (Exception Ex)
            {
                // Errors are logged with their source and message and not rethrown, so a failed
                // update never breaks the caller.
                PpHelper.OutputLog(Ex.Source + ": " + Ex.Message, LogMessageSeverity.Error);
            }
        }
        /// <summary>
        /// Sets DefaultEnabled on a top-level command bar control found by id. The cast throws if
        /// that control is not a CommandBarButton, for example if it is a popup.
        /// </summary>
        private void SetEnableComandBarButtonById(string Id, bool Enable)
        {
            ((CommandBarButton)m_ToolStrip.CommandBar.Controls[Id]).DefaultEnabled = Enable;
        }
        /// <summary>
        /// Two-level form: looks up the popup by PopUpId, then the button inside it by Id.
        /// </summary>
        private void SetEnableComandBarButtonById(string PopUpId, string Id, bool Enable)
        {
            ((CommandBarButton)((CommandBarPopup)m_ToolStrip.CommandBar.Controls[PopUpId]).Controls[Id]).DefaultEnabled = Enable;
        }

        /// <summary>
        /// Mirrors ItemLists.ActiveView, which may be null when no view is active.
        /// </summary>
        public ItemListView ActiveView
        {
            get
            {
                return ItemLists.ActiveView;
            }
        }
        /// <summary>
        /// Reports false rather than throwing when there is no active view.
        /// </summary>
        private bool RangeSelected
        {
            get
            {
                if ( ActiveView == null )
                {
                    return false;
                }
                return ActiveView.RangeSelected;
            }
        }

        /// <summary>
        /// Returns at once when the strip has no shapes popup. The base state copies the
        /// Create_Cutting button. When that is on, the current controller's HasCut enables the cut
        /// shapes and HasWristMove enables the wrist hole. With cutting on, HasCut true and
        /// HasWristMove false: hole, rectangle, slot, hexagon and 2D shape are on, wrist hole is
        /// off, and the ShapeData ribbon command is on.
        /// </summary>
        public void SetEnableShapesComandBarPopup()
        {
            string PopUpId = "PathView_Shapes";
            if ( !m_ToolStrip.CommandBar.Controls.Contains(PopUpId) )
            {
                return;
            }
            bool Enabled = false;
            // Without a Create popup, Enabled stays false and all shape entries are disabled.
            if ( m_ToolStrip.CommandBar.Controls.Contains("PathView_Create") )
            {
                Enabled = ((CommandBarButton)((CommandBarPopup)m_ToolStrip.CommandBar.Controls["PathView_Create"]).Controls["PathView_Create_Cutting"]).DefaultEnabled;
            }
            // Wrist starts equal to Enabled, so when cutting is off both stay off without any
            // controller lookup.
            bool Wrist = Enabled;
            if ( Enabled )
            {
                PpRsControllerInfo CurrentControllerInfo = MainClass.GetCurrentControllerInfo();
                // No current controller info means nothing can be cut, so both flags are cleared.
                if ( CurrentControllerInfo == null )
                {
                    Enabled = false;
                    Wrist = false;
                }
                else
                {
                    Enabled = CurrentControllerInfo.HasCut;
                    Wrist = CurrentControllerInfo.HasWristMove;
                }
            }            
            ((CommandBarPopup)m_ToolStrip.CommandBar.Controls[PopUpId]).Enabled = CommandBarPopupEnableMode.Popup;            
            SetEnableComandBarButtonById(PopUpId, "PathView_Create_CutHole_Instruction", Enabled);
            SetEnableComandBarButtonById(PopUpId, "PathView_Create_CutWristHole_Instruction", Wrist);
            SetEnableComandBarButtonById(PopUpId, "PathView_Create_CutRectangle_Instruction", Enabled);
            SetEnableComandBarButtonById(PopUpId, "PathView_Create_CutSlot_Instruction", Enabled);
            SetEnableComandBarButtonById(PopUpId, "PathView_Create_CutHexagon_Instruction", Enabled);
            SetEnableComandBarButtonById(PopUpId, "PathView_Create_Cut2DShape_Instruction", Enabled);
            // The ShapeData ribbon command follows the cut flag, not the wrist flag.
            MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.ShapeData, Enabled);
        }

        /// <summary>
        /// Ignored while an operation runs. Otherwise the sender, cast to ItemListView, becomes the
        /// active list by its own index, and the target data views are refreshed for it.
        /// </summary>
        private void ItemView_SetViewActive(System.Object r, System.EventArgs e)
        {
            if ( _StopButtonActive == false )
            {
                ItemListView Item = (ItemListView)r;
                ItemLists.ActivateList(Item.PathViewListIndex);
                pvUpdateTargetDataViews();
            }
        }

        /// <summary>
        /// Re-adds the path view's items to the station selection only when no operation is
        /// running.
        /// </summary>
        private void ItemView_ReActivateView(System.Object r, System.EventArgs e)
        {
            if ( _StopButtonActive == false )
            {
                pvAddToStationSelectionCollection();
            }
        }

        /// <summary>
        /// Rebuilds the context menu from scratch for each request. It is cleared before the
        /// UndoActive check, so stale entries never survive even when no menu is shown.
        /// </summary>
        private void ItemView_ShowMenu(System.Object r, PathItemEventData e)
        {
            m_Menu.MenuItems.Clear();
            if ( UndoActive )
            {
                return;
            }
            
            // The active item is read up front; the ClosePath action returns before using it.
            PathItem ActiveItem = ItemLists.ActiveView.ActivePathItem;
            
            // The close menu is shown on the sender view and names its task. Close All is added
            // only when more than one view is open.
            if (e.Action == (int)PathItemEventData.eAction.ClosePath)
            {
                ItemListView r1 = (ItemListView)r;
                m_Menu.MenuItems.Add(ResManager.GetString("PathView_Close_Path") + ": " + r1.TaskName, new System.EventHandler(this.mnuClosePath));
                if ( ItemLists.OpenViewCount > 1 )
                {
                    m_Menu.MenuItems.Add(ResManager.GetString("PathView_Close_Path_All"), new System.EventHandler(this.mnuCloseAll));
                }
                m_Menu.Show(r1, e.MousePosition);
                return;
            }
            // One entry per approach or depart offset, labelled approach for an Approach item and
            // depart otherwise. Each value is converted from SI to the active length unit and
            // followed by its name, e.g. 0.01 shows as "10 mm" when the unit is millimetres. All
            // entries share one click handler.
            if (e.Action == (int)PathItemEventData.eAction.ConnectorMenu)
            {
                string Text;
                if ( ActiveItem.InstructionType == (int)LgTarget.e_InstructionType.Approach )
                {
                    Text = ResManager.GetString("PathView_Edit_Approach_Distance") + ": ";
                }
                else
                {
                    Text = ResManager.GetString("PathView_Edit_Depart_Distance") + ": ";                    
                }
                for ( int i = 0; i < _AppDepOffsetArray.Length; i++ )
                {
                    m_Menu.MenuItems.Add(Text + Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(_AppDepOffsetArray[i]).ToString() + " " + Quantity.Length.ActiveMeasuringUnit.DisplayName.ToString(), new System.EventHandler(this.mnuConnector_Click));
                }                
                m_Menu.Show(ItemLists.ActiveView, e.MousePosition);
                return;
            }
            // A motion instruction from the prior path can only be jumped to, so it gets a
            // one-entry menu.
            if (ItemLists.ActiveView.ItemFromPriorPath && ActiveItem.IsMotionInst )
            {
                m_Menu.MenuItems.Add(ResManager.GetString("PathView_Menu_JumpTo"), new System.EventHandler(this.mnuJumpTo_Click));
                m_Menu.Show(ItemLists.ActiveView, e.MousePosition);
                return;
            }
            // A divider gets only the create and shapes menus, plus Synchronize to VC when there
            // is no range and its procedure holds at least one instruction.
            if ( ItemLists.ActiveView.ActivePathItem.ItemType == (int)PathItem.eType.PathDivider )
            {
                ShowCreateMenu();
                
                ShowShapesMenu();
                
                if ( !ItemLists.ActiveView.RangeSelected && ActiveItem.PathProcedure.Instructions.Count > 0 )
                {
                    m_Menu.MenuItems.Add(ResManager.GetString("Menu_Synchronize_To_VC"), new System.EventHandler(this.mnuMenuSyncToVC_Click));
                }
                m_Menu.Show(ItemLists.ActiveView, e.MousePosition);
            }
            else
            {
                // Ordinary items get the create, shapes, modify and config menus in that order,
                // then entries that depend on the item type and selection.
                ShowCreateMenu();
                
                ShowShapesMenu();
                
                ShowModifyMenu();
                
                ShowConfigMenu();

                // Joint targets can only be jumped to. Cartesian targets can also be moved to, and
                // for a single selection their reference frame can be set as the user coordinate
                // system.
                if (ActiveItem.ItemType == (int)PathItem.eType.JointTarget)
                {
                    m_Menu.MenuItems.Add(ResManager.GetString("PathView_Menu_JumpTo"), new System.EventHandler(this.mnuJumpTo_Click));
                }
                else if (ActiveItem.ItemType == (int)PathItem.eType.Target)
                {
                    m_Menu.MenuItems.Add(ResManager.GetString("PathView_Menu_JumpTo"), new System.EventHandler(this.mnuJumpTo_Click));
                    m_Menu.MenuItems.Add(ResManager.GetString("PathView_Menu_MoveTo"), new System.EventHandler(this.mnuMoveTo_Click));
                    if ( !ItemLists.ActiveView.RangeSelected )
                    {
                        m_Menu.MenuItems.Add(ResManager.GetString("PathView_Set_RCS_As_UCS"), new System.EventHandler(this.mnuSetTargetRefAsUCS_Click));
                    }
                }

                // A range always offers Export and Select Instructions. A single item offers Item
                // Info, and Export only when it has no instruction type or lies outside a process
                // section and is neither Approach nor Depart.
                if ( ItemLists.ActiveView.RangeSelected )
                {
                    m_Menu.MenuItems.Add(ResManager.GetString("PathView_Export_PathSection") + "...", new System.EventHandler(this.mnuExportPathSection_Click));
                    m_Menu.MenuItems.Add(ResManager.GetString("PathView_Select_Instructions"), new System.EventHandler(this.mnuSelectInstruction_Click));
                }
                else
                {
                    m_Menu.MenuItems.Add(ResManager.GetString("PathView_Show_ItemInfo"), new System.EventHandler(this.mnuShowItemInfo_Click));
                    if ( ActiveItem.InstructionType == (int)LgTarget.e_InstructionType.None )
                    {
                        m_Menu.MenuItems.Add(ResManager.GetString("PathView_Export_PathSection") + "...", new System.EventHandler(this.mnuExportPathSection_Click));
                    }
                    else if ( !ActiveItem.IsProcessSection && ActiveItem.InstructionType != (int)LgTarget.e_InstructionType.Approach && 
                                                              ActiveItem.InstructionType != (int)LgTarget.e_InstructionType.Depart )
                    {
                        m_Menu.MenuItems.Add(ResManager.GetString("PathView_Export_PathSection") + "...", new System.EventHandler(this.mnuExportPathSection_Click));
                    }
                }

                // Delete comes last and only when the view reports that the selection can be
                // deleted.
                if ( ItemLists.ActiveView.SelectionCanBeDeleted )
                {
                    m_Menu.MenuItems.Add(ResManager.GetString("PathView_Delete_Item"), new System.EventHandler(this.mnuDeleteItem_Click));
                }
                m_Menu.Show(ItemLists.ActiveView, e.MousePosition);
            }
        }

        /// <summary>
        /// During an operation any click stops it; otherwise it closes whatever modal user control
        /// is open.
        /// </summary>
        private void ItemView_AnyClick(System.Object r, System.EventArgs e)
        {
            if ( _StopButtonActive )
            {
                StopOperation();
            }
            else
            {
                HideModalUC();
            }
        }
        /// <summary>
        /// During an operation a double-click stops it. Otherwise the instruction editor opens only
        /// when it does not exist or is hidden, so double-clicking again does not reopen a visible
        /// editor.
        /// </summary>
        private void ItemView_ItemDoubleClick(System.Object r, System.EventArgs e)
        {
            if ( _StopButtonActive )
            {
                StopOperation();
            }
            else if ( m_ucEditInst == null || m_ucEditInst.UserControlVisibleFlag == false )
            {
                ShowEditInst();
            }
        }
        /// <summary>
        /// A target selection stops a running operation; otherwise it refreshes the target data
        /// views.
        /// </summary>
        private void ItemView_TargetSelected(System.Object r, System.EventArgs e)
        {
            if ( _StopButtonActive )
            {
                StopOperation();
            }
            else
            {
                pvUpdateTargetDataViews();
            }
        }

        /// <summary>
        /// Resizing is suspended while the list fills and turned back on afterwards. A
        /// _ControllerIndex of -1 means nothing is open yet. A node from another controller logs a
        /// warning and closes all views first, so open paths always share one controller.
        /// </summary>
        public void OpenPath(System.Windows.Forms.TreeNode SelectedNode)
        {
            _EnableReSize = false;
            ProcessPac.TreeViewNodeData.NodeBase MyTag = (ProcessPac.TreeViewNodeData.NodeBase)SelectedNode.Tag;
            if (_ControllerIndex != -1 && _ControllerIndex != MyTag.ControllerIndex)
            {
                string Source = InterfaceHelper.TextApplicationName;
                MainClass.OutputLog(LogMessageSeverity.Warning, Source, ResManager.GetString("OUTPUT_OnlyPathFromTheSameControllerCanBeOpenedAtTheSameTime"));
                CloseAllViews(false);
            }
            _ControllerIndex = MyTag.ControllerIndex;
            RsTask task = ((Station)Project.ActiveProject).Irc5Controllers[MyTag.ControllerIndex].Tasks[MyTag.TaskIndex];
            
            // The undo step is started and ended only when undo steps are not disabled, which
            // DisableUndoStep controls.
            string CloseUndoStepText = InterfaceHelper.TextApplicationName + " " + ResManager.GetString("BROWSER_POPUPMENU_OPEN_PATH");
            if (!_isDisableUndoStep)
                UndoStepStart(CloseUndoStepText, true);

            //Get reference to the item list
            ItemListView LItem = ItemLists.List[MyTag.PathViewListIndex];
            // The edit mode is set before FillItemList so that the fill already uses it.
            LItem.SetEditPathProcessSectionMode(_isEditProcessSection, _pathProcessNode);
            LItem.FillItemList(SelectedNode);

            // The list is activated only after it has been filled, and the target data views then
            // refresh for it.
            ItemLists.ActivateList(MyTag.PathViewListIndex);
            pvUpdateTargetDataViews();
            _EnableReSize = true;
            if (!_isDisableUndoStep)
                UndoStepEnd(CloseUndoStepText);
        }
        /// <summary>
        /// Always runs in its own undo step and closes the view at the node's list index with the
        /// RemoveFromTree setting.
        /// </summary>
        public void ClosePath(System.Windows.Forms.TreeNode SelectedNode)
        {
            string CloseUndoStepText = InterfaceHelper.TextApplicationName + "  Close Path";
            UndoStepStart(CloseUndoStepText, true);
            ProcessPac.TreeViewNodeData.NodeBase MyTag = (ProcessPac.TreeViewNodeData.NodeBase)SelectedNode.Tag;
            CloseView(MyTag.PathViewListIndex, true, (int)PathItem.CloseDataViewSetting.RemoveFromTree);
            UndoStepEnd(CloseUndoStepText);
        }
        /// <summary>
        /// Deactivation only releases the UI resources held by the control.
        /// </summary>
        public void DeactivateControl()
        {
            CleanUpUIResource();
        }
        /// <summary>
        /// Write-only. The value is applied only when the path view tool window's Tag is null;
        /// otherwise the assignment is ignored.
        /// </summary>
        public bool SetControlEnabled
        {
            set
            {
                if ( MainClass.PathViewToolWindow.Tag == null )
                {
                    this.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Index of the controller whose paths are open; OpenPath reads -1 as no controller yet.
        /// </summary>
        public int ControllerIndex
        {
            get
            {
                return _ControllerIndex;
            }
        }
        /// <summary>
        /// True when any item list has open nodes, false when the lists are missing or none has
        /// open nodes. If the scan throws, it reports true.
        /// </summary>
        public bool PathViewActive
        {
            get
            {
                try
                {
                    if ( ItemLists != null )
                    {
                        for ( int i = 0; i < ItemLists.List.Count; i++ )
                        {
                            if ( ItemLists.List[i].HasOpenNodes == true )
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }
                catch
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// When true, OpenPath skips its own undo step start and end.
        /// </summary>
        public bool DisableUndoStep
        {
            get
            {
                return _isDisableUndoStep;
            }
            set
            {
                _isDisableUndoStep = value;
            }
        }
    }
}
