// Stand-in for the simulation host's station model: how far a target's configuration is known (ordered: unknown first).
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum ConfigurationStatus
    {
        Uninitialized, Empty, Unknown, IKError, NotDefined, NoConfiguration, NotUpdated, AllNone, Off, Default, Near, Present, Value, Latest, Configured, Mandatory, UserDefined, NewConfiguration, ChangedByAddin, ChangedByOptimizer, IKRequest, IKResult, StoredAsCartesian, StoredAsJoint, Ok, ConfigurationStatus_Auto
    }
}
