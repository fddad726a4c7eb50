// Stand-in for the simulation host's station model: the storage of a RAPID data declaration.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum RapidStorageType
    {
        Variable, Persistent, Constant, Local, Task, Installed
    }
}
