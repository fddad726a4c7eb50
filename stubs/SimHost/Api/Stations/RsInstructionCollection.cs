// Stand-in for the simulation host's station model: the instructions of a path procedure, in order.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsInstructionCollection : ProjectObjectCollection<RsInstruction>
    {
        public RsInstructionCollection(ProjectObject owner) : base(owner) { }
    }
}
