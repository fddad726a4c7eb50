// Stand-in for the multi-move library's main object: the mechanisms taking part, the
// calculation and the simulation it produces.
using System;

namespace KIRTech.MultiMove.API
{
    public class CKT_KIRTech : IDisposable
    {
        public CKT_KIRTech()
        {
            KinematicsCollection = new CKT_KinematicsCollection();
            Simulation = new CKT_Simulation();
            Calculation = new CKT_Calculation(this);
        }

        public CKT_WatchDog WatchDog { get; } = new CKT_WatchDog();
        public CKT_KinematicsCollection KinematicsCollection { get; }
        public CKT_Calculation Calculation { get; }
        public CKT_Simulation Simulation { get; }

        public void Dispose()
        {
            KinematicsCollection.Clear();
            Simulation.Clear();
        }
    }
}
