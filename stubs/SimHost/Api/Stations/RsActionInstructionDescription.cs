// Stand-in for the simulation host's station model: a description of an action instruction (a procedure call).
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsActionInstructionDescription : RsInstructionDescription
    {
        public RsActionInstructionDescription(string name) : base(name) { }
    }
}
