// Stand-in for the simulation host's station model: the severity of a synchronization message.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum SyncLogSeverity
    {
        Information, Warning, Error
    }
}
