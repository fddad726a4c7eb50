// Stand-in for the simulation host's station model: the kind of a mechanical unit.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum MechanicalUnitType
    {
        Robot, Arm, Positioner, TrackMotion, TrackOrPositioner, Gantry, Floor, Conveyor, Mechanical, Tooling, PositionerTaskTool, PositionerExternal,
        /// <summary>The add-in names the task's robot unit by either name.</summary>
        TcpRobot = Robot
    }
}
