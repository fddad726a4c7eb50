// Stand-in for the multi-move library's simulation: the joint sets computed by the last
// calculation, one entry per enabled mechanism and step.
using System.Collections.Generic;

namespace KIRTech.MultiMove.API
{
    public class CKT_Simulation
    {
        private readonly List<double[][]> _steps = new List<double[][]>();

        public int Count { get { return _steps.Count; } }

        public bool IsValid { get { return _steps.Count > 0; } }

        public double[][] this[int index] { get { return _steps[index]; } }

        internal void Add(double[][] step) { _steps.Add(step); }

        internal void Clear() { _steps.Clear(); }
    }
}
