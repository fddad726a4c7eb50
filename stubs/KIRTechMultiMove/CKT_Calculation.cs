// Stand-in for the multi-move library's calculation: takes the present joints of the enabled
// mechanisms as the coordinated step; a mechanism without joints is warned about.
using System.Linq;

namespace KIRTech.MultiMove.API
{
    public class CKT_Calculation
    {
        public enum eKT_EventCaller
        {
            eKT_Calculation,
            eKT_Simulation
        }

        public enum eKT_EventReason
        {
            eKT_NoSolution,
            eKT_NoKinematics
        }

        public delegate bool EventHandler_Warn(CKT_Calculation parent_calculation, eKT_EventCaller caller, eKT_EventReason reason, CKT_ResultsCollection results_collection);

        public event EventHandler_Warn Event_Warn;

        private readonly CKT_KIRTech _owner;
        private bool _loopClosed;

        internal CKT_Calculation(CKT_KIRTech owner)
        {
            _owner = owner;
        }

        public bool EnabledSimOnline { get; set; }

        public void CloseLoop(bool close)
        {
            _loopClosed = close;
        }

        /// <summary>
        /// Fills the simulation; a warning whose handler answers true stops the calculation.
        /// </summary>
        public void Perform()
        {
            _owner.Simulation.Clear();
            var kins = _owner.KinematicsCollection.Where(k => k.Enabled).ToList();
            if (!_loopClosed || kins.Count == 0 || kins.All(k => k.Role != CKT_Kinematics.eKT_KinRole.eKT_Tool))
            {
                Warn(eKT_EventReason.eKT_NoKinematics, "no tool kinematics");
                return;
            }
            double[][] step = new double[kins.Count][];
            for (int i = 0; i < kins.Count; i++)
            {
                double[] joints = kins[i].Mechanism.GetJointValues();
                if (joints == null || joints.Length == 0)
                {
                    if (Warn(eKT_EventReason.eKT_NoSolution, kins[i].Mechanism.Name))
                    {
                        return;
                    }
                    joints = new double[0];
                }
                step[i] = joints;
            }
            _owner.Simulation.Add(step);
        }

        private bool Warn(eKT_EventReason reason, string text)
        {
            var results = new CKT_ResultsCollection { text };
            return Event_Warn != null && Event_Warn(this, eKT_EventCaller.eKT_Calculation, reason, results);
        }
    }
}
