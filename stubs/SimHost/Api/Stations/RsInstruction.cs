// Stand-in for the simulation host's station model: an instruction of a path procedure.
using System.Text;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsInstruction : ProjectObject
    {
        protected RsInstruction() { InstructionArguments = new RsInstructionArgumentCollection(this); }

        public RsInstructionArgumentCollection InstructionArguments { get; }

        /// <summary>The task the instruction was made for; its descriptions give the parameter order.</summary>
        internal RsTask Task { get; set; }

        internal RsInstructionDescription Description => Task?.InstructionDescriptions[Name];

        public virtual ProjectObject Copy()
        {
            RsInstruction copy = MemberwiseCloneInstruction();
            copy.Name = Name;
            copy.Task = Task;
            foreach (RsInstructionArgument a in InstructionArguments)
                copy.InstructionArguments.Add(new RsInstructionArgument(a.Name, a.Value) { Enabled = a.Enabled });
            return copy;
        }

        protected virtual RsInstruction MemberwiseCloneInstruction() => new RsInstruction();

        /// <summary>Fills the arguments from the description's template of that name.</summary>
        internal void ApplyTemplate(RsInstructionDescription description, string templateName)
        {
            if (description == null) return;
            RsInstructionTemplate template = description.InstructionTemplates[templateName] ?? (description.InstructionTemplates.Count > 0 ? description.InstructionTemplates[0] : null);
            if (template == null) return;
            foreach (RsInstructionArgument a in template.InstructionArguments)
                InstructionArguments.Add(new RsInstructionArgument(a.Name, a.Value) { Enabled = a.Enabled });
        }

        /// <summary>The instruction as a RAPID line: required arguments in order, optional ones as \Name:=value.</summary>
        internal string RapidText()
        {
            StringBuilder sb = new StringBuilder(Name);
            bool first = true;
            RsInstructionDescription d = Description;
            foreach (RsInstructionArgument a in InstructionArguments)
            {
                if (!a.Enabled) continue;
                RsInstructionParameter p = d?.FindInstructionParameter(a.Name);
                if (p != null && p.Optional)
                {
                    sb.Append('\\').Append(a.Name);
                    if (!string.IsNullOrEmpty(a.Value)) sb.Append(":=").Append(a.Value);
                }
                else
                {
                    sb.Append(first ? " " : ", ").Append(a.Value);
                    first = false;
                }
            }
            return sb.Append(';').ToString();
        }
    }
}
