// Stand-in for the simulation host's station model: an action instruction (a procedure call) made from a description's template.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsActionInstruction : CodeInstruction
    {
        RsActionInstruction() { }

        public RsActionInstruction(RsTask task, string instructionName, string templateName)
        {
            Task = task;
            Name = instructionName;
            InstructionTemplateName = templateName;
            ApplyTemplate(task.InstructionDescriptions[instructionName], templateName);
        }

        public string InstructionTemplateName { get; set; }

        protected override RsInstruction MemberwiseCloneInstruction() => new RsActionInstruction { InstructionTemplateName = InstructionTemplateName };
    }
}
