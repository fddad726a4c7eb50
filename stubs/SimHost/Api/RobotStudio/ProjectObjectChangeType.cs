// Stand-in for the simulation host's station model: the kind of change on a project object.
namespace ABB.Robotics.RobotStudio
{
    public enum ProjectObjectChangeType
    {
        Changed, Renamed, BeforeRename, Deleted, BeforeDelete, IndexChanged, BeforeModifiedOnDiskChange
    }
}
