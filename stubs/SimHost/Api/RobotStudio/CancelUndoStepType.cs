// Stand-in for the simulation host: how an open undo step is cancelled.
namespace ABB.Robotics.RobotStudio
{
    public enum CancelUndoStepType
    {
        Rollback,
        Keep
    }
}
