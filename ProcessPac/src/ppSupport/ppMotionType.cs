using ABB.Robotics.RobotStudio.Stations;

namespace ProcessPac.ppSupport
{
    /// <summary>
    /// Motion type of a reference frame, with the values of the move instructions' MotionType.
    /// </summary>
    public enum ppMotionType
    {
        Joint = (int)MotionType.Joint,
        Linear = (int)MotionType.Linear,
        Circ = (int)MotionType.Circular
    }
}
