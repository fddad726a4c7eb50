// Stand-in for the simulation host: the quantities it knows units for.
namespace ABB.Robotics.RobotStudio
{
    public enum BuiltinQuantity
    {
        Undefined,
        None,
        Length,
        Angle
    }
}
