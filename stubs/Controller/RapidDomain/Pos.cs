// Stand-in for the robot controller's PC API: RAPID pos [x,y,z].
using System.Collections.Generic;

namespace ABB.Robotics.Controllers.RapidDomain
{
    public struct Pos : IRapidData
    {
        public float X;
        public float Y;
        public float Z;

        public void FillFromString(string value)
        {
            List<string> p = RapidLiteral.SplitAggregate(value, 3);
            X = RapidLiteral.ParseFloat(p[0]);
            Y = RapidLiteral.ParseFloat(p[1]);
            Z = RapidLiteral.ParseFloat(p[2]);
        }

        public override string ToString()
        {
            return RapidLiteral.Join(RapidLiteral.FormatNum(X), RapidLiteral.FormatNum(Y), RapidLiteral.FormatNum(Z));
        }
    }
}
