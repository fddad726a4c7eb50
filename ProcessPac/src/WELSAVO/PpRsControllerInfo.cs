using System;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ObjectLogic;
using ProcessPac.ppSupport;

namespace ProcessPac.WELSAVO
{
    /// <summary>
    /// A station controller together with the virtual controller that runs its system: its motion
    /// tasks, the options it has and the steps that make it ready for the add-in (Auto mode,
    /// program stopped).
    /// </summary>
    public class PpRsControllerInfo
    {
        public Controller VirtController;
        public int ListIndex;
        public int ControllerIndex;
        public PpRsTaskInfoList TaskInfoList;

        public bool HasCut;
        public int TypeCut;
        public bool HasWristMove;
        public bool HasProductionManager;
        public bool HasMultiMoveCoordinated;

        private readonly LgController _LgController;
        private VirtualPanel _Panel;

        public PpRsControllerInfo(LgController Controller, int ListIndex, int ControllerIndex)
        {
            _LgController = Controller;
            this.ListIndex = ListIndex;
            this.ControllerIndex = ControllerIndex;

            TaskInfoList = Controller.GetAllMotionTasks();
        }

        public string BaseDirectory
        {
            get { return _LgController.BaseDirectory; }
        }

        public string ShortName
        {
            get { return _LgController.ShortName(); }
        }

        public string ToolTipText
        {
            get { return ShortName + "\r\n" + BaseDirectory; }
        }

        /// <summary>The RobotWare of the system, which the system's RELEASE folder points to.</summary>
        public string RobotWarePath
        {
            get { return BaseDirectory + @"\RELEASE"; }
        }

        /// <summary>RAPID identifiers have at most 32 characters.</summary>
        public int MaximumIdentifierLength
        {
            get { return 32; }
        }

        public PpGenericDataDescription DefaultPartAdv
        {
            get { return AppSettings.DefaultRapidData.GenericRapidDatas.CopyFirstGenericDataByDataType("partadv"); }
        }

        public void VirtControllerAdd(Controller Controller)
        {
            VirtController = Controller;
        }

        /// <summary>The task of this name (names compared exactly), or null.</summary>
        public PpRsTaskInfo FindPpRsTaskInfo(string TaskName)
        {
            for (int i = 0; i < TaskInfoList.Count; i++)
            {
                if (TaskInfoList[i].TaskName == TaskName)
                {
                    return TaskInfoList[i];
                }
            }
            return null;
        }

        /// <summary>The task with this index in the controller, or null.</summary>
        public PpRsTaskInfo FindPpRsTaskInfo(int TaskIndex)
        {
            for (int i = 0; i < TaskInfoList.Count; i++)
            {
                if (TaskInfoList[i].TaskIndex == TaskIndex)
                {
                    return TaskInfoList[i];
                }
            }
            return null;
        }

        /// <summary>The robot type of a mechanical unit, from the motion configuration; empty when unknown.</summary>
        public string GetRobotTypeName(string RobotName)
        {
            return pvReadConfig("MOC", "ROBOT", RobotName, "use_robot_type");
        }

        public bool InReadyMode()
        {
            return VC.IsControllerInReadyMode(VirtController);
        }

        public bool AllTasksNotExecuting()
        {
            return (VirtController != null) && (VirtController.Rapid.ExecutionStatus != ExecutionStatus.Running);
        }

        /// <summary>Attaches the virtual panel, which the mode changes go through.</summary>
        public bool TestAttachToVirtPanel()
        {
            try
            {
                if (_Panel == null)
                {
                    _Panel = VirtualPanel.Attach(VirtController);
                }
                return true;
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, ShortName + ": " + ResManager.GetString("MSG_NotAbleToAttachTheControllerToVirtualPanel"), ex.Message);
                return false;
            }
        }

        public bool StopProgramExecution()
        {
            try
            {
                if (VirtController.Rapid.ExecutionStatus == ExecutionStatus.Stopped)
                {
                    return true;
                }
                using (Mastership.Request(VirtController))
                {
                    VirtController.Rapid.Stop(StopMode.Immediate);
                }
                return VirtController.Rapid.ExecutionStatus == ExecutionStatus.Stopped;
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, ShortName + ": " + ResManager.GetString("OUTPUT_WRONG_EXECUTION_STATUS"), ex.Message);
                return false;
            }
        }

        public bool ForceControllerToAutoMode()
        {
            return ForceControllerToAutoMode(true);
        }

        /// <summary>Switches the controller to Auto through the virtual panel when it is in another mode.</summary>
        public bool ForceControllerToAutoMode(bool ShowMessage)
        {
            try
            {
                if (VirtController.OperatingMode != ControllerOperatingMode.Auto)
                {
                    if (!TestAttachToVirtPanel())
                    {
                        return false;
                    }
                    _Panel.ChangeMode(ControllerOperatingMode.Auto);
                }
                return VirtController.OperatingMode == ControllerOperatingMode.Auto;
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, ShortName + ": " + ResManager.GetString("OUTPUT_ForceControllerToAutoModeFailed"), ex.Message);
                if (ShowMessage)
                {
                    System.Windows.Forms.MessageBox.Show(ShortName + ": " + ResManager.GetString("OUTPUT_ForceControllerToAutoModeFailed"),
                        InterfaceHelper.TextApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
                return false;
            }
        }

        /// <summary>Releases the virtual panel before the controller is disposed.</summary>
        public void ControllerLogOff()
        {
            if (_Panel != null)
            {
                _Panel.Dispose();
                _Panel = null;
            }
        }

        /// <summary>
        /// Reads the options from the controller: cutting (the cutting process configuration),
        /// laser cutting tables (type 1), production manager (an ExecEngine procedure in a task)
        /// and coordinated multi-move (more than one motion task). False when the controller can't
        /// be read.
        /// </summary>
        public bool UpdateControllerInfo()
        {
            try
            {
                HasCut = pvHasConfig("PROC", "CUTTING_UI", "Cutting_UI_1", "INSTRUCTION_SET");
                TypeCut = pvHasConfig("PROC", "LASER_EQUIP_SETTING", "Laser_Setting_1", "sActiveLsCuttingTable") ? 1 : 0;
                HasWristMove = HasCut;
                HasMultiMoveCoordinated = TaskInfoList.Count > 1;
                HasProductionManager = false;
                for (int i = 0; i < TaskInfoList.Count; i++)
                {
                    LgVcTask vcTask = new LgVcTask(VirtController, TaskInfoList[i].TaskName);
                    if ((vcTask.VcTask != null) && vcTask.ContainsProcedure("ExecEngine", true, true))
                    {
                        HasProductionManager = true;
                    }
                }
                for (int i = 0; i < TaskInfoList.Count; i++)
                {
                    PpRsTaskInfo taskInfo = TaskInfoList[i];
                    taskInfo.RobotProcess = new PpRobotProcess(HasCut ? ProcessType.Cutting : ProcessType.None, HasProductionManager);
                    // The robot's base frame is moved by the unit its motion configuration names.
                    taskInfo.BaseFrameCoordinated = string.Empty;
                    foreach (RsMechanicalUnit unit in RsIrc5Controller.FindMechanicalUnitsByTask(taskInfo.RsData))
                    {
                        if (unit.MechanicalUnitType == MechanicalUnitType.Robot)
                        {
                            taskInfo.BaseFrameCoordinated = pvReadConfig("MOC", "ROBOT", unit.Name, "base_frame_moved_by");
                        }
                    }
                    taskInfo.BaseFrameMoved = taskInfo.BaseFrameCoordinated.Length > 0;
                }
                return true;
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, ShortName + ": " + ResManager.GetString("MSG_UnableToReadAllControllerInfo"), ex.Message);
                return false;
            }
        }

        private bool pvHasConfig(params string[] Path)
        {
            return pvReadConfig(Path).Length > 0;
        }

        /// <summary>The configuration value, or empty when the controller has none.</summary>
        private string pvReadConfig(params string[] Path)
        {
            try
            {
                return VirtController.Configuration.Read(Path) ?? string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
