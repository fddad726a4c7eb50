/*
 * Builds the PathView context menus for creating, shaping, modifying and configuring path
 * instructions, and carries out the item the user clicks. AddToModifyMenu and AddToConfigMenu put
 * the menu id in each item's Name and attach one click handler per menu; the handler reads that
 * id, clears m_Menu and switches on it to open a form or edit the path directly. Which items
 * appear depends on the state of ItemLists.ActiveView: its controller and task indices, whether a
 * range is selected, and the type of the active path item. Each form is created the first time it
 * is needed and reused after that, with its events attached only once. The form OK and Apply
 * handlers wrap the form's OnFinished call in an UndoStepStart/UndoStepEnd pair that uses the same
 * title.
 */
using System;
using System.Text;

using ProcessPac.CreateForms;
using Microsoft.Win32;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;
using ProcessPac.WELSAVO;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Environment;
using ProcessPac.ppUserControls;
using static ProcessPac.PathViews.CommonUCInterface;
using ProcessPac.ObjectLogic;

namespace ProcessPac.PathViews
{
    public partial class PathView : UserControl
    {
        #region Create_Menu

        /// <summary>
        /// Handles every Create menu item. The sender's Name holds the MenuNames id given to the
        /// item when it was added. An id that no case matches does nothing. Any exception,
        /// including a failed cast, is logged as a warning and not rethrown.
        /// </summary>
        private void mnuCreateMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // A sender that is not a WinForms MenuItem throws here, and the catch below logs
                // it.
                System.Windows.Forms.MenuItem menuItem = (System.Windows.Forms.MenuItem)sender;
                string Id = menuItem.Name;

                // Items are removed before the chosen action runs, so the old entries are gone
                // whatever the action does. The id has already been read from the item object,
                // which stays valid.
                m_Menu.MenuItems.Clear();

                switch (Id)
                {

                    // Cutting opens the PathFromEdge tool window through ToolControlServices, not
                    // one of this view's embedded forms.
                    case MenuNames.PathView_Create_Cutting:
                        ShowCreateCut();
                        break;

                    case MenuNames.PathView_Create_Cutting_Instruction:
                        ShowCreateProcInst();
                        break;
                    case MenuNames.PathView_Create_Air_Instruction:
                        ShowCreateAirInst();
                        break;
                    // A plain hole and a wrist hole use the same form. Only the flag passed to
                    // ShowCreateCutHole differs.
                    case MenuNames.PathView_Create_CutHole_Instruction:
                        ShowCreateCutHole(false);
                        break;
                    case MenuNames.PathView_Create_CutWristHole_Instruction:
                        ShowCreateCutHole(true);
                        break;
                    case MenuNames.PathView_Create_CutRectangle_Instruction:
                        ShowCreateCutRectangle();
                        break;
                    case MenuNames.PathView_Create_CutSlot_Instruction:
                        ShowCreateCutSlot();
                        break;
                    case MenuNames.PathView_Create_Cut2DShape_Instruction:
                        ShowCreateCut2DShape();
                        break;
                    case MenuNames.PathView_Create_CutHexagon_Instruction:
                        ShowCreateCutHexagon();
                        break;
                    case MenuNames.PathView_Create_AbsJoint_Instruction:
                        ShowCreateAbsInst();
                        break;
                    case MenuNames.PathView_Create_Action_Instruction:
                        ShowCreateActionInst();
                        break;
                    case MenuNames.PathView_Create_Search_Instruction:
                        ShowCreateSearch();
                        break;
                    case MenuNames.PathView_Create_Procedure_Call:
                        ShowCreateProcCall();
                        break;

                    // Approach and depart are inserted at once with no form. Each runs inside its
                    // own undo step.
                    case MenuNames.PathView_Create_Approach_Instruction:
                        CreateApproachInst();
                        break;

                    case MenuNames.PathView_Create_Depart_Instruction:
                        CreateDepartInst();
                        break;

                    case MenuNames.PathView_Import_PathSection:
                        ImportProcessSection();
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // The method name is passed as the log source, so the message shows which handler
                // failed.
                MainClass.OutputLog(LogMessageSeverity.Warning, "mnuCreateMenu_Click", ex.Message);                
            }
        }

        /// <summary>
        /// Adds a Shapes submenu only for a robot task with a single selection, on a controller
        /// with cut support, and only when instructions can be added and the active item is not a
        /// circle or via target. If none of these entries are added, the empty submenu is not
        /// attached.
        /// </summary>
        private void ShowShapesMenu()
        {
            System.Windows.Forms.MenuItem rootItem = new System.Windows.Forms.MenuItem(ResManager.GetString("PathView_Shapes"));
            
            // Reads the mechanism of the task that the active view points to, using its controller
            // and task indices on the active Station.
            if ((Project.ActiveProject as Station).Irc5Controllers[ItemLists.ActiveView.ControllerIndex].Tasks[ItemLists.ActiveView.TaskIndex].Mechanism.MechanismType == MechanismType.Robot && !ItemLists.ActiveView.RangeSelected)
            {
                bool hasCut = false;
                // hasCut stays false when no controller info is available. This means
                // ControllerInfo is never dereferenced inside the next block while it is null.
                PpRsControllerInfo ControllerInfo = MainClass.GetCurrentControllerInfo();
                if (ControllerInfo != null) 
                    hasCut = ControllerInfo.HasCut;

                if (hasCut && ItemLists.ActiveView.AllButProcCanbeAdded && !ItemLists.ActiveView.ActiveItemIsCircOrViaTarget)
                {
                    AddToCreateMenu(rootItem, MenuNames.PathView_Create_CutHole_Instruction, true);

                    // The wrist-hole entry is offered only when the controller also reports wrist
                    // movement, in addition to cut support.
                    if (ControllerInfo.HasWristMove)
                    {
                        AddToCreateMenu(rootItem, MenuNames.PathView_Create_CutWristHole_Instruction, true);
                    }

                    AddToCreateMenu(rootItem, MenuNames.PathView_Create_CutRectangle_Instruction, true);
                    AddToCreateMenu(rootItem, MenuNames.PathView_Create_CutSlot_Instruction, true);
                    AddToCreateMenu(rootItem, MenuNames.PathView_Create_CutHexagon_Instruction, true);
                    AddToCreateMenu(rootItem, MenuNames.PathView_Create_Cut2DShape_Instruction, true);
                }
            }

            // Attaches the submenu only when it has at least one item, so an empty Shapes heading
            // never appears.
            if (rootItem.MenuItems.Count > 0) { m_Menu.MenuItems.Add(rootItem); }

        }
        #endregion

        #region Modify_Menu

        /// <summary>
        /// Builds the Edit submenu in one of two ways. A range selection gets bulk editors and
        /// range conversions. A single selection gets editors and conversions chosen by the active
        /// item's type, instruction type, motion type and templates. The boolean given to
        /// AddToModifyMenu marks entries that open a dialog.
        /// </summary>
        private void ShowModifyMenu()
        {
            System.Windows.Forms.MenuItem rootItem = new System.Windows.Forms.MenuItem(ResManager.GetString("PathView_Edit"));
            PathItem TheItem;
            RsTask Task = (Project.ActiveProject as Station).Irc5Controllers[ItemLists.ActiveView.ControllerIndex].Tasks[ItemLists.ActiveView.TaskIndex];

            // When a range is selected, the entries are chosen from the view's selection
            // predicates and not from ActivePathItem.
            if (ItemLists.ActiveView.RangeSelected)
            {
                //START Multi target edit - For when range of targets (from the path list) are selected

                //Convert Range of Targets
                if (ItemLists.ActiveView.SelectionCanBeConvertedToCircular)
                    AddToModifyMenu(rootItem, MenuNames.PathView_Convert_Linear_To_Circular, false);

                // Each conversion is added only when the view reports that the whole selection can
                // be converted. Passing false shows no ellipsis, because these run without a
                // dialog.
                if (ItemLists.ActiveView.SelectionCanBeConvertedToLinear)
                    AddToModifyMenu(rootItem, MenuNames.PathView_Convert_Circular_To_Linear, false);

                if (ItemLists.ActiveView.SelectionCanBeConvertedToProcess)
                    AddToModifyMenu(rootItem, MenuNames.PathView_Convert_Air_To_Weld, true);

                // These bulk editors are added for every range selection, whatever the selection
                // holds.
                AddToModifyMenu(rootItem, MenuNames.PathView_Edit_SelectedTargets, true);
                AddToModifyMenu(rootItem, MenuNames.PathView_Edit_RCS_Pos, true);
                AddToModifyMenu(rootItem, MenuNames.PathView_Edit_RCS_Rot, true);
                AddToModifyMenu(rootItem, MenuNames.PathView_Edit_Offset, true);
                AddToModifyMenu(rootItem, MenuNames.PathView_Edit_target_Pos, true);
                AddToModifyMenu(rootItem, MenuNames.PathView_Edit_StickOut, true);
                AddToModifyMenu(rootItem, MenuNames.PathView_Edit_ExternalAxes, true);

                // A selection that is already a multimove section can be resequenced or checked.
                // Create is offered only when there are no multimove instructions at all. A
                // selection that has some multimove instructions but is not a section therefore
                // gets none of the three.
                if (ItemLists.ActiveView.IsMultiMoveSection)
                {
                    AddToModifyMenu(rootItem, MenuNames.PathView_Resequence_MultiMove, false);
                    AddToModifyMenu(rootItem, MenuNames.PathView_Check_MultiMove, false);
                }
                else if (!ItemLists.ActiveView.HasMultiMoveInstructions)
                {
                    AddToModifyMenu(rootItem, MenuNames.PathView_Create_MultiMove, true);
                }

                //will start selection list optimize
                AddToModifyMenu(rootItem, MenuNames.PathView_Optimize_SelectedTargets, true);
            }
            else
            {


                // These selections are for a single instruction
                TheItem = ItemLists.ActiveView.ActivePathItem;
                // Edit Instruction is offered for any single item, including items that are not
                // motion instructions. Everything after this point needs a motion instruction.
                AddToModifyMenu(rootItem, MenuNames.PathView_Edit_Instruction, true);

                if (TheItem.IsMotionInst)
                {
                    if (TheItem.ItemType == (int)PathItem.eType.Target)
                        AddToModifyMenu(rootItem, MenuNames.PathView_Edit_Target, true);

                    // Axis values can be edited for both Cartesian targets and joint targets. The
                    // target editor and the reference vector editor need a Cartesian target.
                    if ((TheItem.ItemType == (int)PathItem.eType.Target) || (TheItem.ItemType == (int)PathItem.eType.JointTarget))
                        AddToModifyMenu(rootItem, MenuNames.PathView_Edit_JointTarget, true); 

                    // The reference vector entry also needs AcceptToEditRefVector to return true
                    // for the current item.
                    if ((TheItem.ItemType == (int)PathItem.eType.Target) && AcceptToEditRefVector())
                        AddToModifyMenu(rootItem, MenuNames.PathView_Edit_RefVect, true);

                    if (TheItem.IsProcessSection)
                    {
                        // Inside a process section, Weld_To_Air is offered only on the ProcStart
                        // instruction. The circle point adjustment is offered only on a circular
                        // target.
                        if (TheItem.InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
                        {
                            AddToModifyMenu(rootItem, MenuNames.PathView_Convert_Weld_To_Air, false);
                        }

                        if (TheItem.IsCircTarget)
                        {
                            AddToModifyMenu(rootItem, MenuNames.PathView_Adjust_CircPoint, false);
                        }

                        // Stick-out editing is offered for every motion item in a process section.
                        AddToModifyMenu(rootItem, MenuNames.PathView_Edit_StickOut, true);
                    }

                    // As on the toolbar, a linear move with a joint template offers Linear_To_Joint
                    // and a joint move with a linear template offers Joint_To_Linear.
                    if (TheItem.IsApproachOrDepart)
                    {
                        // An approach or depart move can switch between linear and joint only when
                        // a template of the other motion type exists. It can always be turned back
                        // into an air move.
                        if (TheItem.MotionType == (int)MotionType.Linear && TheItem.HasJointProcTemplate)
                        {
                            AddToModifyMenu(rootItem, MenuNames.PathView_Convert_Linear_To_Joint, false);
                        }

                        if (TheItem.MotionType == (int)MotionType.Joint && TheItem.HasLinearProcTemplate)
                        {
                            AddToModifyMenu(rootItem, MenuNames.PathView_Convert_Joint_To_Linear, false);
                        }

                        AddToModifyMenu(rootItem, MenuNames.PathView_Convert_AppDep_To_Air, false);
                    }
                    else
                    {
                        // Other moves need the same template check and also RelatedIndex == -1
                        // before a linear/joint switch is offered.
                        if (TheItem.MotionType == (int)MotionType.Linear && TheItem.HasJointProcTemplate && TheItem.RelatedIndex == -1)
                        {
                            AddToModifyMenu(rootItem, MenuNames.PathView_Convert_Linear_To_Joint, false);
                        }

                        if (TheItem.MotionType == (int)MotionType.Joint && TheItem.HasLinearProcTemplate && TheItem.RelatedIndex == -1)
                        {
                            AddToModifyMenu(rootItem, MenuNames.PathView_Convert_Joint_To_Linear, false);
                        }
                    }

                    // Conversions to approach, depart and via depend only on the view's selection
                    // predicates, not on the item checks above.
                    if (ItemLists.ActiveView.SelectionCanBeConvertedToApproach)
                        AddToModifyMenu(rootItem, MenuNames.PathView_Convert_Air_To_Approach, false);

                    if (ItemLists.ActiveView.SelectionCanBeConvertedToDepart)
                        AddToModifyMenu(rootItem, MenuNames.PathView_Convert_Air_To_Depart, false);

                    if (ItemLists.ActiveView.SelectionCanBeConvertedToProcVia)
                        AddToModifyMenu(rootItem, MenuNames.PathView_Convert_To_Via, false);

                    //will start single optimize
                    if (TheItem.ItemType == (int)PathItem.eType.Target && TheItem.InstructionType == (int)LgTarget.e_InstructionType.Air)
                    {
                        // Single-target optimisation is offered only for a Cartesian target whose
                        // instruction type is Air.
                        AddToModifyMenu(rootItem, MenuNames.PathView_Optimize_SelectedTargets, true);
                    }
                }
            }

            // The Edit heading is attached only if some entry was added. For a single selection,
            // Edit Instruction always makes the count at least one.
            if (rootItem.MenuItems.Count > 0) { m_Menu.MenuItems.Add(rootItem); }

        }

        /// <summary>
        /// Creates one Edit menu entry. Its text comes from ResManager, and the id is also passed
        /// as the second argument. Name is set to the id so that mnuModifyMenu_Click can dispatch
        /// on it, and every entry shares that click handler.
        /// </summary>
        private void AddToModifyMenu(System.Windows.Forms.MenuItem Menu, string Id, Boolean bringUpDialg)
        {
            string strItemText = ResManager.GetString(Id, Id);

            // Entries that open a dialog get an ellipsis, so a text such as "Edit" becomes
            // "Edit...".
            if (bringUpDialg) { strItemText += "..."; }

            System.Windows.Forms.MenuItem newItem = new System.Windows.Forms.MenuItem(strItemText);
            // Name, not the shown text, is the dispatch key. Translated or caller-supplied text
            // therefore does not affect which action runs.
            newItem.Name = Id;
            newItem.Click += new EventHandler(mnuModifyMenu_Click);
            Menu.MenuItems.Add(newItem);
        }

        /// <summary>
        /// Same as the overload above, but the caller supplies the text directly and no resource
        /// lookup is made. Name still carries the id.
        /// </summary>
        private void AddToModifyMenu(System.Windows.Forms.MenuItem Menu, string Id, Boolean bringUpDialg, string ItemText)
        {
            if (bringUpDialg) { ItemText += "..."; }

            System.Windows.Forms.MenuItem newItem = new System.Windows.Forms.MenuItem(ItemText);
            newItem.Name = Id;
            newItem.Click += new EventHandler(mnuModifyMenu_Click);
            Menu.MenuItems.Add(newItem);
        }

        /// <summary>
        /// Dispatches Edit menu clicks by the id stored in Name, after clearing m_Menu. An id with
        /// no matching case does nothing. Exceptions are caught and ignored without logging, unlike
        /// in the Create handler.
        /// </summary>
        private void mnuModifyMenu_Click(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.MenuItem menuItem = (System.Windows.Forms.MenuItem)sender;

                string Id = menuItem.Name;

                // Clearing happens before the action, the same as in the Create handler.
                m_Menu.MenuItems.Clear();

                switch (Id)
                {
                    case MenuNames.PathView_Edit_Instruction:
                        ShowEditInst();
                        break;
                    case MenuNames.PathView_Edit_Target:
                        ShowEditTarget();
                        break;
                    case MenuNames.PathView_Edit_JointTarget:
                        ShowEditAxesValues();
                        break;
                    case MenuNames.PathView_Edit_RefVect:
                        ShowEditRefVector();
                        break;
                    case MenuNames.PathView_Edit_RCS_Pos:
                        ShowModifyRcsPos();
                        break;
                    case MenuNames.PathView_Edit_RCS_Rot:
                        ShowModifyRcsRot();
                        break;
                    case MenuNames.PathView_Edit_Offset:
                        ShowModifyOffset();
                        break;
                    case MenuNames.PathView_Edit_target_Pos:
                        ShowModifyTargetPos();
                        break;
                    case MenuNames.PathView_Edit_StickOut:
                        ShowModifyStickOut();
                        break;
                    case MenuNames.PathView_Edit_ExternalAxes:
                        ShowModifyExtAxes();
                        break;

                    case MenuNames.PathView_Create_MultiMove:
                        ShowMenuCreateMultiMove();
                        break;

                    case MenuNames.PathView_Convert_Air_To_Weld:
                        ShowConvertToProcess();
                        break;
                    case MenuNames.PathView_Convert_Weld_To_Air:
                        ModifyRemoveProcess();
                        break;
                    case MenuNames.PathView_Adjust_CircPoint:
                        AdjustCirclePoint();
                        break;

                    case MenuNames.PathView_Check_MultiMove:
                        ModifyCheckMultiMove();
                        break;
                    case MenuNames.PathView_Resequence_MultiMove:
                        ModifyReSquenceMultiMove();
                        break;

                    case MenuNames.PathView_Convert_Linear_To_Circular:
                        ModifyConvertLinToCirc();
                        break;
                    case MenuNames.PathView_Convert_Circular_To_Linear:
                        ModifyConvertCircToLin();
                        break;
                    case MenuNames.PathView_Convert_Linear_To_Joint:
                        ModifyConvertToJointMove();
                        break;
                    case MenuNames.PathView_Convert_Joint_To_Linear:
                        ModifyConvertToLinearMove();
                        break;
                    case MenuNames.PathView_Convert_AppDep_To_Air:
                        ModifyConvertToAirInst();
                        break;
                    case MenuNames.PathView_Convert_Air_To_Approach:
                        ModifyConvertToAppInst();
                        break;
                    case MenuNames.PathView_Convert_Air_To_Depart:
                        ModifyConvertToDepInst();
                        break;
                    case MenuNames.PathView_Convert_To_Via:
                        ModifyConvertToProcVia();
                        break;
                    case MenuNames.PathView_Interpolate_ExternalAxes:
                        ModifyInterpolateExtAxes();
                        break;

                    case MenuNames.PathView_Optimize_SelectedTargets:
                        ShowOptimizeTargets();
                        break;
                    case MenuNames.PathView_Edit_SelectedTargets:
                        ShowModifySelectedTargets();
                        break;
                }
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        #region Configurations_Menu

        /// <summary>
        /// Builds the Configuration submenu. Check is always added. Set is added only for a single
        /// selection that contains no item from the prior path.
        /// </summary>
        private void ShowConfigMenu()
        {
            System.Windows.Forms.MenuItem rootItem = new System.Windows.Forms.MenuItem(ResManager.GetString("PathView_Edit_Config"));

            //Show configuration check form
            AddToConfigMenu(rootItem, MenuNames.PathView_Edit_Config_Check, false);

            //Allow user to select a specific target and set its configuration to a selection 
            //or setting to a specific axis to match previous target
            if (ItemLists.ActiveView.RangeSelected == false &&
                ItemLists.ActiveView.SelectionIncludesItemFromPriorPath == false)
                AddToConfigMenu(rootItem, MenuNames.PathView_Edit_Config_Set, true);

            if (rootItem.MenuItems.Count > 0) { m_Menu.MenuItems.Add(rootItem); }
        }

        /// <summary>
        /// Creates one Configuration entry. Text comes from a one-argument ResManager lookup, with
        /// an ellipsis added when a dialog opens. Clicks go to mnuConfigMenu_Click, which
        /// dispatches on Name.
        /// </summary>
        private void AddToConfigMenu(System.Windows.Forms.MenuItem Menu, string Id, Boolean bringUpDialg)
        {
            string strItemText = ResManager.GetString(Id);
            if (bringUpDialg) { strItemText += "..."; }

            System.Windows.Forms.MenuItem newItem = new System.Windows.Forms.MenuItem(strItemText);
            newItem.Name = Id;
            newItem.Click += new EventHandler(mnuConfigMenu_Click);
            Menu.MenuItems.Add(newItem);
        }

        /// <summary>
        /// Dispatches Configuration clicks. Every open embedded form is hidden before either action
        /// starts. Exceptions are ignored.
        /// </summary>
        private void mnuConfigMenu_Click(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.MenuItem menuItem = (System.Windows.Forms.MenuItem)sender;
                string Id = menuItem.Name;
                m_Menu.MenuItems.Clear();
                // Passing null hides every form; the other callers pass the form they are about to
                // open.
                HideUCs(null, true);  //Need to close any shown dialogs.

                switch (Id)
                {
                    case MenuNames.PathView_Edit_Config_Check:
                        // Check runs as a named operation through StartOperation instead of
                        // opening an embedded form.
                        StartOperation(MenuNames.PathView_Edit_Config_Check);
                        break;
                    case MenuNames.PathView_Edit_Config_Set:
                        ShowSetRobotConfigForm();
                        // The form is opened first and then activated with the item lists. The
                        // flag is true when only a single item is selected.
                        m_ucSetRobConfForm.ActivateControl(ItemLists, (ItemLists.ActiveView.RangeSelected == false));
                        break;
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Opens the Set Robot Config form. With no active view the form is closed instead. The
        /// form is created once, and only when an active item exists. If there is still no active
        /// item, the form is not opened, so a form that was never created is never opened.
        /// </summary>
        private void ShowSetRobotConfigForm()
        {
            if (ItemLists.ActiveView == null) { pvSetCloseUC(m_ucSetRobConfForm); return; }

            if (m_ucSetRobConfForm == null)
            {
                if (ItemLists.ActiveView.ActivePathItem != null)
                {
                    m_ucSetRobConfForm = new RobotConfigurationTools.ucSetRobotConfig(ResManager.GetString("PathView_Edit_Config_Set"));
                    m_ucSetRobConfForm.ApplyPressed += new CommonUCEventPressed(m_SetRobConfForm_ApplyPressed);
                    // Attaching the undo handler lets changes made through the form be undone
                    // separately from Apply.
                    m_ucSetRobConfForm.UndoHandler += new CommonUCEventUndo(UndoUserModify_EventHandler);  //User needs option to undo form based modifications
                    pvInitializeNewUC(m_ucSetRobConfForm);
                }
            }

            if (ItemLists.ActiveView.ActivePathItem != null)
            {
                pvSetOpenUC(m_ucSetRobConfForm);
            }
        }

        /// <summary>
        /// Applies the configuration form as one undo step titled with the task name and form text.
        /// The target data views are refreshed before the step closes, so the refresh is part of
        /// the step. Exceptions are ignored.
        /// </summary>
        private void m_SetRobConfForm_ApplyPressed(object r, EventArgs e)
        {  //While form is open the apply is a modifiable undo step
            string UndoTitle;

            try
            {
                UndoTitle = ItemLists.ActiveView.TaskName + " " + m_ucSetRobConfForm.Text;
                UndoStepStart(UndoTitle);
                m_ucSetRobConfForm.OnFinished();
                pvUpdateTargetDataViews();
                UndoStepEnd(UndoTitle);
            }
            catch (System.Exception)
            {
            }
        }

        #endregion

       //creation and mod 
        private void CreateApproachInst()
        {
            // Inserts an approach move before or at the active item's instruction, inside one undo
            // step. Its title combines the task name, the resource text and the item name with its
            // ID. There is no try block here, so a failure goes on to mnuCreateMenu_Click and is
            // logged there.
            m_Menu.MenuItems.Clear();
            PathItem ActItem = ItemLists.ActiveView.ActivePathItem;
            // The list index is read before the insertion and passed to RefreshItemList once the
            // list has changed.
            int ActiveItemIndex = ActItem.Index;
            string ActionName = ItemLists.ActiveView.TaskName + " " + ResManager.GetString("PathView_Create_Approach_Instruction") + ": " + ActItem.ItemNameWithID;

            UndoStepStart(ActionName);
            // The instruction is added to the item's own procedure, at its instruction index, with
            // a fixed value of 0.05.
            LgPathHelper.AddApproachInstruction(ActItem.PathProcedure, ActItem.InstructionIndex, 0.05);
            ItemLists.ActiveView.RefreshItemList(ActiveItemIndex, false);
            pvUpdateTargetDataViews();
            UndoStepEnd(ActionName);
        }

        private void CreateDepartInst()
        {
            m_Menu.MenuItems.Clear();
            PathItem ActItem = ItemLists.ActiveView.ActivePathItem;
            int ActiveItemIndex = ActItem.Index;
            string ActionName = ItemLists.ActiveView.TaskName + " " + ResManager.GetString("PathView_Create_Depart_Instruction") + ": " + ActItem.ItemNameWithID;

            UndoStepStart(ActionName);
            // Depart works like approach. The item's instruction index in the procedure is passed,
            // not its position in the view list.
            int ActiveDnxItemIndex = ActItem.InstructionIndex;
            LgPathHelper.AddDepartInstruction(ActItem.PathProcedure, ActiveDnxItemIndex, 0.05);
            ItemLists.ActiveView.RefreshItemList(ActiveItemIndex, false);
            pvUpdateTargetDataViews();
            UndoStepEnd(ActionName);
        }

        /// <summary>
        /// Opens the weld creation form. Only the opening is wrapped in an undo step, titled with
        /// the task name followed by the ToolWindow_CreateCutting resource text.
        /// </summary>
        private void ShowCreateWeld()
        {
            HideUCs(m_ucCreateWeld, true);

            string PathName = ((Project.ActiveProject as Station).Irc5Controllers[ItemLists.ActiveView.ControllerIndex].Tasks[ItemLists.ActiveView.TaskIndex]).Name + ResManager.GetString("ToolWindow_CreateCutting");
            UndoStepStart(PathName);

            if (m_ucCreateWeld == null)
            {
                m_ucCreateWeld = new CreateForms.ucAddWeld();
                m_ucCreateWeld.OKPressed += new CommonUCEventPressed(m_CreateWeld_OKPressed);
                pvInitializeNewUC(m_ucCreateWeld);
            }

            pvSetOpenUC(m_ucCreateWeld);    //Open
            UndoStepEnd(PathName);
        }

        /// <summary>
        /// The undo title adds the seam name to the form text. If the form is nailed it is reopened
        /// after OnFinished; if not, the target views are refreshed. A failure closes the undo step
        /// with the true flag and logs the form text and seam name.
        /// </summary>
        private void m_CreateWeld_OKPressed(object r, EventArgs e)
        {
            string UndoTitle;
            UndoTitle = m_ucCreateWeld.Text + ": " + m_ucCreateWeld.SeamName;

            try
            {
                UndoStepStart(UndoTitle);
                m_ucCreateWeld.OnFinished();

                if (m_ucCreateWeld.NailedToForm)  //Leave Form Open
                    pvSetOpenUC(m_ucCreateWeld);
                else
                    pvUpdateTargetDataViews();

                UndoStepEnd(UndoTitle);
            }
            catch (System.Exception ex)
            {
                // On failure the step is still closed, with the second argument true, so no undo
                // step is left open after an exception.
                UndoStepEnd(UndoTitle, true);
                MainClass.OutputLog(LogMessageSeverity.Warning, m_ucCreateWeld.Text + ": " + m_ucCreateWeld.SeamName + ": ", ex.Message);
            }

        }

        /// <summary>
        /// Opens the process instruction form, creating it on first use. Only OKPressed is attached
        /// here; no undo handler is wired to this form.
        /// </summary>
        private void ShowCreateProcInst()
        {
            HideUCs(m_ucCreateProcInst, true);

            if (m_ucCreateProcInst == null)
            {
                m_ucCreateProcInst = new CreateForms.ucCreateProcInst();
                m_ucCreateProcInst.OKPressed += new CommonUCEventPressed(m_CreateProcInst_OKPressed);
                pvInitializeNewUC(m_ucCreateProcInst);
            }

            pvSetOpenUC(m_ucCreateProcInst); //Open            
        }

        private void m_CreateProcInst_OKPressed(object r, EventArgs e)
        {
            string UndoTitle;
            UndoTitle = m_ucCreateProcInst.Text;

            try
            {
                UndoStepStart(UndoTitle);
                m_ucCreateProcInst.OnFinished();

                // When this form is not nailed, this handler does not call
                // pvUpdateTargetDataViews, unlike the other OK handlers in this region.
                if (m_ucCreateProcInst.NailedToForm)  //Leave Form Open
                    pvSetOpenUC(m_ucCreateProcInst);

                UndoStepEnd(UndoTitle);
            }
            catch (System.Exception ex)
            {
                UndoStepEnd(UndoTitle, true);
                MainClass.OutputLog(LogMessageSeverity.Warning, m_ucCreateProcInst.Text + ": ", ex.Message);
            }
        }

        private void ShowCreateCut()
        {
            // Each call passes a new PathFromEdge instance to ToolControlServices. No undo step is
            // opened here.
            ToolControlServices.ShowToolControl(new PathFromEdge(), null, null);
        }

        private void ShowCreateAirInst()
        {
            HideUCs(m_ucCreateAirInst, true);

            if (m_ucCreateAirInst == null)
            {
                m_ucCreateAirInst = new CreateForms.ucCreateAirInst();
                m_ucCreateAirInst.OKPressed += new CommonUCEventPressed(m_CreateAirInst_OKPressed);
                m_ucCreateAirInst.UndoHandler += new CommonUCEventUndo(UndoUserModify_EventHandler);
                pvInitializeNewUC(m_ucCreateAirInst);
            }

            pvSetOpenUC(m_ucCreateAirInst); //Open
        }

        private void m_CreateAirInst_OKPressed(object r, EventArgs e)
        {
            string UndoTitle;
            UndoTitle = m_ucCreateAirInst.Text;

            try
            {
                UndoStepStart(UndoTitle);
                m_ucCreateAirInst.OnFinished();

                if (m_ucCreateAirInst.NailedToForm)  //Leave Form Open
                    pvSetOpenUC(m_ucCreateAirInst);
                else 
                    pvUpdateTargetDataViews();

                UndoStepEnd(UndoTitle);
            }
            catch (System.Exception ex)
            {
                UndoStepEnd(UndoTitle, true);
                MainClass.OutputLog(LogMessageSeverity.Warning, m_ucCreateAirInst.Text + ": ", ex.Message);
            }
        }

        /// <summary>
        /// One form serves both hole types. WristFlag is set on every open, after any creation, so
        /// a reused form always reflects the menu entry chosen last.
        /// </summary>
        public void ShowCreateCutHole(bool isWrist)
        {
            HideUCs(m_ucCreateCutHole, true);

            if (m_ucCreateCutHole == null)
            {
                m_ucCreateCutHole = new CreateForms.ucCreateCutHole();
                m_ucCreateCutHole.OKPressed += new CommonUCEventPressed(m_CreateCutHole_OKPressed);
                m_ucCreateCutHole.UndoHandler += new CommonUCEventUndo(UndoUserModify_EventHandler);
                pvInitializeNewUC(m_ucCreateCutHole);
            }

            m_ucCreateCutHole.WristFlag = isWrist;
            pvSetOpenUC(m_ucCreateCutHole); //Open
        }

        /// <summary>
        /// This is the same OK pattern as the other create forms, with a validation gate placed
        /// before the undo step.
        /// </summary>
        private void m_CreateCutHole_OKPressed(object r, EventArgs e)
        {
            string UndoTitle;
            UndoTitle = m_ucCreateCutHole.Text;

            // When ShowErrorOrWarningMsg returns true, the handler stops before UndoStepStart. A
            // rejected input therefore records no undo step and does not call OnFinished.
            if (m_ucCreateCutHole.ShowErrorOrWarningMsg(UndoTitle))
                return;

            try
            {
                UndoStepStart(UndoTitle);
                m_ucCreateCutHole.OnFinished();

                if (m_ucCreateCutHole.NailedToForm)  //Leave Form Open
                    pvSetOpenUC(m_ucCreateCutHole);
                else
                    pvUpdateTargetDataViews();

                UndoStepEnd(UndoTitle);
            }
            catch (System.Exception ex)
            {
                UndoStepEnd(UndoTitle, true);
                MainClass.OutputLog(LogMessageSeverity.Warning, m_ucCreateCutHole.Text + ": ", ex.Message);
            }
        }

        /// <summary>
        /// Rectangle creation uses the same lazy-create, hide-others and open sequence as the hole
        /// form, with its own OK handler and the UndoUserModify handler.
        /// </summary>
        public void ShowCreateCutRectangle()
        {
            HideUCs(m_ucCreateCutRectangle, true);

            if (m_ucCreateCutRectangle == null)
            {
                m_ucCreateCutRectangle = new CreateForms.ucCreateCutRectangle();
                m_ucCreateCutRectangle.OKPressed += new CommonUCEventPressed(m_CreateCutRectangle_OKPressed);
                m_ucCreateCutRectangle.UndoHandler += new CommonUCEventUndo(UndoUserModify_EventHandler);
                pvInitializeNewUC(m_ucCreateCutRectangle);
            }

            pvSetOpenUC(m_ucCreateCutRectangle); //Open
        }

        private void m_CreateCutRectangle_OKPressed(object r, EventArgs e)
        {
            string UndoTitle;
            UndoTitle = m_ucCreateCutRectangle.Text;

            // Rectangle input is validated before any undo step starts. If the check fails, the
            // form stays as it is.
            if (m_ucCreateCutRectangle.ShowErrorOrWarningMsg(UndoTitle))
                return;

            try
            {
                UndoStepStart(UndoTitle);
                m_ucCreateCutRectangle.OnFinished();

                if (m_ucCreateCutRectangle.NailedToForm)  //Leave Form Open
                    pvSetOpenUC(m_ucCreateCutRectangle);
                else
                    pvUpdateTargetDataViews();

                UndoStepEnd(UndoTitle);
            }
            catch (System.Exception ex)
            {
                UndoStepEnd(UndoTitle, true);
                MainClass.OutputLog(LogMessageSeverity.Warning, m_ucCreateCutRectangle.Text + ": ", ex.Message);
            }
        }

        /// <summary>
        /// Slot creation follows the same sequence: hide the other forms, create and wire on first
        /// use, then open.
        /// </summary>
        public void ShowCreateCutSlot()
        {
            HideUCs(m_ucCreateCutSlot, true);

            if (m_ucCreateCutSlot == null)
            {
                m_ucCreateCutSlot = new CreateForms.ucCreateCutSlot();
                m_ucCreateCutSlot.OKPressed += new CommonUCEventPressed(m_CreateCutSlot_OKPressed);
                m_ucCreateCutSlot.UndoHandler += new CommonUCEventUndo(UndoUserModify_EventHandler);
                pvInitializeNewUC(m_ucCreateCutSlot);
            }

            pvSetOpenUC(m_ucCreateCutSlot); //Open
        }

        private void m_CreateCutSlot_OKPressed(object r, EventArgs e)
        {
            string UndoTitle;
            UndoTitle = m_ucCreateCutSlot.Text;

            // This is the same validation gate as for holes and rectangles, before any change or
            // undo step.
            if (m_ucCreateCutSlot.ShowErrorOrWarningMsg(UndoTitle))
                return;

            try
            {
                UndoStepStart(UndoTitle);
                m_ucCreateCutSlot.OnFinished();
                if (m_ucCreateCutSlot.NailedToForm)  //Leave Form Open
                    pvSetOpenUC(m_ucCreateCutSlot);
                else
                    pvUpdateTargetDataViews();

                UndoStepEnd(UndoTitle);
            }
            catch (System.Exception ex)
            {
                UndoStepEnd(UndoTitle, true);
                MainClass.OutputLog(LogMessageSeverity.Warning, m_ucCreateCutSlot.Text + ": ", ex.Message);
            }
        }

        /// <summary>
        /// The 2D shape form is shown through the same lazy-create sequence as the other shape
        /// forms.
        /// </summary>
        private void ShowCreateCut2DShape()
        {
            HideUCs(m_ucCreateCut2DShape, true);

            if (m_ucCreateCut2DShape == null)
            {
                m_ucCreateCut2DShape = new CreateForms.ucCreateCut2DShape();
                m_ucCreateCut2DShape.OKPressed += new CommonUCEventPressed(m_CreateCut2DShape_OKPressed);
                m_ucCreateCut2DShape.UndoHandler += new CommonUCEventUndo(UndoUserModify_EventHandler);
                pvInitializeNewUC(m_ucCreateCut2DShape);
            }

            pvSetOpenUC(m_ucCreateCut2DShape); //Open
        }

        private void m_CreateCut2DShape_OKPressed(object r, EventArgs e)
        {
            string UndoTitle;
            UndoTitle = m_ucCreateCut2DShape.Text;

            // Validation comes first here as well. If ShowErrorOrWarningMsg reports a problem,
            // nothing is applied.
            if (m_ucCreateCut2DShape.ShowErrorOrWarningMsg(UndoTitle))
                return;

            try
            {
                UndoStepStart(UndoTitle);
                m_ucCreateCut2DShape.OnFinished();
                if (m_ucCreateCut2DShape.NailedToForm)  //Leave Form Open
                    pvSetOpenUC(m_ucCreateCut2DShape);
                else
                    pvUpdateTargetDataViews();

                UndoStepEnd(UndoTitle);
            }
            catch (System.Exception ex)
            {
                UndoStepEnd(UndoTitle, true);
                MainClass.OutputLog(LogMessageSeverity.Warning, m_ucCreateCut2DShape.Text + ": ", ex.Message);
            }
        }

        /// <summary>
        /// The hexagon form repeats the shape-form sequence with its own OK handler.
        /// </summary>
        public void ShowCreateCutHexagon()
        {
            HideUCs(m_ucCreateCutHexagon, true);

            if (m_ucCreateCutHexagon == null)
            {
                m_ucCreateCutHexagon = new CreateForms.ucCreateCutHexagon();
                m_ucCreateCutHexagon.OKPressed += new CommonUCEventPressed(m_CreateCutHexagon_OKPressed);
                m_ucCreateCutHexagon.UndoHandler += new CommonUCEventUndo(UndoUserModify_EventHandler);
                pvInitializeNewUC(m_ucCreateCutHexagon);
            }

            pvSetOpenUC(m_ucCreateCutHexagon); //Open
        }

        private void m_CreateCutHexagon_OKPressed(object r, EventArgs e)
        {
            string UndoTitle;
            UndoTitle = m_ucCreateCutHexagon.Text;

            // If validation fails, the handler returns before UndoStepStart and OnFinished.
            if (m_ucCreateCutHexagon.ShowErrorOrWarningMsg(UndoTitle))
                return;

            try
            {
                UndoStepStart(UndoTitle);
                m_ucCreateCutHexagon.OnFinished();
                if (m_ucCreateCutHexagon.NailedToForm)  //Leave Form Open
                    pvSetOpenUC(m_ucCreateCutHexagon);
                else
                    pvUpdateTargetDataViews();

                UndoStepEnd(UndoTitle);
            }
            catch (System.Exception ex)
            {
                UndoStepEnd(UndoTitle, true);
                MainClass.OutputLog(LogMessageSeverity.Warning, m_ucCreateCutHexagon.Text + ": ", ex.Message);
            }
        }

        /// <summary>
        /// The absolute joint form attaches its UndoHandler to UndoStartEnd_EventHandler, where the
        /// other create forms use UndoUserModify_EventHandler.
        /// </summary>
        private void ShowCreateAbsInst()
        {
            HideUCs(m_ucCreateAbsInst, true);
            if (m_ucCreateAbsInst == null)
            {
                m_ucCreateAbsInst = new CreateForms.ucCreateAbsInst();
                m_ucCreateAbsInst.OKPressed += new CommonUCEventPressed(m_CreateAbsInst_OKPressed);
                m_ucCreateAbsInst.UndoHandler += new CommonUCEventUndo(UndoStartEnd_EventHandler);
                pvInitializeNewUC(m_ucCreateAbsInst);
            }

            pvSetOpenUC(m_ucCreateAbsInst); //Open
        }

        private void m_CreateAbsInst_OKPressed(object r, EventArgs e)
        {
            string UndoTitle;
            UndoTitle = m_ucCreateAbsInst.Text;

            try
            {
                // When the form supplies UndoEventData, its UndoStepName replaces the form text as
                // the undo title. Start and end then use that same name.
                if (m_ucCreateAbsInst.UndoEventData != null) { UndoTitle = m_ucCreateAbsInst.UndoEventData.UndoStepName; }

                UndoStepStart(UndoTitle);
                m_ucCreateAbsInst.OnFinished();
                if (m_ucCreateAbsInst.NailedToForm)  //Leave Form Open
                    pvSetOpenUC(m_ucCreateAbsInst);
                else
                    pvUpdateTargetDataViews();

                UndoStepEnd(UndoTitle);
            }
            catch (System.Exception ex)
            {
                UndoStepEnd(UndoTitle, true);
                MainClass.OutputLog(LogMessageSeverity.Warning, m_ucCreateAbsInst.Text + ": ", ex.Message);
            }
        }

        /// <summary>
        /// The action instruction form attaches its CreateGenData event, not an UndoHandler, to
        /// UndoStartEnd_EventHandler.
        /// </summary>
        private void ShowCreateActionInst()
        {
            HideUCs(m_ucCreateActionInst, true);
            if (m_ucCreateActionInst == null)
            {
                m_ucCreateActionInst = new CreateForms.ucCreateActionInst();
                m_ucCreateActionInst.OKPressed += new CommonUCEventPressed(m_CreateActionInst_OKPressed);
                m_ucCreateActionInst.CreateGenData += new CommonUCEventGenData(UndoStartEnd_EventHandler);
                pvInitializeNewUC(m_ucCreateActionInst);
            }

            pvSetOpenUC(m_ucCreateActionInst); //Open
        }

        /// <summary>
        /// This follows the standard OK sequence: undo start, OnFinished, reopen if nailed or
        /// refresh if not, then undo end. A failure closes the step with true and logs a warning.
        /// </summary>
        private void m_CreateActionInst_OKPressed(object r, EventArgs e)
        {
            string UndoTitle;
            UndoTitle = m_ucCreateActionInst.Text;

            try
            {
                UndoStepStart(UndoTitle);
                m_ucCreateActionInst.OnFinished();
                if (m_ucCreateActionInst.NailedToForm)  //Leave Form Open
                    pvSetOpenUC(m_ucCreateActionInst);
                else
                    pvUpdateTargetDataViews();

                UndoStepEnd(UndoTitle);
            }
            catch (System.Exception ex)
            {
                UndoStepEnd(UndoTitle, true);
                MainClass.OutputLog(LogMessageSeverity.Warning, m_ucCreateActionInst.Text + ": ", ex.Message);
            }
        }

        /// <summary>
        /// The procedure call form follows the same sequence. Only OKPressed is attached when it is
        /// first created.
        /// </summary>
        private void ShowCreateProcCall()
        {
            HideUCs(m_ucCreateProcCall, true);

            if (m_ucCreateProcCall == null)
            {
                m_ucCreateProcCall = new CreateForms.ucCreateProcCall();
                m_ucCreateProcCall.OKPressed += new CommonUCEventPressed(m_CreateProcCall_OKPressed);
                pvInitializeNewUC(m_ucCreateProcCall);
            }

            pvSetOpenUC(m_ucCreateProcCall); //Open            
        }
    }
}
