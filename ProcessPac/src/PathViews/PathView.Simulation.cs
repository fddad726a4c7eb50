/*
 * Runs and restarts station simulations from the path view, logs their results, and brackets each
 * run in an undo step. StartSimulationLog binds one result log control to the active view's
 * controller and starts logging every task. The timer tick restarts the simulator once it has
 * stopped at its end time, then subscribes Simulator_StateChanged. That handler either schedules
 * another restart on pause or, on stop, unsubscribes, refreshes views, shows the log and closes
 * the undo step. The nested collection stores ProcStart attributes per path so they can be written
 * back onto instructions at shifted positions.
 */
namespace ProcessPac.PathViews
{
    using System;
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using ABB.Robotics.Math;
    using ABB.Robotics.RobotStudio;
    using ABB.Robotics.RobotStudio.Environment;
    using ABB.Robotics.RobotStudio.Stations;
    using ABB.Robotics.RobotStudio.Stations.Forms;
    using ProcessPac.ObjectLogic;
    using ProcessPac.ppUserControls;
    using ProcessPac.SimulationLog;
    using System.Collections.Generic;
    using ProcessPac.WELSAVO;

    /// <summary>
    /// Summary description for PathView.
    /// </summary>
    public partial class PathView : UserControl
    {
        #region attributes
        /// <summary>
        /// Groups deleted ProcStart records by their owning path, keeping each path's records in
        /// insertion order until AdjustOffset reverses them.
        /// </summary>
        private class DeletedProcStartInstInfoCollection
        {
            private Dictionary<RsPathProcedure, List<DeletedProcStartInstInfo>> _dict = new Dictionary<RsPathProcedure, List<DeletedProcStartInstInfo>>();

            public bool ContainsPath(RsPathProcedure item)
            {
                return _dict.ContainsKey(item);
            }

            public int Count
            {
                get { return _dict.Count; }
            }

            /// <summary>
            /// The list for a path is created on its first record; adding the same index twice
            /// keeps both records.
            /// </summary>
            public void Add(RsPathProcedure ownerPath, int indexInPathInsts, int offsetInOwnerDeletedList, string cutName, string procStartAttr)
            {
                if (!_dict.ContainsKey(ownerPath))
                {
                    _dict.Add(ownerPath, new List<DeletedProcStartInstInfo>());
                }
                _dict[ownerPath].Add(new DeletedProcStartInstInfo(indexInPathInsts, offsetInOwnerDeletedList, cutName, procStartAttr));
            }

            /// <summary>
            /// Reverses the path's records and mirrors each offset inside totalCount; with
            /// totalCount 3, offsets 0, 1, 2 become 2, 1, 0. Paths with no records are ignored, and
            /// a second call with the same count restores the original offsets and order.
            /// </summary>
            public void AdjustOffset(RsPathProcedure ownerPath, int totalCount)
            {
                if (!_dict.ContainsKey(ownerPath))
                {
                    return;
                }
                _dict[ownerPath].Reverse();
                _dict[ownerPath].ForEach(instInfo =>
                {
                    instInfo.ReverseOffset(totalCount);
                });
            }

            /// <summary>
            /// Writes each saved attribute back onto the instruction now at the record's CurIndex,
            /// but only when that instruction is still a ProcStart move; every other record is
            /// passed over without error.
            /// </summary>
            public void UpdatePaths()
            {
                if (_dict.Count == 0)
                {
                    return;
                }
                foreach (KeyValuePair<RsPathProcedure, List<DeletedProcStartInstInfo>> pair in _dict)
                {
                    if (pair.Key.Instructions.Count == 0)
                    {
                        continue;
                    }
                    RsInstructionCollection instructions = pair.Key.Instructions;
                    foreach (DeletedProcStartInstInfo instInfo in pair.Value)
                    {
                        // A record whose index fell outside the path after deletions, for example
                        // CurIndex 5 on a path of 4 instructions, is skipped here.
                        if (instInfo.CurIndex < 0 || instInfo.CurIndex >= instructions.Count || !(instructions[instInfo.CurIndex] is RsMoveInstruction))
                        {
                            continue;
                        }

                        LgMoveInstruction lgInst = new LgMoveInstruction((RsMoveInstruction)instructions[instInfo.CurIndex]);
                        if (lgInst.InstructionType != (int)LgTarget.e_InstructionType.ProcStart)
                        {
                            continue;
                        }
                        // The attribute is assigned through the wrapper around the existing move
                        // instruction, not onto a new copy held in the collection.
                        lgInst.FreeFormPathInfo = instInfo.ProcStartAttribute;
                    }
                }
            }
        }

        /// <summary>
        /// One deleted ProcStart: its index in the path's instruction list, its offset among the
        /// owner's deleted records, a cut name and the ProcStart attribute text.
        /// </summary>
        private class DeletedProcStartInstInfo
        {
            public int IndexInPathInsts;
            public int OffsetInOwnerDeletedList;
            public string CutName;
            public string ProcStartAttribute;

            public DeletedProcStartInstInfo(int indexInPathInsts, int offsetInOwnerDeletedList, string cutName, string attr)
            {
                IndexInPathInsts = indexInPathInsts;
                OffsetInOwnerDeletedList = offsetInOwnerDeletedList;
                CutName = cutName;
                ProcStartAttribute = attr;
            }

            public int CurIndex
            {
                // Current position after earlier deletions; IndexInPathInsts 7 with offset 2 gives
                // 5, and the result can be negative, which UpdatePaths filters out.
                get { return IndexInPathInsts - OffsetInOwnerDeletedList; }
            }

            public void ReverseOffset(int totalCount)
            {
                // Mirrors the offset inside the owner's list: totalCount 4 turns offset 1 into 2.
                OffsetInOwnerDeletedList = totalCount - OffsetInOwnerDeletedList - 1;
            }
        }
        #endregion attributes
        #region Simulation

        /// <summary>
        /// Works on the controller selected by the active view's ControllerIndex and walks all of
        /// its tasks in TaskInfoList order.
        /// </summary>
        private void StartSimulationLog()
        {
            Station stationObj = (Station)Project.ActiveProject;

            PpRsControllerInfo ctrInfo = MainClass.myVc.RsVirtControllers.FindRsControllerInfo(stationObj.Irc5Controllers[this.ItemLists.ActiveView.ControllerIndex]);

            for (int i = 0; i < ctrInfo.TaskInfoList.Count; i++)
            {
                PpRsTaskInfo taskInfo = ctrInfo.TaskInfoList[i];
                new LgVcTask(ctrInfo.VirtController, taskInfo.TaskName);
                LgTask task = new LgTask(taskInfo.RsData);

                if (task.Task.Mechanism.MechanismType == MechanismType.Robot)
                {
                    // The GUID is created once and reused by every later run and every robot task.
                    if (this._SimulationIoGuid == Guid.Empty)
                    {
                        this._SimulationIoGuid = Guid.NewGuid();
                    }
                    if (this._SimulationResultLog == null)
                    {
                        // The first robot task creates and registers the log control; later robot
                        // tasks only rebind it, so it ends bound to the last robot task's
                        // controller.
                        this._SimulationResultLog = new ucSimulationResult(this._SimulationIoGuid, (RsIrc5Controller)task.Task.Parent, MainClass.myVc.RsVirtControllers.GetVirtController(task.ControllerIndex));
                        this._SimulationResultLog.UndoHandler += new CommonUCInterface.CommonUCEventUndo(this.UndoStartEnd_EventHandler);
                        this.pvInitializeNewUC(this._SimulationResultLog);
                    }
                    else
                    {
                        this._SimulationResultLog.SetController(this._SimulationIoGuid, (RsIrc5Controller)task.Task.Parent, MainClass.myVc.RsVirtControllers.GetVirtController(task.ControllerIndex));
                    }
                    // The log plays back at the simulator's resolution, truncated to whole units
                    // by the int cast.
                    this._SimulationResultLog.PlayInterval = (int)ABB.Robotics.RobotStudio.Stations.Simulator.Resolution;
                }
                // StartLog runs for every task, including non-robot ones, once a robot task has
                // created _SimulationResultLog earlier in this loop or in an earlier run.
                if (this._SimulationResultLog != null)
                {
                    this._SimulationResultLog.StartLog(this.ItemLists, task.Task);
                }
            }
        }

        /// <summary>
        /// Stopping first makes each Start fire at most one tick. If the simulator is not stopped
        /// at its end time, the tick does nothing and the timer stays stopped.
        /// </summary>
        private void _StartSimulationTimer_Tick(object sender, System.EventArgs e)
        {
            this._StartSimulationTimer.Stop();
            bool flag = false;
            if (Simulator.State != SimulationState.StoppedAtTime)
            {
                return;
            }
            if (!this._RetrySimulationNextTick)
            {
                this._RetrySimulationNextTick = true;
                // 0x1388 is 5000 ms: the first qualifying tick only arms the retry flag and waits
                // one more interval before restarting.
                this._StartSimulationTimer.Interval = 0x1388;
                this._StartSimulationTimer.Start();
            }
            else
            {
                try
                {

                    MainClass.OutputLog(LogMessageSeverity.Information, ResManager.GetString("TOPMENU_ARCWELD_APPNAME") + ": ", ResManager.GetString("OUTPUT_SimulationReStarted"));
                    this.DeactivateOpenedUC();
                    this.UpdateToolBar(true);
                    this.UndoStepStart(this.undoNameLastSimulation, true);
                    // The handler is attached before Start so it sees the pause and stop
                    // transitions; the short sleep and DoEvents let pending UI messages run first.
                    Simulator.StateChanged += new System.EventHandler(this.Simulator_StateChanged);
                    System.Threading.Thread.Sleep(100);
                    System.Windows.Forms.Application.DoEvents();
                    Simulator.Start();
                    flag = true;
                }
                catch (System.Exception exception)
                {
                    MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_AWPPSimulateAllOpenPaths"), exception.Message);
                }
                finally
                {
                    // When the restart fails, this undoes the preparation: the progress bar stops,
                    // the handler is detached, the views refresh and the undo step opened above is
                    // closed.
                    if (!flag)
                    {
                        GraphicHelper.StopProgressBar();
                        // Removing through a new delegate works because delegates compare equal by
                        // target and method.
                        ABB.Robotics.RobotStudio.Stations.Simulator.StateChanged -= new System.EventHandler(this.Simulator_StateChanged);
                        this.pvUpdateTargetDataViews();
                        this.UndoStepEnd(this.undoNameLastSimulation);
                    }
                }
            }
        }

        private void Simulator_StateChanged(object sender, System.EventArgs e)
        {
            if (Simulator.State == ABB.Robotics.RobotStudio.Stations.SimulationState.Paused)
            {
                GraphicHelper.StopProgressBar();
                // 0x7d0 is 2000 ms. The timer restarts only while _RetrySimulationStart is set,
                // and clearing it allows one restart per arming.
                this._StartSimulationTimer.Interval = 0x7d0;
                if (this._RetrySimulationStart)
                {
                    this._StartSimulationTimer.Start();
                }
                this._RetrySimulationStart = false;
            }
            else if (Simulator.State == ABB.Robotics.RobotStudio.Stations.SimulationState.StoppedAtTime)
            {
                // Detaching at stop keeps the next run, which attaches again, from receiving every
                // change twice.
                ABB.Robotics.RobotStudio.Stations.Simulator.StateChanged -= new System.EventHandler(this.Simulator_StateChanged);
                this.pvUpdateTargetDataViews();
                if (this._SimulationLogEnabled)
                {
                    // The result log is shown and made the open control only while logging is
                    // enabled.
                    this._SimulationResultLog.ShowLog();
                    this.pvSetOpenUC(this._SimulationResultLog);
                }
                this.UndoStepEnd(this.undoNameLastSimulation);
            }
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Signature for handlers that receive PathViewEventData, the argument type UserModify is
        /// raised with.
        /// </summary>
        public delegate void PathViewEventHandler(object r, PathViewEventData e);
        #endregion eventhandlers

        //Undo steps logic
        public void UndoStepStart(string name)
        {
            // Raises UserModify with a Start action named by name; without subscribers no undo
            // step is recorded.
            PathViewEventData args = new PathViewEventData((int)PathViews.PathViewEventData.eAction.Start, name);
            if(this.UserModify != null)
                UserModify(this, args);
        }

        public void UndoStepStart(string name, Boolean AppendIfPossible)
        {
            // AppendIfPossible is passed to the event arguments so subscribers can merge this step
            // with the previous one.
            PathViewEventData args = new PathViewEventData((int)PathViews.PathViewEventData.eAction.Start, name, AppendIfPossible);
            if (this.UserModify != null)
                UserModify(this, args);
        }

        public void UndoStepEnd(string Name)
        {
            // Closes the step named Name through the same UserModify event.
            PathViewEventData args = new PathViewEventData((int)PathViews.PathViewEventData.eAction.End, Name);
            if (this.UserModify != null)
                UserModify(this, args);
        }
        public void UndoStepEnd(string Name, Boolean ForceEndUndoStep)
        {
            // AppendIfPossible is fixed to false, and ForceEndUndoStep is forwarded to the event
            // arguments.
            PathViewEventData args = new PathViewEventData((int)PathViews.PathViewEventData.eAction.End, Name, false, ForceEndUndoStep);
            if (this.UserModify != null)
                UserModify(this, args);
        }
    }
}
