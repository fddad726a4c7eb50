// Stand-in for the robot controller's PC API: RAPID pose [trans,rot].
using System.Collections.Generic;

namespace ABB.Robotics.Controllers.RapidDomain
{
    public struct Pose : IRapidData
    {
        public Pos Trans;
        public Orient Rot;

        public void FillFromString(string value)
        {
            List<string> p = RapidLiteral.SplitAggregate(value, 2);
            Trans.FillFromString(p[0]);
            Rot.FillFromString(p[1]);
        }

        public override string ToString()
        {
            return RapidLiteral.Join(Trans.ToString(), Rot.ToString());
        }
    }
}
