// Stand-in for the simulation host's station model: a mechanical unit of a controller: a mechanism moved by a task.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsMechanicalUnit : ProjectObject
    {
        public Mechanism Mechanism { get; set; }
        public RsTask Task { get; set; }
        public MechanicalUnitType MechanicalUnitType { get; set; } = MechanicalUnitType.Robot;
        public MechanicalUnitActivationMode ActivationMode { get; set; } = MechanicalUnitActivationMode.Active;
        public bool DeactivationAllowed { get; set; }

        /// <summary>The logical axes of the unit's joints: 1 to 6 for a robot arm, from 7 (external axis a) for other units.</summary>
        public int[] GetLogicalAxis()
        {
            int n = Mechanism?.JointCount ?? 0;
            int first = MechanicalUnitType == MechanicalUnitType.Robot ? 1 : 7;
            int[] axes = new int[n];
            for (int i = 0; i < n; i++) axes[i] = first + i;
            return axes;
        }

        /// <summary>The mechanism's joint index of each of the unit's axes.</summary>
        public int[] GetMechanismJointIndex()
        {
            int n = Mechanism?.JointCount ?? 0;
            int[] index = new int[n];
            for (int i = 0; i < n; i++) index[i] = i;
            return index;
        }
    }
}
