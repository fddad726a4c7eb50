using ABB.Robotics.RobotStudio.Stations;

namespace ProcessPac.WELSAVO
{
    /// <summary>
    /// A motion task of a station controller: its name, controller and index in the controller,
    /// the station task, the index of its list in the path view, its mechanism kind and its
    /// process.
    /// </summary>
    public class PpRsTaskInfo
    {
        public string TaskName;
        public int ControllerIndex;
        public int TaskIndex;
        public RsTask RsData;
        public int PathViewIndex;
        public MechanismType MechanismType;
        public PpRobotProcess RobotProcess = new PpRobotProcess(ProcessType.None, false);
        /// <summary>Whether another mechanical unit moves the task's base frame, and which one.</summary>
        public bool BaseFrameMoved;
        public string BaseFrameCoordinated = string.Empty;

        public PpRsTaskInfo()
        {
        }

        public PpRsTaskInfo(RsTask Task, int PathViewIndex, int ControllerIndex, int TaskIndex, MechanismType MechanismType)
        {
            this.TaskName = Task.Name;
            this.PathViewIndex = PathViewIndex;
            this.ControllerIndex = ControllerIndex;
            this.TaskIndex = TaskIndex;
            this.RsData = Task;
            this.MechanismType = MechanismType;
        }
    }
}
