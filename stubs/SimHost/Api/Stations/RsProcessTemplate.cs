// Stand-in for the simulation host's station model: a process template: one instruction template for each motion type.
using System.Collections.Generic;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsProcessTemplate : ProjectObject
    {
        readonly Dictionary<MotionType, RsInstructionTemplate> templates = new Dictionary<MotionType, RsInstructionTemplate>();

        public RsProcessTemplate() { }

        /// <summary>Holds the given joint, linear and multi-move templates; null ones are left out.</summary>
        public RsProcessTemplate(RsInstructionTemplate joint, RsInstructionTemplate linear, RsInstructionTemplate multiMove)
        {
            SetTemplate(MotionType.Joint, joint);
            SetTemplate(MotionType.Linear, linear);
            SetTemplate(MotionType.MultiMove, multiMove);
        }

        public MotionType ActiveMotionType { get; set; } = MotionType.Linear;

        /// <summary>The template for the motion type; None asks for the active one.</summary>
        public RsInstructionTemplate GetTemplate(MotionType motionType) =>
            templates.TryGetValue(motionType == MotionType.None ? ActiveMotionType : motionType, out RsInstructionTemplate t) ? t : null;

        /// <summary>
        /// The process template keeps its own instruction template (a copy of one that belongs elsewhere, named after
        /// its instruction), so its argument values are its own.
        /// </summary>
        internal void SetTemplate(MotionType motionType, RsInstructionTemplate template)
        {
            if (template == null) return;
            if (template.Parent != null)
            {
                RsInstructionTemplate copy = new RsInstructionTemplate { Name = (template.Parent as RsInstructionDescription)?.Name ?? template.Name };
                foreach (RsInstructionArgument a in template.InstructionArguments)
                    copy.InstructionArguments.Add(new RsInstructionArgument(a.Name, a.Value) { Enabled = a.Enabled });
                template = copy;
            }
            template.Parent = this;
            templates[motionType] = template;
            if (templates.Count == 1) ActiveMotionType = motionType;
        }
    }
}
