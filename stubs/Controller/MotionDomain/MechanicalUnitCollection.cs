// Stand-in for the robot controller's PC API: a list of mechanical units.
using System.Collections.Generic;

namespace ABB.Robotics.Controllers.MotionDomain
{
    public class MechanicalUnitCollection : List<MechanicalUnit>
    {
        internal MechanicalUnitCollection(IEnumerable<MechanicalUnit> units)
            : base(units)
        {
        }
    }
}
