// Stand-in for the multi-move library's list of kinematics, in the order they were added.
using System.Collections.ObjectModel;
using ABB.Robotics.RobotStudio.Stations;

namespace KIRTech.MultiMove.API
{
    public class CKT_KinematicsCollection : Collection<CKT_Kinematics>
    {
        public CKT_Kinematics Add(Mechanism mechanism, CKT_Kinematics.eKT_KinRole role)
        {
            var kin = new CKT_Kinematics(mechanism, role);
            Add(kin);
            return kin;
        }
    }
}
