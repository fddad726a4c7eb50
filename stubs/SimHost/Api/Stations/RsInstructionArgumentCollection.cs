// Stand-in for the simulation host's station model: the arguments of an instruction or template, found by parameter name.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsInstructionArgumentCollection : ProjectObjectCollection<RsInstructionArgument>
    {
        public RsInstructionArgumentCollection(ProjectObject owner) : base(owner) { }
    }
}
