// Stand-in for the simulation host's station model: which way a synchronization goes.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum SyncDirection
    {
        StationToController, ControllerToStation, ToController = StationToController
    }
}
