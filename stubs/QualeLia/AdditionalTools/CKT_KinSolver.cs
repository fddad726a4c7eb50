// Stand-in for the kinematics library's solver: inverse kinematics of the station mechanism
// for a tool pose given in world coordinates.
using System.Threading.Tasks;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Stations;

namespace QualeLia.AdditionalTools
{
    public class CKT_KinSolver
    {
        public CKT_KinSolver(Mechanism mechanism)
        {
            ParentMechanismRobot = mechanism;
        }

        public Mechanism ParentMechanismRobot { get; }

        /// <summary>
        /// Joints that put the tool's TCP at the world pose, starting from the seed joints;
        /// OutsideLimits when the mechanism has no solution there.
        /// </summary>
        public Task<CKT_KinResult> KinInverseAsync(RsToolData tool, double[] seed, Matrix4 tcpWorld)
        {
            Mechanism mech = ParentMechanismRobot;
            Matrix4 inBase = mech.Transform.GlobalMatrix.Inverse().Multiply(tcpWorld);
            double[] joints = (double[])seed.Clone();
            bool ok = mech.CalculateInverseKinematics(inBase, tool.Frame.Matrix, false, ref joints);
            return Task.FromResult(new CKT_KinResult { Joints = ok ? joints : seed, OutsideLimits = !ok });
        }
    }
}
