// Stand-in for the simulation host's station model: a group of parameters of an instruction description; more than one parameter means alternatives.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsInstructionParameterGroup : ProjectObject
    {
        public RsInstructionParameterGroup() { InstructionParameters = new ProjectObjectCollection<RsInstructionParameter>(this); }

        public ProjectObjectCollection<RsInstructionParameter> InstructionParameters { get; }
        public bool Optional { get; set; }
    }
}
