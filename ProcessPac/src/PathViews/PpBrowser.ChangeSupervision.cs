/*
 * Queues RobotStudio project changes that matter to the path browser and turns them into one
 * delayed, batched refresh of the program tree or the path views.
 * ProjectObject_ProjectObjectChanged filters each change and hands matching objects to the
 * pvAddToObjectChangedDataList overloads. Each overload records a PpObjectChangedData in
 * _ObjectChangedDatas and restarts the tiDoRefreshOperations timer, whose tick runs
 * RefreshViewsIfNeeded to pick a refresh kind, clear the batch and re-enable the UI. UndoStepStart
 * unhooks the change event for the length of an undo step, and UndoStepEnd re-hooks it through the
 * tiDataChangeSupervision timer. InitObjectChangeSupervision must run first, because it wires both
 * timer ticks and the undo and redo handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.Discovery;
using ABB.Robotics.Controllers.EventLogDomain;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;

using ABB.Robotics.Math;

using ProcessPac.ObjectLogic;
using ProcessPac.ppUserControls;
using System.Windows.Forms.DataVisualization.Charting;


namespace ProcessPac.PathViews
{
    /////////////////////////////////////////////////////////////////////////////////
    //
    // PpBrowser
    //
    /////////////////////////////////////////////////////////////////////////////////
    #region PpBrowser

    public partial class PpBrowser : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Static, so one value is shared by every PpBrowser instance.
        /// </summary>
        public static TreeNode trCalibration = null;
        private static string strPictureCalibPtsName = String.Empty;

        // Methods
        #region public methods
        /// <summary>
        /// Called from within other elements in PpProcedureListArea.cs
        /// </summary>
        /// <param name="Name">Name of the element that activates UndoStepStart (PpProcedureListArea.cs)</param>
        public void UndoStepStart(string Name, bool AppendIfPossible)
        {
            // Only the first of nested starts takes effect; while a step is active, calls with any
            // name are ignored, and the matching UndoStepEnd must pass the same Name to close it.
            if (!this._UndoActive)
            {
                // Stored so UndoStepEnd can tell the caller that opened the step from other
                // callers.
                this._ActiveUndoStepName = Name;
                this._UndoActive = true;
                if (this.m_PathView != null)
                {
                    this.m_PathView.UndoActive = true;
                }
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                // Unhooks ProjectObjectChanged so edits made inside the step are not queued as
                // separate refreshes; UndoStepEnd re-hooks it.
                this.DeactDataChangeSupervision();

                // With AppendIfPossible and at least one existing step, the work is merged into
                // the step named first by GetUndoNames instead of opening a new one; the count
                // check keeps UndoNames[0] in range.
                if (AppendIfPossible && ABB.Robotics.RobotStudio.Project.UndoContext.NumUndoSteps > 0)
                {
                    string[] UndoNames = ABB.Robotics.RobotStudio.Project.UndoContext.GetUndoNames();
                    ABB.Robotics.RobotStudio.Project.UndoContext.AppendToUndoStep(UndoNames[0]);
                }
                else if (ABB.Robotics.RobotStudio.Project.UndoContext.IsInUndoStep)
                {
                    // An outer undo step is already open, so it is renamed to Name and this work
                    // is appended to it rather than nested.
                    ABB.Robotics.RobotStudio.Project.UndoContext.CurrentUndoStepName = Name;
                    ABB.Robotics.RobotStudio.Project.UndoContext.AppendToUndoStep(Name);
                }
                else
                {
                    // Start UndoStep with RobotStudio project UndoContext
                    ABB.Robotics.RobotStudio.Project.UndoContext.BeginUndoStep(Name);
                }
            }
        }

        /// <summary>
        /// End undo step with all objects that active
        /// </summary>
        public void UndoStepEnd(string Name, bool ClearUndoBuffer)
        {
            UndoStepEnd(Name, ClearUndoBuffer, false);
        }
        /// <summary>
        /// End undo step with all objects that active
        /// </summary>
        /// <param name="Name">Name of the element that activates UndoStepEnd</param>
        /// <param name="ClearUndoBuffer"></param>
        /// <param name="ForceEndUndoStep">Only used in one case</param>
        public void UndoStepEnd(String Name, bool ClearUndoBuffer, bool ForceEndUndoStep)
        {
            // Ends only the step this browser opened: the name must match the one stored by
            // UndoStepStart unless ForceEndUndoStep is set, and with neither the call does
            // nothing. The single | evaluates both sides, which gives the same result as || for
            // these bools.
            if (this._UndoActive && (Name == this._ActiveUndoStepName | ForceEndUndoStep))
            {
                // Graphics are redrawn before the undo step is closed.
                GraphicControl.UpdateAll();

                // Reset UndoActive within the current PathView
                this._UndoActive = false;
                if (this.m_PathView != null)
                {
                    this.m_PathView.UndoActive = false;
                }
                System.Windows.Forms.Cursor.Current = Cursors.Default;

                // previously used EndHistoryStep cleared undo/redo history
                if (ClearUndoBuffer)
                {
                    // With ClearUndoBuffer the open step is cancelled with rollback before
                    // EndUndoStep runs.
                    ABB.Robotics.RobotStudio.Project.UndoContext.CancelUndoStep(CancelUndoStepType.Rollback);
                }

                ABB.Robotics.RobotStudio.Project.UndoContext.EndUndoStep();

                // Re-hooking is delayed: ProjectObjectChanged is subscribed only when the 200 ms
                // timer ticks, so change events raised before that tick are not queued, while the
                // menu and path view are enabled at once.
                this.ActDataChangeSupervision(200);
            }
        }

        /// <summary>
        /// A customized undo step.
        /// </summary>
        private void UndoContext_Undone(object sender, EventArgs e)
        {
            // Skipped while an undo step is open, so only undos raised outside a step trigger a
            // refresh.
            if (!ABB.Robotics.RobotStudio.Project.UndoContext.IsInUndoStep)
            {
                // Undone makes RefreshViewsIfNeeded run a full pvQuickRefresh(true) and ignore any
                // queued entries; the 500 ms delay restarts any pending countdown.
                this._ObjectChangedDatas.Undone = true;
                this._ObjectChangedDatas.RefreshProgTree = true;
                this.pvActivateRefresh(500);
            }
        }

        /// <summary>
        /// A customized redo step.
        /// </summary>
        private void UndoContext_Redone(object sender, System.EventArgs e)
        {
            if (!ABB.Robotics.RobotStudio.Project.UndoContext.IsInUndoStep)
            {
                // Redo sets the same Undone flag as undo, so both take the same full-refresh path.
                this._ObjectChangedDatas.Undone = true;
                this._ObjectChangedDatas.RefreshProgTree = true;
                this.pvActivateRefresh(500);
            }
        }

        // Standard Method for activation of Supervision with Timer
        private void ActDataChangeSupervision(int SupervisionStartDelayTime)
        {
            // Does nothing while supervision is already hooked, including the menu enabling below.
            if (!this._DataSupervisionActive)
            {
                this.tiDataChangeSupervision.Interval = SupervisionStartDelayTime;
                // Stop before Start restarts the countdown, so repeated calls push the
                // subscription back by the full delay each time.
                this.tiDataChangeSupervision.Stop();
                this.tiDataChangeSupervision.Start();

                // The UI is enabled here, before the timer tick has re-hooked the change event.
                this._MenuSystemActive = true;
                this.m_MenuStrip.Enabled = true;
                if (this.m_PathView != null)
                {
                    this.m_PathView.SetControlEnabled = true;
                }
            }
        }

        private void DeactDataChangeSupervision()
        {
            // Acts only while hooked, so repeated calls unhook only once.
            if (this._DataSupervisionActive)
            {
                // Removing a newly created delegate works because delegates compare equal by
                // target and method.
                ABB.Robotics.RobotStudio.ProjectObject.ProjectObjectChanged -= new ProjectObjectChangedEventHandler(this.ProjectObject_ProjectObjectChanged);
                this._DataSupervisionActive = false;
                this.tiDataChangeSupervision.Stop();
                // A pending refresh is cancelled, but queued entries stay in _ObjectChangedDatas
                // and the menu stays disabled until ActDataChangeSupervision or a later refresh
                // enables it.
                this.tiDoRefreshOperations.Stop();
            }
        }

        private void tiDataChangeSupervision_Tick(object sender, EventArgs e)
        {
            // Stopped first so the timer fires once per ActDataChangeSupervision call.
            this.tiDataChangeSupervision.Stop();
            // The flag prevents a second subscription, which would deliver each change event
            // twice.
            if (!this._DataSupervisionActive)
            {
                ABB.Robotics.RobotStudio.ProjectObject.ProjectObjectChanged += new ProjectObjectChangedEventHandler(this.ProjectObject_ProjectObjectChanged);
                this._DataSupervisionActive = true;
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Each call adds the Tick and undo/redo handlers again, so calling it more than once would
        /// run them several times. Supervision starts unhooked: changes are queued only after
        /// ActDataChangeSupervision has been called and its timer has ticked.
        /// </summary>
        private void InitObjectChangeSupervision()
        {
            this.tiDataChangeSupervision.Tick += new System.EventHandler(this.tiDataChangeSupervision_Tick);
            this.tiDataChangeSupervision.Interval = 200;
            this.tiDataChangeSupervision.Stop();
            this.tiDoRefreshOperations.Tick += new System.EventHandler(this.tiDoRefreshOperations_Tick);
            this.tiDoRefreshOperations.Interval = 500;
            this.tiDoRefreshOperations.Stop();

            // Undo and redo handlers stay hooked regardless of whether change supervision is
            // active.
            ABB.Robotics.RobotStudio.Project.UndoContext.Redone += new System.EventHandler(this.UndoContext_Redone);
            ABB.Robotics.RobotStudio.Project.UndoContext.Undone += new System.EventHandler(this.UndoContext_Undone);

            this._DataSupervisionActive = false;
            this._MenuSystemActive = true;
            this.m_MenuStrip.Enabled = true;
            this._UndoActive = false;
            if (this.m_PathView != null)
            {
                this.m_PathView.SetControlEnabled = true;
                this.m_PathView.UndoActive = false;
            }
        }

        /// <summary>
        /// The first matching branch wins, so the empty branches for RsTarget, RsJointTarget,
        /// RsWorkObject, RsToolData and RsPathProcedure keep those types from reaching the Part and
        /// BeforeModifiedOnDiskChange checks further down.
        /// </summary>
        private void ProjectObject_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            try
            {
                // Objects whose ToString() returns Dummy are ignored entirely.
                if (e.ChangedObject.ToString() != "Dummy")
                {
                    // Only task deletions under an RsIrc5Controller are queued; tasks under other
                    // parents and other task changes are dropped.
                    if (e.ChangedObject is RsTask && e.ChangeType == ProjectObjectChangeType.BeforeDelete)
                    {
                        RsTask task = (RsTask)e.ChangedObject;
                        if (task.Parent is RsIrc5Controller)
                        {
                            this.pvAddToObjectChangedDataList(task, e.ChangeType);
                        }
                    }
                    else
                        if (e.ChangedObject is RsTarget && e.ChangeType == ProjectObjectChangeType.Changed)
                        {
                            // Targets are queued for Changed and IndexChanged only, and the
                            // RsTarget overload drops them again when no item list view is open.
                            this.pvAddToObjectChangedDataList((RsTarget)e.ChangedObject, e.ChangeType);
                        }
                        else
                            if (e.ChangedObject is RsTarget && e.ChangeType == ProjectObjectChangeType.IndexChanged)
                            {
                                this.pvAddToObjectChangedDataList((RsTarget)e.ChangedObject, e.ChangeType);
                            }
                            else
                                if (e.ChangedObject is RsTarget)
                                {
                                }
                                else
                                    if (e.ChangedObject is RsJointTarget && e.ChangeType == ProjectObjectChangeType.IndexChanged)
                                    {
                                        // Joint targets are queued only for IndexChanged.
                                        this.pvAddToObjectChangedDataList((RsJointTarget)e.ChangedObject, e.ChangeType);
                                    }
                                    else
                                        if (e.ChangedObject is RsJointTarget)
                                        {
                                        }
                                        else
                                            if (e.ChangedObject is RsWorkObject && e.ChangeType == ProjectObjectChangeType.BeforeRename)
                                            {
                                                // Work objects are queued on BeforeRename and
                                                // IndexChanged; Changed and all other change types
                                                // are ignored.
                                                this.pvAddToObjectChangedDataList((RsWorkObject)e.ChangedObject, e.ChangeType);
                                            }
                                            else
                                                if (e.ChangedObject is RsWorkObject && e.ChangeType == ProjectObjectChangeType.IndexChanged)
                                                {
                                                    this.pvAddToObjectChangedDataList((RsWorkObject)e.ChangedObject, e.ChangeType);
                                                }
                                                else
                                                    if (e.ChangedObject is RsWorkObject && e.ChangeType == ProjectObjectChangeType.Changed)
                                                    {
                                                    }
                                                    else
                                                        if (e.ChangedObject is RsWorkObject)
                                                        {
                                                        }
                                                        else
                                                            if (e.ChangedObject is RsToolData && e.ChangeType == ProjectObjectChangeType.BeforeRename)
                                                            {
                                                                // Tool data is queued on BeforeRename and
                                                                // IndexChanged, whether or not any view is open.
                                                                this.pvAddToObjectChangedDataList((RsToolData)e.ChangedObject, e.ChangeType);
                                                            }
                                                            else
                                                                if (e.ChangedObject is RsToolData && e.ChangeType == ProjectObjectChangeType.IndexChanged)
                                                                {
                                                                    this.pvAddToObjectChangedDataList((RsToolData)e.ChangedObject, e.ChangeType);
                                                                }
                                                                else
                                                                    if (e.ChangedObject is RsToolData)
                                                                    {
                                                                    }
                                                                    else
                                                                        if (e.ChangedObject is RsPathProcedure && e.ChangeType == ProjectObjectChangeType.BeforeRename)
                                                                        {
                                                                            // Path procedures are queued on BeforeRename,
                                                                            // BeforeDelete and IndexChanged.
                                                                            this.pvAddToObjectChangedDataList((RsPathProcedure)e.ChangedObject, e.ChangeType);
                                                                        }
                                                                        else
                                                                            if (e.ChangedObject is RsPathProcedure && e.ChangeType == ProjectObjectChangeType.BeforeDelete)
                                                                            {
                                                                                this.pvAddToObjectChangedDataList((RsPathProcedure)e.ChangedObject, e.ChangeType);
                                                                            }
                                                                            else
                                                                                if (e.ChangedObject is RsPathProcedure && e.ChangeType == ProjectObjectChangeType.IndexChanged)
                                                                                {
                                                                                    this.pvAddToObjectChangedDataList((RsPathProcedure)e.ChangedObject, e.ChangeType);
                                                                                }
                                                                                else
                                                                                    if (e.ChangedObject is RsPathProcedure)
                                                                                    {
                                                                                    }
                                                                                    else
                                                                                        if (e.ChangedObject is Part)
                                                                                        {
                                                                                            // Any change to a Part only re-enables part picking
                                                                                            // and queues nothing.
                                                                                            Utility.EnablePartPicking();
                                                                                        }
                                                                                        else
                                                                                            if (e.ChangeType == ProjectObjectChangeType.BeforeModifiedOnDiskChange && m_PathView != null)
                                                                                            {
                                                                                                // Catch-all for other object types: a
                                                                                                // BeforeModifiedOnDiskChange on an object whose
                                                                                                // parent is an RsInstruction inside an
                                                                                                // RsPathProcedure queues that procedure, so
                                                                                                // RefreshViewsIfNeeded can reload it where it is
                                                                                                // open.
                                                                                                if (e.ChangedObject.Parent != null && e.ChangedObject.Parent is RsInstruction)
                                                                                                    if (e.ChangedObject.Parent.Parent != null && e.ChangedObject.Parent.Parent is RsPathProcedure)
                                                                                                    {
                                                                                                        RsPathProcedure pathProcedure = (RsPathProcedure)e.ChangedObject.Parent.Parent;
                                                                                                        this.pvAddToObjectChangedDataList(pathProcedure, e.ChangeType);
                                                                                                    }

                                                                                            }
                }
            }
            catch (Exception Err)
            {
                // Exceptions, including failed casts in the PpObjectChangedData constructors, are
                // logged and swallowed; the change that raised them is not queued.
                MainClass.OutputLog(LogMessageSeverity.Error, "CuttingPowerpac", "ProjectObject_ProjectObjectChanged: " + Err.Message);
            }
        }

        /// <summary>
        /// Each overload records one entry and restarts the 500 ms refresh delay, so a burst yields
        /// one refresh: events at 0, 300 and 700 ms give a single tick at 1200 ms.
        /// </summary>
        private void pvAddToObjectChangedDataList(RsTask Task, ProjectObjectChangeType ChangeType)
        {
            this._ObjectChangedDatas.List.Add(new PpObjectChangedData(Task, ChangeType));
            this.pvActivateRefresh(500);
        }

        /// <summary>
        /// Requires Mech.Parent to be an RsTask, as the matching constructor casts it.
        /// </summary>
        private void pvAddToObjectChangedDataList(Mechanism Mech, ProjectObjectChangeType ChangeType)
        {
            this._ObjectChangedDatas.List.Add(new PpObjectChangedData(Mech, ChangeType));
            this.pvActivateRefresh(500);
        }

        private void pvAddToObjectChangedDataList(RsPathProcedure PathProcedure, ProjectObjectChangeType ChangeType)
        {
            this._ObjectChangedDatas.List.Add(new PpObjectChangedData(PathProcedure, ChangeType));
            this.pvActivateRefresh(500);
        }

        private void pvAddToObjectChangedDataList(RsTarget Target, ProjectObjectChangeType ChangeType)
        {
            // Target changes are dropped when there is no path view or it has no open item list
            // views.
            if (this.m_PathView != null && this.m_PathView.ItemLists.HasOpenViews)
            {
                this._ObjectChangedDatas.List.Add(new PpObjectChangedData(Target, ChangeType));
                this.pvActivateRefresh(500);
            }
        }

        private void pvAddToObjectChangedDataList(RsJointTarget JointTarget, ProjectObjectChangeType ChangeType)
        {
            // Same open-view condition as for targets.
            if (this.m_PathView != null && this.m_PathView.ItemLists.HasOpenViews)
            {
                this._ObjectChangedDatas.List.Add(new PpObjectChangedData(JointTarget, ChangeType));
                this.pvActivateRefresh(500);
            }
        }

        /// <summary>
        /// Unlike targets and work objects, tool data is queued even when no item list view is
        /// open.
        /// </summary>
        private void pvAddToObjectChangedDataList(RsToolData ToolData, ProjectObjectChangeType ChangeType)
        {
            this._ObjectChangedDatas.List.Add(new PpObjectChangedData(ToolData, ChangeType));
            this.pvActivateRefresh(500);
        }

        private void pvAddToObjectChangedDataList(RsWorkObject WorkObject, ProjectObjectChangeType ChangeType)
        {
            // Same open-view condition as for targets.
            if (this.m_PathView != null && this.m_PathView.ItemLists.HasOpenViews)
            {
                this._ObjectChangedDatas.List.Add(new PpObjectChangedData(WorkObject, ChangeType));
                this.pvActivateRefresh(500);
            }
        }

        private void pvActivateRefresh(int DelayTime)
        {
            // Disable Menu, UI of Presentationdata during refresh
            // Methods for refresh are started with the tiDoRefreshOperations-timer Tick-Event

            this.tiDoRefreshOperations.Stop();
            // Setting Interval between Stop and Start restarts the countdown from DelayTime on
            // every call.
            this.tiDoRefreshOperations.Interval = DelayTime;
            this.tiDoRefreshOperations.Start();

            // Stays disabled until RefreshViewsIfNeeded or ActDataChangeSupervision enables it
            // again.
            this._MenuSystemActive = false;
            this.m_MenuStrip.Enabled = false;
            if (this.m_PathView != null)
            {
                this.m_PathView.SetControlEnabled = false;
            }
        }

        private void tiDoRefreshOperations_Tick(object sender, EventArgs e)
        {
            // Runs the batched refresh; RefreshViewsIfNeeded stops the timer itself.
            this.RefreshViewsIfNeeded();
        }
        #endregion

        #region public methods
        /// <summary>
        /// Input parameter
        /// </summary>
        enum ParamTableFormat
        {
            /// <summary>
            /// Explicit 0, so xml is 1.
            /// </summary>
            mod = 0,
            xml
        }

        /// <summary>
        /// Public so callers can force the refresh early; stopping the timer first keeps a pending
        /// tick from running it a second time. Entries are classified in one pass into flags, then
        /// one refresh kind is chosen: program tree, all path views, or per item list updates.
        /// </summary>
        public void RefreshViewsIfNeeded()
        {
            this.tiDoRefreshOperations.Stop();

            // An undo or redo overrides all queued entries; this path returns before the menu and
            // path view enabling at the end of the method.
            if (this._ObjectChangedDatas.Undone)
            {
                this.pvQuickRefresh(true);
                this._ObjectChangedDatas.Clear();
                return;
            }
            else
            {
                // Cleared if any entry is named RsTempPath, which suppresses every refresh for
                // this batch; the entries are still discarded by Clear.
                bool RefreshCompleteTreeNeeded = true;

                for (int i = 0; i < this._ObjectChangedDatas.List.Count; i++)
                {
                    PpObjectChangedData ocData = this._ObjectChangedDatas.List[i];

                    // ControllerIndex stays -1 when the entry's constructor found no owning task.
                    if (ocData.ChangeObject == "RsPathProcedure" && ocData.ControllerIndex == -1)
                    {
                        this._ObjectChangedDatas.RefreshProgTree = true;
                    }
                    else if (ocData.ChangeObject == "RsPathProcedure" && ocData.ChangeType == ProjectObjectChangeType.BeforeRename)
                    {
                        this._ObjectChangedDatas.RefreshProgTree = true;
                    }
                    else if (ocData.ChangeObject == "RsPathProcedure" && ocData.ChangeType == ProjectObjectChangeType.IndexChanged)
                    {
                        this._ObjectChangedDatas.RefreshProgTree = true;
                    }
                    else if (ocData.ChangeObject == "RsPathProcedure" && ocData.ChangeType == ProjectObjectChangeType.BeforeDelete)
                    {
                        // A deleted path procedure sets both flags; the program tree refresh takes
                        // priority below.
                        this._ObjectChangedDatas.RefreshAllPathViews = true;
                        this._ObjectChangedDatas.RefreshProgTree = true;
                    }
                    else if (ocData.ChangeObject == "RsToolData" && ocData.ControllerIndex == -1)
                    {
                        this._ObjectChangedDatas.RefreshProgTree = true;
                    }
                    else if (ocData.ChangeObject == "RsToolData" && ocData.ChangeType == ProjectObjectChangeType.BeforeRename)
                    {
                        this._ObjectChangedDatas.RefreshProgTree = true;
                    }
                    else if (ocData.ChangeObject == "RsToolData" && ocData.ChangeType == ProjectObjectChangeType.IndexChanged)
                    {
                        this._ObjectChangedDatas.RefreshProgTree = true;
                    }
                    else if (ocData.ChangeObject == "RsTarget" && ocData.ControllerIndex == -1)
                    {
                        // Unresolved targets, joint targets and work objects cannot be matched to
                        // one item list, so all path views are refreshed.
                        this._ObjectChangedDatas.RefreshAllPathViews = true;
                    }
                    else if (ocData.ChangeObject == "RsJointTarget" && ocData.ControllerIndex == -1)
                    {
                        this._ObjectChangedDatas.RefreshAllPathViews = true;
                    }
                    else if (ocData.ChangeObject == "RsWorkObject" && ocData.ControllerIndex == -1)
                    {
                        this._ObjectChangedDatas.RefreshAllPathViews = true;
                    }
                    else if (ocData.ChangeObject == "RsWorkObject" && ocData.ChangeType == ProjectObjectChangeType.IndexChanged)
                    {
                        this._ObjectChangedDatas.RefreshAllPathViews = true;
                    }

                    // Checked for every entry, independent of the branches above.
                    if (ocData.ChangeObjectName == "RsTempPath")
                    {
                        RefreshCompleteTreeNeeded = false;
                    }
                }

                // Only one refresh kind runs: program tree first, then all path views, then
                // per-list updates. Example: an RsTarget IndexChanged on controller 0 plus an
                // RsToolData BeforeRename sets RefreshProgTree, so only pvQuickRefresh(false) runs
                // and the target gets no UpdateItem.
                if (RefreshCompleteTreeNeeded)
                {
                    if (this._ObjectChangedDatas.RefreshProgTree)
                    {
                        this.pvQuickRefresh(false);
                    }
                    else
                        if (this._ObjectChangedDatas.RefreshAllPathViews)
                        {
                            if (this.m_PathView != null)
                            {
                                this.m_PathView.RefreshAllViews();
                            }
                        }
                        else
                            if (this._ObjectChangedDatas.List.Count > 0 && this.m_PathView != null)
                            {
                                // No flag is set here, so every RsPathProcedure entry is a
                                // BeforeModifiedOnDiskChange with a resolved controller, and no
                                // tool data entry arrives. The refreshed flags are reset so the
                                // ItemListRefreshed check below starts fresh for this pass.
                                this.m_PathView.ItemLists.ResetItemListRefreshedFlag();
                                for (int i = 0; i < this._ObjectChangedDatas.List.Count; i++)
                                {
                                    PpObjectChangedData ocData = this._ObjectChangedDatas.List[i];
                                    // PathViewListIndex picks the item list for the entry's task;
                                    // the checks below skip lists with no open nodes, lists of
                                    // another controller or task, and lists already refreshed.
                                    ItemListView currentOpenViewsIL = this.m_PathView.ItemLists.List[ocData.PathViewListIndex];
                                    if (currentOpenViewsIL.HasOpenNodes && currentOpenViewsIL.ControllerIndex == ocData.ControllerIndex && currentOpenViewsIL.TaskIndex == ocData.TaskIndex && !currentOpenViewsIL.ItemListRefreshed)
                                    {
                                        if (ocData.ChangeObject == "RsPathProcedure" && ocData.ChangeType == ProjectObjectChangeType.BeforeModifiedOnDiskChange)
                                        {
                                            string PathName = ocData.ChangeObjectName;
                                            // A path changed on disk reloads its whole item list,
                                            // but only when that path is open in it.
                                            if (currentOpenViewsIL.PathIsOpen(PathName))
                                            {
                                                currentOpenViewsIL.RefreshItemList(false);
                                            }
                                        }
                                        else
                                        {
                                            // All other entries update a single item in place.
                                            currentOpenViewsIL.UpdateItem(ocData);
                                        }
                                    }
                                }
                            }
                }
            }

            // Reached on every path except the Undone one: discards the entries, resets all flags
            // and re-enables the UI disabled by pvActivateRefresh.
            this._ObjectChangedDatas.Clear();

            this._MenuSystemActive = true;
            this.m_MenuStrip.Enabled = true;
            if (this.m_PathView != null)
            {
                this.m_PathView.SetControlEnabled = true;
            }
        }

        private void Contrl1_Click(object sender, System.EventArgs e)
        {
        }
        #endregion
    }
    #endregion

    /////////////////////////////////////////////////////////////////////////////////
    //
    // ObjectChangedDatas
    //
    /////////////////////////////////////////////////////////////////////////////////
    #region PpObjectChangedDataHoldingStructs
    public class PpObjectChangedDatas
    {
        /// <summary>
        /// Changes queued since the last refresh, in arrival order.
        /// </summary>
        public PpObjectChangedList List;
        /// <summary>
        /// Flags accumulate across a batch and are reset only by Clear.
        /// </summary>
        public bool RefreshProgTree;
        public bool RefreshAllPathViews;
        public bool RefreshPathViewIfNeeded;
        /// <summary>
        /// Set by undo and redo; makes RefreshViewsIfNeeded ignore List.
        /// </summary>
        public bool Undone;

        public PpObjectChangedDatas()
        {
            this.List = new PpObjectChangedList();
        }

        /// <summary>
        /// Called after every refresh so the next batch starts empty with all flags false.
        /// </summary>
        public void Clear()
        {
            this.List.Clear();

            this.RefreshProgTree = false;
            this.RefreshAllPathViews = false;
            this.RefreshPathViewIfNeeded = false;
            this.Undone = false;
        }
    }

    /// <summary>
    /// Non-generic collection over an ArrayList; Add accepts only PpObjectChangedData, so the
    /// indexer's cast always succeeds. SyncRoot is the list object itself and IsSynchronized is
    /// false.
    /// </summary>
    public class PpObjectChangedList : System.Collections.ICollection
    {
        private System.Collections.ArrayList List = new System.Collections.ArrayList();
        /// <summary>
        /// Read-only; entries can only be added or cleared, not replaced.
        /// </summary>
        public PpObjectChangedData this[int index]
        {
            get { return (PpObjectChangedData)this.List[index]; }
        }

        #region ICollection methods

        public void CopyTo(Array a, int index)
        {
            this.List.CopyTo(a, index);
        }

        public int Count
        {
            get { return this.List.Count; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        #endregion

        #region IEnumerable methods

        public System.Collections.IEnumerator GetEnumerator()
        {
            return this.List.GetEnumerator();
        }
        #endregion

        public void Add(PpObjectChangedData NewChangedData)
        {
            this.List.Add(NewChangedData);
        }

        public void Clear()
        {
            this.List.Clear();
        }
    }

    public class PpObjectChangedData
    {
        /// <summary>
        /// Controller, task and path view list indexes stay -1 when no owning task is resolved, and
        /// RefreshViewsIfNeeded treats a -1 controller as unresolved.
        /// </summary>
        public int ControllerIndex = -1;
        public int TaskIndex = -1;
        public int PathViewListIndex = -1;
        /// <summary>
        /// Type tag compared as a string in RefreshViewsIfNeeded.
        /// </summary>
        public string ChangeObject = String.Empty;
        public string ChangeObjectName = String.Empty;
        /// <summary>
        /// Every constructor overwrites this default.
        /// </summary>
        public ProjectObjectChangeType ChangeType = ProjectObjectChangeType.Deleted;
        /// <summary>
        /// Only the target, joint target, work object and tool data constructors keep the object
        /// itself; the others keep just its name.
        /// </summary>
        public RsTarget Target;
        public RsJointTarget JointTarget;
        public RsWorkObject WorkObject;
        public RsToolData ToolData;


        /// <summary>
        /// Always resolves indexes through LgTask, so Task must not be null.
        /// </summary>
        public PpObjectChangedData(RsTask Task, ProjectObjectChangeType ChangeType)
        {
            this.ChangeObject = "RsTask";
            this.ChangeObjectName = Task.Name;
            LgTask currentTask = new LgTask(Task);
            this.ControllerIndex = currentTask.ControllerIndex;
            this.TaskIndex = currentTask.TaskIndex;
            this.PathViewListIndex = currentTask.PathViewListIndex;
            this.ChangeType = ChangeType;
        }

        public PpObjectChangedData(Mechanism Mech, ProjectObjectChangeType ChangeType)
        {
            this.ChangeObject = "Mechanism";
            this.ChangeObjectName = Mech.Name;
            // Requires Mech.Parent to be an RsTask; otherwise the cast throws
            // InvalidCastException.
            LgTask currentTask = new LgTask((RsTask)Mech.Parent);
            this.ControllerIndex = currentTask.ControllerIndex;
            this.TaskIndex = currentTask.TaskIndex;
            this.PathViewListIndex = currentTask.PathViewListIndex;
            this.ChangeType = ChangeType;
        }

        public PpObjectChangedData(RsPathProcedure PathProcedure, ProjectObjectChangeType ChangeType)
        {
            this.ChangeObject = "RsPathProcedure";
            this.ChangeObjectName = PathProcedure.Name;
            this.ChangeType = ChangeType;
            // Indexes are filled only when GetRsTask finds an owning task; otherwise they stay -1.
            RsTask task = LgTask.GetRsTask(PathProcedure);
            if (task != null)
            {
                LgTask currentTask = new LgTask(task);
                this.ControllerIndex = currentTask.ControllerIndex;
                this.TaskIndex = currentTask.TaskIndex;
                this.PathViewListIndex = currentTask.PathViewListIndex;
            }
        }

        public PpObjectChangedData(RsInstruction Instruction, ProjectObjectChangeType ChangeType)
        {
            this.ChangeObject = "RsInstruction";
            this.ChangeObjectName = Instruction.Name;
            this.ChangeType = ChangeType;
            // Indexes stay -1 when the instruction has no parent.
            if (Instruction.Parent != null)
            {
                LgTask currentTask = new LgTask(LgTask.GetRsTask(Instruction));
                this.ControllerIndex = currentTask.ControllerIndex;
                this.TaskIndex = currentTask.TaskIndex;
                this.PathViewListIndex = currentTask.PathViewListIndex;
            }
        }

        public PpObjectChangedData(RsTarget Target, ProjectObjectChangeType ChangeType)
        {
            this.ChangeObject = "RsTarget";
            this.ChangeObjectName = Target.Name;
            this.Target = Target;
            this.ChangeType = ChangeType;
            // A parent, when present, must be an RsTask or the cast throws; with no parent the
            // indexes stay -1, which RefreshViewsIfNeeded answers by refreshing all path views.
            if (Target.Parent != null)
            {
                LgTask currentTask = new LgTask((RsTask)this.Target.Parent);
                this.ControllerIndex = currentTask.ControllerIndex;
                this.TaskIndex = currentTask.TaskIndex;
                this.PathViewListIndex = currentTask.PathViewListIndex;
            }
        }

        public PpObjectChangedData(RsJointTarget JointTarget, ProjectObjectChangeType ChangeType)
        {
            this.ChangeObject = "RsJointTarget";
            this.ChangeObjectName = JointTarget.Name;
            this.JointTarget = JointTarget;
            this.ChangeType = ChangeType;
            // Same parent rule as the target constructor.
            if (JointTarget.Parent != null)
            {
                LgTask currentTask = new LgTask((RsTask)this.JointTarget.Parent);
                this.ControllerIndex = currentTask.ControllerIndex;
                this.TaskIndex = currentTask.TaskIndex;
                this.PathViewListIndex = currentTask.PathViewListIndex;
            }
        }

        public PpObjectChangedData(RsWorkObject WorkObject, ProjectObjectChangeType ChangeType)
        {
            this.ChangeObject = "RsWorkObject";
            this.ChangeObjectName = WorkObject.Name;
            this.WorkObject = WorkObject;
            this.ChangeType = ChangeType;
            // Same parent rule as the target constructor.
            if (WorkObject.Parent != null)
            {
                LgTask currentTask = new LgTask((RsTask)this.WorkObject.Parent);
                this.ControllerIndex = currentTask.ControllerIndex;
                this.TaskIndex = currentTask.TaskIndex;
                this.PathViewListIndex = currentTask.PathViewListIndex;
            }
        }

        public PpObjectChangedData(RsToolData ToolData, ProjectObjectChangeType ChangeType)
        {
            this.ChangeObject = "RsToolData";
            this.ChangeObjectName = ToolData.Name;
            this.ToolData = ToolData;
            this.ChangeType = ChangeType;
            // Same parent rule as the target constructor.
            if (ToolData.Parent != null)
            {
                LgTask currentTask = new LgTask((RsTask)this.ToolData.Parent);
                this.ControllerIndex = currentTask.ControllerIndex;
                this.TaskIndex = currentTask.TaskIndex;
                this.PathViewListIndex = currentTask.PathViewListIndex;
            }
        }
    }
    #endregion
}
