// Stand-in for the simulation host's station model: a move instruction made from a process definition's template for a motion type.
using System.Drawing;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsMoveInstruction : CodeInstruction
    {
        RsMoveInstruction() { }

        /// <summary>A linear or joint move to a robtarget.</summary>
        public RsMoveInstruction(RsTask task, string processDefinitionName, string processTemplateName, MotionType motionType, string workObjectName, string toPointName, string toolName)
        {
            Init(task, processDefinitionName, processTemplateName, motionType);
            SetArgument(GetWObjArgument(), workObjectName);
            SetArgument(GetToPointArgument(), toPointName);
            SetArgument(GetToolArgument(), toolName);
        }

        /// <summary>A circular move through a circle point to a robtarget.</summary>
        public RsMoveInstruction(RsTask task, string processDefinitionName, string processTemplateName, string workObjectName, string cirPointName, string toPointName, string toolName)
        {
            Init(task, processDefinitionName, processTemplateName, MotionType.Circular);
            SetArgument(GetWObjArgument(), workObjectName);
            SetArgument(GetCirPointArgument(), cirPointName);
            SetArgument(GetToPointArgument(), toPointName);
            SetArgument(GetToolArgument(), toolName);
        }

        /// <summary>A move to a joint target.</summary>
        public RsMoveInstruction(RsTask task, string processDefinitionName, string processTemplateName, string jointTargetName)
        {
            Init(task, processDefinitionName, processTemplateName, MotionType.Joint);
            SetArgument(GetToJointPosArgument(), jointTargetName);
        }

        public string ProcessDefinitionName { get; set; }
        public string ProcessTemplateName { get; set; }
        public MotionType MotionType { get; private set; }
        public Color Color { get; set; } = Color.Yellow;
        public double Thickness { get; set; } = 1;

        void Init(RsTask task, string processDefinitionName, string processTemplateName, MotionType motionType)
        {
            Task = task;
            ProcessDefinitionName = processDefinitionName;
            ProcessTemplateName = processTemplateName;
            MotionType = motionType;
            RsProcessTemplate pt = task.ProcessDefinitions[processDefinitionName]?.ProcessTemplates[processTemplateName];
            RsInstructionTemplate template = pt?.GetTemplate(motionType);
            if (template == null)
                throw new System.ArgumentException("No " + motionType + " template in process " + processDefinitionName + "/" + processTemplateName);
            // A process template hands out its instruction templates named after their instruction.
            Name = template.Name;
            foreach (RsInstructionArgument a in template.InstructionArguments)
                InstructionArguments.Add(new RsInstructionArgument(a.Name, a.Value) { Enabled = a.Enabled });
        }

        static void SetArgument(RsInstructionArgument argument, string value)
        {
            if (argument == null) return;
            argument.Value = value;
            argument.Enabled = true;
        }

        /// <summary>The process template the instruction was made from; throws when the task no longer has it.</summary>
        public RsProcessTemplate GetProcessTemplate() =>
            Task?.ProcessDefinitions[ProcessDefinitionName]?.ProcessTemplates[ProcessTemplateName]
            ?? throw new System.InvalidOperationException("Process template " + ProcessDefinitionName + "/" + ProcessTemplateName + " not found");

        RsInstructionArgument FindArgument(System.Func<RsInstructionParameter, bool> match)
        {
            RsInstructionDescription d = Description;
            if (d == null) return null;
            foreach (RsInstructionArgument a in InstructionArguments)
            {
                RsInstructionParameter p = d.FindInstructionParameter(a.Name);
                if (p != null && match(p)) return a;
            }
            return null;
        }

        public RsInstructionArgument GetToPointArgument() => FindArgument(p => p.PointType == RsPointType.ToPoint);
        public RsInstructionArgument GetCirPointArgument() => FindArgument(p => p.PointType == RsPointType.CircPoint);
        public RsInstructionArgument GetViaPointArgument() => FindArgument(p => p.PointType == RsPointType.ViaPoint);
        public RsInstructionArgument GetToJointPosArgument() => FindArgument(p => p.PointType == RsPointType.ToJointPoint);
        public RsInstructionArgument GetToolArgument() => FindArgument(p => p.DataType == "tooldata");
        public RsInstructionArgument GetWObjArgument() => FindArgument(p => p.DataType == "wobjdata");

        /// <summary>Moves the robot to the instruction's target with its tool.</summary>
        public bool JumpTo(bool updateController)
        {
            RsInstructionArgument to = GetToPointArgument();
            if (to == null || Task == null) return false;
            RsRobTarget rt = Task.DataDeclarations[to.Value] as RsRobTarget;
            RsTarget[] targets = rt == null ? new RsTarget[0] : Task.FindTargetsByRobTarget(rt);
            RsToolData tool = GetToolArgument() == null ? Task.ActiveTool : Task.DataDeclarations[GetToolArgument().Value] as RsToolData;
            return targets.Length > 0 && targets[0].JumpTo(tool ?? Task.ActiveTool, updateController);
        }

        protected override RsInstruction MemberwiseCloneInstruction() =>
            new RsMoveInstruction { ProcessDefinitionName = ProcessDefinitionName, ProcessTemplateName = ProcessTemplateName, MotionType = MotionType, Color = Color, Thickness = Thickness };
    }
}
