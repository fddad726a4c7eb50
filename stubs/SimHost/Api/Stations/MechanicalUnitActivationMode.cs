// Stand-in for the simulation host's station model: how a mechanical unit is activated.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum MechanicalUnitActivationMode
    {
        Active, Activated, Deactivated, Automatic
    }
}
