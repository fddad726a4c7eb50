// Stand-in for the simulation host's station model: the outcome of a forward kinematics calculation.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum ForwardKinematicsResult
    {
        Success, OutsideJointLimits, InvalidJointValues
    }
}
