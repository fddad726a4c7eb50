// Stand-in for the robot controller's PC API: RAPID wobjdata [robhold,ufprog,ufmec,uframe,oframe].
using System.Collections.Generic;

namespace ABB.Robotics.Controllers.RapidDomain
{
    public struct WobjData : IRapidData
    {
        public bool Robhold;
        public bool Ufprog;
        public string Ufmec;
        public Pose Uframe;
        public Pose Oframe;

        public void FillFromString(string value)
        {
            List<string> p = RapidLiteral.SplitAggregate(value, 5);
            Robhold = RapidLiteral.ParseBool(p[0]);
            Ufprog = RapidLiteral.ParseBool(p[1]);
            Ufmec = RapidLiteral.Unquote(p[2]);
            Uframe.FillFromString(p[3]);
            Oframe.FillFromString(p[4]);
        }

        public override string ToString()
        {
            return RapidLiteral.Join(RapidLiteral.FormatBool(Robhold), RapidLiteral.FormatBool(Ufprog),
                RapidLiteral.Quote(Ufmec), Uframe.ToString(), Oframe.ToString());
        }
    }
}
