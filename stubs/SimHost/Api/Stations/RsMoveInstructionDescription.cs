// Stand-in for the simulation host's station model: a description of a move instruction (MoveL, MoveJ, MoveC, MoveAbsJ, process moves).
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsMoveInstructionDescription : RsInstructionDescription
    {
        public RsMoveInstructionDescription(string name) : base(name) { }

        public MotionType MotionType { get; set; } = MotionType.Linear;
    }
}
