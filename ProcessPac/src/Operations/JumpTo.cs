/*
 * Drives the station to path items of the active path view and keeps synchronized robots with
 * them. For each item it first moves the matching item in the MovedByMechUnit's task, then the
 * robot in the view of the item's user frame unit, then the item itself, and finally matching
 * items in other open views found by sync ident. PerformOperation steps through the selected range
 * with a delay and can be stopped. JumpToIndex moves one item and only logs side failures, and
 * MoveObject moves an item together with its object robot. ErrorMessage, ItemIndex and
 * MoveCompleteForAllRobots carry the outcome of the last operation back to the caller.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;

using ProcessPac.PathViews;
using ProcessPac.ppUserControls;
using ProcessPac.ObjectLogic;
using ProcessPac.ppSupport;

namespace ProcessPac.Operations
{
    public class JumpTo
    {
        /// <summary>
        /// Describes the last failure. PerformOperation and MoveObject overwrite or append to it,
        /// and nothing here clears it, so it is meaningful only after a failing result.
        /// </summary>
        public string ErrorMessage = string.Empty;

        /// <summary>
        /// Result of the last item moved by PerformOperation; reset to false at the start of each
        /// run.
        /// </summary>
        public bool MoveCompleteForAllRobots;
        /// <summary>
        /// Index PerformOperation is working on; after an early return it points at the item where
        /// the run stopped.
        /// </summary>
        public int ItemIndex;

        #region Private

        private PathItemLists _ItemLists;
        private const double cAXIS_NOT_USED = 9e9;

        #endregion

        #region Constructor

        public JumpTo(PathItemLists ItemLists)
        {
            _ItemLists = ItemLists;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Invokes the jump operation on each PathView step
        /// </summary>
        /// <param name="JumpToSpeed">0=Slow, 1=Normal, 3=Fast, 4=Real fast, otherwise the jump wait time</param>
        public int PerformOperation(int JumpToSpeed, bool AllowStopOperation)
        {
            return PerformOperation(JumpToSpeed, AllowStopOperation, true);
        }
        /// <summary>
        /// Returns 0 when the selected range was handled, 1 when AppSettings.StopOperation is set
        /// and stopping is allowed, 2 when a move failed with ErrorMessage filled, and 3 when an
        /// exception was caught and logged. JumpToSpeed scales the global wait time between items:
        /// with a wait time of 100, speed 0 waits 1000 ms, 1 waits 500, 3 waits 50, 4 waits 1, and
        /// any other value waits 100.
        /// </summary>
        public int PerformOperation(int JumpToSpeed, bool AllowStopOperation, bool updateController)
        {
            int rc=0;

            try
            {
                int TimeDelay = AppSettings.Global.JumpToWaitTime;

                // Slow = 10 times the Jump wait time
                if (JumpToSpeed == 0)
                {
                    TimeDelay = 10 * AppSettings.Global.JumpToWaitTime;
                }

                // Normal = 5 times the jump wait time
                else if (JumpToSpeed == 1)
                {
                    TimeDelay = 5 * AppSettings.Global.JumpToWaitTime;
                }

                // Fast = half the jump wait time
                else if (JumpToSpeed == 3)
                {
                    TimeDelay = AppSettings.Global.JumpToWaitTime / 2;
                }

                // Real fast = 1 msec = 0.001 sec
                else if (JumpToSpeed == 4)
                {
                    TimeDelay = 1;
                }

                // Every index between these bounds is visited, but only items that are Selected or
                // Marked are moved.
                int SelectedIndexMin = _ItemLists.ActiveView.SelectedIndexMin;
                int SelectedIndexMax = _ItemLists.ActiveView.SelectedIndexMax;

                MoveCompleteForAllRobots = false;

                for (int Index = SelectedIndexMin; Index <= SelectedIndexMax; Index++)
                {
                    ItemIndex = Index;
                    int MoveObjRobViewIndex = -1;
                    // Items are taken from the view's item panel controls by position, so Index
                    // follows the control order.
                    PathItem Item = (PathItem)_ItemLists.ActiveView.pnItemList.Controls[Index];

                    // The item type is masked with Target and JointTarget; items of other types
                    // are passed over.
                    if ((Item.ItemType & (int)(PathItem.eType.Target | PathItem.eType.JointTarget)) != (int)PathItem.eType.Any)
                    {
                        if (Item.Selected | Item.Marked)
                        {
                            // Moves the robot that moves the object (sync)
                            string MovedByTaskName = string.Empty;
                            // For a synchronized item in a view with a MovedByMechUnit, the
                            // matching item in that unit's task is moved first. Its result is not
                            // checked, and its task name is remembered so the sync loop below
                            // leaves it alone.
                            if (_ItemLists.ActiveView.MovedByMechUnit != null && Item.SyncMoveData.SyncIdentName != string.Empty)
                            {
                                ItemListView PnListView = _ItemLists.GetMovedByItemView(_ItemLists.ActiveView.MovedByMechUnit.ParentTaskName);
                                if (PnListView != null)
                                {
                                    PathItem MovedByItem = PnListView.GetPathItemBySyncIdentAndIdentNo(0, Item.SyncMoveData);
                                    if (MovedByItem != null)
                                    {
                                        MovedByTaskName = PnListView.TaskName;
                                        MovedByItem.JumpTo(false, updateController);
                                    }
                                }
                                else
                                    MainClass.OutputLog(LogMessageSeverity.Warning, "Task: " + _ItemLists.ActiveView.MovedByMechUnit.ParentTaskName, "Is NOT open");
                            }

                            // Moves the object
                            if (Item.SyncMoveData.UfMechUnitName != string.Empty)
                            {
                                // The object robot is moved only when its view is not the active
                                // one, and its view index is remembered so the sync loop skips it.
                                // If no matching item is found this step is skipped. A failed
                                // jump, or that view not being open, ends the run with 2.
                                ItemListView UfPathItemListView = _ItemLists.GetObjectItemView(Item.SyncMoveData.UfMechUnitName);
                                if (UfPathItemListView != null)
                                {
                                    if (!_ItemLists.IsActiveView(UfPathItemListView.PathViewListIndex))
                                    {
                                        MoveObjRobViewIndex = UfPathItemListView.PathViewListIndex;
                                        PathItem ObjItem = UfPathItemListView.GetPathItemBySyncIdentAndIdentNo(0, Item.SyncMoveData);
                                        if (ObjItem != null)
                                        {
                                            if (!ObjItem.JumpTo(false, updateController))
                                            {
                                                ErrorMessage = UfPathItemListView.TaskName + ": " + ObjItem.ItemNameWithID + " : " + ResManager.GetString("MSG_FailedToMoveObjectRobot") + " " + Item.SyncMoveData.UfMechUnitName;
                                                return 2;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    ErrorMessage = Item.SyncMoveData.UfMechUnitName + ": " + ResManager.GetString("OUTPUT_PathThatMovesObjectNotOpen") + " " + Item.SyncMoveData.UfMechUnitName;
                                    return 2;
                                }
                            }
                            // The item's own result decides whether the run goes on.
                            MoveCompleteForAllRobots = Item.JumpTo(false, updateController);

                            // other task ???
                            bool MovedSynTasks = false;
                            // Every other open view, except the active view, the object robot's
                            // view and the moved-by task, is searched for the item with the same
                            // sync ident, and each item found is moved. The first failure writes
                            // ErrorMessage and leaves the loop. If the item itself succeeded, the
                            // run continues and that text stays in ErrorMessage.
                            if (Item.SyncMoveData.SyncIdentName != string.Empty)
                            {
                                for (int i = 0; i < _ItemLists.List.Count; i++)
                                {
                                    ItemListView PnListView = _ItemLists.List[i];
                                    int ViewIndex = PnListView.PathViewListIndex;
                                    if (PnListView.HasOpenNodes && !_ItemLists.IsActiveView(ViewIndex) && ViewIndex != MoveObjRobViewIndex && PnListView.TaskName != MovedByTaskName)
                                    {
                                        PathItem SyncItem = PnListView.GetPathItemBySyncIdentAndIdentNo(0, Item.SyncMoveData);
                                        if (SyncItem != null)
                                        {
                                            if (SyncItem.JumpTo(false, updateController))
                                            {
                                                MovedSynTasks = true;
                                            }
                                            else
                                            {
                                                ErrorMessage = PnListView.TaskName + " : " + SyncItem.ItemNameWithID + " : " + ResManager.GetString("MSG_JUMP_TO_FAILED") + "\r\n";
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            // Stop operation ?
                            if (AppSettings.StopOperation & AllowStopOperation)
                            {
                                // The stop request is checked only after an item and its partners
                                // have been moved, so a stop takes effect between items, not in
                                // the middle of one.
                                return 1;
                            }

                            // Move again ???
                            if (!MoveCompleteForAllRobots & MovedSynTasks)
                            {
                                // When the item failed but some synchronized robot moved, the item
                                // is jumped once more after the partners' moves, and this second
                                // result counts.
                                MoveCompleteForAllRobots = Item.JumpTo(false, updateController);
                            }

                            // Continue with next Item
                            if (MoveCompleteForAllRobots)
                            {
                                // The graphics are redrawn and pending UI messages are processed
                                // so that each step is shown; no wait follows the last index.
                                GraphicControl.UpdateAll();
                                Application.DoEvents();
                                if (Index < SelectedIndexMax)
                                    System.Threading.Thread.Sleep(TimeDelay);
                            }
                            else
                            {
                                // A failed item ends the run with 2, and its message is appended
                                // after any sync failure text.
                                ErrorMessage = ErrorMessage + _ItemLists.ActiveView.TaskName + " : " + Item.ItemNameWithID + " : " + ResManager.GetString("MSG_JUMP_TO_FAILED");
                                return 2;
                            }
                            // End
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // ItemIndex still shows the item that was being processed.
                MainClass.OutputLog(LogMessageSeverity.Error, "JumpTo error: ", e.Message);
                rc = 3;
            }
            return rc;
        }
        /// <summary>
        /// Moves the robot, the object robot and the other views, and updates the controller.
        /// </summary>
        public bool JumpToIndex(int PathItemIndex)
        {
            return JumpToIndex(PathItemIndex, true, false, true, true);
        }
        public bool JumpToIndex(int PathItemIndex, bool MoveRobot, bool MoveObjectOnly, bool MoveOtherViews)
        {
            return JumpToIndex(PathItemIndex, MoveRobot, MoveObjectOnly, MoveOtherViews, true);
        }
        /// <summary>
        /// Returns only the item's own result; failures of the moved-by, object and synchronized
        /// robots are logged, not returned. An index outside the item list, or an item that is
        /// neither a target nor a joint target, returns false. With neither MoveRobot nor
        /// MoveObjectOnly set, the item and the object robot stay put and the result is true, so
        /// only other views can move. MoveObjectOnly is passed as the first argument of the item's
        /// JumpTo.
        /// </summary>
        public bool JumpToIndex(int PathItemIndex, bool MoveRobot, bool MoveObjectOnly, bool MoveOtherViews, bool updateController)
        {
            bool MoveCompleteForAllRobot = false;

            if (PathItemIndex>=0 && PathItemIndex < _ItemLists.ActiveView.pnItemList.Controls.Count)
            {
                PathItem Item = (PathItem)_ItemLists.ActiveView.pnItemList.Controls[PathItemIndex];

                if ((Item.ItemType & (int)(PathItem.eType.Target | PathItem.eType.JointTarget)) != (int)PathItem.eType.Any)
                {
                    // Moves the robot that moves the object (sync)
                    string MovedByTaskName = string.Empty;
                    // The moved-by robot is moved regardless of MoveRobot and MoveObjectOnly.
                    if (_ItemLists.ActiveView.MovedByMechUnit != null && Item.SyncMoveData.SyncIdentName != string.Empty)
                    {
                        ItemListView PnListView = _ItemLists.GetMovedByItemView(_ItemLists.ActiveView.MovedByMechUnit.ParentTaskName);
                        if (PnListView != null)
                        {
                            PathItem MovedByItem = PnListView.GetPathItemBySyncIdentAndIdentNo(0, Item.SyncMoveData);
                            if (MovedByItem != null)
                            {
                                MovedByTaskName = PnListView.TaskName;
                                MovedByItem.JumpTo(false, updateController);
                            }
                        }
                        else
                            MainClass.OutputLog(LogMessageSeverity.Warning, "Task: " + _ItemLists.ActiveView.MovedByMechUnit.ParentTaskName, "Is NOT open");
                    }

                    int MoveObjRobViewIndex = -1;
                    // Moves the object
                    if (Item.SyncMoveData.UfMechUnitName != string.Empty)
                    {
                        ItemListView UfPathItemListView = _ItemLists.GetObjectItemView(Item.SyncMoveData.UfMechUnitName);
                        if (UfPathItemListView != null)
                        {
                            // The object robot moves only when a move of the item is requested and
                            // its view is not the active one.
                            if ((MoveRobot | MoveObjectOnly) & !_ItemLists.IsActiveView(UfPathItemListView.PathViewListIndex))
                            {
                                MoveObjRobViewIndex = UfPathItemListView.PathViewListIndex;
                                PathItem ObjItem = UfPathItemListView.GetPathItemBySyncIdentAndIdentNo(0, Item.SyncMoveData);
                                if (ObjItem != null)
                                {
                                    if (!ObjItem.JumpTo(false, updateController) )
                                        MainClass.OutputLog(LogMessageSeverity.Error, "JumpTo", ResManager.GetString("OUTPUT_FailedToMoveObjectRobot") + ": " + UfPathItemListView.TaskName);
                                }
                            }
                        }
                        else
                            MainClass.OutputLog(LogMessageSeverity.Warning, "JumpTo", ResManager.GetString("OUTPUT_PathThatMovesObjectNotOpen") + ": " + Item.SyncMoveData.UfMechUnitName);
                    }
                    
                    if (MoveRobot | MoveObjectOnly)
                    {
                        MoveCompleteForAllRobot = Item.JumpTo(MoveObjectOnly, updateController);
                    }
                    else
                        MoveCompleteForAllRobot = true;

                    // other task ???
                    if (MoveOtherViews && Item.SyncMoveData.SyncIdentName != string.Empty)
                    {
                        // Uses the same exclusions as PerformOperation: the active view, the
                        // object robot's view and the moved-by task. A failure is logged and the
                        // loop goes on.
                        for (int i = 0; i < _ItemLists.List.Count; i++)
                        {
                            ItemListView PnListView = _ItemLists.List[i];
                            if (PnListView.HasOpenNodes && !_ItemLists.IsActiveView(PnListView.PathViewListIndex) && PnListView.PathViewListIndex != MoveObjRobViewIndex && PnListView.TaskName != MovedByTaskName)
                            {
                                PathItem SyncItem = PnListView.GetPathItemBySyncIdentAndIdentNo(0, Item.SyncMoveData);
                                if (SyncItem != null)
                                    if (!SyncItem.JumpTo(false, updateController))
                                        MainClass.OutputLog(LogMessageSeverity.Warning, "JumpTo", ResManager.GetString("OUTPUT_FailedToMoveToolRobot") + " " + PnListView.TaskName);
                            }
                        }
                    }
                }
            }
            return MoveCompleteForAllRobot;
        }
        /// <summary>
        /// Uses the default of updating the controller.
        /// </summary>
        public bool MoveObject(int PathItemIndex)
        {
            return MoveObject(PathItemIndex, true);
        }
        /// <summary>
        /// Unlike JumpToIndex this has no range check, so PathItemIndex must lie within the active
        /// view's item list. The moved-by robot moves first, then the item with JumpTo(true, ...);
        /// if that fails, false is returned at once. When the item names a user frame unit, the
        /// robot in that unit's view moves to the matching item; if that view is the active one,
        /// the item is jumped again instead. Missing views or items set ErrorMessage and return
        /// false.
        /// </summary>
        public bool MoveObject(int PathItemIndex, bool updateController)
        {
            bool MoveOk = true;

            PathItem Item = (PathItem)_ItemLists.ActiveView.pnItemList.Controls[PathItemIndex];

            // Moves the robot that moves the object (sync)
            string MovedByTaskName = string.Empty;
            if (_ItemLists.ActiveView.MovedByMechUnit != null && Item.SyncMoveData.SyncIdentName != string.Empty)
            {
                ItemListView PnListView = _ItemLists.GetMovedByItemView(_ItemLists.ActiveView.MovedByMechUnit.ParentTaskName);
                if (PnListView != null)
                {
                    PathItem MovedByItem = PnListView.GetPathItemBySyncIdentAndIdentNo(0, Item.SyncMoveData);
                    if (MovedByItem != null)
                    {
                        MovedByTaskName = PnListView.TaskName;
                        MovedByItem.JumpTo(false, updateController);
                    }
                }
                else
                    MainClass.OutputLog(LogMessageSeverity.Warning, "Task: " + _ItemLists.ActiveView.MovedByMechUnit.ParentTaskName, "Is NOT open");
            }

            // Moves the tool
            if (!Item.JumpTo(true, updateController))
                return false;

            // Moves the object
            if (Item.SyncMoveData.UfMechUnitName != string.Empty)
            {
                ItemListView UfPathItemListView = _ItemLists.GetObjectItemView(Item.SyncMoveData.UfMechUnitName);
                if (UfPathItemListView != null)
                {
                    if (!_ItemLists.IsActiveView(UfPathItemListView.PathViewListIndex))
                    {
                        PathItem ObjItem = UfPathItemListView.GetPathItemBySyncIdentAndIdentNo(0, Item.SyncMoveData);
                        if (ObjItem != null)
                        {
                            if (!ObjItem.JumpTo(false, updateController))
                            {
                                ErrorMessage = ResManager.GetString("OUTPUT_FailedToMoveObjectRobot");
                                MoveOk = false;
                            }
                        }
                        else
                        {
                            ErrorMessage = ResManager.GetString("MSG_ItemThatMovesTheObjectCouldNotBeFound");
                            MoveOk = false;
                        }
                    }
                    else
                    {
                        // Edit window
                        MoveOk = Item.JumpTo(true, updateController);
                    }
                }
                else
                {
                    ErrorMessage = ResManager.GetString("OUTPUT_PathThatMovesObjectNotOpen");
                    MoveOk = false;
                }
            }

            return MoveOk;
        }

        #endregion

        #region Memory clean up

        /// <summary>
        /// The body is empty, so calling it has no effect.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
