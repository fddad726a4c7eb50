// Stand-in for the simulation host's station model: a description of an instruction: its parameter groups and argument templates.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsInstructionDescription : ProjectObject
    {
        public RsInstructionDescription(string name)
        {
            Name = name;
            InstructionParameterGroups = new ProjectObjectCollection<RsInstructionParameterGroup>(this);
            InstructionTemplates = new ProjectObjectCollection<RsInstructionTemplate>(this);
        }

        public ProjectObjectCollection<RsInstructionParameterGroup> InstructionParameterGroups { get; }
        public ProjectObjectCollection<RsInstructionTemplate> InstructionTemplates { get; }
        public string InformationText { get; set; } = "";

        public RsInstructionParameter FindInstructionParameter(string name)
        {
            foreach (RsInstructionParameterGroup g in InstructionParameterGroups)
            {
                RsInstructionParameter p = g.InstructionParameters[name];
                if (p != null) return p;
            }
            return null;
        }
    }
}
