// Stand-in for the multi-move library's kinematics entry: one mechanism and its role.
using ABB.Robotics.RobotStudio.Stations;

namespace KIRTech.MultiMove.API
{
    public class CKT_Kinematics
    {
        public enum eKT_KinRole
        {
            eKT_Tool,
            eKT_Object
        }

        public CKT_Kinematics(Mechanism mechanism, eKT_KinRole role)
        {
            Mechanism = mechanism;
            Role = role;
        }

        public Mechanism Mechanism { get; }
        public eKT_KinRole Role { get; }
        public bool Enabled { get; set; }
        public bool EnabledTolerance { get; set; }
        public double[] StartValuesTolerance { get; set; } = new double[6];
        public double[] WeightsTolerance { get; set; } = new double[6];
    }
}
