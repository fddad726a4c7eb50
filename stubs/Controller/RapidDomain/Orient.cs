// Stand-in for the robot controller's PC API: RAPID orient [q1,q2,q3,q4].
using System.Collections.Generic;

namespace ABB.Robotics.Controllers.RapidDomain
{
    public struct Orient : IRapidData
    {
        public double Q1;
        public double Q2;
        public double Q3;
        public double Q4;

        public void FillFromString(string value)
        {
            List<string> p = RapidLiteral.SplitAggregate(value, 4);
            Q1 = RapidLiteral.ParseNum(p[0]);
            Q2 = RapidLiteral.ParseNum(p[1]);
            Q3 = RapidLiteral.ParseNum(p[2]);
            Q4 = RapidLiteral.ParseNum(p[3]);
        }

        public override string ToString()
        {
            return RapidLiteral.Join(RapidLiteral.FormatNum(Q1), RapidLiteral.FormatNum(Q2), RapidLiteral.FormatNum(Q3), RapidLiteral.FormatNum(Q4));
        }
    }
}
