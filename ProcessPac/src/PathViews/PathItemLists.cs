/*
 * Keeps the list of path item views, tracks the active one, and stacks the views that have open
 * nodes one below another. Most operations read the active view's selected index range, move the
 * mechanism to items through a JumpTo helper, recompute target orientation, offset, configuration
 * or axis values, and write them back through each item's LgTarget or JointTarget. The
 * interpolation methods first sum path length along the range, using three-point circle arcs for
 * circular moves, then scale each change by the share of length reached. ActiveView must be set
 * before the range-based methods run, because they dereference it without a null check.
 */
#pragma warning disable IDE0049, IDE1006, CS1591, CA1810, CA2208, CA1416, CA1707, CA1031, CA2213, CA1405, CA1854
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Imaging;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.Controllers.RapidDomain;
using String = System.String;
using ABB.Robotics.Controllers.IOSystemDomain;
using System.Windows.Forms.DataVisualization.Charting;

namespace ProcessPac.PathViews
{
    /// <summary>
    /// Summary description for PathItemList.
    /// </summary>
    public class PathItemLists
    {
        /// <summary>
        /// The view that the range-based operations act on. ActivateList sets it, and Show may set
        /// it as a fallback. Show sets it to null when no view has open nodes. ActivateList keeps
        /// its IsActive flag true while it holds this role.
        /// </summary>
        public ProcessPac.ppUserControls.ItemListView ActiveView;
        /// <summary>
        /// ActivateList and InterpolateExternalAxes address views by their position in this list.
        /// Only views with open nodes take part in layout and in the lookups below.
        /// </summary>
        public ItemListViews List = new ItemListViews();


        /// <summary>
        /// Vertical start and width used by the parameterless Show. The constructor sets them to 30
        /// and 500, and Show(int, int) replaces them.
        /// </summary>
        private int _Top;
        private int _Width;


        /// <summary>
        /// Starts with no active view. Show or ActivateList must run before any range-based
        /// operation.
        /// </summary>
        public PathItemLists()
        {
            _Top = 30;
            _Width = 500;
            ActiveView = null;
        }

        /// <summary>
        /// True only when a view is active and its PathViewListIndex equals ListIndex. With no
        /// active view, every index gives false.
        /// </summary>
        public bool IsActiveView(int ListIndex)
        {
            if (ActiveView == null) { return false; }
            if (ListIndex == ActiveView.PathViewListIndex) { return true; }
            return false;
        }


        /// <summary>
        /// Returns the active view's PathViewListIndex, or 0 when no view is active. A result of 0
        /// alone therefore does not say whether a view is active; HasOpenViews answers that.
        /// </summary>
        public int IndexActiveView
        {
            get
            {
                if (ActiveView != null)
                {
                    return ActiveView.PathViewListIndex;
                }
                return 0;
            }
        }

        /// <summary>
        /// Counts the views with open nodes. After Show has run, these are exactly the views it
        /// made visible.
        /// </summary>
        public int OpenViewCount
        {
            get
            {
                int lOpenViews = 0;

                for (int i = 0; i < List.Count; i++)
                {
                    if (List[i].HasOpenNodes) { lOpenViews += 1; }
                }
                return lOpenViews;
            }
        }

        /// <summary>
        /// True as soon as any view reports a temporary entry point, whether or not that view has
        /// open nodes.
        /// </summary>
        public bool TempEntryPointSet
        {
            get
            {
                for (int i = 0; i < List.Count; i++)
                {
                    if (List[i].TempEntryPointSet)
                    { return true; }
                }
                return false;
            }

        }

        /// <summary>
        /// Looks only at ActiveView, not at HasOpenNodes. It can therefore differ from
        /// OpenViewCount &gt; 0 until Show has run and cleared ActiveView when nothing is open.
        /// </summary>
        public bool HasOpenViews
        {
            get
            {
                if (ActiveView != null) { return true; }
                return false;
            }
        }

        /// <summary>
        /// Clears ItemListRefreshed on every view, including views without open nodes.
        /// </summary>
        public void ResetItemListRefreshedFlag()
        {
            for (int i = 0; i < List.Count; i++)
            {
                List[i].ItemListRefreshed = false;
            }

        }

        /// <summary>
        /// Refreshes only views with open nodes and passes false to each RefreshItemList call.
        /// </summary>
        public void RefreshAll()
        {
            for (int i = 0; i < List.Count; i++)
            {
                if (List[i].HasOpenNodes) { List[i].RefreshItemList(false); }
            }
        }

        /// <summary>
        /// Clear all program pointer for pathitems in the Task
        /// </summary>
        public void ClearProgPointerAll()
        {
            // Views without open nodes keep their program pointers.
            for (int i = 0; i < List.Count; i++)
            {
                if (List[i].HasOpenNodes) { List[i].ClearProgPointer(); }
            }
        }

        /// <summary>
        /// Returns the first open view whose TaskName equals the argument, or null if there is
        /// none. String equality here is ordinal and case-sensitive. GetMovedByItemView applies the
        /// same test.
        /// </summary>
        public ProcessPac.ppUserControls.ItemListView FindOpenViewByTaskName(string TaskName)
        {
            for (int i = 0; i < List.Count; i++)
            {
                if (List[i].HasOpenNodes && List[i].TaskName == TaskName)
                {
                    return List[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the task names of all open views in list order and builds a matching data name
        /// in TaskDataName. The first open view adds "tsPp_" and its ControllerIndex. Every open
        /// view, the first included, then appends "_" and its TaskIndex. With no open views, the
        /// list is empty and TaskDataName stays empty.
        /// </summary>
        public ArrayList GetTaskNamesForAllOpenViews(out string TaskDataName)
        {
            TaskDataName = String.Empty;

            ArrayList lTasks = new ArrayList();
            for (int i = 0; i < List.Count; i++)
            {
                if (List[i].HasOpenNodes)
                {
                    // The prefix uses only the first open view's ControllerIndex; later views add
                    // only their TaskIndex.
                    if (TaskDataName == String.Empty)
                    {
                        TaskDataName = "tsPp_" + List[i].ControllerIndex.ToString();
                    }
                    TaskDataName = TaskDataName + "_" + List[i].TaskIndex.ToString();
                    lTasks.Add(List[i].TaskName);
                }
            }

            return lTasks;
        }

        /// <summary>
        /// Builds a PERS declaration listing the open views' task names. Example: open views with
        /// controller index 1, task indices 0 and 2, and names TaskA and TaskB give taskDataName
        /// "tsPp_1_0_2" and the text PERS tasks tsPp_1_0_2{2}:=[["TaskA"],["TaskB"]].
        /// </summary>
        public static string GenerateTasksDataName(PathItemLists itemLists, out string taskDataName)
        {
            string TaskNames = String.Empty;
            ArrayList TaskList = itemLists.GetTaskNamesForAllOpenViews(out taskDataName);
            for (int i = 0; i < TaskList.Count; i++)
            {
                // The first name is written without a leading comma, and each later name is
                // prefixed by one.
                if (i == 0)
                {
                    TaskNames = TaskNames + "[\"" + (string)TaskList[i] + "\"]";
                }
                else
                {
                    TaskNames = TaskNames + ",[\"" + (string)TaskList[i] + "\"]";
                }
            }
            // The size in braces is the number of names. With no open views, this produces an
            // empty name part, {0}:=[] and an empty taskDataName.
            return "PERS tasks " + taskDataName + "{" + TaskList.Count.ToString() + "}:=[" + TaskNames + "]";
        }

        /// <summary>
        /// Makes the view at list position Index active and lays out the views again. An index
        /// outside 0..Count-1 leaves everything unchanged, including the layout.
        /// </summary>
        public void ActivateList(int Index)
        {
            if (Index < 0) { return; }
            if (Index >= List.Count) { return; }
            // The previous view loses its IsActive flag before the new view gets it, so it does
            // not stay flagged next to the new one.
            if (ActiveView != null) { ActiveView.IsActive = false; }
            ActiveView = List[Index];
            ActiveView.IsActive = true;
            Show();
        }

        /// <summary>
        /// Returns the first open view whose mechanical unit collection contains the given unit
        /// name, or null. Views without open nodes are never returned.
        /// </summary>
        public ProcessPac.ppUserControls.ItemListView GetObjectItemView(string UserFrameMechanicalUnit)
        {
            for (int i = 0; i < List.Count; i++)
            {
                if (List[i].HasOpenNodes && List[i].IsInMechUnitCollection(UserFrameMechanicalUnit))
                {
                    return List[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same test as FindOpenViewByTaskName: the first open view with an equal
        /// TaskName, otherwise null.
        /// </summary>
        public ProcessPac.ppUserControls.ItemListView GetMovedByItemView(string TaskName)
        {
            for (int i = 0; i < List.Count; i++)
            {
                if (List[i].HasOpenNodes && List[i].TaskName == TaskName)
                {
                    return List[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Stores the new top offset and width so that later parameterless Show calls reuse them,
        /// then lays out the views.
        /// </summary>
        public void Show(int Top, int Width)
        {
            _Top = Top;
            _Width = Width;
            Show();
        }

        /// <summary>
        /// Places the views with open nodes below each other and hides the others
        /// </summary>
        public void Show()
        {
            bool ActiveViewShown = false;
            int ShownViews = 0;
            // Views are stacked from x 0 and the stored top. Each open view is placed, sized to
            // the stored width and anchored to top, left and right. The next position then moves
            // down by the view's ControlSize plus a gap of 4.
            Point ViewLocation = new Point(0, _Top);
            for (int i = 0; i < List.Count; i++)
            {
                ProcessPac.ppUserControls.ItemListView ItemView = List[i];
                if (ItemView.HasOpenNodes)
                {
                    if (ItemView.IsActive) { ActiveViewShown = true; }
                    ItemView.Location = ViewLocation;
                    ItemView.SetControlsSizeAndLocation(_Width);
                    ItemView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    // Example: with top 30 and two open views of ControlSize 200 and 150, the
                    // first view sits at y 30 and the second at y 234. A third view would start at
                    // y 388.
                    ViewLocation.Y = ViewLocation.Y + ItemView.ControlSize + 4;
                    ItemView.Visible = true;
                    ShownViews++;
                }
                else
                {
                    ItemView.Visible = false;
                }
            }
            // If views are shown but none of them is flagged IsActive, the first open view becomes
            // ActiveView and gets the flag. The search returns as soon as it finds that view.
            if (ShownViews > 0)
            {
                if (!ActiveViewShown)
                {
                    for (int i = 0; i < List.Count; i++)
                    {
                        if (List[i].HasOpenNodes)
                        {
                            ActiveView = List[i];
                            ActiveView.IsActive = true;
                            return;
                        }
                    }
                }
            }
            else
            {
                // With nothing shown, ActiveView is cleared, and HasOpenViews then reports false.
                ActiveView = null;
            }
        }


        /// <summary>
        /// Spins the X axis of the selected targets towards the robot base
        /// </summary>
        /// <returns>Success</returns>
        public bool SpinXToBase(out int IndexSelectedItem)
        {
            ProcessPac.Operations.JumpTo JumpToInst = new ProcessPac.Operations.JumpTo(this);
            ProcessPac.ppUserControls.ItemListView ListView = ActiveView;
            // The selected range bounds the loop. Only items inside it are candidates for the
            // spin.
            int FirstIndex = ListView.SelectedIndexMin;
            int LastIndex = ListView.SelectedIndexMax;

            // IndexSelectedItem is the active item's index, and this method never changes it.
            IndexSelectedItem = ActiveView.ActivePathItem.Index;

            ProcessPac.ObjectLogic.LgTask LgTask = new ProcessPac.ObjectLogic.LgTask(ListView.RsData);
            // Only a robot task is processed. Any other mechanism type changes nothing and still
            // returns true.
            if (LgTask.Task.Mechanism.MechanismType == MechanismType.Robot)
            {
                Mechanism Motor = LgTask.Task.Mechanism;
                for (int i = FirstIndex; i <= LastIndex; i++)
                {
                    ProcessPac.ppUserControls.PathItem PathItem = ListView.GetPathItemByIndex(i);
                    // Only items with a target that are marked or selected are turned; other items
                    // in the range are left as they are.
                    if (PathItem.HasTarget && ((PathItem.Marked | PathItem.Selected)))
                    {
                        // A target whose JumpToIndex call fails is skipped and left unchanged.
                        if (JumpToInst.JumpToIndex(i, false, true, false))
                        {
                            RsTarget Target = PathItem.LgTarget.Target;
                            ProcessPac.ObjectLogic.LgTargetMath TargetMath = new ProcessPac.ObjectLogic.LgTargetMath(Target);
                            // The target is turned about its own Z axis towards the world position
                            // of the mechanism's base frame, then written back with UpdateTarget.
                            TargetMath.TargetMatrix_RotateAround_Z_Towards_Point(Motor.Transform.GlobalMatrix.Translation);
                            TargetMath.UpdateTarget(ref Target);
                        }
                    }
                }
            }
            // Returns true in every case, including when nothing was changed.
            return true;
        }


        /// <summary>
        /// Interpolate The Selected Items
        /// </summary>
        /// <returns>Success</returns>
        public bool InterpolateTargetAngles(out int IndexSelectedItem, bool InterpolateInWorld, bool InterpolateInRCS,
                                            bool InterpolateRCS_AllAxes, bool InterpolateInWorld_SpinRcsY)
        {
            // Spreads the orientation change between the first and last motion targets of the
            // selection over the targets in between, in proportion to path length travelled. Only
            // one of three branches runs, checked in this order: RCS angle blending when
            // InterpolateInRCS is set, world spin when InterpolateInWorld_SpinRcsY is set,
            // otherwise world Euler Z. The two end targets are never modified.
            ProcessPac.Operations.JumpTo JumpToInst = new ProcessPac.Operations.JumpTo(this);
            ProcessPac.ppUserControls.ItemListView ListView = ActiveView;
            int FirstIndex = ListView.SelectedIndexMin;
            int LastIndex = ListView.SelectedIndexMax;

            // The out parameter is assigned first, so every early return below reports the active
            // item's index.
            IndexSelectedItem = ActiveView.ActivePathItem.Index;

            ProcessPac.ObjectLogic.LgTask LgTask = new ProcessPac.ObjectLogic.LgTask(ListView.RsData);
            Mechanism Motor = LgTask.Task.Mechanism;

            ProcessPac.ppUserControls.PathItem LastPI = ListView.GetPathItemByIndex(LastIndex);
            // If the last selected item has no target, the nearest earlier motion item becomes the
            // end instead.
            if (!LastPI.HasTarget) { LastPI = ListView.GetPriorMotionPathItemByIndex(LastIndex, true, false, true); }

            // In either world mode, a failed jump to the end item returns false before any target
            // has changed.
            if ((InterpolateInWorld | InterpolateInWorld_SpinRcsY) && !JumpToInst.JumpToIndex(LastPI.Index, false, true, false)) { return false; }
            Matrix4 LastMatrix = LastPI.LgTarget.Target.Transform.GlobalMatrix;

            // The start is the motion item found from the first selected index. If there is no
            // such item, or it has no target, a user message is created and false is returned.
            ProcessPac.ppUserControls.PathItem FirstPI = ListView.GetMotionItemByIndex(FirstIndex, true, true);
            if (FirstPI == null || !FirstPI.HasTarget) { return pvShowUserErrorMessage(ListView, IndexSelectedItem, ProcessPac.OtherForms.UserMessage.eType.InterpolateError, ResManager.GetString("MSG_MUST_BE_MOTION_ITEM")); }
            if ((InterpolateInWorld | InterpolateInWorld_SpinRcsY) && !JumpToInst.JumpToIndex(FirstPI.Index, false, true, false)) { return false; }
            Matrix4 FirstMatrix = FirstPI.LgTarget.Target.Transform.GlobalMatrix;

            // Inverse(start) × end expresses the end pose in the start target's frame, so its
            // EulerXYZ is the total rotation from start to end. The default world mode uses only
            // its Z part (NewEulerZ); the spin mode uses the full vector.
            Matrix4 FirstPI_RCS = FirstMatrix.Inverse();

            Matrix4 RCS_LastPI_Matrix = FirstPI_RCS.Multiply(LastMatrix);
            double NewEulerZ = RCS_LastPI_Matrix.EulerXYZ.z;
            Vector3 NewEulerXYZ = RCS_LastPI_Matrix.EulerXYZ;
            Vector3 NewXYZ = FirstMatrix.Translation;

            // This pass measures path length over the items after the start, up to and including
            // the end. Each non-circ target appends the running total to CircPointDistances. Entry
            // k therefore belongs to the k-th non-circ target after the start, and the last entry
            // equals the full length held in CircPointDistance. NewXYZ tracks the previous end
            // point and begins at the start target.
            Vector3 CircViaPoint = new Vector3();
            Vector3 ToPoint = new Vector3();
            double CircPointDistance = 0;
            System.Collections.ArrayList CircPointDistances = new System.Collections.ArrayList();
            for (int n = FirstPI.Index + 1; n <= LastPI.Index; n++)
            {
                ProcessPac.ppUserControls.PathItem PathItem = ListView.GetPathItemByIndex(n);
                if (PathItem.HasTarget)
                {
                    {
                        Matrix4 MatrixWorld = PathItem.LgTarget.Target.Transform.GlobalMatrix;

                        if (PathItem.IsCircTarget)
                        {
                            // A circ target only records its position. The circular move that
                            // follows uses it as the arc's middle point, and that move is the one
                            // that adds the length.
                            CircViaPoint = MatrixWorld.Translation;
                        }
                        else if (PathItem.MotionType == (int)ABB.Robotics.RobotStudio.Stations.MotionType.Circular)
                        {
                            // For a circular move, GetCircleSegmentLength adds the arc from the
                            // previous point through the recorded circ point to this point.
                            ToPoint = MatrixWorld.Translation;
                            CircPointDistance += GetCircleSegmentLength(NewXYZ, CircViaPoint, ToPoint);
                            CircPointDistances.Add(CircPointDistance);

                            NewXYZ = ToPoint;
                        }
                        else
                        {
                            // Any other target adds the straight distance from the previous point.
                            // Example: with the start at (0,0,0) and targets at (100,0,0) and
                            // (100,200,0), the entries are 100 and 300 and the total is 300.
                            ToPoint = MatrixWorld.Translation;
                            CircPointDistance += (ToPoint.Subtract(NewXYZ)).Length();
                            CircPointDistances.Add(CircPointDistance);

                            NewXYZ = ToPoint;
                        }

                    }
                }
            }


            // RCS mode: each intermediate target's AngleXYS is set linearly between the start and
            // end values, using the ratio of its cumulative length to the total.
            if (InterpolateInRCS)
            {
                Vector3 PathItemsAngleXYS = FirstPI.LgTarget.AngleXYS;
                Vector3 DeltaXYS = LastPI.LgTarget.AngleXYS - PathItemsAngleXYS;
                int CircPointIndex = -1;
                // The loop stops before the end item. The last CircPointDistances entry, which
                // belongs to the end, is therefore never read here, and the end keeps its angles.
                for (int i = FirstPI.Index + 1; i < LastPI.Index; i++)
                {
                    ProcessPac.ppUserControls.PathItem PathItem = ListView.GetPathItemByIndex(i);
                    if (PathItem.HasTarget )
                    {
                        if (PathItem.IsCircTarget)
                        {}
                        else
                        {
                            CircPointIndex++;
                            // CircPointIndex advances only for non-circ targets, in the same order
                            // in which the length pass appended entries. Example: entries 100, 250
                            // and 400 with start and end Z angles 0 and 40 give 10 and 25 for the
                            // two middle targets.
                            double Length = ((double)CircPointDistances[CircPointIndex]);
                            Vector3 NewXYS = PathItem.LgTarget.AngleXYS;
                            NewXYS.x = PathItemsAngleXYS.x + DeltaXYS.x * (Length / CircPointDistance);
                            NewXYS.y = PathItemsAngleXYS.y + DeltaXYS.y * (Length / CircPointDistance);
                            NewXYS.z = PathItemsAngleXYS.z + DeltaXYS.z * (Length / CircPointDistance);
                            // Only the third component is enabled by default.
                            // InterpolateRCS_AllAxes also enables the first two components of the
                            // blended value.
                            bool[] AxisActive = new bool[3];
                            AxisActive[0] = false;
                            AxisActive[1] = false;
                            AxisActive[2] = true;
                            if (InterpolateRCS_AllAxes)
                            {
                                AxisActive[0] = true;
                                AxisActive[1] = true;
                            }

                            PathItem.LgTarget.SetAngleXYS(NewXYS, AxisActive);

                            // For a circular move, the item just before it (its circ point)
                            // receives the same AngleXYS as the move's target.
                            if (PathItem.MotionType == (int)ABB.Robotics.RobotStudio.Stations.MotionType.Circular)
                            {
                                ListView.GetPathItemByIndex(PathItem.Index - 1).LgTarget.SetAngleXYS(PathItem.LgTarget.AngleXYS);
                            }
                        }
                    }
                }
            }
            else if (InterpolateInWorld_SpinRcsY)
            {
                // World spin mode: every intermediate target is jumped to first. A failed jump
                // returns false, and targets already processed keep their new orientation.
                int LineSegmentNumber = -1;
                for (int i = FirstPI.Index + 1; i < LastPI.Index; i++)
                {
                    ProcessPac.ppUserControls.PathItem PathItem = ListView.GetPathItemByIndex(i);
                    if (PathItem.HasTarget )
                    {
                        if (!JumpToInst.JumpToIndex(PathItem.Index, false, true, false)) { return false; }
                        {
                            if (PathItem.IsCircTarget)
                            { }
                            else
                            {
                                LineSegmentNumber++;
                                double Ratio = ((double)CircPointDistances[LineSegmentNumber]) / CircPointDistance;
                                // The total start-to-end Euler rotation is scaled by the length
                                // ratio. Example: at a ratio of 0.25, a quarter of each Euler
                                // component is applied to the start matrix.
                                Vector3 NewSpin = NewEulerXYZ.Multiply(Ratio);
                                RsTarget Target = PathItem.LgTarget.Target;
                                ProcessPac.ObjectLogic.LgTargetMath TargetMath = new ProcessPac.ObjectLogic.LgTargetMath(Target);
                                Vector3 PathItemsAngleXYS = TargetMath.AngleXYS;
                                TargetMath.TargetMatrix_Set_EulerXYZ(FirstMatrix, NewSpin);
                                Vector3 NewXYS = TargetMath.AngleXYS;
                                // Only the second AngleXYS component is taken from the new
                                // orientation. The first and third are set back to the values the
                                // target had before this step.
                                NewXYS.x = PathItemsAngleXYS.x;
                                NewXYS.z = PathItemsAngleXYS.z;
                                TargetMath.SetAngleXYS(NewXYS);
                                TargetMath.UpdateTarget(ref Target);

                                // The circ point before a circular move is given the resulting
                                // angles too.
                                if (PathItem.MotionType == (int)ABB.Robotics.RobotStudio.Stations.MotionType.Circular)
                                {
                                    ListView.GetPathItemByIndex(PathItem.Index - 1).LgTarget.SetAngleXYS(PathItem.LgTarget.AngleXYS);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Default world mode. This branch also runs when neither a world flag nor the RCS
                // flag is set, and in that case no jumps are made.
                int LineSegmentNumber = -1;
                for (int i = FirstPI.Index + 1; i < LastPI.Index; i++)
                {
                    ProcessPac.ppUserControls.PathItem PathItem = ListView.GetPathItemByIndex(i);
                    if (PathItem.HasTarget )
                    {
                        // The | operator binds tighter than &&, so this jumps only when a world
                        // flag is set and returns false when that jump fails.
                        if (InterpolateInWorld | InterpolateInWorld_SpinRcsY && !JumpToInst.JumpToIndex(PathItem.Index, false, true, false)) { return false; }
                        {
                            if (PathItem.IsCircTarget)
                            {}
                            else
                            {
                                LineSegmentNumber++;
                                // Only the Euler Z angle is interpolated. Example: with NewEulerZ
                                // 0.6 rad and a ratio of 0.5, the value 0.3 is passed together
                                // with the start matrix to TargetMatrix_SetZ_Of_EulerXYZ.
                                double PathItemEulerZ = NewEulerZ * (((double)CircPointDistances[LineSegmentNumber]) / CircPointDistance);
                                RsTarget Target = PathItem.LgTarget.Target;
                                ProcessPac.ObjectLogic.LgTargetMath TargetMath = new ProcessPac.ObjectLogic.LgTargetMath(Target);
                                TargetMath.TargetMatrix_SetZ_Of_EulerXYZ(FirstMatrix, PathItemEulerZ);
                                TargetMath.UpdateTarget(ref Target);

                                if (PathItem.MotionType == (int)ABB.Robotics.RobotStudio.Stations.MotionType.Circular)
                                {
                                    ListView.GetPathItemByIndex(PathItem.Index - 1).LgTarget.SetAngleXYS(PathItem.LgTarget.AngleXYS);
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Interpolate The Offset From the Selected Items
        /// </summary>
        /// <returns>Success</returns>
        public bool InterpolateTargetOffset(out int IndexSelectedItem, bool IncludeX_Offset)
        {
            // Uses the same start/end selection and length pass as InterpolateTargetAngles, but
            // blends each intermediate target's Offset instead of its orientation. It makes no
            // JumpTo calls.
            ProcessPac.Operations.JumpTo JumpToInst = new ProcessPac.Operations.JumpTo(this);
            ProcessPac.ppUserControls.ItemListView ListView = ActiveView;
            int FirstIndex = ListView.SelectedIndexMin;
            int LastIndex = ListView.SelectedIndexMax;



            IndexSelectedItem = ActiveView.ActivePathItem.Index;

            ProcessPac.ObjectLogic.LgTask LgTask = new ProcessPac.ObjectLogic.LgTask(ListView.RsData);
            Mechanism Motor = LgTask.Task.Mechanism;

            ProcessPac.ppUserControls.PathItem LastPI = ListView.GetPathItemByIndex(LastIndex);
            // As in the angle method, an end item without a target is replaced by the prior motion
            // item.
            if (!LastPI.HasTarget) { LastPI = ListView.GetPriorMotionPathItemByIndex(LastIndex, true, false, true); }

            Matrix4 LastMatrix = LastPI.LgTarget.Target.Transform.GlobalMatrix;

            // If there is no start motion target, a user message is created and false is returned.
            ProcessPac.ppUserControls.PathItem FirstPI = ListView.GetMotionItemByIndex(FirstIndex, true, true);
            if (FirstPI == null || !FirstPI.HasTarget) { return pvShowUserErrorMessage(ListView, IndexSelectedItem, ProcessPac.OtherForms.UserMessage.eType.InterpolateError, ResManager.GetString("MSG_MUST_BE_MOTION_ITEM")); }
            Matrix4 FirstMatrix = FirstPI.LgTarget.Target.Transform.GlobalMatrix;

            Matrix4 FirstPI_RCS = FirstMatrix.Inverse();

            Matrix4 RCS_LastPI_Matrix = FirstPI_RCS.Multiply(LastMatrix);
            Vector3 NewEulerXYZ = RCS_LastPI_Matrix.EulerXYZ;
            Vector3 NewXYZ = FirstMatrix.Translation;

            Vector3 CircViaPoint = new Vector3();
            Vector3 ToPoint = new Vector3();
            double CircPointDistance = 0;
            System.Collections.ArrayList CircPointDistances = new System.Collections.ArrayList();
            // The cumulative lengths are computed exactly as in InterpolateTargetAngles: one entry
            // per non-circ target after the start, ending with the end target.
            for (int n = FirstPI.Index + 1; n <= LastPI.Index; n++)
            {
                ProcessPac.ppUserControls.PathItem PathItem = ListView.GetPathItemByIndex(n);
                if (PathItem.HasTarget )
                {
                    {
                        Matrix4 MatrixWorld = PathItem.LgTarget.Target.Transform.GlobalMatrix;

                        if (PathItem.IsCircTarget)
                        {
                            CircViaPoint = MatrixWorld.Translation;
                        }
                        else if (PathItem.MotionType == (int)ABB.Robotics.RobotStudio.Stations.MotionType.Circular)
                        {
                            ToPoint = MatrixWorld.Translation;
                            CircPointDistance += GetCircleSegmentLength(NewXYZ, CircViaPoint, ToPoint);
                            CircPointDistances.Add(CircPointDistance);

                            NewXYZ = ToPoint;
                        }
                        else
                        {
                            ToPoint = MatrixWorld.Translation;
                            CircPointDistance += (ToPoint.Subtract(NewXYZ)).Length();
                            CircPointDistances.Add(CircPointDistance);

                            NewXYZ = ToPoint;
                        }

                    }
                }
            }



            // DeltaOffset is the end offset minus the start offset. Each middle target receives
            // start + delta × (cumulative length / total).
            Vector3 PathItemsOffset = FirstPI.LgTarget.Offset;
            Vector3 DeltaOffset = LastPI.LgTarget.Offset - PathItemsOffset;


            int CircPointIndex = -1;
            // Example: a start offset z of 0, an end z of 10, and entries 50 and 100 with a total
            // of 100 give the middle target a z of 5. The loop bound excludes the end.
            for (int i = FirstPI.Index + 1; i < LastPI.Index; i++)
            {
                ProcessPac.ppUserControls.PathItem PathItem = ListView.GetPathItemByIndex(i);
                if (PathItem.HasTarget && !PathItem.IsCircTarget)
                {
                    CircPointIndex++;
                    double Length = ((double)CircPointDistances[CircPointIndex]);
                    Vector3 NewOffset = PathItem.LgTarget.Offset;
                    // The X component is blended only when IncludeX_Offset is true. Otherwise
                    // NewOffset keeps the X value read from the target.
                    if (IncludeX_Offset)
                    {
                        NewOffset.x = PathItemsOffset.x + DeltaOffset.x * (Length / CircPointDistance);
                    }
                    NewOffset.y = PathItemsOffset.y + DeltaOffset.y * (Length / CircPointDistance);
                    NewOffset.z = PathItemsOffset.z + DeltaOffset.z * (Length / CircPointDistance);
                    PathItem.LgTarget.SetOffset(NewOffset, false);

                    // The circ point before a circular move receives the same offset.
                    if (PathItem.MotionType == (int)ABB.Robotics.RobotStudio.Stations.MotionType.Circular)
                    {
                        ListView.GetPathItemByIndex(PathItem.Index - 1).LgTarget.SetOffset(PathItem.LgTarget.Offset, false);
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Optimizes the Spin Angle for the Selected Tool Tourch for the Selected Target items
        /// </summary>
        /// <returns>Success</returns>
        public bool OptimizeSpinAngle(out int IndexSelectedItem, double NumberOfTests, double TestAngleStep,
                                            double[] AxesWeight, bool CheckJointAxis5_Sign,
                                            bool CheckJointAxis5_MinAngle, double JointAxis5_MinAngle,
                                            bool SetAxis2_InitZero)
        {
            // For each marked or selected Cartesian target in the range, this method tries
            // rotations about the target's Z axis in TestAngleStep increments, NumberOfTests each
            // way. It keeps the rotation whose joint solution sorts first in JointData. The first
            // reachable target only serves as the reference: its joint values seed JointData. Each
            // accepted solution then becomes the seed for the next target, so each choice builds
            // on the previous one.
            ProcessPac.Operations.JumpTo JumpToInst = new ProcessPac.Operations.JumpTo(this);
            ProcessPac.ppUserControls.ItemListView ListView = ActiveView;
            int FirstIndex = ListView.SelectedIndexMin;
            int LastIndex = ListView.SelectedIndexMax;
            IndexSelectedItem = ActiveView.ActivePathItem.Index;

            ProcessPac.ObjectLogic.LgTask LgTask = new ProcessPac.ObjectLogic.LgTask(ListView.RsData);
            Mechanism Motor = LgTask.Task.Mechanism;
            // Non-robot mechanisms return false at once; the out parameter has already been set.
            if (LgTask.Task.Mechanism.MechanismType != MechanismType.Robot)
            {
                return false;
            }

            // The extra log output below is written only when this flag is true.
            bool DebugSpinAngle = false;

            // JointInitialized stays false until a reference target has been reached. FirstTarget
            // then supplies the configuration data assigned to every trial target.
            bool JointInitialized = false;
            RsTarget FirstTarget = null;
            ProcessPac.ObjectLogic.PpRobotJointAnglesData JointData = new ProcessPac.ObjectLogic.PpRobotJointAnglesData();
            new ProcessPac.RobotConfigurationTools.RobotConfiguration();

            for (int i = FirstIndex; i <= LastIndex; i++)
            {
                ProcessPac.ppUserControls.PathItem PathItem = ListView.GetPathItemByIndex(i);

                // Joint targets are skipped before the marked/selected test.
                if (PathItem.HasJointTarget)
                {
                    //...this code is only applicable to CartesianTargets
                    continue;
                }

                if (PathItem.HasTarget && ((PathItem.Marked | PathItem.Selected)))
                {
                    RsTarget Target = PathItem.LgTarget.Target;
                    if (!JointInitialized)
                    {
                        // The first marked target that can be jumped to becomes the reference and
                        // is not optimized itself. If that jump fails, the next marked target is
                        // tried as the reference.
                        if (JumpToInst.JumpToIndex(i, true, false, true))
                        {
                            JointInitialized = true;
                            FirstTarget = Target;
                            double[] Joints_deg = Motor.GetJointValues();
                            // With SetAxis2_InitZero, the second joint value of the seed is forced
                            // to 0 before it enters JointData. The same is done each time the seed
                            // is updated later.
                            if (SetAxis2_InitZero) { Joints_deg[1] = 0; }
                            JointData = new ProcessPac.ObjectLogic.PpRobotJointAnglesData(Joints_deg, AxesWeight, JointAxis5_MinAngle);

                            // Redraws the graphics, lets pending UI messages run, then pauses for
                            // 500 ms.
                            GraphicControl.UpdateAll();
                            System.Windows.Forms.Application.DoEvents();
                            Thread.Sleep(500);

                            var ConfigSetting = PathItem.LgTarget.ConfigSetting;

                            if (DebugSpinAngle)
                            {
                                string Msg = "Debugging...InitAngles: (";
                                for (int j = 0; j < Joints_deg.Length; j++)
                                {
                                    Msg += ", " + (Joints_deg[j] * 180 / Math.PI).ToString("0.0");
                                }
                                Msg += ") config(" + Target.RobTarget.ConfigurationData.Cf1.ToString() + ", " +
                                                     Target.RobTarget.ConfigurationData.Cf4.ToString() + ", " +
                                                     Target.RobTarget.ConfigurationData.Cf6.ToString() + ", " +
                                                     Target.RobTarget.ConfigurationData.Cfx.ToString() + ")";
                                MainClass.OutputLog(LogMessageSeverity.Information, string.Empty, Msg);
                            }
                        }
                        continue;
                    }
                    // The loop ends when a best spin is found and applied, when applying it fails,
                    // or when a pass with ConfigSearchDone false finds no candidate. Otherwise the
                    // target's status is set to Unknown and the loop repeats, reading the status
                    // again at the top.
                    bool ConfigLoopDone = false;
                    bool ConfigSearchDone = true;
                    while (!ConfigLoopDone)
                    {
                        // Stored configuration path: the mechanism jumps to the target as it is. A
                        // failed jump logs a warning and clears ConfigSearchDone, so the unrotated
                        // pose is not added as a candidate.
                        if (Target.RobTarget.ConfigurationStatus >= ConfigurationStatus.Value)
                        {
                            ConfigSearchDone = true;
                            if (!JumpToInst.JumpToIndex(i, true, false, false))
                            {
                                MainClass.OutputLog(LogMessageSeverity.Warning, string.Empty, "Optimization Targets: " + PathItem.ItemName + " Not able to JumpTo current target pose");
                                ConfigSearchDone = false;
                            }
                        }
                        else
                        {
                            // Configuration search path: after a jump, all configurations for the
                            // active tool are listed. Each one becomes a candidate measured
                            // against the current seed angles, and the sorted first candidate is
                            // applied and stored on the target with status Value. ConfigSearchDone
                            // stays false here, so angle 0 is not added below.
                            ConfigSearchDone = false;
                            if (JumpToInst.JumpToIndex(i, false, true, false))
                            {
                                ConfigurationData[] ConfigurationDataArr = Motor.GetAllConfigurations(Target, LgTask.Task.ActiveTool, true);
                                if (ConfigurationDataArr.Length == 0)
                                {
                                    ConfigSearchDone = false;
                                }
                                else
                                {
                                    ProcessPac.ObjectLogic.PpRobotJointAnglesData NewConfig = new ProcessPac.ObjectLogic.PpRobotJointAnglesData(JointData.InitJointAngles);
                                    for (int j = 0; j < ConfigurationDataArr.Length; j++)
                                    {
                                        NewConfig.AddItem(new ProcessPac.ObjectLogic.PpRobotJointAngle(NewConfig.InitJointAngles, ConfigurationDataArr[j].GetJointValues()));
                                    }
                                    // Sorting uses PpRobotJointAngle's own ordering, so index 0 is
                                    // the candidate that type ranks first against the seed.
                                    NewConfig.List.Sort();
                                    ProcessPac.ObjectLogic.PpRobotJointAngle BestAngles = NewConfig.List[0];
                                    if (Motor.SetJointValues(BestAngles.JointAngles, false))
                                    {
                                        ProcessPac.ObjectLogic.LgMech LgMech = new ProcessPac.ObjectLogic.LgMech(Motor);
                                        PathItem.LgTarget.SetConfiguration(Motor.GetConfiguration(), LgMech.GetConfigSetting(), ConfigurationStatus.Value);
                                        MainClass.OutputLog(LogMessageSeverity.Information, string.Empty, "Optimization Targets: " + PathItem.ItemName + " New configuration found: " + Target.RobTarget.ConfigurationData.ToString());
                                    }
                                }
                            }
                        }



                        // Redraws and pauses for 10 ms before the mechanism's joint values are
                        // sampled for the spin trials.
                        GraphicControl.UpdateAll();
                        System.Windows.Forms.Application.DoEvents();
                        Thread.Sleep(10);

                        ProcessPac.ObjectLogic.LgTargetMath TargetMath = new ProcessPac.ObjectLogic.LgTargetMath(Target);
                        // For each trial, the target matrix is taken into the mechanism base
                        // frame, rotated about its own Z axis through its own position, then
                        // mapped back to world.
                        Matrix4 MotorsBaseInv = Motor.Transform.GlobalMatrix.Inverse();
                        Matrix4 NewMatrix = new Matrix4();
                        double Angle = 0;
                        double[] TestJointAngles_deg = Motor.GetJointValues();
                        //....I/K solution 0
                        if (ConfigSearchDone)
                        {
                            // When the pass started from a stored configuration that could be
                            // reached, the current joint values are entered as the angle 0
                            // candidate.
                            int MotionType = PathItem.MotionType;
                            ProcessPac.ObjectLogic.PpRobotJointAngle JointAngles;
                            // For joint motion, the axis 5 sign and minimum-angle checks follow
                            // the caller's flags. For any other motion type, both checks are
                            // always requested.
                            if (MotionType == (int)ABB.Robotics.RobotStudio.Stations.MotionType.Joint)
                            {
                                JointAngles = JointData.AddItem(Angle, TestJointAngles_deg, CheckJointAxis5_Sign, CheckJointAxis5_MinAngle);
                            }
                            else
                            {
                                JointAngles = JointData.AddItem(Angle, TestJointAngles_deg, true, true);
                            }
                            if (JointAngles != null && DebugSpinAngle)
                            {
                                MainClass.OutputLog(LogMessageSeverity.Information, string.Empty, "Debugging...SpinAngle: " + (0).ToString("0.0") + " Valid: " + JointAngles.ToString());
                            }
                        }
                        // Positive sweep: trial k uses angle k × TestAngleStep, for k from 1 to
                        // NumberOfTests. Example: 6 tests with a step of 0.1 rad try 0.1 to 0.6
                        // rad; the negative sweep below tries −0.1 to −0.6 rad.
                        for (int j = 0; j < NumberOfTests; j++)
                        {
                            Angle += TestAngleStep;
                            NewMatrix = MotorsBaseInv.Multiply(TargetMath.TargetMatrix);
                            NewMatrix.Rotate(NewMatrix.Translation, new Vector3(NewMatrix.z), Angle);
                            ProcessPac.ObjectLogic.LgTargetMath TestTarget = new ProcessPac.ObjectLogic.LgTargetMath(TargetMath.RefMatrix, NewMatrix);
                            double TestTargetSpin = TestTarget.AngleXYS.z;

                            try
                            {
                                // Each trial adds a temporary robtarget declaration and target to
                                // the task. They carry the reference target's configuration data
                                // and this target's external axes, so inverse kinematics can run
                                // on the rotated pose.
                                RsRobTarget TestRobTarget = new RsRobTarget();
                                TestRobTarget.Name = LgTask.GetTargetName();
                                LgTask.Task.DataDeclarations.Add(TestRobTarget);
                                TestRobTarget.ConfigurationData = FirstTarget.RobTarget.ConfigurationData;
                                ExternalAxisValues ExtAxes1 = Target.RobTarget.GetExternalAxes(true);
                                TestRobTarget.SetExternalAxes(ExtAxes1, true);
                                RsTarget TestTarget1;
                                TestTarget1 = new RsTarget(Target.WorkObject, TestRobTarget);
                                TestTarget1.Transform.GlobalMatrix = Motor.Transform.GlobalMatrix.Multiply(NewMatrix);
                                LgTask.Task.Targets.Add(TestTarget1);

                                // A failed checked solve falls through to the unchecked solve
                                // below. Both branches handle a solution the same way: motion-type
                                // checks, then a candidate that is not null is shown on the
                                // mechanism. TestJointAngles_deg is passed by ref, so each solve
                                // overwrites it.
                                if (Motor.CalculateInverseKinematics(TestTarget1, LgTask.Task.ActiveTool, true, ref TestJointAngles_deg))   //calcjoints using configuration checking
                                {
                                    int MotionType = PathItem.MotionType;
                                    ProcessPac.ObjectLogic.PpRobotJointAngle JointAngles;
                                    if (MotionType == (int)ABB.Robotics.RobotStudio.Stations.MotionType.Joint)
                                    {
                                        JointAngles = JointData.AddItem(Angle, TestJointAngles_deg, CheckJointAxis5_Sign, CheckJointAxis5_MinAngle);
                                    }
                                    else
                                    {
                                        JointAngles = JointData.AddItem(Angle, TestJointAngles_deg, true, true);
                                    }
                                    if (JointAngles != null)
                                    {
                                        Motor.SetJointValues(TestJointAngles_deg, false);
                                        GraphicControl.UpdateAll();
                                        System.Windows.Forms.Application.DoEvents();
                                        Thread.Sleep(5);
                                        if (DebugSpinAngle)
                                        {
                                            MainClass.OutputLog(LogMessageSeverity.Information, string.Empty, "Debugging...SpinAngle: " + (TestTargetSpin * 180 / Math.PI).ToString("0.0") + " Valid: " + JointAngles.ToString());
                                        }
                                    }
                                }
                                else if (Motor.CalculateInverseKinematics(TestTarget1, LgTask.Task.ActiveTool, false, ref TestJointAngles_deg))   //calcjoints NOT using configuration checking
                                {
                                    int MotionType = PathItem.MotionType;
                                    ProcessPac.ObjectLogic.PpRobotJointAngle JointAngles;
                                    if (MotionType == (int)ABB.Robotics.RobotStudio.Stations.MotionType.Joint)
                                    {
                                        JointAngles = JointData.AddItem(Angle, TestJointAngles_deg, CheckJointAxis5_Sign, CheckJointAxis5_MinAngle);
                                    }
                                    else
                                    {
                                        JointAngles = JointData.AddItem(Angle, TestJointAngles_deg, true, true);
                                    }
                                    if (JointAngles != null)
                                    {
                                        Motor.SetJointValues(TestJointAngles_deg, false);
                                        GraphicControl.UpdateAll();
                                        System.Windows.Forms.Application.DoEvents();
                                        Thread.Sleep(5);
                                        if (DebugSpinAngle)
                                        {
                                            MainClass.OutputLog(LogMessageSeverity.Information, string.Empty, "Debugging...SpinAngle: " + (TestTargetSpin * 180 / Math.PI).ToString("0.0") + " Valid: " + JointAngles.ToString());
                                        }
                                    }
                                }
                                else
                                {
                                    if (DebugSpinAngle)
                                    {
                                        MainClass.OutputLog(LogMessageSeverity.Error, string.Empty, "Debugging...SpinAngle: " + (TestTargetSpin * 180 / Math.PI).ToString("0.0") + " Unreachable");
                                    }
                                }

                                // The temporary declaration and target are removed at the end of
                                // the trial. Any exception inside a trial is caught and ignored,
                                // and the sweep continues with the next angle.
                                LgTask.Task.DataDeclarations.Remove(TestRobTarget);
                                LgTask.Task.Targets.Remove(TestTarget1);
                            }
                            catch { }
                        }

                        // Angle is reset so that the negative sweep mirrors the positive one from
                        // zero.
                        Angle = 0;
                        for (int j = 0; j < NumberOfTests; j++)
                        {
                            Angle -= TestAngleStep;
                            NewMatrix = MotorsBaseInv.Multiply(TargetMath.TargetMatrix);
                            NewMatrix.Rotate(NewMatrix.Translation, new Vector3(NewMatrix.z), Angle);
                            ProcessPac.ObjectLogic.LgTargetMath TestTarget = new ProcessPac.ObjectLogic.LgTargetMath(TargetMath.RefMatrix, NewMatrix);
                            double TestTargetSpin = TestTarget.AngleXYS.z;

                            try
                            {
                                RsRobTarget TestRobTarget2 = new RsRobTarget();
                                TestRobTarget2.Name = LgTask.GetTargetName();
                                LgTask.Task.DataDeclarations.Add(TestRobTarget2);
                                TestRobTarget2.ConfigurationData = FirstTarget.RobTarget.ConfigurationData;
                                ExternalAxisValues ExtAxes2 = Target.RobTarget.GetExternalAxes(true);
                                TestRobTarget2.SetExternalAxes(ExtAxes2, true);
                                RsTarget TestTarget2;
                                TestTarget2 = new RsTarget(Target.WorkObject, TestRobTarget2);
                                TestTarget2.Transform.GlobalMatrix = Motor.Transform.GlobalMatrix.Multiply(NewMatrix);
                                LgTask.Task.Targets.Add(TestTarget2);

                                if (Motor.CalculateInverseKinematics(TestTarget2, LgTask.Task.ActiveTool, true, ref TestJointAngles_deg))   //calcjoints using configuration checking
                                {
                                    int MotionType = PathItem.MotionType;
                                    ProcessPac.ObjectLogic.PpRobotJointAngle JointAngles;
                                    if (MotionType == (int)ABB.Robotics.RobotStudio.Stations.MotionType.Joint)
                                    {
                                        JointAngles = JointData.AddItem(Angle, TestJointAngles_deg, CheckJointAxis5_Sign, CheckJointAxis5_MinAngle);
                                    }
                                    else
                                    {
                                        JointAngles = JointData.AddItem(Angle, TestJointAngles_deg, true, true);
                                    }
                                    if (JointAngles != null)
                                    {
                                        Motor.SetJointValues(TestJointAngles_deg, false);
                                        GraphicControl.UpdateAll();
                                        System.Windows.Forms.Application.DoEvents();
                                        Thread.Sleep(5);
                                        if (DebugSpinAngle)
                                        {
                                            MainClass.OutputLog(LogMessageSeverity.Information, string.Empty, "Debugging...SpinAngle: " + (TestTargetSpin * 180 / Math.PI).ToString("0.0") + " Valid: " + JointAngles.ToString());
                                        }
                                    }
                                }
                                else if (Motor.CalculateInverseKinematics(TestTarget2, LgTask.Task.ActiveTool, false, ref TestJointAngles_deg))   //calcjoints NOT using configuration checking
                                {
                                    int MotionType = PathItem.MotionType;
                                    ProcessPac.ObjectLogic.PpRobotJointAngle JointAngles;
                                    if (MotionType == (int)ABB.Robotics.RobotStudio.Stations.MotionType.Joint)
                                    {
                                        JointAngles = JointData.AddItem(Angle, TestJointAngles_deg, CheckJointAxis5_Sign, CheckJointAxis5_MinAngle);
                                    }
                                    else
                                    {
                                        JointAngles = JointData.AddItem(Angle, TestJointAngles_deg, true, true);
                                    }
                                    if (JointAngles != null)
                                    {
                                        Motor.SetJointValues(TestJointAngles_deg, false);
                                        GraphicControl.UpdateAll();
                                        System.Windows.Forms.Application.DoEvents();
                                        Thread.Sleep(5);
                                        if (DebugSpinAngle)
                                        {
                                            MainClass.OutputLog(LogMessageSeverity.Information, string.Empty, "Debugging...SpinAngle: " + (TestTargetSpin * 180 / Math.PI).ToString("0.0") + " Valid: " + JointAngles.ToString());
                                        }
                                    }
                                }
                                else
                                {
                                    if (DebugSpinAngle)
                                    {
                                        MainClass.OutputLog(LogMessageSeverity.Error, string.Empty, "Debugging...SpinAngle: " + (TestTargetSpin * 180 / Math.PI).ToString("0.0") + " Unreachable");
                                    }
                                }

                                LgTask.Task.DataDeclarations.Remove(TestRobTarget2);
                                LgTask.Task.Targets.Remove(TestTarget2);
                            }
                            catch { }
                        }

                        // If any trial produced a candidate, the list is sorted and the first
                        // candidate's joints are applied. On success, the target is rotated
                        // locally about Z by that candidate's SpinAngle and stored with the
                        // mechanism's configuration and status Value.
                        if (JointData.List.Count > 0)
                        {
                            JointData.List.Sort();
                            ProcessPac.ObjectLogic.PpRobotJointAngle BestAngles = JointData.List[0];
                            if (Motor.SetJointValues(BestAngles.JointAngles, false))
                            {
                                TargetMath.TargetMatrix_RotateXYZ_Local(new Vector3(0, 0, BestAngles.SpinAngle));
                                TargetMath.UpdateTarget(ref Target);
                                ProcessPac.ObjectLogic.LgMech LgMech = new ProcessPac.ObjectLogic.LgMech(Motor);
                                PathItem.LgTarget.UpdateTarget(TargetMath.TargetMatrix, LgMech.Mechanism.GetConfiguration(), LgMech.GetConfigSetting(), ConfigurationStatus.Value);

                                // The program pointer is shown on this item and IndexSelectedItem
                                // moves to it. After the loop, IndexSelectedItem names the last
                                // target that succeeded.
                                PathItem.ShowProgPointer = true;
                                IndexSelectedItem = PathItem.Index;
                                var ConfigSetting = PathItem.LgTarget.ConfigSetting;

                                GraphicControl.UpdateAll();
                                System.Windows.Forms.Application.DoEvents();
                                Thread.Sleep(10);

                                // The accepted joints become the seed for the next target.
                                JointData.InitJointAngles = BestAngles.JointAngles;
                                if (SetAxis2_InitZero) { JointData.InitJointAngles[1] = 0; }
                                MainClass.OutputLog(LogMessageSeverity.Information, string.Empty, "Optimization Targets Succeeded: " + PathItem.ItemName + " Spin angle:" + (TargetMath.AngleXYS.z * 180 / Math.PI).ToString("0.0"));
                                if (DebugSpinAngle) { MainClass.OutputLog(LogMessageSeverity.Information, string.Empty, "Optimization Targets Succeeded: " + PathItem.ItemName + " Spin angle:" + (TargetMath.AngleXYS.z * 180 / Math.PI).ToString("0.0") + "  " + BestAngles.ToString()); }
                            }
                            else
                            {
                                // If the best candidate's joints cannot be set, the configuration
                                // is marked Unknown and the loop ends for this target.
                                PathItem.LgTarget.SetConfiguration(ConfigurationStatus.Unknown);
                                MainClass.OutputLog(LogMessageSeverity.Error, string.Empty, "Optimization Targets Failed: " + PathItem.ItemName + " robot cannot reach the target with best spin angle. Angle to Spin: " + (BestAngles.SpinAngle * 180 / Math.PI).ToString("0.0"));
                            }
                            ConfigLoopDone = true;
                        }
                        else
                        {
                            // With no candidate, a pass with ConfigSearchDone false ends the loop;
                            // otherwise the flag is cleared and the loop repeats. In both cases
                            // the status becomes Unknown and a failure is logged.
                            if (!ConfigSearchDone)
                            {
                                ConfigLoopDone = true;
                            }
                            else
                            {
                                ConfigSearchDone = false;
                            }
                            PathItem.LgTarget.SetConfiguration(ConfigurationStatus.Unknown);
                            MainClass.OutputLog(LogMessageSeverity.Error, string.Empty, "Optimization Targets Failed: " + PathItem.ItemName + " No valid spin angle found.");
                        }
                        // Candidates are cleared after every pass, so the next pass or target
                        // starts with an empty list.
                        JointData.List.Clear();
                    }
                }
            }
            // Returns true for a robot task whatever the per-target outcomes; failures are
            // reported only in the log.
            return true;
        }


        /// <summary>
        /// build a tool line from the tool center point through the selected target
        /// The tool and the line pivots around the selected Target
        /// The pivot is adjusted so the tool is moved linearly on the tool center line
        /// </summary>
        public bool PivotToolFromTCPTowardsRCS(out int IndexSelectedItem, double MinAngle, double MaxAngle, bool AlignTool_X)
        {
            ProcessPac.Operations.JumpTo JumpToInst = new ProcessPac.Operations.JumpTo(this);
            ProcessPac.ppUserControls.ItemListView ListView = ActiveView;
            int FirstIndex = ListView.SelectedIndexMin;
            int LastIndex = ListView.SelectedIndexMax;

            IndexSelectedItem = ActiveView.ActivePathItem.Index;

            ProcessPac.ObjectLogic.LgTask LgTask = new ProcessPac.ObjectLogic.LgTask(ListView.RsData);
            // Needs a robot with exactly one flange. Otherwise nothing changes and true is
            // returned.
            if (LgTask.Task.Mechanism.MechanismType == MechanismType.Robot)
            {
                Flange[] Flanges = LgTask.Task.Mechanism.GetFlanges();
                if (Flanges.Length == 1)
                {
                    Matrix4 Matrix = Flanges[0].GlobalMatrix;
                    // The pivot point lies on the flange's Z axis, offset by the Z translation of
                    // the active tool frame, taken at the mechanism's current pose. Example: a
                    // tool frame translation z of 0.2 puts the point 0.2 along the flange Z axis.
                    Matrix.TranslateLocal(0, 0, LgTask.Task.ActiveTool.Frame.Translation.z);
                    // The active tool frame's global X axis, used only when AlignTool_X is set.
                    Vector3 X = new Vector3(LgTask.Task.ActiveTool.Frame.GlobalMatrix.x);

                    for (int i = FirstIndex; i <= LastIndex; i++)
                    {
                        ProcessPac.ppUserControls.PathItem PathItem = ListView.GetPathItemByIndex(i);
                        if (PathItem.HasTarget && ((PathItem.Marked | PathItem.Selected)))
                        {
                            RsTarget Target = PathItem.LgTarget.Target;
                            ProcessPac.ObjectLogic.LgTargetMath TargetMath = new ProcessPac.ObjectLogic.LgTargetMath(Target);
                            bool[] ActiveAngleAxes = new bool[3];
                            ActiveAngleAxes[0] = true;
                            ActiveAngleAxes[1] = true;
                            ActiveAngleAxes[2] = false;
                            // The first two AngleXYS components are set to 0, and the mask leaves
                            // out the third. The target is then pivoted towards the pivot point
                            // within MinAngle..MaxAngle.
                            TargetMath.SetAngleXYS(new Vector3(0, 0, 0), ActiveAngleAxes);
                            TargetMath.PivotToolTowardsPosition(Matrix.Translation, MinAngle, MaxAngle);

                            if (AlignTool_X)
                            {
                                TargetMath.TargetMatrix_RotateAround_Z_To_Vector(X);
                            }
                            TargetMath.UpdateTarget(ref Target);
                        }
                    }
                    // Afterwards the mechanism jumps back to the active item; the result of that
                    // jump is not checked.
                    JumpToInst.JumpToIndex(IndexSelectedItem, true, false, true);
                }
            }
            return true;
        }

        /// <summary>
        /// turns the X-axis of the marked targets to the X-axis of the active target
        /// </summary>
        public bool AlignToolXtoSelectedToolX(out int IndexSelectedItem)
        {
            ProcessPac.Operations.JumpTo JumpToInst = new ProcessPac.Operations.JumpTo(this);
            ProcessPac.ppUserControls.ItemListView ListView = ActiveView;
            int FirstIndex = ListView.SelectedIndexMin;
            int LastIndex = ListView.SelectedIndexMax;

            ProcessPac.ppUserControls.PathItem RefPathItem = ActiveView.ActivePathItem;
            IndexSelectedItem = RefPathItem.Index;
            // The active item is the reference and must have a target. Otherwise a user message is
            // created and false is returned.
            if (!RefPathItem.HasTarget) { return pvShowUserErrorMessage(ListView, IndexSelectedItem, ProcessPac.OtherForms.UserMessage.eType.InterpolateError, ResManager.GetString("MSG_MUST_BE_MOTION_ITEM")); }

            ProcessPac.ObjectLogic.LgTask LgTask = new ProcessPac.ObjectLogic.LgTask(ListView.RsData);
            // If the mechanism is not a robot, or the reference cannot be reached, nothing changes
            // and true is returned.
            if (LgTask.Task.Mechanism.MechanismType == MechanismType.Robot && JumpToInst.JumpToIndex(IndexSelectedItem, false, true, false))
            {
                // The reference X axis is read in world coordinates after the jump.
                Vector3 X = new Vector3(RefPathItem.LgTarget.Target.Transform.GlobalMatrix.x);

                for (int i = FirstIndex; i <= LastIndex; i++)
                {
                    if (i != IndexSelectedItem)
                    {
                        ProcessPac.ppUserControls.PathItem PathItem = ListView.GetPathItemByIndex(i);
                        // Only marked items count here; selection alone is not enough. Approach
                        // and depart items are skipped, and each item must be reachable by JumpTo
                        // before it is turned about its Z axis towards the reference X.
                        if (PathItem.HasTarget && !PathItem.IsApproachOrDepart && PathItem.Marked && JumpToInst.JumpToIndex(i, false, true, false))
                        {
                            ProcessPac.ObjectLogic.LgTargetMath TargetMath = new ProcessPac.ObjectLogic.LgTargetMath(PathItem.LgTarget.Target);
                            TargetMath.TargetMatrix_RotateAround_Z_To_Vector(X);
                            PathItem.LgTarget.SetTargetMatrix(TargetMath);
                            // For process start and end items with a RelatedIndex other than −1,
                            // the related item, if it exists, gets SetAppDepPoint(true) after the
                            // turn.
                            if (PathItem.InstructionType == (int)ProcessPac.ObjectLogic.LgTarget.e_InstructionType.ProcEnd || PathItem.InstructionType == (int)ProcessPac.ObjectLogic.LgTarget.e_InstructionType.ProcStart)
                            {
                                if (PathItem.RelatedIndex != -1)
                                {
                                    ProcessPac.ppUserControls.PathItem RelatedPI = ListView.GetPathItemByIndex(PathItem.RelatedIndex);
                                    if (RelatedPI != null)
                                    {
                                        RelatedPI.LgTarget.SetAppDepPoint(true);
                                    }
                                }
                            }
                        }
                    }
                }
                // Returns the mechanism to the reference item at the end; the result of that jump
                // is ignored.
                JumpToInst.JumpToIndex(IndexSelectedItem, false, true, false);
            }
            return true;
        }

        /// <summary>
        /// applies the orientation of the active target to the marked targets
        /// </summary>
        public bool ApplyOrientationFromSelected(out int IndexSelectedItem)
        {
            ProcessPac.Operations.JumpTo JumpToInst = new ProcessPac.Operations.JumpTo(this);
            ProcessPac.ppUserControls.ItemListView ListView = ActiveView;
            int FirstIndex = ListView.SelectedIndexMin;
            int LastIndex = ListView.SelectedIndexMax;

            ProcessPac.ppUserControls.PathItem RefPathItem = ActiveView.ActivePathItem;
            IndexSelectedItem = RefPathItem.Index;
            if (!RefPathItem.HasTarget) { return pvShowUserErrorMessage(ListView, IndexSelectedItem, ProcessPac.OtherForms.UserMessage.eType.InterpolateError, ResManager.GetString("MSG_MUST_BE_MOTION_ITEM")); }

            ProcessPac.ObjectLogic.LgTask LgTask = new ProcessPac.ObjectLogic.LgTask(ListView.RsData);
            // Uses the same reference rules as AlignToolXtoSelectedToolX. Process section items,
            // and items that are neither process section nor ProcVia, take the full reference
            // orientation. ProcVia items are only turned about Z, and may also be tilted.
            if (LgTask.Task.Mechanism.MechanismType == MechanismType.Robot && JumpToInst.JumpToIndex(IndexSelectedItem, false, true, false))
            {
                Matrix4 ReferenceMatrix = RefPathItem.LgTarget.Target.Transform.GlobalMatrix;

                for (int i = FirstIndex; i <= LastIndex; i++)
                {
                    if (i != IndexSelectedItem)
                    {
                        ProcessPac.ppUserControls.PathItem PathItem = ListView.GetPathItemByIndex(i);
                        if (PathItem.HasTarget && !PathItem.IsApproachOrDepart && PathItem.Marked && JumpToInst.JumpToIndex(i, false, true, false))
                        {
                            if (PathItem.IsProcessSection)
                            {//...plasma cutting
                                PathItem.LgTarget.ApplyOrientFromReference(ReferenceMatrix);
                                if ((PathItem.InstructionType == (int)ProcessPac.ObjectLogic.LgTarget.e_InstructionType.ProcEnd | PathItem.InstructionType == (int)ProcessPac.ObjectLogic.LgTarget.e_InstructionType.ProcStart))
                                {
                                    if (PathItem.RelatedIndex != -1)
                                    {
                                        ProcessPac.ppUserControls.PathItem RelatedPI = ListView.GetPathItemByIndex(PathItem.RelatedIndex);
                                        if (RelatedPI != null)
                                        {
                                            RelatedPI.LgTarget.SetAppDepPoint(true);
                                        }
                                    }
                                }
                            }
                            else if (PathItem.InstructionType == (int)ProcessPac.ObjectLogic.LgTarget.e_InstructionType.ProcVia)
                            {
                                // For a ProcVia item with search type Grove that is not a via
                                // target, the reference matrix is expressed in the target's
                                // reference frame and its Z axis is reversed.
                                if (PathItem.LgTarget.SearchType == (int)ProcessPac.ObjectLogic.LgTarget.eSearchType.Grove && !PathItem.IsViaTarget)
                                {
                                    ProcessPac.ObjectLogic.LgTargetMath TargetMath = new ProcessPac.ObjectLogic.LgTargetMath(PathItem.LgTarget.Target);
                                    Matrix4 RCS_Matrix = PathItem.LgTarget.Target.ReferenceFrame.GlobalMatrix.Inverse();
                                    Matrix4 RCS_Reference = RCS_Matrix.Multiply(ReferenceMatrix);
                                    Vector3 ReferenceZ = new Vector3(RCS_Reference.z);
                                    Vector3 ZDown = ReferenceZ.Multiply(-1);
                                    // The tilt is applied only when the reversed axis has a Z
                                    // component above 0.05; otherwise the item is left unchanged.
                                    // Example: ZDown (0, 0.5, 0.866) gives Atan(0.577) ≈ 30°. The
                                    // reference frame is then rotated locally by −30° about X
                                    // before the Z turn to the reference X.
                                    if (ZDown.z > 0.05)
                                    {
                                        double AngleX_Rot = Math.Atan(ZDown.y / ZDown.z);
                                        Vector3 AngleX_Vec = new Vector3(-AngleX_Rot, 0, 0);

                                        TargetMath.RefMatrix_RotateXYZ_Local(AngleX_Vec, true);
                                        TargetMath.TargetMatrix_RotateAround_Z_To_Vector(new Vector3(ReferenceMatrix.x));

                                        PathItem.LgTarget.SetTargetMatrix(TargetMath);
                                        // The view then adjusts the via point of the changed item.
                                        ListView.AdjustViaPoint(i);
                                    }
                                }
                                else if (!PathItem.IsViaTarget)
                                {
                                    // Other ProcVia items that are not via targets keep their tilt
                                    // and are only turned about Z to the reference X. ProcVia via
                                    // targets are not changed.
                                    ProcessPac.ObjectLogic.LgTargetMath TargetMath = new ProcessPac.ObjectLogic.LgTargetMath(PathItem.LgTarget.Target);
                                    TargetMath.TargetMatrix_RotateAround_Z_To_Vector(new Vector3(ReferenceMatrix.x));
                                    PathItem.LgTarget.SetTargetMatrix(TargetMath);
                                    ListView.AdjustViaPoint(i);
                                }
                            }
                            else
                            {
                                // Items that are neither process section nor ProcVia take the full
                                // reference orientation.
                                PathItem.LgTarget.ApplyOrientFromReference(ReferenceMatrix);
                            }
                        }
                    }
                }
                JumpToInst.JumpToIndex(IndexSelectedItem, false, true, false);
            }
            return true;
        }

        /// <summary>
        /// interpolate the robot axes between the first and last selected AirMove item
        /// AirMove items between the first and last selected AirMove items are also interpolated
        /// </summary>
        public bool InterpolateRobotWristAxes(out int IndexLastModifiedItem)
        {
            ProcessPac.Operations.JumpTo JumpToInst = new ProcessPac.Operations.JumpTo(this);
            ProcessPac.ppUserControls.ItemListView ListView = ActiveView;
            int FirstIndex = ListView.SelectedIndexMin;
            int LastIndex = ListView.SelectedIndexMax;
            // Collects the joint values and TCP positions of the motion items in the selected
            // range and lets PpInterpolateInfoList interpolate the wrist axes between the two
            // ends. New values are then written to the middle items. IndexLastModifiedItem starts
            // at the range end and moves to each middle item that is updated and reached.
            IndexLastModifiedItem = LastIndex;
            // The first check fails only when neither end is a motion item. The next checks reject
            // a last item that is not a motion item or is circular. A non-motion first item is
            // otherwise allowed, and the loop skips it.
            if (!ListView.GetPathItemByIndex(FirstIndex).IsMotionInst && !ListView.GetPathItemByIndex(LastIndex).IsMotionInst) { return pvShowUserErrorMessage(ListView, FirstIndex, ProcessPac.OtherForms.UserMessage.eType.InterpolateError, ResManager.GetString("MSG_MUST_BE_MOTION_ITEM")); }
            if (!ListView.GetPathItemByIndex(LastIndex).IsMotionInst) { return pvShowUserErrorMessage(ListView, LastIndex, ProcessPac.OtherForms.UserMessage.eType.InterpolateError, ResManager.GetString("MSG_MUST_BE_MOTION_ITEM")); }
            if (ListView.GetPathItemByIndex(LastIndex).MotionType == (int)ABB.Robotics.RobotStudio.Stations.MotionType.Circular) { return pvShowUserErrorMessage(ListView, LastIndex, ProcessPac.OtherForms.UserMessage.eType.InterpolateError, ResManager.GetString("MSG_CAN_NOT_BE_CIRCULAR")); }

            ProcessPac.ppUserControls.PpInterpolateInfoList CartItems = new ProcessPac.ppUserControls.PpInterpolateInfoList();
            Vector3 PrePoint = new Vector3();
            ProcessPac.ObjectLogic.LgTask LgTask = new ProcessPac.ObjectLogic.LgTask(ListView.RsData);
            if (LgTask.Task.Mechanism.MechanismType == MechanismType.Robot)
            {
                for (int i = FirstIndex; i <= LastIndex; i++)
                {
                    ProcessPac.ppUserControls.PathItem PathItem = ListView.GetPathItemByIndex(i);
                    if (PathItem.IsMotionInst)
                    {
                        // Every motion item strictly between the range ends must be an Air
                        // instruction. The first item that is not stops the method with a message.
                        if (i != FirstIndex && i != LastIndex && (PathItem.InstructionType != (int)ProcessPac.ObjectLogic.LgTarget.e_InstructionType.Air))
                        { return pvShowUserErrorMessage(ListView, i, ProcessPac.OtherForms.UserMessage.eType.InterpolateError, (ResManager.GetString("MSG_NOT_AN_AIR_MOVE")) + ": " + ResManager.GetString("MSG_OnlyInterpolateAirMove")); }

                        // Each motion item must be reachable. A failed jump stops the method with
                        // a message before anything has been written.
                        if (JumpToInst.JumpToIndex(i, true, false, false))
                        {
                            ProcessPac.ppUserControls.PpInterpolateInfo ItemInfo = new ProcessPac.ppUserControls.PpInterpolateInfo(i);

                            //*******Set robot axes
                            ItemInfo.RobotAxesValuesArray = LgTask.Task.Mechanism.GetJointValues();

                            Vector3 ToolCenterPoint = new Vector3(0, 0, 0);
                            // Joint targets use the first flange's position as their point, or the
                            // origin when the mechanism has no flange. Cartesian items use their
                            // target's position.
                            if (PathItem.HasJointTarget)
                            {
                                Flange[] flanges = LgTask.Task.Mechanism.GetFlanges();
                                if (flanges.Length != 0)
                                {
                                    ToolCenterPoint = flanges[0].GlobalMatrix.Translation;
                                }
                            }
                            else
                            {
                                ToolCenterPoint = PathItem.LgTarget.Target.Transform.GlobalMatrix.Translation;
                            }
                            if (CartItems.Count > 0)
                            {
                                // SegmentLength is the straight distance from the previous
                                // collected item; the first item keeps its default.
                                ItemInfo.SegmentLength = ToolCenterPoint.Subtract(PrePoint).Length();
                            }
                            CartItems.Add(ItemInfo);
                            PrePoint = ToolCenterPoint;
                        }
                        else
                        { return pvShowUserErrorMessage(ListView, i, ProcessPac.OtherForms.UserMessage.eType.InterpolateError, ResManager.GetString("MSG_JUMP_TO_FAILED")); }
                    }
                }
                // At least three items are needed so that there is a middle item. With fewer,
                // false is returned without a message.
                if (CartItems.Count < 3) { return false; }
                if (CartItems.InterpolateRobotWristAxes())
                {
                    // Only the middle entries are written back; the first and last entries keep
                    // their values.
                    for (int i = 1; i < CartItems.Count - 1; i++)
                    {
                        ProcessPac.ppUserControls.PathItem PathItem = ListView.GetPathItemByIndex(CartItems[i].ItemIndex);
                        if (JumpToInst.JumpToIndex(CartItems[i].ItemIndex, true, true, false))			//seems strange, why should we set both axis and
                        {
                            LgTask.Task.Mechanism.SetJointValues(CartItems[i].RobotAxesValuesArray, false);	//...cart values. without cart values we destroy the wirst configuration
                            if (PathItem.HasTarget)
                            {
                                // The item's tool becomes the active tool, so the tool frame read
                                // next belongs to it.
                                LgTask.Task.ActiveTool = PathItem.Tool;
                                //****** Set cart component in an atomic operation
                                ProcessPac.ObjectLogic.LgMech LgMech = new ProcessPac.ObjectLogic.LgMech(LgTask.Task.Mechanism);
                                ProcessPac.ObjectLogic.LgTargetMath TargetMath = new ProcessPac.ObjectLogic.LgTargetMath();
                                // The new orientation comes from the active tool frame at the
                                // interpolated joints, while the target keeps its own position.
                                // The result is stored with status Unknown.
                                TargetMath.TargetMatrix = LgTask.Task.ActiveTool.Frame.GlobalMatrix;
                                TargetMath.SetTargetMatrixTranslation( PathItem.LgTarget.Target.Transform.GlobalMatrix.Translation);
                                PathItem.LgTarget.UpdateTarget(TargetMath.TargetMatrix, LgMech.Mechanism.GetConfiguration(), LgMech.GetConfigSetting(), ConfigurationStatus.Unknown);

                                // A second jump checks reachability. On success the item is
                                // recorded in IndexLastModifiedItem; on failure only a warning is
                                // logged.
                                if (JumpToInst.JumpToIndex(CartItems[i].ItemIndex, true, false, false))
                                {
                                    IndexLastModifiedItem = CartItems[i].ItemIndex;
                                }
                                else
                                {
                                    MainClass.OutputLog(LogMessageSeverity.Warning, LgTask.Task.Name + ResManager.GetString("OUTPUT_TheItemAfterInterpolation") + ": " + PathItem.ItemNameWithID, ResManager.GetString("OUTPUT_NotReachable"));
                                }
                            }
                            else if (PathItem.HasJointTarget)
                            {
                                // Joint targets receive the interpolated robot axes directly.
                                PathItem.JointTarget.SetRobotAxes(CartItems[i].GetRobotAxisValues, true);
                                IndexLastModifiedItem = CartItems[i].ItemIndex;
                            }
                        }
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// interpolate the external axes between the first and last selected MoveItem in the ItemListView
        /// </summary>
        public bool InterpolateExternalAxes(int ViewIndex, int ItemIndexMin, int ItemIndexMax)
        {
            // Works on the view at ViewIndex and the items ItemIndexMin..ItemIndexMax, not on the
            // active selection. A robot task measures path length from its own targets. An
            // external-axis task measures it from the matching items of an open robot view where
            // sync data links them. Other mechanism types return true without changes.
            ProcessPac.ppUserControls.ItemListView ListView = List[ViewIndex];
            ProcessPac.ppUserControls.PpInterpolateInfoList CartItems = new ProcessPac.ppUserControls.PpInterpolateInfoList();
            Vector3 PrePoint = new Vector3();
            ProcessPac.ObjectLogic.LgTask LgTask = new ProcessPac.ObjectLogic.LgTask(ListView.RsData);
            if (LgTask.Task.Mechanism.MechanismType == MechanismType.Robot )
            {
                for (int i = ItemIndexMin; i <= ItemIndexMax; i++)
                {
                    ProcessPac.ppUserControls.PathItem PathItem = ListView.GetPathItemByIndex(i);
                    // Circ and via items are not collected. A circ point gets its values later
                    // through the circular move that follows it.
                    if (PathItem.IsMotionInst && !PathItem.IsViaTarget && !PathItem.IsCircTarget)
                    {
                        ProcessPac.ppUserControls.PpInterpolateInfo ItemInfo = new ProcessPac.ppUserControls.PpInterpolateInfo(i);
                        ProcessPac.ObjectLogic.LgMoveInstruction LgMove = PathItem.GetLgMoveInstruction;
                        // A motion item without a move instruction stops the method with false and
                        // no message.
                        if (LgMove == null) { return false; }

                        if (LgMove.HasToPoint)
                        {
                            RsTarget Target = LgMove.ToPoint;
                            Vector3 ToolCenterPoint = Target.Transform.GlobalMatrix.Translation;
                            ExternalAxisValues ExternalAxes = Target.RobTarget.GetExternalAxes(true);
                            ItemInfo.ExternalAxesValuesArray = ExternalAxes.GetAxisValues();
                            // Exactly six external axis values are required per item; any other
                            // count stops the method with a message.
                            if (ItemInfo.ExternalAxesValuesArray.Length != 6) { return pvShowUserErrorMessage(ListView, i, ProcessPac.OtherForms.UserMessage.eType.InterpolateError, ResManager.GetString("MSG_MISSING_EXT_AXES_VALUES")); }

                            if (CartItems.Count > 0)
                            {
                                // With a circ point, the segment is the arc from the previous
                                // point through that circ point; otherwise it is the straight
                                // distance.
                                if (LgMove.HasCircPoint)
                                {
                                    Vector3 CircPoint = LgMove.CircPoint.Transform.GlobalMatrix.Translation;
                                    ItemInfo.SegmentLength = GetCircleSegmentLength(PrePoint, CircPoint, ToolCenterPoint);
                                }
                                else
                                {
                                    ItemInfo.SegmentLength = ToolCenterPoint.Subtract(PrePoint).Length();
                                }

                            }
                            CartItems.Add(ItemInfo);
                            PrePoint = ToolCenterPoint;
                        }
                        else if (LgMove.HasJointPos && PathItem.JumpTo(false))
                        {
                            // A joint-position item counts only if PathItem.JumpTo(false)
                            // succeeds; a failed jump leaves it out without a message. Its point
                            // is the first flange position, or the origin when there is no flange.
                            ExternalAxisValues ExternalAxes = LgMove.JointTarget.GetExternalAxes(true);
                            ItemInfo.ExternalAxesValuesArray = ExternalAxes.GetAxisValues();
                            if (ItemInfo.ExternalAxesValuesArray.Length == 6)
                            {
                                Flange[] flanges = LgTask.Task.Mechanism.GetFlanges();
                                Vector3 ToolCenterPoint = new Vector3(0, 0, 0);
                                if (flanges.Length != 0) { ToolCenterPoint = flanges[0].GlobalMatrix.Translation; }

                                if (CartItems.Count > 0)
                                {
                                    ItemInfo.SegmentLength = ToolCenterPoint.Subtract(PrePoint).Length();
                                }
                                CartItems.Add(ItemInfo);
                                PrePoint = ToolCenterPoint;
                            }
                            else
                            { return pvShowUserErrorMessage(ListView, i, ProcessPac.OtherForms.UserMessage.eType.InterpolateError, ResManager.GetString("MSG_MISSING_EXT_AXES_VALUES")); }
                        }
                    }
                }
                // Three or more collected items are required; otherwise a message is created at
                // index 0 and false is returned.
                if (CartItems.Count <= 2) { return pvShowUserErrorMessage(ListView, 0, ProcessPac.OtherForms.UserMessage.eType.InterpolateError, ResManager.GetString("MSG_InvalidSelection")); }
                if (CartItems.InterpolateExtAxesValues())
                {
                    // Every entry after the first is visited, but external axes are written only
                    // to the middle entries. The last entry is visited only for its circ point and
                    // the sync reset.
                    for (int i = 1; i < CartItems.Count; i++)
                    {
                        ProcessPac.ppUserControls.PathItem PathItem = ListView.GetPathItemByIndex(CartItems[i].ItemIndex);
                        if (PathItem.HasTarget)
                        {
                            if (i < CartItems.Count - 1)
                            {
                                PathItem.LgTarget.SetExternalAxes(CartItems[i].GetExternalAxisValues, true, true);
                            }
                            // For a circular move, the item before it (its circ point) gets values
                            // from GetCircPointExternalAxisValues, even when that move is the last
                            // entry.
                            if (i > 0 && PathItem.MotionType == (int)ABB.Robotics.RobotStudio.Stations.MotionType.Circular)
                            {
                                ProcessPac.ppUserControls.PathItem PathItemPrior = ListView.GetPathItemByIndex(CartItems[i].ItemIndex - 1);
                                if (PathItemPrior.HasTarget)
                                {
                                    PathItemPrior.LgTarget.SetExternalAxes(CartItems.GetCircPointExternalAxisValues(i), true, true);
                                }
                            }
                        }
                        else if (PathItem.HasJointTarget)
                        {
                            if (i < CartItems.Count - 1)
                            {
                                PathItem.JointTarget.SetExternalAxes(CartItems[i].GetExternalAxisValues, true);
                            }
                        }
                        // Matches come from GetPathItemBySyncIdentAndIdentNo with this item's
                        // SyncMoveData. The reset applies only in other open views, only to
                        // matches with a target, and also to the last entry.
                        if (PathItem.SyncMoveData.SyncIdentName != String.Empty)
                        {//..Synch Robot was adjusted => reset configuration
                            for (int j = 0; j < List.Count; j++)
                            {
                                ProcessPac.ppUserControls.ItemListView ListView1 = List[j];
                                if (ListView1.HasOpenNodes && ListView1.PathViewListIndex != ListView.PathViewListIndex)
                                {
                                    ProcessPac.ppUserControls.PathItem PathItemSyncro = ListView1.GetPathItemBySyncIdentAndIdentNo(0, PathItem.SyncMoveData);
                                    if (PathItemSyncro != null && PathItemSyncro.HasTarget)
                                    {
                                        PathItemSyncro.LgTarget.SetConfiguration(ConfigurationStatus.Unknown);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (LgTask.Task.Mechanism.MechanismType == MechanismType.ExternalAxis)
            {
                // The first other view that has open nodes and a robot mechanism supplies
                // positions for path length. If there is none, ListViewSyncRobot stays null.
                ProcessPac.ppUserControls.ItemListView ListViewSyncRobot = null;
                for (int j = 0; j < List.Count; j++)
                {
                    if (j != ViewIndex)
                    {
                        ListViewSyncRobot = List[j];

                        if (ListViewSyncRobot.HasOpenNodes && new ProcessPac.ObjectLogic.LgTask(ListViewSyncRobot.RsData).Task.Mechanism.MechanismType == MechanismType.Robot)
                        { break; }
                        ListViewSyncRobot = null;
                    }
                }
                for (int i = ItemIndexMin; i <= ItemIndexMax; i++)
                {
                    ProcessPac.ppUserControls.PathItem PathItem = ListView.GetPathItemByIndex(i);
                    // Only the joint target items of the external-axis task are collected.
                    if (PathItem.HasJointTarget)
                    {
                        ProcessPac.ppUserControls.PpInterpolateInfo ItemInfo = new ProcessPac.ppUserControls.PpInterpolateInfo(i);

                        ExternalAxisValues ExternalAxes = PathItem.JointTarget.GetExternalAxes(true);
                        ItemInfo.ExternalAxesValuesArray = ExternalAxes.GetAxisValues();
                        if (ItemInfo.ExternalAxesValuesArray.Length != 6) { return pvShowUserErrorMessage(ListView, i, ProcessPac.OtherForms.UserMessage.eType.InterpolateError, ResManager.GetString("MSG_MISSING_EXT_AXES_VALUES")); }
                        // A synced item needs a matching robot item with a move instruction and a
                        // to-point; any missing piece stops the method with a message. The segment
                        // length is measured to that to-point, as an arc through its circ point
                        // when there is one.
                        if (PathItem.SyncMoveData.SyncIdentName != String.Empty && ListViewSyncRobot != null)
                        {
                            ProcessPac.ppUserControls.PathItem CorresPathItem = ListViewSyncRobot.GetPathItemBySyncIdentAndIdentNo(0, PathItem.SyncMoveData);
                            if (CorresPathItem == null) { return pvShowUserErrorMessage(ListViewSyncRobot, i, ProcessPac.OtherForms.UserMessage.eType.InterpolateError, (ResManager.GetString("MSG_MissingSyncIdent")) + ": " + (PathItem.SyncMoveData.SyncIdentName) + ": " + (PathItem.SyncMoveData.IdentNo.ToString())); }
                            ProcessPac.ObjectLogic.LgMoveInstruction LgMove = CorresPathItem.GetLgMoveInstruction;
                            if (LgMove == null) { return pvShowUserErrorMessage(ListViewSyncRobot, CorresPathItem.Index, ProcessPac.OtherForms.UserMessage.eType.InterpolateError, ResManager.GetString("MSG_InvalidPathItem")); }
                            if (!LgMove.HasToPoint) { return pvShowUserErrorMessage(ListViewSyncRobot, CorresPathItem.Index, ProcessPac.OtherForms.UserMessage.eType.InterpolateError, ResManager.GetString("MSG_MustBeAnInstructionWithATarget")); }
                            Vector3 ToolCenterPoint = LgMove.ToPoint.Transform.GlobalMatrix.Translation;
                            if (CartItems.Count > 0)
                            {
                                if (LgMove.HasCircPoint)
                                {
                                    Vector3 CircPoint = LgMove.CircPoint.Transform.GlobalMatrix.Translation;
                                    ItemInfo.SegmentLength = GetCircleSegmentLength(PrePoint, CircPoint, ToolCenterPoint);
                                }
                                else
                                {
                                    ItemInfo.SegmentLength = ToolCenterPoint.Subtract(PrePoint).Length();
                                }
                            }
                            PrePoint = ToolCenterPoint;
                        }
                        else
                        {
                            if (CartItems.Count > 0)
                            {
                                // Without sync data or a robot view, the segment is a fixed 0.1
                                // and PrePoint does not move. A later synced item therefore
                                // measures from the last synced point.
                                ItemInfo.SegmentLength = 0.1;
                            }
                        }
                        CartItems.Add(ItemInfo);
                    }
                }
                if (CartItems.Count <= 2) { return pvShowUserErrorMessage(ListView, 0, ProcessPac.OtherForms.UserMessage.eType.InterpolateError, ResManager.GetString("MSG_InvalidSelection")); }
                if (CartItems.InterpolateExtAxesValues())
                {
                    // Only the middle entries are written. Each synced one resets the
                    // configuration of matching targets in the other open views.
                    for (int i = 1; i < CartItems.Count - 1; i++)
                    {
                        ProcessPac.ppUserControls.PathItem PathItem = ListView.GetPathItemByIndex(CartItems[i].ItemIndex);
                        if (PathItem.HasJointTarget)
                        {
                            PathItem.JointTarget.SetExternalAxes(CartItems[i].GetExternalAxisValues, true);
                            if (PathItem.SyncMoveData.SyncIdentName != String.Empty)
                            {//..Synch Robot was adjusted => reset configuration
                                for (int j = 0; j < List.Count; j++)
                                {
                                    ProcessPac.ppUserControls.ItemListView ListView1 = List[j];
                                    if (ListView1.HasOpenNodes && ListView1.PathViewListIndex != ListView.PathViewListIndex)
                                    {
                                        ProcessPac.ppUserControls.PathItem PathItemSyncro = ListView1.GetPathItemBySyncIdentAndIdentNo(0, PathItem.SyncMoveData);
                                        if (PathItemSyncro != null && PathItemSyncro.HasTarget)
                                        {
                                            PathItemSyncro.LgTarget.SetConfiguration(ConfigurationStatus.Unknown);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        public void GetFirstLastMotionItemInSelectedRange(out ProcessPac.ppUserControls.PathItem firstMotionItem, out ProcessPac.ppUserControls.PathItem lastMotionItem)
        {
            // Returns the start and end motion items by the same rules as the interpolation
            // methods. The start comes from GetMotionItemByIndex at the first selected index and
            // is null if there is none. The end comes from the last index, stepping back to the
            // prior motion item when that item has no target.
            firstMotionItem = null;
            lastMotionItem = null;

            ProcessPac.ppUserControls.ItemListView ListView = ActiveView;
            int FirstIndexViewIndex = ListView.SelectedIndexMin;
            int LastIndexViewIndex = ListView.SelectedIndexMax;
            firstMotionItem = ListView.GetMotionItemByIndex(FirstIndexViewIndex, true, true);
            lastMotionItem = ListView.GetPathItemByIndex(LastIndexViewIndex);
            if (!lastMotionItem.HasTarget)
            {
                lastMotionItem = ListView.GetPriorMotionPathItemByIndex(LastIndexViewIndex, true, false, true);
            }
        }


        /// <summary>
        /// Creates a UserMessage for the view, item index, type and text, and always returns false.
        /// Callers can therefore return its result directly as their failure value.
        /// </summary>
        private bool pvShowUserErrorMessage(ProcessPac.ppUserControls.ItemListView View, int Index, ProcessPac.OtherForms.UserMessage.eType Type, String ErrorText)
        {
            ProcessPac.OtherForms.UserMessage Message = new ProcessPac.OtherForms.UserMessage(View, Index, Type, ErrorText);
            return false;
        }

        /// <summary>
        /// Returns the length along the circle through three points, from start via mid to end.
        /// When CalcCircleData3Pt finds no circle, it falls back to the two straight pieces.
        /// </summary>
        private double GetCircleSegmentLength(Vector3 vStartPt, Vector3 vMidPt, Vector3 vEndPt)
        {
            double dLength = 0;
            double dRadius;
            Vector3 vCenterPt, vNormal;
            if (CalcCircleData3Pt(vStartPt, vMidPt, vEndPt, out dRadius, out vCenterPt, out vNormal))
            {
                // Now calculate angles from startPt to midPt clockwise
                // to endpt anti- clockwise 
                Vector3 vR1 = vStartPt.Subtract(vCenterPt);
                Vector3 vR2 = vMidPt.Subtract(vCenterPt);
                Vector3 vR3 = vEndPt.Subtract(vCenterPt);

                // The angles between the radius vectors decide which way round the arc runs. If
                // start-to-mid plus mid-to-end exceeds π, the mid point lies on the long side, and
                // the arc is 2π minus the direct angle.
                double dAngle1 = vR1.Angle(vR2);
                double dAngle2 = vR2.Angle(vR3);
                double dAngle = vR1.Angle(vR3);
                double dSegmentAngle;
                // Example on the unit circle with start (1,0,0) and end (0,1,0): mid
                // (0.707,0.707,0) gives 45° + 45° = 90°, so the length is π/2 ≈ 1.571. Mid
                // (0,−1,0) gives 90° + 180° > 180°, so the arc is 270° and the length ≈ 4.712.
                if (dAngle1 + dAngle2 > (Math.PI))
                {
                    dSegmentAngle = (2 * Math.PI) - dAngle;
                }
                else
                {
                    dSegmentAngle = dAngle;
                }
                dLength = dSegmentAngle * dRadius;
            }
            else
            {
                // Fallback: start-to-mid plus mid-to-end. Example: (0,0,0), (1,0,0) and (3,0,0)
                // give 1 + 2 = 3.
                double dLength_1 = (vMidPt.Subtract(vStartPt)).Length();
                double dLength_2 = (vEndPt.Subtract(vMidPt)).Length();
                dLength = dLength_1 + dLength_2;
            }
            return dLength;
        }


        /// <summary>
        /// Finds the circle through three points from F = mid − start and G = end − start. It
        /// returns false, with radius 1, centre (1,0,0) and normal (0,0,1), when |F × G|² is below
        /// 1E-14, that is, when the points are collinear or coincident within that tolerance.
        /// </summary>
        private bool CalcCircleData3Pt(Vector3 vStartPt, Vector3 vMidPt, Vector3 vEndPt, out double dRadius, out Vector3 vCenterPt, out Vector3 vNormal)
        {
            Vector3 vStartToMid = vMidPt.Subtract(vStartPt);
            Vector3 vStartToEnd = vEndPt.Subtract(vStartPt);

            // vF x vG
            Vector3 vCross =vStartToMid .Cross(vStartToEnd);

            // vF x vG magnitude x 2
            double dCrossMagSqrTimes2 = vCross[0] * vCross[0] + vCross[1] * vCross[1] + vCross[2] * vCross[2];

            // if zero then the three points are coincident
            if (dCrossMagSqrTimes2 < 1E-14)
            {
                dRadius = 1;
                vCenterPt = new Vector3(1, 0, 0);
                vNormal = new Vector3(0, 0, 1);
                return false;
            }
            else
            {
                // The radius is |F|·|G|·|G − F| / (2|F × G|), written with squared terms. The
                // centre is start + (F·|G|²(|F|² − F·G) + G·|F|²(|G|² − F·G)) / (2|F × G|²).
                double dF_MagSqr = vStartToMid[0] * vStartToMid[0] + vStartToMid[1] * vStartToMid[1] + vStartToMid[2] * vStartToMid[2];
                double dG_MagSqr = vStartToEnd[0] * vStartToEnd[0] + vStartToEnd[1] * vStartToEnd[1] + vStartToEnd[2] * vStartToEnd[2];
                // Example: start (1,0,0), mid (0,1,0) and end (−1,0,0) give F (−1,1,0), G
                // (−2,0,0), F·G 2 and |F × G|² 4. The radius is √(2·4·2/16) = 1 and the centre is
                // (0,0,0).
                double dF_Dot_G = vStartToMid.Dot(vStartToEnd);

                //R = magF  * magG * magF - G / ( 2.( F x G) )
                dRadius = Math.Sqrt(dF_MagSqr * dG_MagSqr * (dF_MagSqr - 2 * dF_Dot_G + dG_MagSqr) / (4 * dCrossMagSqrTimes2));

                //center = (F|F.(G-F) + G|G.(F-G))/2(F x G)   +  p[0]
                vCenterPt = ((vStartToMid * (dG_MagSqr * (dF_MagSqr - dF_Dot_G)) + vStartToEnd * (dF_MagSqr * (dG_MagSqr - dF_Dot_G))) / (2 * dCrossMagSqrTimes2)) + vStartPt;

                //normal = F x G/ SqRT(F x G)	
                vNormal = vCross / Math.Sqrt(dCrossMagSqrTimes2);
                // The normal is F × G at unit length; for the example above it is (0,0,1).
                vNormal.Normalize();

                return true;
            }
        }
    }
}
