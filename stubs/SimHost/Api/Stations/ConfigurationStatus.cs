// Stand-in for the simulation host's station model: how far a target's configuration is known, four states
// in order (-1 failed, 0 not yet checked, 1 unknown, 2 ok), each of which the add-in names in several ways.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum ConfigurationStatus
    {
        Uninitialized = 0, Empty = 0, Unknown = 1, IKError = -1, NotDefined = -1, NoConfiguration = -1, NotUpdated = -1, AllNone = 0, Off = 1, Default = 2, Near = 1, Present = 2, Value = 2, Latest = 2, Configured = 2, Mandatory = 2, UserDefined = 2, NewConfiguration = 2, ChangedByAddin = 0, ChangedByOptimizer = 1, IKRequest = 1, IKResult = 2, StoredAsCartesian = 1, StoredAsJoint = 2, Ok = 2, ConfigurationStatus_Auto = 1
    }
}
