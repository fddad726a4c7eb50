// Stand-in for the simulation host's station model: a named set of argument values for an instruction description.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsInstructionTemplate : ProjectObject
    {
        public RsInstructionTemplate() { InstructionArguments = new RsInstructionArgumentCollection(this); }

        public RsInstructionArgumentCollection InstructionArguments { get; }
    }
}
