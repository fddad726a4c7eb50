/*
 * Double-dispatch base: each model's Accept calls the matching method with its context object, and
 * true means success.
 */
using System;

namespace TpsView_Calibration
{
    public abstract class LsVisitor
    {
        public abstract bool VisitTable(Object obj, CuttingParamTable table);
        public abstract bool VisitGroup(Object obj, ParamGroup group);
        public abstract bool VisitAtt(Object obj, ParamAtt att);

    }
}
