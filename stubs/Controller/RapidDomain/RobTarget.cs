// Stand-in for the robot controller's PC API: RAPID robtarget [trans,rot,robconf,extax].
using System.Collections.Generic;

namespace ABB.Robotics.Controllers.RapidDomain
{
    public struct RobTarget : IRapidData
    {
        public Pos Trans;
        public Orient Rot;
        // Configuration and external axes are kept as their literal text.
        private string _robconf;
        private string _extax;

        public void FillFromString(string value)
        {
            List<string> p = RapidLiteral.SplitAggregate(value, 4);
            Trans.FillFromString(p[0]);
            Rot.FillFromString(p[1]);
            RapidLiteral.SplitAggregate(p[2], 4);
            RapidLiteral.SplitAggregate(p[3], 6);
            _robconf = p[2];
            _extax = p[3];
        }

        public override string ToString()
        {
            return RapidLiteral.Join(Trans.ToString(), Rot.ToString(),
                _robconf ?? "[0,0,0,0]", _extax ?? "[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]");
        }
    }
}
