/*
 * Animates one robot, or a pair of synchronized robots, through the selected path items of the
 * active item list view in small increments, so the station graphics show the motion between
 * targets instead of a single jump. PerformOperation walks the selected index range. For each
 * motion item it takes the prior motion item as the start, checks both ends for reachability, and
 * dispatches to one of five stepping methods. The choice depends on the motion types and on
 * whether another mechanical unit carries the tool robot's base frame or the work object's user
 * frame. The stepping methods give both robots the same step count and advance them together, pace
 * redraws and waits by the speed chosen in the constructor, and write the reached joint values and
 * configuration back into the destination items. Status codes are 0 for done, 1 for stopped
 * through AppSettings.StopOperation, 2 for failed, and 3 for an exception caught in
 * PerformOperation.
 */
using System;
using System.Collections;
using System.Data;
using System.Threading.Tasks;

using QualeLia.AdditionalTools;

using ABB.Robotics;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;

using ProcessPac.ppUserControls;
using ProcessPac.ObjectLogic;
using ProcessPac.RobotConfigurationTools;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;
using System.Windows.Forms;




namespace ProcessPac.Operations
{
    /// <summary>
    /// One instance serves one move operation. The constructor fixes step sizes and timing, and
    /// then PerformOperation is awaited. The stepping methods share those fields and
    /// _ToolRobotBaseFrameMoved, which PerformOperation sets before any of them runs.
    /// </summary>
    public class MoveTo
    {
        /// <summary>
        /// Typed segment lists of the kind Path2SegmentList fills by ref; the constructor creates
        /// both empty.
        /// </summary>
        private CMM_SegmentList m_segmentlist1;
        private CMM_SegmentList m_segmentlist2;
        /// <summary>
        /// Index of the item PerformOperation is working on; after a stop or failure it still holds
        /// the index where the loop ended, so a caller can see how far the operation got.
        /// </summary>
        public int ItemIndex = 0;
        /// <summary>
        /// Set to the object view's list index when the tool item follows a work object whose user
        /// frame is moved by a unit shown in another view.
        /// </summary>
        private int objectViewPathViewListIndex = 0;
        private QualeLia.MultiMove.API.CKT_QualeLia _MultiObject;

        /// <summary>
        /// Step limits and per-step wait. The initializers are overwritten from
        /// AppSettings.Global.MoveToSettings in the constructor and then scaled by the speed level.
        /// The distance limits go to JointMove and LinCircMove, and the wait is the pause after
        /// each redrawn step.
        /// </summary>
        private int _MaxJointIncrements;
        private int _MaxLinIncrements;
        private double _MaxDistPos = 0.002;
        private double _MaxDistOri = 0.02;
        private int _IncrWaitTime = 10;

        /// <summary>
        /// Cleared at the start of each PerformOperation call.
        /// </summary>
        public string ErrorMessage = string.Empty;

        /// <summary>
        /// Prefix for exception messages in Path2SegmentList; MoveTo does not override ToString, so
        /// this yields the full type name followed by a colon and a space.
        /// </summary>
        private string _name { get { return this.ToString() + ": "; } }

        /// <summary>
        /// Copy of the active view's BaseFrameMoved, taken when PerformOperation starts;
        /// SingleRobCircLinMove uses it to choose the second MoveToIndex argument on every step.
        /// </summary>
        private bool _ToolRobotBaseFrameMoved = false;

        private PathItemLists _ItemLists;

        /// <summary>
        /// Speed level given by the caller; the constructor treats 0, 1, 3 and 4 specially, and any
        /// other value runs with the plain settings.
        /// </summary>
        private int _MoveToSpeed;
        /// <summary>
        /// Number of steps the stepping loops let pass between redraws. With 0, every step from the
        /// second one on is redrawn. With 2, the counter runs 1, 2, 3 and redraws only on the third
        /// step, then resets, so steps 3, 6, 9 and so on are shown.
        /// </summary>
        private int _UpdateGraphicLimit = 0;

        /// <summary>
        /// Reads all step limits and the wait time from the global settings first, then adjusts
        /// them by speed, so a change to the settings takes effect only for instances created
        /// afterwards.
        /// </summary>
        public MoveTo(PathItemLists ItemLists, int MoveToSpeed)
        {
            _MoveToSpeed = MoveToSpeed;
            _MaxDistPos  = AppSettings.Global.MoveToSettings.MaxDistPos;
            _MaxDistOri  = AppSettings.Global.MoveToSettings.MaxDistOri;

            _MaxJointIncrements = AppSettings.Global.MoveToSettings.MaxJointIncrements;
            _MaxLinIncrements   = AppSettings.Global.MoveToSettings.MaxLinIncrements;

            _IncrWaitTime       = AppSettings.Global.MoveToSettings.IncrementWaitTime;

            _UpdateGraphicLimit = 0;

            // Fastest level: a 1 ms increment wait. The stepping loops also skip every
            // intermediate redraw at this level, and PerformOperation skips the JumpToWaitTime
            // pause between items.
            if (_MoveToSpeed == 4)
            {
                _IncrWaitTime = 1;
            }
            else if (_MoveToSpeed == 0 || _MoveToSpeed == 1)
            {
                //
                // Increase step counts for low jogging speed
                // Doubling lin- and jointincrements and multiply waiting by 10 in case of _MoveToSpeed==0
                if (_MoveToSpeed == 0)
                {
                    // With IncrementWaitTime set to 10, speed 0 waits 200 ms per redrawn step
                    // here.
                    _IncrWaitTime = 20 * AppSettings.Global.MoveToSettings.IncrementWaitTime; // needed because MoveToSpeed = 0 is not linear with 10 steps, but with 100 steps (0,1,2,...,98,99 and 100)
                }
                else
                {
                    // With the same setting of 10, speed 1 waits 20 ms per redrawn step.
                    _IncrWaitTime = 2 * AppSettings.Global.MoveToSettings.IncrementWaitTime;
                }
                // Both slow levels also use finer steps. The position and orientation limits
                // handed to the interpolators become a quarter of the settings, and the increment
                // caps double.
                _MaxDistPos = AppSettings.Global.MoveToSettings.MaxDistPos / 4.0;
                _MaxDistOri = AppSettings.Global.MoveToSettings.MaxDistOri / 4.0;
                _MaxJointIncrements = 2 * AppSettings.Global.MoveToSettings.MaxJointIncrements;
                _MaxLinIncrements   = 2 * AppSettings.Global.MoveToSettings.MaxLinIncrements;
            }
            else if (_MoveToSpeed == 3)
            {
                // Level 3 keeps the plain timing but redraws only every third step.
                _UpdateGraphicLimit = 2;
            }

            _ItemLists = ItemLists;

            _MultiObject = new QualeLia.MultiMove.API.CKT_QualeLia();

            m_segmentlist1 = new CMM_SegmentList();
            m_segmentlist2 = new CMM_SegmentList();
        }

        /// <summary>
        /// Moves through every selected item from SelectedIndexMin to SelectedIndexMax inclusive,
        /// one segment per motion item, and stops at the first non-zero status. Returns 0, 1 (stop
        /// flag), 2 (unreachable, missing partner or failed jump) or 3 (exception).
        /// </summary>
        public async Task<int> PerformOperation()
        {
            int iStatus = 0;

            try
            {
                this.ErrorMessage = string.Empty;

                ItemListView activeView = _ItemLists.ActiveView;

                // With no range selected and a circ target active, no interpolation runs; the
                // result is 0 if the jump succeeds and 2 if it fails.
                if (!activeView.RangeSelected && activeView.ActivePathItem.IsCircTarget)
                {
                    {
                        JumpTo jump = new JumpTo(_ItemLists);
                        //
                        // Jump to the target instead, so the config dialog can open
                        //
                        if (jump.JumpToIndex(activeView.ActiveIndex))
                        {
                            return 0;
                        }
                        else
                        {
                            return 2;
                        }
                    }
                }
                // FirstItem makes sure the start pose is placed once, before the first stepped
                // segment; later segments begin where the previous one ended.
                bool           FirstItem         = true;
                int            startIndex        = activeView.SelectedIndexMin;
                int            endIndex          = activeView.SelectedIndexMax;
                _ToolRobotBaseFrameMoved         = activeView.BaseFrameMoved;

                for (int index = startIndex; index <= endIndex; index++)
                {
                    // The stop flag is checked before each item and returns 1 at once; program
                    // pointers are not cleared on this path.
                    if (AppSettings.StopOperation    ) { return 1; }

                    this.ItemIndex = index;

                    iStatus = 0;

                    PathSegment segToolRob = new PathSegment();
                    PathSegment segObjRob  = new PathSegment();

                    // The item comes from the view's control collection by position, so every
                    // index in the selected range must lie within pnItemList.Controls.
                    segToolRob.To = (PathItem)activeView.pnItemList.Controls[index];

                    // Only items with either of the two low ItemType bits set, and that are not
                    // circ targets, are moved. Any other item is passed over with no redraw and no
                    // wait.
                    if ((segToolRob.To.ItemType & 3) != 0 && !segToolRob.To.IsCircTarget)
                    {
                        // Task that owns the item's path procedure; its mechanism is the tool
                        // robot being stepped.
                        LgTask lgTaskToolRob = new LgTask(LgTask.GetRsTask(segToolRob.To.PathProcedure));

                        // Start is the nearest motion item before this one; when there is none,
                        // there is nothing to interpolate from.
                        segToolRob.Start = activeView.GetPriorMotionPathItemByIndex(index, false, false, true);

                        // No predecessor: the item is only jumped to and gets the program pointer.
                        // For a joint move with a target, its configuration is also set to the
                        // latest one. The status stays 0.
                        if (segToolRob.Start == null)
                        {
                            JumpTo jump = new JumpTo(_ItemLists);

                            if (jump.JumpToIndex(segToolRob.To.Index))
                            {
                                segToolRob.To.ShowProgPointer = true;

                                if (segToolRob.To.HasTarget && segToolRob.To.MotionType == 0)
                                {
                                    segToolRob.To.LgTarget.SetConfiguration(ConfigurationStatus.Latest);
                                }
                            }
                            else
                            {
                                return 2;
                            }
                        }
                        else
                        {
                            // Both ends must be reachable before any stepping. The start is
                            // checked with FirstItem, so on the first item it gets a full
                            // configuration search when it has none, and it shows the program
                            // pointer.
                            if (!Reachable(segToolRob.To, false))
                            {
                                return 2;
                            }
                            if (!Reachable(segToolRob.Start, FirstItem))
                            {
                                return 2;
                            }

                            ItemListView movedByView = null;
                            ItemListView objectView  = null;

                            // Case 1: the tool robot's base frame is carried by another mechanical
                            // unit, so the partner item of that unit's task must move along with
                            // it.
                            if (segToolRob.To.SyncMoveData.SyncMoveOn && activeView.BaseFrameMoved && activeView.MovedByMechUnit != null) //if tool robot (or external axis) move tool robot base frame
                            {
                                // If the task owning that unit has no open view, only a warning is
                                // logged; the item is not stepped and the status stays 0.
                                movedByView = _ItemLists.GetMovedByItemView(activeView.MovedByMechUnit.ParentTaskName);

                                if (movedByView != null)
                                {
                                    // The partner is the item with the same sync identity; if it
                                    // is missing, the operation fails with 2.
                                    segObjRob.To = movedByView.GetPathItemBySyncIdentAndIdentNo(0, segToolRob.To.SyncMoveData);

                                    if (segObjRob.To == null)
                                    {
                                        return 2;
                                    }

                                    segObjRob.Start = movedByView.GetPriorMotionPathItemByIndex(segObjRob.To.Index, false, false, true);

                                    // Partner without a predecessor: it is only jumped to, and the
                                    // tool robot is not stepped for this item.
                                    if (segObjRob.Start == null)
                                    {
                                        if (!segObjRob.To.JumpTo(false))
                                        {
                                            return 2;
                                        }
                                    }
                                    else
                                    {
                                        if (!Reachable(segObjRob.To, false))
                                        {
                                            return 2;
                                        }
                                        if (!Reachable(segObjRob.Start, false))
                                        {
                                            return 2;
                                        }

                                        LgTask lgTaskObjRob = new LgTask(LgTask.GetRsTask(segObjRob.Start.PathProcedure));

                                        // The object robot jumps to its start first. On the first
                                        // item the tool robot then follows to its own start.
                                        if (segObjRob.Start.JumpTo(false))
                                        {
                                            if (FirstItem) //skip this step when called from object jog
                                            {
                                                FirstItem = false;
                                                //Jump first to segObjRob.Start and then to segToolRob.Start, to avoid conflicts with UI updating
                                                if (!segToolRob.Start.JumpTo(false))
                                                {
                                                    return 2;
                                                }
                                                // Shows the start poses and lets the UI process
                                                // pending events before stepping begins.
                                                GraphicControl.UpdateAll();
                                                Application.DoEvents();
                                                System.Threading.Thread.Sleep(_IncrWaitTime);
                                            }

                                            // Applies the mechanical unit activation the
                                            // destination item asks for before any step runs.
                                            segToolRob.To.SetMechanicalUnitActivationMode();

                                            // A circular tool move needs its via point, which is
                                            // fetched from the active view.
                                            if (segToolRob.To.MotionType == 2)
                                            {
                                                segToolRob.Circ = activeView.GetPriorMotionPathItemByIndex(segToolRob.To.Index, true, true, false);
                                            }

                                            // Both joint moves step both robots in joint space. An
                                            // object joint move with a linear or circular tool
                                            // move steps the tool through Cartesian poses. Any
                                            // other combination leaves iStatus at 0 without
                                            // stepping.
                                            if (segObjRob.To.MotionType == 0 && segToolRob.To.MotionType == 0)
                                            {
                                                iStatus = MultiRobJoint_Joint(lgTaskObjRob.Task, segObjRob, lgTaskToolRob.Task, segToolRob);
                                            }
                                            else if (segObjRob.To.MotionType == 0)
                                            {
                                                iStatus = await MultiRobJoint_CircLinMove(lgTaskObjRob.Task, segObjRob, lgTaskToolRob.Task, segToolRob);
                                            }
                                        }
                                        else
                                        {
                                            return 2;
                                        }
                                    }
                                }
                                else
                                {
                                    MainClass.OutputLog(LogMessageSeverity.Warning, "Task: " + activeView.MovedByMechUnit.ParentTaskName, "Is NOT open");
                                }
                            }
                            else if (segToolRob.To.SyncMoveData.SyncMoveOn && segToolRob.To.SyncMoveData.UfMechUnitName != string.Empty) //if world coordinates move object                        
                            {
                                // Case 2: the work object's user frame is moved by the named
                                // mechanical unit. Its view must be open; otherwise the error is
                                // logged and 2 is returned.
                                objectView = _ItemLists.GetObjectItemView(segToolRob.To.SyncMoveData.UfMechUnitName);

                                if (objectView == null)
                                {
                                    MainClass.OutputLog(LogMessageSeverity.Error, "MoveTo", ResManager.GetString("OUTPUT_PathThatMovesObjectNotOpen"));
                                    return 2;
                                }
                                else if (objectView.PathViewListIndex != activeView.PathViewListIndex)
                                {
                                    // The partner is stepped only when the object view differs
                                    // from the active view; when they are the same view, nothing
                                    // is moved for this item and the status stays 0.
                                    objectViewPathViewListIndex = objectView.PathViewListIndex;

                                    segObjRob.To = objectView.GetPathItemBySyncIdentAndIdentNo(0, segToolRob.To.SyncMoveData);

                                    if (segObjRob.To == null)
                                    {
                                        return 2;
                                    }
                                    segObjRob.Start = objectView.GetPriorMotionPathItemByIndex(segObjRob.To.Index, false, false, true);

                                    if (segObjRob.Start == null)
                                    {
                                        // Logs the bare key, then just jumps the partner to its
                                        // destination.
                                        MainClass.OutputLog("objItemNotFound");

                                        if (!segObjRob.To.JumpTo(false))
                                        {
                                            return 2;
                                        }
                                    }
                                    else
                                    {
                                        if (!Reachable(segObjRob.To, false))
                                        {
                                            return 2;
                                        }
                                        if (!Reachable(segObjRob.Start, false))
                                        {
                                            return 2;
                                        }

                                        LgTask lgTaskObjRob = new LgTask(LgTask.GetRsTask(segObjRob.Start.PathProcedure));

                                        // Same order as case 1: object start first, then the tool
                                        // start on the first item only.
                                        if (segObjRob.Start.JumpTo(false))
                                        {
                                            if (FirstItem) //skip this step when called from object jog
                                            {
                                                FirstItem = false;
                                                if (!segToolRob.Start.JumpTo(false))
                                                {
                                                    return 2;
                                                }
                                                GraphicControl.UpdateAll();
                                                Application.DoEvents();
                                                System.Threading.Thread.Sleep(_IncrWaitTime);
                                            }

                                            segToolRob.To.SetMechanicalUnitActivationMode();

                                            if (segToolRob.To.MotionType == 2)
                                            {
                                                segToolRob.Circ = activeView.GetPriorMotionPathItemByIndex(segToolRob.To.Index, true, true, false);
                                            }

                                            // Here the object's motion type picks the method.
                                            // Linear and circular object moves both use the
                                            // two-Cartesian stepper, and a circular one needs its
                                            // via point from the object view; without it the
                                            // status is 2.
                                            if (segObjRob.To.MotionType == 0 && segToolRob.To.MotionType == 0)
                                            {
                                                iStatus = MultiRobJoint_Joint(lgTaskObjRob.Task, segObjRob, lgTaskToolRob.Task, segToolRob);
                                            }
                                            else if (segObjRob.To.MotionType == 0)
                                            {
                                                iStatus = await MultiRobJoint_CircLinMove(lgTaskObjRob.Task, segObjRob, lgTaskToolRob.Task, segToolRob);
                                            }
                                            else if (segObjRob.To.MotionType == 1)
                                            {
                                                iStatus = await MultiRobCircLin_CircLinMove(lgTaskObjRob.Task, segObjRob, lgTaskToolRob.Task, segToolRob);
                                            }
                                            else if (segObjRob.To.MotionType == 2)
                                            {
                                                segObjRob.Circ = objectView.GetPriorMotionPathItemByIndex(segObjRob.To.Index, true, true, false);
                                                if (segObjRob.Circ != null)
                                                {
                                                    iStatus = await MultiRobCircLin_CircLinMove(lgTaskObjRob.Task, segObjRob, lgTaskToolRob.Task, segToolRob);
                                                }
                                                else
                                                {
                                                    iStatus = 2;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            return 2;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Case 3: the tool robot moves alone. The JumpTo helper created
                                // here is also handed to the stepping method.
                                JumpTo jump = new JumpTo(_ItemLists);

                                // The start is jumped to for the first item, and also for every
                                // item whose user frame belongs to a mechanical unit, even after
                                // the first.
                                if (FirstItem || segToolRob.To.SyncMoveData.UfMechUnitName != string.Empty) //skip this step when called from object jog
                                {
                                    FirstItem = false;
                                    if (!jump.JumpToIndex(segToolRob.Start.Index, true, false, false))
                                    {
                                        return 2;
                                    }
                                    GraphicControl.UpdateAll();
                                    System.Windows.Forms.Application.DoEvents();
                                    System.Threading.Thread.Sleep(_IncrWaitTime);
                                }

                                segToolRob.To.SetMechanicalUnitActivationMode();

                                // Joint moves step in joint space; linear and circular moves step
                                // through Cartesian poses. A circular move without a via item
                                // yields 2.
                                if (segToolRob.To.MotionType == 0)
                                {
                                    iStatus = SingleRobJointMove(lgTaskToolRob.Task, segToolRob, jump);
                                }
                                else if (segToolRob.To.MotionType == 1)
                                {
                                    iStatus = await SingleRobCircLinMove(lgTaskToolRob.Task, segToolRob, jump);
                                }
                                else if (segToolRob.To.MotionType == 2)
                                {
                                    segToolRob.Circ = activeView.GetPriorMotionPathItemByIndex(index, true, true, false);
                                    if (segToolRob.Circ != null)
                                    {
                                        iStatus = await SingleRobCircLinMove(lgTaskToolRob.Task, segToolRob, jump);
                                    }
                                    else
                                    {
                                        iStatus = 2;
                                    }
                                }
                            }
                            //
                            // Handle Link-robot...
                            //
                            if (segToolRob.To.SyncMoveData.SyncMoveOn && segToolRob.To.SyncMoveData.SyncIdentName != string.Empty)
                            {
                                // Link robots: after the move, every other open view except the
                                // active one and the views already moved above jumps its item with
                                // the same sync identity. All synchronized robots then show that
                                // sync point. The result of each jump does not affect the status.
                                for (int i = 0; i < _ItemLists.List.Count; i++)
                                {
                                    ItemListView view = _ItemLists.List[i];
                                    int viewIndex     = view.PathViewListIndex;

                                    if (view.HasOpenNodes && !_ItemLists.IsActiveView(viewIndex) && view != movedByView && view != objectView)
                                    {
                                        ppUserControls.PathItem item = view.GetPathItemBySyncIdentAndIdentNo(0, segToolRob.To.SyncMoveData);
                                        if (item != null)
                                        {
                                            item.JumpTo(false);
                                        }
                                    }
                                }
                            }
                            if (iStatus == 0)
                            {
                                //
                                // Test for presence of warning messages...
                                //
                                if (segToolRob.To.MotionType == 1 || segToolRob.To.MotionType == 2)
                                {
                                    // ShowConfigurationWarning receives the start item's joint
                                    // values; when it returns true, its message is logged as a
                                    // warning for the task, and the status stays 0.
                                    String showMsg = "";

                                    if (segToolRob.To.ShowConfigurationWarning(segToolRob.Start.JointValues, out showMsg))
                                    {
                                        MainClass.OutputLog(LogMessageSeverity.Warning, lgTaskToolRob.Task.Name + " ", showMsg);
                                    }
                                }
                            }
                            movedByView = null;
                            objectView  = null;
                        }
                        // if operation stopped...
                        if (iStatus != 0)
                        {
                            // Any non-zero status from this item, including 1 from a stepping
                            // method, clears every program pointer and ends the loop with that
                            // status.
                            _ItemLists.ClearProgPointerAll();
                            break;
                        }
                        else
                        {
                            // Redraws after each moved item. Between items the pause is
                            // JumpToWaitTime; after the last item, or at speed 4, it is the
                            // increment wait.
                            GraphicControl.UpdateAll();
                            Application.DoEvents();

                            if (index < endIndex && _MoveToSpeed != 4)
                            {
                                System.Threading.Thread.Sleep(AppSettings.Global.JumpToWaitTime);
                            }
                            else
                            {
                                System.Threading.Thread.Sleep(_IncrWaitTime);
                            }
                        }
                    }
                }
            }
            catch { iStatus = 3; }

            // An exception anywhere in the loop, including inside an awaited stepping method,
            // turns into status 3 in the catch above.
            return iStatus;
        }
        #region ------------- Single Move ---------------------------
        /// <summary>
        /// Steps the object robot and the tool robot together in joint space. Returns 0 when the
        /// last step is reached, 1 on stop, and 2 on invalid data, a failed jump or an exception.
        /// </summary>
        private int MultiRobJoint_Joint(RsTask TaskObjRob, PathSegment SegObjRobot, RsTask TaskToolRob, PathSegment SegToolRob)
        {
            int  iUpdateGraphicsCount = 0;

            try
            {
                LgTask lgTaskObjRob          = new LgTask(TaskObjRob);

                JointMove objJointMove       = new JointMove(SegObjRobot, _MaxDistOri, false, _MaxJointIncrements);
                if (!objJointMove.DataValid) { return 2; }

                // The tool's JointMove is built from the object segment as well as its own, unlike
                // the object's, which takes only its own segment.
                JointMove toolJointMove = new JointMove(SegObjRobot, SegToolRob, _MaxDistOri, _MaxJointIncrements);
                if (!toolJointMove.DataValid) { return 2; }

                // Both counts are raised to the larger one so the two robots start and finish on
                // the same loop index; for example, 12 object steps and 20 tool steps become 20
                // each.
                if (objJointMove.Count < toolJointMove.Count) { objJointMove.Count = toolJointMove.Count; }
                else if (toolJointMove.Count < objJointMove.Count) { toolJointMove.Count = objJointMove.Count; }

                for (int i = 0; i < objJointMove.Count; i++)
                {
                    // Each step places the object robot before the tool robot; a failed jump of
                    // either ends the move with 2.
                    if (!objJointMove.JumpToIndex(i)) { return 2; }

                    if (toolJointMove.JumpToIndex(i))
                    {
                        // Last step: both program pointers are shown, and each destination that
                        // has a target stores the reached joint values and configuration through
                        // SelectConfiguration.
                        if (i == toolJointMove.Count - 1)
                        {
                            SegObjRobot.To.ShowProgPointer = true;
                            SegToolRob.To.ShowProgPointer  = true;

                            if (SegObjRobot.To.HasTarget)
                            {
                                ConfigurationData cfObjRob = TaskObjRob.Mechanism.GetConfiguration();
                                SegObjRobot.To.JointValues = TaskObjRob.Mechanism.GetJointValues();
                                new SelectConfiguration(SegObjRobot.To, cfObjRob, true);
                            }
                            if (SegToolRob.To.HasTarget)
                            {
                                ConfigurationData cfToolRob = TaskToolRob.Mechanism.GetConfiguration();
                                SegToolRob.To.JointValues = TaskToolRob.Mechanism.GetJointValues();
                                new SelectConfiguration(SegToolRob.To, cfToolRob, true);
                            }
                        }
                        else
                        {
                            // The stop flag is checked only on intermediate steps, so a last step
                            // that has been reached always finishes.
                            if (AppSettings.StopOperation) { return 1; }
                            // Redraws begin at the second step and follow _UpdateGraphicLimit; at
                            // speed 4 no intermediate redraw or wait happens here.
                            if (i > 0 && _MoveToSpeed != 4)
                            {
                                iUpdateGraphicsCount++;
                                if (iUpdateGraphicsCount > _UpdateGraphicLimit)
                                {
                                    iUpdateGraphicsCount = 0;
                                    GraphicControl.UpdateAll();
                                    System.Threading.Thread.Sleep(_IncrWaitTime);
                                    System.Windows.Forms.Application.DoEvents();
                                }
                            }
                        }
                    }
                    else
                    {
                        return 2;
                    }
                }
            }
            catch { return 2; }

            return 0;
        }
        /// <summary>
        /// Steps the object robot in joint space and the tool robot through Cartesian poses of a
        /// linear or circular segment. It has no catch of its own, so exceptions reach
        /// PerformOperation and become 3.
        /// </summary>
        private async Task<int> MultiRobJoint_CircLinMove(RsTask TaskObjRob, PathSegment SegObjRobot, RsTask TaskToolRob, PathSegment SegToolRob)
        {
            LgTask lgTaskObjRob            = new LgTask(TaskObjRob);

            JointMove objJointMove         = new JointMove(SegObjRobot, _MaxDistOri, false, _MaxJointIncrements);
            if (!objJointMove.DataValid) { return 2; }
            LinCircMove toolLinCircMove    = new LinCircMove(SegToolRob, _MaxDistPos, _MaxDistOri, _MaxLinIncrements, _MaxJointIncrements);
            if (!toolLinCircMove.ValidSegment) { return 2; }
            // Aligns the counts. A smaller joint count is raised to IpmCount; otherwise IpmCount
            // takes the joint count, which also happens when the two are already equal.
            if (objJointMove.Count < toolLinCircMove.IpmCount) { objJointMove.Count                 = toolLinCircMove.IpmCount; }
            else { toolLinCircMove.IpmCount = objJointMove.Count; }

            int iUpdateGraphicsCount       = 0;

            bool singularityWarningGiven   = false;

            for (int i = 0; i < objJointMove.Count; i++)
            {
                if (!objJointMove.JumpToIndex(i)) { return 2; }

                // The tool's Cartesian step is awaited after the object's joint step, with true as
                // the second argument.
                if (await toolLinCircMove.MoveToIndex(i, true))
                {
                    double[] jvToolRob = TaskToolRob.Mechanism.GetJointValues();
                    // Axis 5 is index 4 of the joint values. When its magnitude falls below the
                    // configured limit, one warning is logged per segment; later steps near the
                    // singularity stay silent.
                    if ((Math.Abs(jvToolRob[4]) < AppSettings.Global.MoveToSettings.LimitSingularityCheck_Axis5) && !singularityWarningGiven)
                    {
                        singularityWarningGiven = true;
                        MainClass.OutputLog(LogMessageSeverity.Warning, "" + TaskToolRob.Name + " : " + SegToolRob.To.ItemNameWithID, " " + ResManager.GetString("OUTPUT_Axis5CloseToSingulariityDuringMove"));
                    }

                    // When the tool passes the via point, that point's joint values and
                    // configuration are stored and its pointer is shown.
                    if (toolLinCircMove.AtCircPoint)
                    {
                        ConfigurationData dataCircRob = TaskToolRob.Mechanism.GetConfiguration();
                        SegToolRob.Circ.JointValues   = TaskToolRob.Mechanism.GetJointValues();
                        new SelectConfiguration(SegToolRob.Circ, dataCircRob, true);
                        SegToolRob.Circ.ShowProgPointer = true;
                    }
                    // Here the stop check comes before the last-step handling, so a stop can end
                    // even the final step before the destinations are updated.
                    if (AppSettings.StopOperation) { return 1; }
                    // The last index uses IpmCount, which equals the joint count after the
                    // alignment above.
                    if (i == toolLinCircMove.IpmCount - 1)
                    {
                        SegObjRobot.To.ShowProgPointer = true;
                        SegToolRob.To.ShowProgPointer  = true;

                        if (SegObjRobot.To.HasTarget)
                        {
                            ConfigurationData cfObjRob = TaskObjRob.Mechanism.GetConfiguration();
                            SegObjRobot.To.JointValues = TaskObjRob.Mechanism.GetJointValues();
                            new SelectConfiguration(SegObjRobot.To, cfObjRob, true);
                        }
                        if (SegToolRob.To.HasTarget)
                        {
                            ConfigurationData cfToolRob = TaskToolRob.Mechanism.GetConfiguration();
                            SegToolRob.To.JointValues   = TaskToolRob.Mechanism.GetJointValues();
                            new SelectConfiguration(SegToolRob.To, cfToolRob, true);
                        }
                    }
                    else if (i > 0 && _MoveToSpeed != 4)
                    {
                        iUpdateGraphicsCount++;
                        if (iUpdateGraphicsCount > _UpdateGraphicLimit)
                        {
                            iUpdateGraphicsCount = 0;
                            GraphicControl.UpdateAll();
                            System.Threading.Thread.Sleep(_IncrWaitTime);
                            System.Windows.Forms.Application.DoEvents();
                        }
                    }
                }
                else
                {
                    return 2;
                }
            }

            return 0;
        }
        /// <summary>
        /// Steps both robots through Cartesian poses when the object move is linear or circular.
        /// Returns 2 if either segment is invalid or any step fails, 1 on stop, and 0 after the
        /// last step.
        /// </summary>
        private async Task<int> MultiRobCircLin_CircLinMove(RsTask TaskObjRob, PathSegment SegObjRobot, RsTask TaskToolRob, PathSegment SegToolRob)
        {

            LinCircMove objRobLinCircMove          = new LinCircMove(SegObjRobot, _MaxDistPos, _MaxDistOri, _MaxLinIncrements, _MaxJointIncrements);
            LinCircMove toolRobLinCircMove         = new LinCircMove(SegToolRob, _MaxDistPos, _MaxDistOri, _MaxLinIncrements, _MaxJointIncrements);

            // Counts are aligned before validity is checked; with either segment invalid, the
            // method returns 2 without moving anything.
            if (objRobLinCircMove.IpmCount < toolRobLinCircMove.IpmCount) { objRobLinCircMove.IpmCount = toolRobLinCircMove.IpmCount; }
            else { toolRobLinCircMove.IpmCount = objRobLinCircMove.IpmCount; }

            if (objRobLinCircMove.ValidSegment && toolRobLinCircMove.ValidSegment)
            {
                bool singularityWarningGiven       = false;
                int iUpdateGraphicsCount           = 0;

                for (int i = 0; i < objRobLinCircMove.IpmCount; i++)
                {
                    // The object robot is stepped with false and the tool robot with true as the
                    // second MoveToIndex argument, object first.
                    if (await objRobLinCircMove.MoveToIndex(i, false))
                    {
                        if (await toolRobLinCircMove.MoveToIndex(i, true))
                        {
                            double[] jvToolRob = TaskToolRob.Mechanism.GetJointValues();
                            if (Math.Abs(jvToolRob[4]) < AppSettings.Global.MoveToSettings.LimitSingularityCheck_Axis5 && !singularityWarningGiven)
                            {
                                singularityWarningGiven = true;
                                MainClass.OutputLog(LogMessageSeverity.Warning, "" + TaskToolRob.Name + " : " + SegToolRob.To.ItemNameWithID, " " + ResManager.GetString("OUTPUT_Axis5CloseToSingulariityDuringMove"));
                            }

                            // Each robot that reaches its own via point stores that point's joint
                            // values and configuration independently.
                            if (objRobLinCircMove.AtCircPoint)
                            {
                                ConfigurationData dataCircRob = TaskObjRob.Mechanism.GetConfiguration();
                                SegObjRobot.Circ.JointValues  = TaskObjRob.Mechanism.GetJointValues();
                                new SelectConfiguration(SegObjRobot.Circ, dataCircRob, true);
                                SegObjRobot.Circ.ShowProgPointer = true;
                            }
                            if (toolRobLinCircMove.AtCircPoint)
                            {
                                ConfigurationData dataCircRob  = TaskToolRob.Mechanism.GetConfiguration();
                                SegToolRob.Circ.JointValues    = TaskToolRob.Mechanism.GetJointValues();
                                new SelectConfiguration(SegToolRob.Circ, dataCircRob, true);
                                SegToolRob.Circ.ShowProgPointer = true;
                            }

                            if (AppSettings.StopOperation) { return 1; }
                            // The last step stores both destinations without the HasTarget check
                            // used by the joint variants.
                            if (i == objRobLinCircMove.IpmCount - 1)
                            {
                                ConfigurationData dataRob = TaskObjRob.Mechanism.GetConfiguration();
                                SegObjRobot.To.JointValues = TaskObjRob.Mechanism.GetJointValues();
                                new SelectConfiguration(SegObjRobot.To, dataRob, true);
                                SegObjRobot.To.ShowProgPointer = true;

                                dataRob = TaskToolRob.Mechanism.GetConfiguration();
                                SegToolRob.To.JointValues   = TaskToolRob.Mechanism.GetJointValues();
                                new SelectConfiguration(SegToolRob.To, dataRob, true);
                                SegToolRob.To.ShowProgPointer = true;
                            }
                            else if (i > 0 && _MoveToSpeed != 4)
                            {
                                iUpdateGraphicsCount++;
                                if (iUpdateGraphicsCount > _UpdateGraphicLimit)
                                {
                                    iUpdateGraphicsCount = 0;
                                    GraphicControl.UpdateAll();
                                    System.Threading.Thread.Sleep(_IncrWaitTime);
                                    System.Windows.Forms.Application.DoEvents();
                                }
                            }
                        }
                        else
                        {
                            return 2;
                        }
                    }
                    else { return 2; }
                }
                return 0;
            }
            return 2;
        }
        /// <summary>
        /// Steps a single robot in joint space from the segment start to its destination. Returns
        /// 0, 1 on stop, or 2.
        /// </summary>
        private int SingleRobJointMove(RsTask Task, PathSegment SegToolRob, JumpTo JumpToObject)
        {
            int  iUpdateGraphicsCount  = 0;

            LgTask lgTaskToolRob       = new LgTask(Task);

            JointMove jointMove        = new JointMove(SegToolRob, _MaxDistOri, false, _MaxJointIncrements);
            // The helper's jump to the destination index comes after the JointMove is built and
            // before its validity is checked, so it runs even when the method returns 2.
            JumpToObject.JumpToIndex(SegToolRob.To.Index, false, false, true);

            if (!jointMove.DataValid) { return 2; }

            for (int i = 0; i < jointMove.Count; i++)
            {
                // A failed jump at any step ends the move with 2; the last step stores
                // configuration only if the destination has a target.
                if (jointMove.JumpToIndex(i))
                {
                    if (i == jointMove.Count - 1)
                    {
                        SegToolRob.To.ShowProgPointer = true;

                        if (SegToolRob.To.HasTarget)
                        {
                            ConfigurationData cfToolRob  = Task.Mechanism.GetConfiguration();
                            SegToolRob.To.JointValues    = Task.Mechanism.GetJointValues();
                            new SelectConfiguration(SegToolRob.To, cfToolRob, true);
                        }
                    }
                    else
                    {
                        if (AppSettings.StopOperation) { return 1; }
                        if (i > 0 && _MoveToSpeed != 4)
                        {
                            iUpdateGraphicsCount++;
                            if (iUpdateGraphicsCount > _UpdateGraphicLimit)
                            {
                                iUpdateGraphicsCount = 0;
                                GraphicControl.UpdateAll();
                                System.Threading.Thread.Sleep(_IncrWaitTime);
                                System.Windows.Forms.Application.DoEvents();
                            }
                        }
                    }
                }
                else { return 2; }
            }
            return 0;
        }
        /// <summary>
        /// Steps a single robot through the Cartesian poses of a linear or circular segment,
        /// storing the via point and destination configurations as they are reached.
        /// </summary>
        private async Task<int> SingleRobCircLinMove(RsTask Task, PathSegment SegToolRob, JumpTo JumpToObject)
        {
            LinCircMove toolRobLinCircMove = new LinCircMove(SegToolRob, _MaxDistPos, _MaxDistOri, _MaxLinIncrements, _MaxJointIncrements);
            // As in the joint variant, the destination jump runs after the interpolator is built
            // and before ValidSegment is checked.
            JumpToObject.JumpToIndex(SegToolRob.To.Index, false, false, true);

            if (toolRobLinCircMove.ValidSegment)
            {
                bool singularityWarningGiven = false;
                int iUpdateGraphicsCount     = 0;

                for (int i = 0; i < toolRobLinCircMove.IpmCount; i++)
                {
                    // The second argument is true when the user frame belongs to a mechanical unit
                    // or the tool robot's base frame is moved.
                    if (await toolRobLinCircMove.MoveToIndex(i, SegToolRob.To.SyncMoveData.UfMechUnitName != string.Empty || _ToolRobotBaseFrameMoved))
                    {
                        double[] jvToolRob = Task.Mechanism.GetJointValues();
                        if (Math.Abs(jvToolRob[4]) < AppSettings.Global.MoveToSettings.LimitSingularityCheck_Axis5 && !singularityWarningGiven)
                        {
                            singularityWarningGiven = true;
                            MainClass.OutputLog(LogMessageSeverity.Warning, "" + Task.Name + " : " + SegToolRob.To.ItemNameWithID, " " + ResManager.GetString("OUTPUT_Axis5CloseToSingulariityDuringMove"));
                        }
                        if (toolRobLinCircMove.AtCircPoint)
                        {
                            ConfigurationData dataCircRob = Task.Mechanism.GetConfiguration();
                            SegToolRob.Circ.JointValues   = Task.Mechanism.GetJointValues();
                            new SelectConfiguration(SegToolRob.Circ, dataCircRob, true);
                            SegToolRob.Circ.ShowProgPointer = true;
                        }

                        // Unlike MultiRobJoint_CircLinMove, the stop check here sits only in the
                        // intermediate branch, so a reached last step always stores the
                        // destination.
                        if (i == toolRobLinCircMove.IpmCount - 1)
                        {
                            SegToolRob.To.ShowProgPointer = true;

                            ConfigurationData dataRob  = Task.Mechanism.GetConfiguration();
                            SegToolRob.To.JointValues  = Task.Mechanism.GetJointValues();
                            new SelectConfiguration(SegToolRob.To, dataRob, true);
                        }
                        else
                        {
                            if (AppSettings.StopOperation) { return 1; }
                            if (i > 0 && _MoveToSpeed != 4)
                            {
                                iUpdateGraphicsCount++;
                                if (iUpdateGraphicsCount > _UpdateGraphicLimit)
                                {
                                    iUpdateGraphicsCount = 0;
                                    GraphicControl.UpdateAll();
                                    System.Threading.Thread.Sleep(_IncrWaitTime);
                                    System.Windows.Forms.Application.DoEvents();
                                }
                            }
                        }
                    }
                    else { return 2; }
                }
                return 0;
            }
            return 2;
        }

        /// <summary>
        /// Decides whether an item can be reached before it is stepped to, and may move the object
        /// or jump the robot along the way. FirstItem asks for a full configuration search and for
        /// the program pointer.
        /// </summary>
        private bool Reachable(PathItem Item, bool FirstItem)
        {
            // Items at or below Empty in ConfigurationStatus have no stored configuration and need
            // a reachability search.
            if (Item.ConfigurationStatus <= ConfigurationStatus.Empty)
            {
                // If a unit moves the user frame or the active view's base frame, the object is
                // first placed for this item; a failed placement means unreachable.
                if (Item.SyncMoveData.UfMechUnitName != string.Empty || _ItemLists.ActiveView.MovedByMechUnit != null)
                {
                    JumpTo jump = new JumpTo(_ItemLists);
                    if (!jump.MoveObject(Item.Index))
                    {
                        return false;
                    }
                }
                // First items and joint moves need a configuration solution, and the result is
                // whether SelectConfiguration found any. Other moves only need CanReach.
                if (FirstItem || Item.MotionType == 0)
                {
                    SelectConfiguration objCheckReach = new SelectConfiguration(Item, true, true);
                    return objCheckReach.HasSolutions;
                }
                else
                {
                    if (Item.CanReach())
                    {
                        return true;
                    }
                    else
                    {
                        SelectConfiguration objCheckReach = new SelectConfiguration(Item, true, true);
                        return false;
                    }
                }
            }
            else
            {
                bool success = true;

                // A configured item whose stored joint values are not six long is jumped to here,
                // through the helper when its user frame belongs to a unit.
                if (Item.JointValues.Length != 6) // not yet checked
                {
                    if (Item.SyncMoveData.UfMechUnitName != string.Empty)
                    {
                        JumpTo jump = new JumpTo(_ItemLists);
                        success     = jump.JumpToIndex(Item.Index);
                    }
                    else
                    {
                        success = Item.JumpTo(false);
                    }
                }
                // The first item shows the program pointer even when that jump failed; the failure
                // still comes back as false.
                if (FirstItem)
                {
                    Item.ShowProgPointer = true;
                }
                return success;
            }
        }

        /// <summary>
        /// convert a station path instructions to a list of motions from point to point
        /// </summary>
        private void Path2SegmentList(RsPathProcedure pp, double max_dist_pos, double max_dist_ori, ref CMM_SegmentList seglist) 
        {
            // Clears the list first, so after a call it holds only this procedure's segments.
            seglist.Clear();
            // The procedure's parent is cast to RsTask; any other parent makes the cast throw.
            RsTask               task   = (RsTask)pp.Parent;

            RsTarget             target = null;

            LgTask lgTask = new LgTask(task);

            // loop thru instructions and add segments
            foreach (RsInstruction instr in pp.Instructions)
            {
                QualeLia.AdditionalTools.CKT_IPOMatrix ipom = null;

                // Only instructions whose TypeDisplayName is RsMoveInstruction count; all others
                // are passed over.
                if (instr.TypeDisplayName.CompareTo("RsMoveInstruction") == 0)
                {
                    // find target items
                    RsTarget[] ptsto  = null;
                    RsTarget[] ptscir = null;
                    // ToPoint and CirPoint arguments hold robtarget names, which are resolved to
                    // station targets; below only the first match of each is used.
                    foreach (RsInstructionArgument arg in instr.InstructionArguments)
                    {
                        if (arg.Name.CompareTo("ToPoint") == 0)
                            ptsto = task.FindTargetsByRobTarget(lgTask.FindRsRobTargetByName(arg.Value));
                        else
                        if (arg.Name.CompareTo("CirPoint") == 0)
                            ptscir = task.FindTargetsByRobTarget(lgTask.FindRsRobTargetByName(arg.Value));
                    }
                    // A move instruction without a resolvable ToPoint, or with no matching target,
                    // aborts the conversion with an exception.
                    if (ptsto == null)
                        throw new System.ApplicationException(this._name + "Can't find 'ToPoint': " + instr.Name);

                    if (ptsto.Length < 1)
                        throw new System.ApplicationException(this._name + "FindTargetsByRobTarget.Length<1 : " + instr.Name);

                    // The first move only fixes the start. Each later move adds one segment from
                    // the previous target, so three moves give two segments and a single move
                    // gives none.
                    if (target == null) // first setup, no segment
                    {
                        target = ptsto[0];
                    }
                    else
                    {
                        // create segment
                        // if circ move then add additional info
                        if (instr.Name.CompareTo("MoveC") == 0)
                        {
                            if (ptscir == null)
                                throw new System.ApplicationException(this._name + "Can't find 'CirPoint': " + instr.Name);

                            if (ptscir.Length < 1)
                                throw new System.ApplicationException(this._name + "FindTargetsByRobTarget.Length<1: " + instr.Name);

                            // MoveC builds a segment through the start, via and end global
                            // matrices with the given position and orientation limits.
                            ipom = new QualeLia.AdditionalTools.CKT_IPOMatrix(target.Transform.GlobalMatrix
                                            , ptscir[0].Transform.GlobalMatrix, ptsto[0].Transform.GlobalMatrix
                                            , max_dist_pos, max_dist_ori);
                            string st = "C: " + target.Name + " " + ptscir[0].Name + " " + ptsto[0].Name + ": "; 
                        }
                        else
                        if (instr.Name.CompareTo("MoveL") == 0 || instr.Name.CompareTo("MoveJ") == 0)
                        {
                            // MoveL and MoveJ both become a straight segment between the two
                            // global matrices.
                            ipom = new QualeLia.AdditionalTools.CKT_IPOMatrix(target.Transform.GlobalMatrix,
                                            ptsto[0].Transform.GlobalMatrix, max_dist_pos, max_dist_ori);
                            string st = "L: " + target.Name + " " + ptsto[0].Name + ": ";
                        }

                        // A move instruction with any other name leaves ipom null and throws.
                        if (ipom == null)
                            throw new System.ApplicationException(this._name + "Strange: m_ipom == null");

                        // add segment
                        seglist.Add(ipom);

                        // save last target
                        target = ptsto[0];
                    }
                }
            }

            // check for any data
            if (seglist.Count <= 0)
                throw new System.ApplicationException(this._name + "A path must have a least 2 motion instructions !");
        }

        // Custom collection class for storing points
        private class CMM_SegmentList : System.Collections.ReadOnlyCollectionBase
        {
            /// <summary>
            /// Typed read-only collection of interpolation matrices. Add and Clear are internal, so
            /// only code in this assembly can change its contents.
            /// </summary>
            internal CMM_SegmentList() { this.InnerList.Clear(); }
            /// <summary>
            /// Casts each stored entry back to CKT_IPOMatrix; an index outside the list throws, as
            /// the underlying ArrayList does.
            /// </summary>
            public QualeLia.AdditionalTools.CKT_IPOMatrix this[int index] {
                get { return ((QualeLia.AdditionalTools.CKT_IPOMatrix)(this.InnerList[index])); }
            }
            internal void Add(QualeLia.AdditionalTools.CKT_IPOMatrix obj)   { this.InnerList.Add(obj); }
            internal void Clear() { this.InnerList.Clear(); }
        }
        #endregion
    }
}
