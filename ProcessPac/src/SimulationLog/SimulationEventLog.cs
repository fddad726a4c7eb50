/*
 * Records what happens during a RobotStudio simulation (controller event-log messages, I/O and
 * process signal changes, program positions, collisions and joint values of the robot and its
 * external axes) as time-stamped items, each rendering itself as a "[seconds] ..." line via
 * ToString. SimulationTasks holds one SimulationTask per RAPID task and picks the task with the
 * most motion items as the main task. Stepping that main task to a motion item moves every other
 * task to the same time stamp, so the whole station can be replayed frame by frame. Each
 * SimulationTask logs external-axis joint changes through JointValuesChanged events and builds
 * Process/Air tree nodes from that log. UpdateMotionLog must run after recording and before
 * replay; it picks the main task and fills per-item derived data.
 */
using ABB.Robotics.Controllers.EventLogDomain;
using System;
using System.Windows.Forms;

namespace ProcessPac.SimulationLog
{
    /// <summary>
    /// Payload stored in TreeNode.Tag so a selected node can be mapped back to its task, group and
    /// log entry; DataIndex stays -1 and TimeStamp 0 for group nodes, which use the three-string
    /// constructors.
    /// </summary>
    internal class SimulationTreeViewNodeTag
    {
        public double TimeStamp;
        public string TaskName = string.Empty;
        public string NodeType = string.Empty;
        public string NodeName = string.Empty;
        public int DataIndex = -1;

        public SimulationTreeViewNodeTag()
        {
        }
        /// <summary>
        /// With one argument the type doubles as the node name, so both fields hold the same text.
        /// </summary>
        public SimulationTreeViewNodeTag(string NodeType)
        {
            this.NodeType = NodeType;
            this.NodeName = NodeType;
        }
        public SimulationTreeViewNodeTag(string NodeType, string NodeName)
        {
            this.NodeType = NodeType;
            this.NodeName = NodeName;
        }
        public SimulationTreeViewNodeTag(string TaskName, string NodeType, string NodeName)
        {
            this.TaskName = TaskName;
            this.NodeType = NodeType;
            this.NodeName = NodeName;
        }

        /// <summary>
        /// Used for leaf nodes: DataIndex is the item's position in the log it was built from and
        /// TimeStamp its recorded time, which lets a click on the node jump to that moment.
        /// </summary>
        public SimulationTreeViewNodeTag(string TaskName, string NodeType, string NodeName, int DataIndex, double TimeStamp)
        {
            this.TaskName = TaskName;
            this.NodeType = NodeType;
            this.NodeName = NodeName;
            this.DataIndex = DataIndex;
            this.TimeStamp = TimeStamp;
        }
    }

    /// <summary>
    /// Lookup wrapper over the list of subscribed signals; all searches are linear and compare
    /// SignalName with exact, case-sensitive string equality.
    /// </summary>
    public class SimulationIoSubscribtions
    {
        public SimulationIoSubscribtionsList List = new SimulationIoSubscribtionsList();
        public SimulationIoSubscribtions()
        {
        }
        /// <summary>
        /// Returns the names in list order with one entry per subscription, so duplicates are kept
        /// and an empty list yields an empty array rather than null.
        /// </summary>
        public string[] GetAllIoNames()
        {
            string[] txtStrings = new string[List.Count];
            for (int Index = 0; Index < List.Count; Index++)
            {
                txtStrings[Index] = List[Index].SignalName;
            }
            return txtStrings;
        }
        /// <summary>
        /// Returns the first signal whose name matches, so if a name was added twice the earlier
        /// entry wins; null means no match, including when the list is empty.
        /// </summary>
        public IoSubscribtionSignal GetSignalByName(string SignalName)
        {
            if (List.Count > 0)
            {
                for (int Index = 0; Index < List.Count; Index++)
                {
                    if (List[Index].SignalName == SignalName)
                    {
                        return List[Index];
                    }
                }
            }
            return null;
        }
    }
    /// <summary>
    /// Typed facade over a non-generic ArrayList: the indexer casts each element back to
    /// IoSubscribtionSignal, and Add accepts only that type, so the cast cannot meet a foreign
    /// object through this API.
    /// </summary>
    public class SimulationIoSubscribtionsList : System.Collections.ICollection
    {
        public IoSubscribtionSignal this[int index]
        {
            get { return (IoSubscribtionSignal)_List[index]; }
        }
        public void CopyTo(Array a, int index)
        {
            _List.CopyTo(a, index);
        }
        public int Count
        {
            get { return _List.Count; }
        }
        /// <summary>
        /// Returns the collection itself as the lock object; IsSynchronized reports false, so
        /// callers sharing it across threads must lock SyncRoot themselves.
        /// </summary>
        public object SyncRoot
        {
            get { return this; }
        }
        public bool IsSynchronized
        {
            get { return false; }
        }
        public System.Collections.IEnumerator GetEnumerator()
        {
            return _List.GetEnumerator();
        }
        public void Add(IoSubscribtionSignal NewIoSubscribtionSignal)
        {
            _List.Add(NewIoSubscribtionSignal);
        }
        public void Clear()
        {
            _List.Clear();
        }
        /// <summary>
        /// ArrayList.Sort orders by the elements' own IComparable implementation and throws if
        /// elements cannot be compared.
        /// </summary>
        public void Sort()
        {
            _List.Sort();
        }
        private System.Collections.ArrayList _List = new System.Collections.ArrayList();
    }
    /// <summary>
    /// One subscribed signal; IsProcessSignal separates signals that mark a process on/off from
    /// plain I/O signals.
    /// </summary>
    public class IoSubscribtionSignal
    {
        public bool IsProcessSignal;
        public string TaskName = string.Empty;
        public string SignalName = string.Empty;

        public IoSubscribtionSignal()
        {
        }
        public IoSubscribtionSignal(string TaskName, string SignalName, bool IsProcessSignal)
        {
            this.TaskName = TaskName;
            this.SignalName = SignalName;
            this.IsProcessSignal = IsProcessSignal;
        }
        /// <summary>
        /// Builds a new instance with the same three field values, so editing the copy's fields
        /// leaves the original untouched.
        /// </summary>
        public IoSubscribtionSignal Copy()
        {
            return new IoSubscribtionSignal(TaskName, SignalName, IsProcessSignal);
        }
    }

    /// <summary>
    /// Snapshot of a controller event-log message; the fields are read once in the constructor, so
    /// later changes to the message object do not reach this item.
    /// </summary>
    public class SimulationEventLogItem
    {
        public double TimeStamp;
        public int CategoryId;
        public int Number;
        public int SequenceNumber;
        public EventLogEntryType Type;
        public string Title;
        public string Body;

        /// <summary>
        /// TimeStamp is simulation time in seconds supplied by the caller; Message must not be null
        /// since every field is read from it without a check.
        /// </summary>
        public SimulationEventLogItem(double TimeStamp,
            ABB.Robotics.Controllers.EventLogDomain.EventLogMessage Message)
        {
            this.TimeStamp = TimeStamp;
            this.CategoryId = Message.CategoryId;
            this.Number = Message.Number;
            this.SequenceNumber = Message.SequenceNumber;
            this.Type = Message.Type;
            this.Title = Message.Title;
            this.Body = Message.Body;
        }

        /// <summary>
        /// Produces "[t] Message(Type):Title" with t fixed to three decimals in the current
        /// culture, e.g. TimeStamp 2.5 gives "[2.500] Message(Warning):..." for a warning; Body is
        /// not part of the text.
        /// </summary>
        public override string ToString()
        {
            string txt = string.Empty;
            txt = "[" + TimeStamp.ToString("0.000") + "] ";
            txt += "Message";
            txt += "(" + Type.ToString() + ")";
            txt += (":" + Title);

            return txt;
        }
    }

    /// <summary>
    /// One change of a process signal; ProcessOn marks a start edge and TotalTime is filled in
    /// later once the matching stop edge is known.
    /// </summary>
    public class SimulationProcessEventItem
    {
        public double TimeStamp;
        public string TaskName;
        public string IoName;
        public double Value;
        public bool ProcessOn = false;
        public double TotalTime = 0;
        public SimulationProcessEventItem(double TimeStamp, string TaskName, string IoName, double Value)
        {
            this.TimeStamp = TimeStamp;
            this.TaskName = TaskName;
            this.IoName = IoName;
            this.Value = Value;
            // Any non-zero value, negative ones included, counts as on; only exactly 0 is off.
            if (Value != 0)
            {
                ProcessOn = true;
            }
        }
        /// <summary>
        /// Call on the start item with the matching stop item; e.g. start at 1.200 s and stop at
        /// 3.700 s give TotalTime 2.5. The result is negative if the stop item is older.
        /// </summary>
        public void SetTotalTime(SimulationProcessEventItem ProcessEnd)
        {
            //
            // Process Start/ On(Signal = 1) ---> .....
            // ---> Process Stop/ OFF (Signal = 0)
            // Calculate Process Time
            //
            TotalTime = ProcessEnd.TimeStamp - TimeStamp;
        }
        /// <summary>
        /// On items show their duration after "On", so "[1.200] T_ROB1  Process  doGun  On  2.500
        /// 1" once SetTotalTime has run; off items show only "Off" and the value.
        /// </summary>
        public override string ToString()
        {
            string txt = string.Empty;
            txt = "[" + TimeStamp.ToString("0.000") + "] ";
            txt += TaskName;
            txt += "  Process";
            txt += "  " + IoName;
            if (ProcessOn)
            {
                txt += "  On";
                txt += "  " + TotalTime.ToString("0.000");
            }
            else
            {
                txt += "  Off";
            }
            txt += "  " + Value.ToString();

            return txt;
        }
    }

    /// <summary>
    /// One change of a plain I/O signal with its value held as a double so digital, group and
    /// analog signals share one type.
    /// </summary>
    public class SimulationIoEventItem
    {
        public double TimeStamp;
        public string TaskName;
        public string IoName;
        public double Value;

        public SimulationIoEventItem(double TimeStamp, string TaskName, string IoName, double Value)
        {
            this.TimeStamp = TimeStamp;
            this.TaskName = TaskName;
            this.IoName = IoName;
            this.Value = Value;
        }

        public override string ToString()
        {
            string txt = string.Empty;
            txt = "[" + TimeStamp.ToString("0.000") + "] ";
            txt += TaskName;
            txt += "  IO";
            txt += "  " + IoName;
            // Whole numbers print with no decimals (3 gives "3"), anything with a fractional part
            // prints with one decimal (1.5 gives "1.5"); for negatives the difference is negative
            // but still non-zero, so -1.5 also takes the fractional branch.
            if ((Value - Math.Truncate(Value)) != 0)
            {
                txt += "  " + Value.ToString("0.0");
            }
            else
            {
                txt += "  " + Value.ToString();
            }

            return txt;
        }
    }

    /// <summary>
    /// Program pointer position of a task at a moment, stored as module, routine and the row span
    /// of the running instruction.
    /// </summary>
    public class SimulationProgramPositionItem
    {
        public double TimeStamp;
        public string TaskName = string.Empty;
        public string ModuleName = String.Empty;
        public string RoutineName = string.Empty;
        public string InstructionName = String.Empty;

        public int BeginRow;
        public int EndRow;

        public SimulationProgramPositionItem()
        {
        }

        /// <summary>
        /// The constructor copies only module, routine and the begin/end rows from MP;
        /// InstructionName stays empty unless assigned afterwards, so ToString then prints
        /// "Instruction:" with nothing after it.
        /// </summary>
        public SimulationProgramPositionItem(double TimeStamp, string TaskName, ABB.Robotics.Controllers.RapidDomain.ProgramPosition MP)
        {
            this.TimeStamp = TimeStamp;
            this.TaskName = TaskName;

            ModuleName = MP.Module;
            RoutineName = MP.Routine;
            BeginRow = MP.Range.Begin.Row;
            EndRow = MP.Range.End.Row;
        }
        public override string ToString()
        {
            string txt = string.Empty;

            txt = "[" + TimeStamp.ToString("0.000") + "] ";
            txt += TaskName + " ";
            txt += " Module:" + ModuleName;
            txt += " Routine:" + RoutineName;
            txt += " Instruction:" + InstructionName;
            txt += " (Row Begin:"+ BeginRow.ToString();
            txt += " End:" + EndRow.ToString()+ ")";

            return txt;
        }
    }

    /// <summary>
    /// One collision-detection event between two parts of a named collision set, with the event
    /// kind kept as the RobotStudio enum.
    /// </summary>
    public class SimulationCollisionItem
    {
        public double TimeStamp;
        public string CollisionSetName;
        public string FirstPartName;
        public string SecondPartName;
        public ABB.Robotics.RobotStudio.Stations.CollisionEvent CollisionEvent;

        public SimulationCollisionItem(double TimeStamp,
            string CollisionSetName,
            string FirstPartName,
            string SecondPartName,
            ABB.Robotics.RobotStudio.Stations.CollisionEvent CollisionEvent)
        {
            this.TimeStamp = TimeStamp;
            this.CollisionSetName = CollisionSetName;
            this.FirstPartName = FirstPartName;
            this.SecondPartName = SecondPartName;
            this.CollisionEvent = CollisionEvent;
        }
        public override string ToString()
        {
            string txt = string.Empty;
            txt = "[" + TimeStamp.ToString("0.000") + "] ";

            // Each of the four handled kinds maps to a fixed label; any other enum value is
            // printed as "Collision-Unknown" instead of throwing.
            switch (this.CollisionEvent)
            {
                case ABB.Robotics.RobotStudio.Stations.CollisionEvent.CollisionStarted:
                    txt += "  Collision-Started";
                    break;
                case ABB.Robotics.RobotStudio.Stations.CollisionEvent.CollisionEnded:
                    txt += "  Collision-Ended";
                    break;
                case ABB.Robotics.RobotStudio.Stations.CollisionEvent.NearMissStarted:
                    txt += "  NearMiss-Started";
                    break;
                case ABB.Robotics.RobotStudio.Stations.CollisionEvent.NearMissEnded:
                    txt += "  NearMiss-Ended";
                    break;
                default:
                    txt += "  Collision-Unknown";
                    break;
            }

            txt += "  " + CollisionSetName;
            txt += " ( " + FirstPartName;
            txt += " <-> " + SecondPartName + " )";
            return txt;
        }
    }

    /// <summary>
    /// Coordinates all recorded tasks; the main task name decides which task's motion log drives
    /// stepping, and the other tasks follow its time stamp.
    /// </summary>
    public class SimulationTasks
    {
        public System.Collections.ArrayList TaskList = new System.Collections.ArrayList();
        /// <summary>
        /// 关节轨迹比较长的作为整个任务控制的关节
        /// </summary>
        string TaskNameOfLongestMotion = "T_ROB1";
        /// <summary>
        /// Current replay position of the main task, not the size of its log; -1 if no task carries
        /// the main task name.
        /// </summary>
        public int LargestMotionItemIndex
        {
            get
            {
                SimulationTask simTask = GetSimulationTaskByTaskName(TaskNameOfLongestMotion);
                if (simTask != null)
                {
                    return simTask.LastMotionItemIndex;
                }
                return -1;
            }
        }
        /// <summary>
        /// Item count of the main task's motion log, so one past the last valid index; 0 when no
        /// main task is found.
        /// </summary>
        public int MaxMotionItemIndex
        {
            get
            {
                SimulationTask simTask = GetSimulationTaskByTaskName(TaskNameOfLongestMotion);
                if (simTask != null)
                {
                    return simTask.MaxMotionItemIndex;
                }
                return 0;
            }
        }
        public void AddSimulationTask(SimulationTask simTask)
        {
            TaskList.Add(simTask);
        }
        /// <summary>
        /// Matches on reference equality with the task's robot mechanism and returns the first hit,
        /// or null.
        /// </summary>
        public SimulationTask GetSimulationTaskByMechanism(ABB.Robotics.RobotStudio.Stations.Mechanism mech)
        {
            for (int i = 0; i < TaskList.Count; i++)
            {
                SimulationTask simTask = (SimulationTask)TaskList[i];
                if (simTask.Task.Mechanism == mech)
                {
                    return simTask;
                }
            }
            return null;
        }
        /// <summary>
        /// Exact name match, first hit wins, null if none; every main-task operation goes through
        /// this, so if the main name matches no task they fall back to their defaults.
        /// </summary>
        public SimulationTask GetSimulationTaskByTaskName(string taskName)
        {
            for (int i = 0; i < TaskList.Count; i++)
            {
                SimulationTask simTask = (SimulationTask)TaskList[i];
                if (simTask.Task.Name == taskName)
                {
                    return simTask;
                }
            }
            return null;
        }

        /// <summary>
        /// Maps a time to an index in the main task's motion log using that task's tolerance rule;
        /// -1 if there is no main task or its log is empty.
        /// </summary>
        public int GetMainMotionIndex(double timeStamp)
        {
            SimulationTask simTask = GetSimulationTaskByTaskName(TaskNameOfLongestMotion);
            if (simTask != null)
            {
                return simTask.GetMotionLogIndex(timeStamp);
            }
            return -1;
        }

        /// <summary>
        /// Steps the main task one item forward, then moves every other task to the main task's new
        /// time stamp, so tasks with fewer or sparser items land on their nearest item. Returns
        /// true once the main task reaches its last item, false if no main task exists.
        /// </summary>
        public bool JumpToNext()
        {
            bool isAtEnd = false;
            SimulationTask simTask = GetSimulationTaskByTaskName(TaskNameOfLongestMotion);
            if (simTask != null)
            {
                isAtEnd = simTask.JumpToNexItem();
                for (int i = 0; i < TaskList.Count; i++)
                {
                    SimulationTask simTaskItem = (SimulationTask)TaskList[i];
                    if (simTaskItem.Task.Name != simTask.Task.Name)
                    {
                        simTaskItem.JumpToLogItem(simTask.LastMotionItemTimeStamp);
                    }
                }
            }
            return isAtEnd;
        }
        /// <summary>
        /// Mirror of JumpToNext: steps the main task back one item and aligns the others by time;
        /// true once index 0 is reached.
        /// </summary>
        public bool JumpToPrev()
        {
            bool isAtBegin = false;
            SimulationTask simTask = GetSimulationTaskByTaskName(TaskNameOfLongestMotion);
            if (simTask != null)
            {
                isAtBegin = simTask.JumpToPrevItem();
                for (int i = 0; i < TaskList.Count; i++)
                {
                    SimulationTask simTaskItem = (SimulationTask)TaskList[i];
                    if (simTaskItem.Task.Name != simTask.Task.Name)
                    {
                        simTaskItem.JumpToLogItem(simTask.LastMotionItemTimeStamp);
                    }
                }
            }
            return isAtBegin;
        }


        /// <summary>
        /// Moves the main task to an absolute index, then aligns the other tasks by time; true when
        /// the index was outside the log and got clamped, or the main log is empty.
        /// </summary>
        public bool JumpToIndex(int index)
        {
            bool isAtEnd = false;
            SimulationTask simTask = GetSimulationTaskByTaskName(TaskNameOfLongestMotion);
            if (simTask != null)
            {
                isAtEnd = simTask.JumpToLogItem(index);

                for (int i = 0; i < TaskList.Count; i++)
                {
                    SimulationTask simTaskItem = (SimulationTask)TaskList[i];
                    if (simTaskItem.Task.Name != simTask.Task.Name)
                    {
                        simTaskItem.JumpToLogItem(simTask.LastMotionItemTimeStamp);
                    }
                }
            }
            return isAtEnd;
        }
        /// <summary>
        /// Positions every task, main task included, independently by time, without changing which
        /// task is main.
        /// </summary>
        public void JumpToTime(double timeStamp)
        {
            for (int i = 0; i < TaskList.Count; i++)
            {
                SimulationTask simTask = (SimulationTask)TaskList[i];
                simTask.JumpToLogItem(timeStamp);
            }
        }

        /// <summary>
        /// Makes the named task the main one for later stepping, then moves all tasks to the given
        /// time; a name matching no task makes the main-task operations return their defaults.
        /// </summary>
        public void JumpTo(string taskName, double timeStamp)
        {
            TaskNameOfLongestMotion = taskName;
            for (int i = 0; i < TaskList.Count; i++)
            {
                SimulationTask simTask = (SimulationTask)TaskList[i];
                simTask.JumpToLogItem(timeStamp);
            }
        }

        /// <summary>
        /// Run after recording ends and before replay: choose the main task first, then fill
        /// per-item derived values (the angle speed pass, then TCP positions).
        /// </summary>
        public void UpdateMotionLog()
        {
            if (TaskList.Count == 0)
                return;

            #region Find out main task, using most motion items
            // Starting at -1 means even a task with an empty log can be chosen, so the name is
            // always replaced when any task exists; the strict ">" keeps the earlier task on ties.
            int index = -1;
            for (int i = 0; i < TaskList.Count; i++)
            {
                SimulationTask simTask = (SimulationTask)TaskList[i];
                if (simTask.MotionItemList.Count > index)
                {
                    index = simTask.MotionItemList.Count;
                    TaskNameOfLongestMotion = simTask.Task.Name;
                }
            }
            #endregion

            #region Calculate angle speed
            UpdateSimulationAngleSpeed();
            #endregion

            #region Calculate Tcp Position
            UpdateTcpPosition();
            #endregion
        }

        /// <summary>
        /// Slides a three-item window over each task's log. With items L0..Ln, L1 first gets a
        /// one-neighbour update from L0, every interior item is then updated from its previous and
        /// next neighbours, and after the loop the last item gets one more update from its
        /// predecessor; L0 is never updated.
        /// </summary>
        private void UpdateSimulationAngleSpeed()
        {
            for (int k = 0; k < TaskList.Count; k++)
            {
                SimulationMotionLogItem item0 = null;
                SimulationMotionLogItem item1 = null;
                SimulationMotionLogItem item2 = null;
                SimulationTask simTask = (SimulationTask)TaskList[k];
                for (int i = 0; i < simTask.MotionItemList.Count; i++)
                {
                    item0 = item1;
                    item1 = item2;
                    item2 = simTask.MotionItemList[i];
                    if (item0 != null && item1 != null && item2 != null)
                    {
                        item1.UpdateAngleSpeed(item0, item2);
                    }
                    else if (item1 != null && item2 != null)
                    {
                        item2.UpdateAngleSpeed(item1);
                    }
                }
                // After the loop item2 is the last item and item1 its predecessor; with a one-item
                // log item1 is still null here and is passed as is.
                if (item2 != null)
                {
                    item2.UpdateAngleSpeed(item1);
                }
            }
        }

        /// <summary>
        /// Recomputes each logged item's tool centre point in station coordinates from its joint
        /// values.
        /// </summary>
        private void UpdateTcpPosition()
        {
            try
            {
                for (int k = 0; k < TaskList.Count; k++)
                {
                    SimulationTask simTask = (SimulationTask)TaskList[k];
                    for (int i = 0; i < simTask.MotionItemList.Count; i++)
                    {
                        SimulationMotionLogItem item = simTask.MotionItemList[i];
                        if (item != null)
                        {
                            ABB.Robotics.RobotStudio.Stations.ForwardKinematicsResult result = ABB.Robotics.RobotStudio.Stations.ForwardKinematicsResult.Success;
                            // Forward kinematics on the task's robot mechanism with the item's
                            // recorded joints; the result flag is checked before the matrix is
                            // used.
                            ABB.Robotics.Math.Matrix4 RobTargetMatrix = simTask.Task.Mechanism.CalculateForwardKinematics(item.GetJointValues(), out result);
                            if (result == ABB.Robotics.RobotStudio.Stations.ForwardKinematicsResult.Success)
                            {
                                // Appending the active tool frame moves the point from the robot's
                                // kinematic end to the tool centre point, and left-multiplying by
                                // the mechanism's global matrix moves it into station coordinates;
                                // only the translation is kept.
                                ABB.Robotics.Math.Matrix4 matAbsTcp = RobTargetMatrix.Multiply(simTask.Task.ActiveTool.Frame.Matrix);
                                ABB.Robotics.Math.Matrix4 matAbsTcpGlobal = simTask.Task.Mechanism.Transform.GlobalMatrix.Multiply(matAbsTcp);
                                item.TcpPoisition = matAbsTcpGlobal.Translation;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // One exception stops the pass for all remaining items and tasks; items already
                // handled keep their new TcpPoisition and the rest keep their old value.
                MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Error, "UpdateTcpPosition", ex.Message);
            }
        }
    }

    /// <summary>
    /// Recording and replay state of one RAPID task: the robot motion log, a separate log for its
    /// external axes, and the current replay position.
    /// </summary>
    public class SimulationTask
    {
        public ABB.Robotics.RobotStudio.Stations.RsTask Task;
        public double LastMotionItemTimeStamp;
        private SimulationExtAxesMotionLogItem _LastExtAxesMotionLogItem = null;
        /// <summary>
        /// A negative start time stamp means recording has not started; external-axis events logged
        /// before a start time is set get time 0.
        /// </summary>
        public double SimulationStartTimeStamp = SimulationLogHelper.Negative_Time_Stamp;
        public double StartTimeStampLast = SimulationLogHelper.Negative_Time_Stamp;
        public int LastMotionItemIndex = -1;

        #region Motion Log
        /// <summary>
        /// Returns Count, not Count - 1, so it is one past the last valid index.
        /// </summary>
        public int MaxMotionItemIndex { get { return MotionItemList.Count; } }
        public SimulationMotionLogItemList MotionItemList = new SimulationMotionLogItemList();
        #endregion
        #region Extern Axes Motion Log
        private System.Collections.ArrayList _RsMechanicalUnitList = new System.Collections.ArrayList();
        public System.Collections.ArrayList ExtAxesMotionLog = new System.Collections.ArrayList();
        /// <summary>
        /// Every mechanical unit the controller assigns to this task, except the task's own robot
        /// mechanism and tooling units, is wrapped and subscribed to, so its joint changes are
        /// logged from now on.
        /// </summary>
        public SimulationTask(ABB.Robotics.RobotStudio.Stations.RsTask Task)
        {
            this.Task = Task;
            ABB.Robotics.RobotStudio.Stations.RsMechanicalUnit[] muList = ABB.Robotics.RobotStudio.Stations.RsIrc5Controller.FindMechanicalUnitsByTask(this.Task);
            foreach (ABB.Robotics.RobotStudio.Stations.RsMechanicalUnit mu in muList)
            {
                if (mu.Mechanism != Task.Mechanism && mu.MechanicalUnitType != ABB.Robotics.RobotStudio.Stations.MechanicalUnitType.Tooling)
                {
                    // not robot and not tool
                    SimulationMechUnit simMech = new SimulationMechUnit(Task.Name, mu.Mechanism);
                    this._RsMechanicalUnitList.Add(simMech);
                    simMech.Mechanism.JointValuesChanged += new System.EventHandler(ExtaAxMechanism_JointValuesChanged);
                }
            }
        }

        /// <summary>
        /// Must be called before the task is dropped or recording ends; the subscriptions keep the
        /// handler alive and logging otherwise. Removing a new delegate works because delegates
        /// compare equal by target and method.
        /// </summary>
        public void DeactivateEvents()
        {
            if (this._RsMechanicalUnitList == null)
                return;
            for (int i = 0; i < this._RsMechanicalUnitList.Count; i++)
            {
                ((SimulationMechUnit)this._RsMechanicalUnitList[i]).Mechanism.JointValuesChanged -= new System.EventHandler(this.ExtaAxMechanism_JointValuesChanged);
            }
        }
        public bool HasExtAxesMotionLog { get { return this.ExtAxesMotionLog.Count > 0; } }

        /// <summary>
        /// Groups consecutive external-axis items into "Process: n" and "Air: n" child nodes under
        /// MotionNode. E.g. air, air, process(1), process(1), air, process(2) gives Air: 1 with two
        /// items, Process: 1 with two, Air: 2 with one, Process: 2 with one.
        /// </summary>
        public void ShowExtAxesMotionLogItems(System.Windows.Forms.TreeNode MotionNode)
        {
            try
            {
                int lastProcessIndex = -1;
                int airProcessCount = 0;
                {
                    System.Windows.Forms.TreeNode airNode = null;
                    System.Windows.Forms.TreeNode processNode = null;
                    bool isFirstItem = true;
                    for (int i = 0; i < this.ExtAxesMotionLog.Count; i++)
                    {
                        SimulationExtAxesMotionLogItem item = (SimulationExtAxesMotionLogItem)this.ExtAxesMotionLog[i];
                        if (item.ProcessOn)
                        {
                            // A new Process node opens only when ProcessCount changes, so process
                            // items returning with the same count after an air stretch are
                            // appended to the earlier Process node.
                            if (item.ProcessCount != lastProcessIndex)
                            {
                                // 上一个是空闲轨迹或者切换了另一个工件
                                isFirstItem = true; // 重新开始轨迹切片
                                // 显示工艺轨迹名称
                                lastProcessIndex = item.ProcessCount;
                                processNode = new TreeNode("Process: " + lastProcessIndex.ToString());
                                processNode.Name = "Process";

                                SimulationTreeViewNodeTag nodetagProcessNode = new SimulationTreeViewNodeTag(this.Task.Name, MotionNode.Name, processNode.Name);
                                processNode.Tag = nodetagProcessNode;
                                MotionNode.Nodes.Add(processNode);
                            }
                            TreeNode childNode = new TreeNode(item.ToString());
                            SimulationTreeViewNodeTag nodetagItemNode = new SimulationTreeViewNodeTag(this.Task.Name, MotionNode.Name, processNode.Name, i, item.TimeStamp);
                            childNode.Tag = nodetagItemNode;
                            processNode.Nodes.Add(childNode);
                        }
                        else
                        {
                            // An Air node opens only right after a Process node has opened, or for
                            // the first air run; otherwise air items keep going into the current
                            // Air node.
                            if (isFirstItem)
                            {
                                // 上一个是工艺轨迹或者第一个是空闲轨迹 
                                isFirstItem = false; // 重新开始轨迹切片
                                // 显示空闲轨迹名称
                                airProcessCount++;
                                airNode = new TreeNode("Air: " + airProcessCount.ToString());
                                airNode.Name = "Air";

                                SimulationTreeViewNodeTag nodetagProcessNode = new SimulationTreeViewNodeTag(this.Task.Name, MotionNode.Name, airNode.Name);
                                airNode.Tag = nodetagProcessNode;
                                MotionNode.Nodes.Add(airNode);
                            }
                            TreeNode childNode = new TreeNode(item.ToString());
                            SimulationTreeViewNodeTag nodetagItemNode = new SimulationTreeViewNodeTag(this.Task.Name, MotionNode.Name, airNode.Name, i, item.TimeStamp);
                            childNode.Tag = nodetagItemNode;
                            airNode.Nodes.Add(childNode);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Error, "AddExtAxesMotionLogItems", ex.Message);
            }
        }
        /// <summary>
        /// Fired by RobotStudio whenever an external-axis mechanism of this task moves; logs its
        /// full joint set with the current simulation time.
        /// </summary>
        private void ExtaAxMechanism_JointValuesChanged(object sender, EventArgs e)
        {
            try
            {
                double timeStamp = 0;
                ABB.Robotics.RobotStudio.Stations.Mechanism mech = (ABB.Robotics.RobotStudio.Stations.Mechanism)sender;
                SimulationMechUnit simMechUnit = this.GetSimulationExtAxMechanism(mech);
                if (simMechUnit != null)
                {
                    if (this.SimulationStartTimeStamp >= 0)
                    {
                        // Simulator.CurrentTime is divided by 1000 and the recording start is
                        // subtracted, then rounded to three decimals; e.g. 12345 and a start of
                        // 10.0 give 2.345.
                        timeStamp = ABB.Robotics.RobotStudio.Stations.Simulator.CurrentTime / 1000.0 - this.SimulationStartTimeStamp;
                        timeStamp = Math.Round(timeStamp, 3);
                    }
                    SimulationExtAxesMotionLogItem newItem = new SimulationExtAxesMotionLogItem(timeStamp, this.Task.Name, simMechUnit.Mechanism.Name, simMechUnit.Mechanism.GetJointValues());
                    this.SimulationExtAxesMotionLogItem_Add(newItem);
                }
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Error, InterfaceHelper.TextApplicationName, "SetServiceDataName: " + ex.Message);
            }
        }
        /// <summary>
        /// Linear lookup by reference equality; null for a mechanism not subscribed by this task,
        /// in which case the event is ignored.
        /// </summary>
        private SimulationMechUnit GetSimulationExtAxMechanism(ABB.Robotics.RobotStudio.Stations.Mechanism mech)
        {
            for (int i = 0; i < _RsMechanicalUnitList.Count; i++)
            {
                SimulationMechUnit simMech = (SimulationMechUnit)_RsMechanicalUnitList[i];
                if (simMech.Mechanism == mech)
                {
                    return simMech;
                }
            }
            return null;
        }
        /// <summary>
        /// Skips an item only when it matches the previously received item in joint values, time
        /// stamp and mechanism name; any one difference keeps it. The reference to the previous
        /// item is updated even when the item is skipped.
        /// </summary>
        private void SimulationExtAxesMotionLogItem_Add(SimulationExtAxesMotionLogItem itemToAdd)
        {
            if (this._LastExtAxesMotionLogItem != null)
            {
                if (!this._LastExtAxesMotionLogItem.JointValuesEqual(itemToAdd))
                {
                    this.ExtAxesMotionLog.Add(itemToAdd);
                }
                else if (itemToAdd.TimeStamp != this._LastExtAxesMotionLogItem.TimeStamp)
                {
                    this.ExtAxesMotionLog.Add(itemToAdd);
                }
                else if (itemToAdd.MechName != this._LastExtAxesMotionLogItem.MechName)
                {
                    this.ExtAxesMotionLog.Add(itemToAdd);
                }
            }
            else
            {
                this.ExtAxesMotionLog.Add(itemToAdd);
            }

            this._LastExtAxesMotionLogItem = itemToAdd;
        }

        #endregion
        /// <returns>true: at end</returns>
        public bool JumpToNexItem()
        {
            if (this.MotionItemList.Count == 0)
                return true; // At begin

            bool isAtEnd = false;
            this.LastMotionItemIndex++;
            if (this.LastMotionItemIndex >= this.MotionItemList.Count - 1)
            {
                this.LastMotionItemIndex = this.MotionItemList.Count - 1;
                isAtEnd = true;
            }

            // External axes are placed first, using the latest external log entry at or before
            // this time, and then the robot joints are set.
            SimulationMotionLogItem motionItem = this.MotionItemList[this.LastMotionItemIndex];
            this.MoveExtAxesToTimeStamp(motionItem.TimeStamp);
            this.Task.Mechanism.SetJointValues(motionItem.GetJointValues(), false);
            this.LastMotionItemTimeStamp = motionItem.TimeStamp;

            return isAtEnd;
        }
        /// <summary>
        /// Stops at index 0 and returns true once there, including when it already was at 0;
        /// starting from -1 also lands on 0.
        /// </summary>
        public bool JumpToPrevItem()
        {
            if (this.MotionItemList.Count == 0)
                return true; // At begin

            bool isBegin = false;
            this.LastMotionItemIndex--;
            if (this.LastMotionItemIndex <= 0)
            {
                this.LastMotionItemIndex = 0;
                isBegin = true;
            }

            SimulationMotionLogItem motionItem = this.MotionItemList[this.LastMotionItemIndex];
            this.MoveExtAxesToTimeStamp(motionItem.TimeStamp);
            this.Task.Mechanism.SetJointValues(motionItem.GetJointValues(), false);
            this.LastMotionItemTimeStamp = motionItem.TimeStamp;

            return isBegin;
        }
        /// <returns>true : out of range</returns>
        public bool JumpToLogItem(int itemIndex)
        {
            if (this.MotionItemList.Count == 0)
                return true;

            bool ok = false;
            if (itemIndex < 0)
            {
                itemIndex = 0;
                ok = true;
            }
            else if (itemIndex >= this.MotionItemList.Count)
            {
                itemIndex = this.MotionItemList.Count - 1;
                ok = true;
            }
            SimulationMotionLogItem item = this.MotionItemList[itemIndex];
            this.MoveRobotAndExtAxesToItem(item);
            return ok;
        }
        /// <summary>
        /// Moves to the first item at or just before the time (see GetMotionLogIndex); an empty log
        /// leaves everything unchanged.
        /// </summary>
        public void JumpToLogItem(double timeStamp)
        {
            SimulationMotionLogItem item = this.GetMotionLogItem(timeStamp);
            this.MoveRobotAndExtAxesToItem(item);
        }
        /// <summary>
        /// Records item.Index as the new position rather than a list position, so stepping stays
        /// correct only if each item's Index equals its place in MotionItemList.
        /// </summary>
        private void MoveRobotAndExtAxesToItem(SimulationMotionLogItem item)
        {
            if (item != null)
            {
                this.MoveExtAxesToTimeStamp(item.TimeStamp);
                double[] axisValues = item.GetJointValues();
                this.Task.Mechanism.SetJointValues(axisValues, false);
                this.LastMotionItemIndex = item.Index;
                this.LastMotionItemTimeStamp = item.TimeStamp;
            }
        }
        /// <summary>
        /// Each external mechanism gets the joints of its latest logged state at or before
        /// timeStamp; a mechanism with no entry that early is left where it is.
        /// </summary>
        private void MoveExtAxesToTimeStamp(double timeStamp)
        {
            if (_RsMechanicalUnitList == null)
                return;
            for (int i = 0; i < _RsMechanicalUnitList.Count; i++)
            {
                SimulationMechUnit simMechUnit = (SimulationMechUnit)this._RsMechanicalUnitList[i];
                SimulationExtAxesMotionLogItem item = this.GetExtAxesMotionLogItem(timeStamp, simMechUnit.Mechanism.Name);
                if (item != null)
                {
                    double[] axisValues = item.GetJointValues();
                    simMechUnit.Mechanism.SetJointValues(axisValues, false);
                }
            }
        }
        /// <summary>
        /// Returns the first index whose time is at least timeStamp - 0.012, or the last index if
        /// none is, or -1 for an empty log; assumes ascending times. E.g. times 0.000, 0.024, 0.048
        /// and query 0.030 give threshold 0.018 and index 1; query 1.0 gives index 2.
        /// </summary>
        public int GetMotionLogIndex(double timeStamp)
        {
            int index = -1;
            for (int i = 0; i < this.MotionItemList.Count; i++)
            {
                index = i;
                if (this.MotionItemList[i].TimeStamp >= (timeStamp - 0.012))
                {
                    break;
                }
            }
            return index;
        }
        private SimulationMotionLogItem GetMotionLogItem(double timeStamp)
        {
            int index = this.GetMotionLogIndex(timeStamp);

            if (index >= 0)
            {
                return this.MotionItemList[index];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Scans the shared log for this mechanism only and stops at its first entry later than
        /// timeStamp, so it returns the last earlier-or-equal entry; assumes each mechanism's
        /// entries are in time order. Null when the log is empty or no entry is that early.
        /// </summary>
        private SimulationExtAxesMotionLogItem GetExtAxesMotionLogItem(double timeStamp, string mechName)
        {
            if (this.ExtAxesMotionLog.Count > 0)
            {
                SimulationExtAxesMotionLogItem matchESMUitem = null;
                for (int i = 0; i < this.ExtAxesMotionLog.Count; i++)
                {
                    SimulationExtAxesMotionLogItem extItem = (SimulationExtAxesMotionLogItem)this.ExtAxesMotionLog[i];
                    if (mechName == extItem.MechName)
                    {
                        if (extItem.TimeStamp <= timeStamp)
                        {
                            matchESMUitem = extItem;
                        }
                        else
                        {
                            return matchESMUitem;
                        }
                    }
                }
                return matchESMUitem;
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Wraps one external-axis mechanism; AddEvent can also assemble per-axis values into complete
    /// joint sets in ItemList, which requires NumberOfAxes to be set first since the constructor
    /// leaves it at 0.
    /// </summary>
    public class SimulationMechUnit
    {
        public string TaskName;
        public ABB.Robotics.RobotStudio.Stations.Mechanism Mechanism;
        public int NumberOfAxes;
        private System.Collections.Generic.List<double> _JointValues = new System.Collections.Generic.List<double>();
        private System.Collections.Generic.List<double> _TimeStamps = new System.Collections.Generic.List<double>();
        private double _TimeStampLast = -1;
        public System.Collections.ArrayList ItemList = new System.Collections.ArrayList();
        public SimulationMechUnit(string TaskName, ABB.Robotics.RobotStudio.Stations.Mechanism Mechanism)
        {
            this.TaskName = TaskName;
            this.Mechanism = Mechanism;
        }
        /// <summary>
        /// Collects one axis value per call for a common time stamp. With NumberOfAxes 2,
        /// AddEvent(1.0, a) starts new buffers, and AddEvent(1.0, b) completes them and adds a
        /// LogDataItem with [a, b]; a differing time stamp in between discards the partial set.
        /// </summary>
        public void AddEvent(double TimeStamp, double JointValue)
        {
            if (TimeStamp != this._TimeStampLast)
            {
                this._TimeStamps = new System.Collections.Generic.List<double>();
                this._JointValues = new System.Collections.Generic.List<double>();
            }
            this._JointValues.Add(JointValue);
            this._TimeStamps.Add(TimeStamp);
            if (this._JointValues.Count == this.NumberOfAxes)
            {
                bool isOk = true;
                for (int i = 0; i < this._TimeStamps.Count; i++)
                {
                    if (this._TimeStamps[i] != TimeStamp)
                    {
                        isOk = false;
                    }
                }
                if (isOk)
                {
                    LogDataItem item = new LogDataItem(TimeStamp, this.Mechanism.Name, this._JointValues.ToArray());
                    this.ItemList.Add(item);
                }
                // Resetting to -1 makes the next call start fresh buffers, since real time stamps
                // differ from -1.
                this._TimeStampLast = -1;
            }
            else
            {
                this._TimeStampLast = TimeStamp;
            }
        }
    }

    /// <summary>
    /// Typed facade over a non-generic ArrayList holding a task's robot motion items; the lookup
    /// and stepping code assumes items are added in time order.
    /// </summary>
    public class SimulationMotionLogItemList : System.Collections.ICollection
    {
        public SimulationMotionLogItem this[int index]
        {
            get { return (SimulationMotionLogItem)_List[index]; }
        }
        public void CopyTo(Array a, int index)
        {
            _List.CopyTo(a, index);
        }
        public int Count
        {
            get { return _List.Count; }
        }
        public object SyncRoot
        {
            get { return this; }
        }
        public bool IsSynchronized
        {
            get { return false; }
        }
        public System.Collections.IEnumerator GetEnumerator()
        {
            return _List.GetEnumerator();
        }
        public void Add(SimulationMotionLogItem NewSimulationMotionLogItem)
        {
            _List.Add(NewSimulationMotionLogItem);
        }
        public void Clear()
        {
            _List.Clear();
        }
        /// <summary>
        /// ArrayList.Sort uses the items' own IComparable implementation; the stepping code relies
        /// on the list staying in time order afterwards.
        /// </summary>
        public void Sort()
        {
            _List.Sort();
        }
        private System.Collections.ArrayList _List = new System.Collections.ArrayList();
    }
}
