/*
 * Manages the path view's side panels, its set of path views and the toolbar and item-menu
 * operations. A panel gets one docked tool window the first time it is opened; two dictionaries
 * map panel to window and back, and a panel counts as open while its UserControlVisibleFlag is
 * set. Views are emptied through CloseView, which hands activity to the first view that still has
 * open nodes and closes every panel once none are left. Toolbar operations are started through
 * StartOperation, which records an id and defers the work to a timer tick so the toolbar is
 * updated first. Edits are wrapped in undo steps that are opened and closed under the same name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ObjectLogic;
using ProcessPac.Operations;
using ProcessPac.ppSupport;
using ProcessPac.ppUserControls;

namespace ProcessPac.PathViews
{
    /// <summary>
    /// The path view's panels (each in its own tool window docked at the right), its open views
    /// and the operations started from the toolbar and the item menu.
    /// </summary>
    public partial class PathView : UserControl
    {
        #region Panels
        /// <summary>
        /// Gives a new panel its tool window; Cancel and Close of the panel close it.
        /// </summary>
        private void pvInitializeNewUC(CommonUCInterface uc)
        {
            // A panel that already has a window is left alone, so opening it again reuses that
            // window and does not subscribe the Cancel and Close handlers a second time.
            if (uc == null || _userControlToToolWindow.ContainsKey(uc))
            {
                return;
            }
            // The counter only grows, so each window gets a new id ("PathViewWindow1",
            // "PathViewWindow2", …) and ids are never reused within this view.
            _toolWindowID++;
            // A panel without a header uses its Text as the window's caption.
            ToolWindow window = new ToolWindow("PathViewWindow" + _toolWindowID, uc, uc.UserControlHeader ?? uc.Text);
            UIEnvironment.Windows.AddDocked(window, DockStyle.Right);
            // The window is docked hidden. pvSetOpenUC is what makes it visible.
            window.Visible = false;
            // Both maps are filled together so that either side can find the other. pvSetCloseUC,
            // OpenedUCs and the caption updates depend on the panel-to-window direction.
            _toolWindowToUserControl[window] = uc;
            _userControlToToolWindow[uc] = window;
            _allCreatedToolWindows.Add(window);
            // Each lambda captures its own panel, so a Cancel or Close in any panel closes that
            // panel only.
            uc.CancelPressed += (r, e) => pvSetCloseUC(uc);
            uc.ClosePressed += (r, e) => pvSetCloseUC(uc);
        }

        /// <summary>
        /// Activates the panel on the active view and shows its window.
        /// </summary>
        public void pvSetOpenUC(CommonUCInterface uc)
        {
            if (uc == null)
            {
                return;
            }
            // Creates the window the first time; for an already known panel this does nothing.
            pvInitializeNewUC(uc);
            // The caption is read after ActivateControl, so the window shows the panel's text as
            // it is once the panel is bound to the active view.
            uc.ActivateControl(ItemLists);
            ToolWindow window = _userControlToToolWindow[uc];
            window.Caption = uc.Text;
            window.Visible = true;
            // Setting the flag is what puts the panel into OpenedUCs, the set that the hide,
            // update and close loops work on.
            uc.UserControlVisibleFlag = true;
        }

        private void pvSetCloseUC(CommonUCInterface uc)
        {
            if (uc == null)
            {
                return;
            }
            // Only a panel that is open is deactivated, so closing an already closed panel does
            // not deactivate it twice.
            if (uc.UserControlVisibleFlag)
            {
                uc.DeactivateControl();
            }
            uc.UserControlVisibleFlag = false;
            ToolWindow window;
            // TryGetValue covers a panel that is closed without ever having been given a window.
            // Its flag is cleared and nothing else happens.
            if (_userControlToToolWindow.TryGetValue(uc, out window))
            {
                window.Visible = false;
            }
        }

        private IEnumerable<CommonUCInterface> OpenedUCs
        {
            // ToList takes a snapshot. The loops that close panels clear UserControlVisibleFlag as
            // they go, and they walk this fixed set rather than a filter that is evaluated again
            // on each step.
            get { return _userControlToToolWindow.Keys.Where(uc => uc.UserControlVisibleFlag).ToList(); }
        }

        private static bool IsEditUC(CommonUCInterface uc)
        {
            // Edit-instruction, edit-target and show-info panels count as edit panels: they stay
            // open through HideUCs with keepEditUCs and follow the active item in
            // UpdateOpenedEditUC.
            return uc.UserControlType == eUserControlType.EditInstruction || uc.UserControlType == eUserControlType.EditTarget
                || uc.UserControlType == eUserControlType.ShowInfo;
        }

        /// <summary>
        /// Closes the open panels but the one given; with keepEditUCs the edit and info panels
        /// and the nailed panels stay open.
        /// </summary>
        private void HideUCs(CommonUCInterface except, bool keepEditUCs)
        {
            foreach (CommonUCInterface uc in OpenedUCs)
            {
                // With except null and keepEditUCs false, every open panel is closed. CloseView
                // uses this when the last view closes.
                if (uc == except || (keepEditUCs && (IsEditUC(uc) || uc.NailedToForm)))
                {
                    continue;
                }
                pvSetCloseUC(uc);
            }
        }

        /// <summary>
        /// A click in the view closes the info panels that are not nailed.
        /// </summary>
        private void HideModalUC()
        {
            foreach (CommonUCInterface uc in OpenedUCs)
            {
                if (uc.UserControlType == eUserControlType.ShowInfo && !uc.NailedToForm)
                {
                    pvSetCloseUC(uc);
                }
            }
        }

        /// <summary>
        /// The open edit and info panels follow the active item.
        /// </summary>
        private void UpdateOpenedEditUC()
        {
            foreach (CommonUCInterface uc in OpenedUCs)
            {
                if (IsEditUC(uc))
                {
                    // Rebinding to ItemLists makes the panel show the newly active item. The
                    // caption is refreshed because the panel's Text may now differ.
                    uc.ActivateControl(ItemLists);
                    _userControlToToolWindow[uc].Caption = uc.Text;
                }
            }
        }

        /// <summary>
        /// Closes every open panel. StartSimulation calls this before starting the simulator.
        /// </summary>
        public void DeactivateOpenedUC()
        {
            foreach (CommonUCInterface uc in OpenedUCs)
            {
                pvSetCloseUC(uc);
            }
        }

        /// <summary>
        /// Hides the windows of the open panels (and their picking) while another tab is shown,
        /// and shows them again.
        /// </summary>
        public void TemporaryShowOrHideOpenedWindows(bool show)
        {
            foreach (CommonUCInterface uc in OpenedUCs)
            {
                // Only visibility changes and UserControlVisibleFlag stays set, so the panels are
                // still counted as open and a later call with show true brings the same set back.
                uc.TemporaryShowOrHideControl(show);
                _userControlToToolWindow[uc].Visible = show;
            }
        }
        #endregion

        #region Views
        /// <summary>
        /// The list reads the section through its process path node (the tree's selection under
        /// it), as opening the path rebuilds that node's section children.
        /// </summary>
        public void SetEditPathProcessSectionMode(bool enable, TreeNode pathProcessNode)
        {
            _isEditProcessSection = enable;
            // When the given node's Tag is a NodeProcSection, its parent (the process path node)
            // is stored; any other node, or null, is stored as given. Given a section node under
            // path P, for example, P is kept, so the view still finds the section after P's
            // section children are rebuilt.
            _pathProcessNode = pathProcessNode?.Tag is TreeViewNodeData.NodeProcSection ? pathProcessNode.Parent : pathProcessNode;
        }

        /// <summary>
        /// Empties one view; the next open view (if any) becomes the active one.
        /// </summary>
        public void CloseView(int pathViewListIndex, bool updateStationGraphics, int closeSetting)
        {
            // pathViewListIndex must be a valid index into ItemLists.List.
            ItemListView view = ItemLists.List[pathViewListIndex];
            // Read before Clear, since a cleared view may no longer report itself as the active
            // one.
            bool wasActive = ItemLists.IsActiveView(pathViewListIndex);
            view.Clear(updateStationGraphics, true);
            if (wasActive)
            {
                // Cleared first so that, if no other view has open nodes, no view is left active.
                ItemLists.ActiveView = null;
                // The search starts at index 0, so the first view in list order with open nodes
                // becomes active, whichever index was closed.
                for (int i = 0; i < ItemLists.List.Count; i++)
                {
                    if (ItemLists.List[i].HasOpenNodes)
                    {
                        ItemLists.ActivateList(i);
                        break;
                    }
                }
            }
            // Once no view is open, the controller index is reset to -1 and every panel is closed,
            // nailed or not.
            if (ItemLists.OpenViewCount == 0)
            {
                _ControllerIndex = -1;
                HideUCs(null, false);
            }
            pvUpdateTargetDataViews();
        }

        public void CloseAllViews(bool updateStationGraphics)
        {
            // Only views with open nodes are passed to CloseView. CloseView may activate a later
            // view, and that view is then closed in turn as the loop reaches it.
            for (int i = 0; i < ItemLists.List.Count; i++)
            {
                if (ItemLists.List[i].HasOpenNodes)
                {
                    CloseView(i, updateStationGraphics, 0);
                }
            }
        }

        public void RefreshAllViews()
        {
            ItemLists.RefreshAll();
            pvUpdateTargetDataViews();
        }

        private void mnuClosePath(object sender, EventArgs e)
        {
            // The same text opens and closes the step, so start and end match by name.
            string undoText = InterfaceHelper.TextApplicationName + "  Close Path";
            UndoStepStart(undoText, true);
            CloseView(ItemLists.IndexActiveView, true, 0);
            UndoStepEnd(undoText);
        }

        private void mnuCloseAll(object sender, EventArgs e)
        {
            // Close All records its undo step under the same name as closing a single path.
            string undoText = InterfaceHelper.TextApplicationName + "  Close Path";
            UndoStepStart(undoText, true);
            CloseAllViews(true);
            UndoStepEnd(undoText);
        }
        #endregion

        #region Undo glue
        /// <summary>
        /// A panel's own undo step: Action 0 opens it, any other value closes it.
        /// </summary>
        private void UndoUserModify_EventHandler(object r, PathViewEventData e)
        {
            // Only Action Start opens a step; every other Action value ends the step named in the
            // event.
            if (e.Action == (int)PathViews.PathViewEventData.eAction.Start)
            {
                UndoStepStart(e.UndoStepName);
            }
            else
            {
                UndoStepEnd(e.UndoStepName);
            }
        }

        /// <summary>
        /// Data that a panel creates on its own is recorded as one closed undo step.
        /// </summary>
        private void UndoStartEnd_EventHandler(object r, PathViewEventData e)
        {
            // A panel's own data creation goes through the same start/end handling as a user
            // modify, so each event opens or closes its named step.
            UndoUserModify_EventHandler(r, e);
        }
        #endregion

        #region Operations
        public void ShowMoveTo()
        {
            // Same as the Move To button: the move runs on the next timer tick.
            StartOperation(MenuNames.PathView_Button_Execute_MoveTo);
        }

        /// <summary>
        /// Runs the operation on the next timer tick, after the toolbar shows only Stop.
        /// </summary>
        private void StartOperation(string id)
        {
            // Nothing starts without an active view and an active item. The tick handler reads
            // ItemLists.ActiveView without a null check and relies on this.
            if (ItemLists.ActiveView == null || ItemLists.ActiveView.ActivePathItem == null)
            {
                return;
            }
            // The id is held in a field for the tick handler. A second StartOperation before the
            // tick overwrites it, so only the last id runs.
            _StartOperationId = id;
            UpdateToolBar(true);
            _StartOperationTimer.Start();
        }

        private void StopOperation()
        {
            // The flag is set for running operations to read. A running simulation is stopped
            // directly through the simulator.
            AppSettings.StopOperation = true;
            if (Simulator.State == SimulationState.Running)
            {
                Simulator.Stop();
            }
        }

        private async void _StartOperationTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so that the work runs once for each StartOperation.
            _StartOperationTimer.Stop();
            // The undo name is the active view's task name followed by the resource text of the
            // operation id.
            string undoText = ItemLists.ActiveView.TaskName + " " + ResManager.GetString(_StartOperationId);
            // The speed handed to Jump To and Move To is the selected index of the speed box, not
            // a speed value.
            int speed = m_MoveToSpeed.SelectedIndex;
            string error = string.Empty;
            try
            {
                switch (_StartOperationId)
                {
                    // These case labels compile because the MenuNames fields are constants.
                    case MenuNames.PathView_Button_Execute_JumpTo:
                        UndoStepStart(undoText);
                        JumpTo jumpTo = new JumpTo(ItemLists);
                        // Only a Failed result is reported. Its message is kept and logged as a
                        // warning after the switch.
                        if (jumpTo.PerformOperation(speed, true) == (int)eOperationResult.Failed)
                        {
                            error = jumpTo.ErrorMessage;
                        }
                        UndoStepEnd(undoText);
                        break;
                    case MenuNames.PathView_Button_Execute_MoveTo:
                        UndoStepStart(undoText);
                        MoveTo moveTo = new MoveTo(ItemLists, speed);
                        // While awaiting, the handler yields to the message loop and the toolbar
                        // stays in its running state until the move completes.
                        if (await moveTo.PerformOperation() == (int)eOperationResult.Failed)
                        {
                            error = moveTo.ErrorMessage;
                        }
                        UndoStepEnd(undoText);
                        break;
                    case MenuNames.PathView_Button_Execute_Simulate:
                        // Returns early, so the toolbar is not restored here and stays in its
                        // running state while the simulation runs.
                        StartSimulation();
                        return;
                    case MenuNames.PathView_Edit_Config_Check:
                        // The configuration check only writes warnings, so it opens no undo step.
                        CheckConfigurations();
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception from an operation is logged as an error under the undo name. The
                // toolbar is still restored below.
                MainClass.OutputLog(LogMessageSeverity.Error, undoText + ": ", ex.Message);
            }
            // error stays empty unless an operation reported Failed.
            if (error.Length > 0)
            {
                MainClass.OutputLog(LogMessageSeverity.Warning, undoText + ": ", error);
            }
            // Every case but Simulate ends here, which returns the toolbar to its idle state and
            // refreshes the target data views.
            UpdateToolBar(false);
            pvUpdateTargetDataViews();
        }

        /// <summary>
        /// Simulates the open paths; Simulator_StateChanged ends the undo step when it stops.
        /// </summary>
        private void StartSimulation()
        {
            // The name is kept in a field so that Simulator_StateChanged can end the same undo
            // step when the simulation stops.
            undoNameLastSimulation = ItemLists.ActiveView.TaskName + " " + ResManager.GetString(MenuNames.PathView_Button_Execute_Simulate);
            _RetrySimulationStart = true;
            _RetrySimulationNextTick = false;
            if (_SimulationLogEnabled)
            {
                StartSimulationLog();
            }
            // All open panels are closed before the simulation starts.
            DeactivateOpenedUC();
            UndoStepStart(undoNameLastSimulation, true);
            // Subscribed before Start so that a state change caused by starting is already seen.
            Simulator.StateChanged += new EventHandler(Simulator_StateChanged);
            try
            {
                Simulator.Start();
            }
            catch (Exception ex)
            {
                // Removing a new delegate for the same method and target detaches the one added
                // above. On a failed start the undo step is closed and the toolbar restored here,
                // because the tick handler returned without doing so.
                Simulator.StateChanged -= new EventHandler(Simulator_StateChanged);
                MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_AWPPSimulateAllOpenPaths"), ex.Message);
                UndoStepEnd(undoNameLastSimulation);
                UpdateToolBar(false);
            }
        }

        /// <summary>
        /// Warns where the joints of one selected target are far from those of the one before.
        /// </summary>
        private void CheckConfigurations()
        {
            ItemListView view = ItemLists.ActiveView;
            double[] last = null;
            // The loop walks the selected range from min to max inclusive and checks only items
            // that have a target and are selected or marked.
            for (int index = view.SelectedIndexMin; index <= view.SelectedIndexMax; index++)
            {
                PathItem item = (PathItem)view.pnItemList.Controls[index];
                if (!item.HasTarget || !(item.Selected || item.Marked))
                {
                    continue;
                }
                string warning;
                // Each target is compared with the previous qualifying target, and items skipped
                // in between do not reset that comparison. The first qualifying target has nothing
                // to compare with and is never warned about.
                if (last != null && item.ShowConfigurationWarning(last, out warning))
                {
                    MainClass.OutputLog(LogMessageSeverity.Warning, ResManager.GetString(MenuNames.PathView_Edit_Config_Check) + ": ", warning);
                }
                last = item.JointValues;
            }
        }

        private void SwitchSimulationLogEnable(CommandBarButton button)
        {
            _SimulationLogEnabled = !_SimulationLogEnabled;
            if (button != null)
            {
                button.DefaultChecked = _SimulationLogEnabled;
            }
        }

        private void SwitchSimulationViewerEnable(CommandBarButton button)
        {
            _SimulationViewerEnabled = !_SimulationViewerEnabled;
            if (button != null)
            {
                button.DefaultChecked = _SimulationViewerEnabled;
            }
        }

        private void SwitchAutoJumpToEnable(CommandBarButton button)
        {
            _AutoJumpToEnabled = !_AutoJumpToEnabled;
            if (button != null)
            {
                button.DefaultChecked = _AutoJumpToEnabled;
            }
        }

        /// <summary>
        /// Centres the 3D views on the active target, else on the active tool.
        /// </summary>
        private void SetViewCenterToTarget_ActiveTool()
        {
            PathItem item = ItemLists.ActiveView?.ActivePathItem;
            // The active target wins. The active tool is used only when there is no active item
            // with a target and the active project is a Station with an active task and tool.
            if (item != null && item.HasTarget)
            {
                GraphicHelper.SetViewCenter(item.LgTarget.Target.Transform.GlobalMatrix.Translation);
            }
            else if (Project.ActiveProject is Station station && station.ActiveTask != null && station.ActiveTask.ActiveTool != null)
            {
                GraphicHelper.SetViewCenter(station.ActiveTask.ActiveTool.Frame.GlobalMatrix.Translation);
            }
        }

        /// <summary>
        /// Shows the shape of the active cut instruction at its target (hole: Diameter, rectangle:
        /// X, Y and Radius, slot: X and Y, hexagon: Radius and Y, in millimetres), or removes it.
        /// </summary>
        private void CutTemplatelIndicatorShow()
        {
            // Any earlier indicator is removed first, so at most one is shown and every early
            // return below leaves none.
            if (_cutTemplateIndicator != null)
            {
                _cutTemplateIndicator.Remove();
                _cutTemplateIndicator = null;
            }
            PathItem item = ItemLists.ActiveView?.ActivePathItem;
            // The instruction index must fall inside the procedure's instruction list before it is
            // used.
            if (item == null || !item.HasTarget || item.PathProcedure == null
                || item.InstructionIndex < 0 || item.InstructionIndex >= item.PathProcedure.Instructions.Count)
            {
                return;
            }
            RsMoveInstruction inst = item.PathProcedure.Instructions[item.InstructionIndex] as RsMoveInstruction;
            if (inst == null)
            {
                return;
            }
            // Reads a numeric argument in millimetres and returns metres. Parsing uses the
            // invariant culture, so "12.5" gives 0.0125; a missing or unparsable argument gives
            // NaN.
            Func<string, double> metres = name =>
            {
                double value;
                return inst.InstructionArguments.Contains(name) && double.TryParse(inst.InstructionArguments[name].Value,
                    System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? value / 1000 : double.NaN;
            };
            double diameter = metres("Diameter"), x = metres("X"), y = metres("Y"), radius = metres("Radius");
            // Without Diameter or Y no shape is drawn. So in the rectangle, slot and hexagon
            // branches below, Y is always a number.
            if (double.IsNaN(diameter) && double.IsNaN(y))
            {
                return;
            }
            // Lead-in/out comes from the LeadParam and CutDirection arguments, with null passed
            // for any that is absent.
            LeadInOutData lead = new LeadInOutData();
            lead.UpdateLeadData(LgTask.GetRsTask(item.PathProcedure),
                inst.InstructionArguments.Contains("LeadParam") ? inst.InstructionArguments["LeadParam"] : null,
                inst.InstructionArguments.Contains("CutDirection") ? inst.InstructionArguments["CutDirection"] : null);
            Matrix4 position = item.LgTarget.Target.Transform.GlobalMatrix;
            IndicatorObject indicator = new IndicatorObject();
            // Checked in order: Diameter gives a hole of half that radius (Diameter 20 mm → 0.01
            // m); then X with Radius gives a rectangle; then X alone a slot; then Radius alone a
            // hexagon.
            if (!double.IsNaN(diameter))
            {
                indicator.CreateCutHoleTemplate(position, null, null, diameter / 2, lead);
            }
            else if (!double.IsNaN(x) && !double.IsNaN(radius))
            {
                indicator.CreateCutRectangleTemplate(position, null, null, x, y, radius, lead);
            }
            else if (!double.IsNaN(x))
            {
                indicator.CreateCutSlotTemplate(position, null, null, x, y, lead);
            }
            else if (!double.IsNaN(radius))
            {
                indicator.CreateCutHexagonTemplate(position, null, null, radius, y, lead);
            }
            else
            {
                // Only Y is set, so nothing is drawn and no indicator is kept.
                return;
            }
            _cutTemplateIndicator = indicator;
        }

        private void mnuJumpTo_Click(object sender, EventArgs e)
        {
            StartOperation(MenuNames.PathView_Button_Execute_JumpTo);
        }

        private void mnuMoveTo_Click(object sender, EventArgs e)
        {
            StartOperation(MenuNames.PathView_Button_Execute_MoveTo);
        }

        private void AdjustCirclePoint()
        {
            string undoText = ResManager.GetString(MenuNames.PathView_Adjust_CircPoint);
            UndoStepStart(undoText);
            ItemLists.ActiveView.AdjustCirclePoint(ItemLists.ActiveView.ActiveIndex);
            pvUpdateTargetDataViews();
            UndoStepEnd(undoText);
        }
        #endregion
        #region Item menu
        /// <summary>
        /// The Create submenu of the item menu: the commands of the toolbar's Create button.
        /// </summary>
        private void ShowCreateMenu()
        {
            System.Windows.Forms.MenuItem rootItem = new System.Windows.Forms.MenuItem(ResManager.GetString("PathView_Create"));
            // The dialog-based create items appear only when the view allows more than a procedure
            // call to be added and no range is selected.
            if (ItemLists.ActiveView.AllButProcCanbeAdded && !ItemLists.ActiveView.RangeSelected)
            {
                AddToCreateMenu(rootItem, MenuNames.PathView_Create_Cutting, true);
                AddToCreateMenu(rootItem, MenuNames.PathView_Create_Cutting_Instruction, true);
                AddToCreateMenu(rootItem, MenuNames.PathView_Create_Air_Instruction, true);
                AddToCreateMenu(rootItem, MenuNames.PathView_Create_AbsJoint_Instruction, true);
                AddToCreateMenu(rootItem, MenuNames.PathView_Create_Action_Instruction, true);
                AddToCreateMenu(rootItem, MenuNames.PathView_Create_Procedure_Call, true);
                AddToCreateMenu(rootItem, MenuNames.PathView_Create_Search_Instruction, true);
                AddToCreateMenu(rootItem, MenuNames.PathView_Import_PathSection, true);
            }
            // A section's start without an approach, or its end without a depart, gets one added.
            if (!ItemLists.ActiveView.RangeSelected && ItemLists.ActiveView.ShowAddApproachInstructionMenu)
                AddToCreateMenu(rootItem, MenuNames.PathView_Create_Approach_Instruction, false);
            if (!ItemLists.ActiveView.RangeSelected && ItemLists.ActiveView.ShowAddDepartInstructionMenu)
                AddToCreateMenu(rootItem, MenuNames.PathView_Create_Depart_Instruction, false);
            // The Create submenu is added only when at least one item went into it.
            if (rootItem.MenuItems.Count > 0) { m_Menu.MenuItems.Add(rootItem); }
        }

        /// <summary>
        /// Adds a Create item: Name holds the menu id that mnuCreateMenu_Click dispatches on.
        /// </summary>
        private void AddToCreateMenu(System.Windows.Forms.MenuItem Menu, string Id, bool bringUpDialg)
        {
            string strItemText = ResManager.GetString(Id, Id);
            // Items that open a dialog get "..." after their text; the approach and depart items
            // do not.
            if (bringUpDialg) { strItemText += "..."; }
            System.Windows.Forms.MenuItem newItem = new System.Windows.Forms.MenuItem(strItemText);
            // mnuCreateMenu_Click dispatches on the menu id held in Name.
            newItem.Name = Id;
            newItem.Click += new EventHandler(mnuCreateMenu_Click);
            Menu.MenuItems.Add(newItem);
        }

        /// <summary>
        /// Sets the approach or depart distance of the active item to the chosen preset.
        /// </summary>
        private void mnuConnector_Click(object sender, EventArgs e)
        {
            // The clicked item's position in its menu indexes _AppDepOffsetArray, so the menu's
            // order must match the array's. An index outside the array does nothing.
            int index = ((System.Windows.Forms.MenuItem)sender).Index;
            PathItem item = ItemLists.ActiveView.ActivePathItem;
            if (item == null || !item.HasTarget || index < 0 || index >= _AppDepOffsetArray.Length)
            {
                return;
            }
            string undoText = ItemLists.ActiveView.TaskName + " " + ((System.Windows.Forms.MenuItem)sender).Text;
            UndoStepStart(undoText);
            // An approach is measured from the next motion item; any other item is measured from
            // the prior motion item.
            PathItem reference = item.InstructionType == (int)LgTarget.e_InstructionType.Approach
                ? ItemLists.ActiveView.GetNextMotionItem(item.Index)
                : ItemLists.ActiveView.GetPathItemByIndex(ItemLists.ActiveView.GetPriorMotionItemIndex(item.Index));
            // Without a reference target the distance stays as it was, but the list is still
            // refreshed and the undo step closed.
            if (reference != null && reference.HasTarget)
            {
                item.LgTarget.SetAppDepPoint(reference.LgTarget.Target, _AppDepOffsetArray[index], false);
            }
            ItemLists.ActiveView.RefreshItemList(item.Index, false);
            pvUpdateTargetDataViews();
            UndoStepEnd(undoText);
        }

        /// <summary>
        /// Writes the active process section's path to the virtual controller.
        /// </summary>
        private void mnuMenuSyncToVC_Click(object sender, EventArgs e)
        {
            PathItem item = ItemLists.ActiveView.ActivePathItem;
            // The active project is cast to Station, and the controller and task are chosen by the
            // active view's indexes.
            RsTask task = ((Station)Project.ActiveProject).Irc5Controllers[ItemLists.ActiveView.ControllerIndex].Tasks[ItemLists.ActiveView.TaskIndex];
            LgTask lgTask = new LgTask(task);
            LgPath lgPath = new LgPath(item.PathProcedure);
            // A failed write is reported as a warning naming the task and the path procedure.
            if (!lgTask.SyncSinglePathProcedureToVC(item.PathProcedure.Name, lgPath.Path.ModuleName, false, -1))
            {
                MainClass.OutputLog(LogMessageSeverity.Warning, task.Name + " " + ResManager.GetString("Menu_Synchronize_To_VC"), item.PathProcedure.Name + " " + ResManager.GetString("OUTPUT_FAILED"));
            }
        }

        /// <summary>
        /// Deletes the instructions of the selected items (each once). Where a deleted instruction
        /// started a process, its process-start info goes to the instruction that takes its place.
        /// </summary>
        private void mnuDeleteItem_Click(object sender, EventArgs e)
        {
            ItemListView view = ItemLists.ActiveView;
            string undoText = view.TaskName + " " + ResManager.GetString(MenuNames.PathView_Delete_Item);
            UndoStepStart(undoText);
            try
            {
                var toDelete = new List<RsInstruction>();
                var owners = new Dictionary<RsInstruction, RsPathProcedure>();
                // An item counts when it is in the selected range and is selected, marked or the
                // active item, and its instruction index lies inside its procedure.
                for (int index = view.SelectedIndexMin; index <= view.SelectedIndexMax; index++)
                {
                    PathItem item = (PathItem)view.pnItemList.Controls[index];
                    if (!(item.Selected || item.Marked || index == view.ActiveIndex) || item.PathProcedure == null
                        || item.InstructionIndex < 0 || item.InstructionIndex >= item.PathProcedure.Instructions.Count)
                    {
                        continue;
                    }
                    RsInstruction inst = item.PathProcedure.Instructions[item.InstructionIndex];
                    // The dictionary keeps each instruction once even if several items point to
                    // it. toDelete keeps the order in which instructions were first met.
                    if (!owners.ContainsKey(inst))
                    {
                        owners.Add(inst, item.PathProcedure);
                        toDelete.Add(inst);
                    }
                }
                // The first pass runs before anything is removed, so IndexOf gives the position in
                // the unchanged path, and count is the number of that path's instructions earlier
                // in toDelete. Deleting the instructions at 2 and then 5 of one path, with 5 a
                // process start, records index 5 and count 1.
                DeletedProcStartInstInfoCollection procStarts = new DeletedProcStartInstInfoCollection();
                var deletedPerPath = new Dictionary<RsPathProcedure, int>();
                foreach (RsInstruction inst in toDelete)
                {
                    RsPathProcedure path = owners[inst];
                    int count;
                    // TryGetValue leaves count at 0 for a path not yet seen.
                    deletedPerPath.TryGetValue(path, out count);
                    if (inst is RsMoveInstruction)
                    {
                        LgMoveInstruction lgInst = new LgMoveInstruction((RsMoveInstruction)inst);
                        if (lgInst.InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
                        {
                            procStarts.Add(path, path.Instructions.IndexOf(inst), count, inst.Name, lgInst.FreeFormPathInfo);
                        }
                    }
                    deletedPerPath[path] = count + 1;
                }
                // Instructions are removed only after every process start has been recorded.
                foreach (RsInstruction inst in toDelete)
                {
                    owners[inst].Instructions.Remove(inst);
                }
                // Gives the recorded process-start info to the instructions that now stand in the
                // deleted ones' places.
                procStarts.UpdatePaths();
                // The list is refreshed from the item before the first selected one, clamped at 0.
                view.RefreshItemList(Math.Max(0, view.SelectedIndexMin - 1), false);
                pvUpdateTargetDataViews();
            }
            catch (Exception ex)
            {
                // An exception is logged, and the undo step is still closed after it.
                MainClass.OutputLog(LogMessageSeverity.Error, undoText + ": ", ex.Message);
            }
            UndoStepEnd(undoText);
        }
        #endregion
    }
}
