// Stand-in for the kinematics library's inverse result.
namespace QualeLia.AdditionalTools
{
    public class CKT_KinResult
    {
        public double[] Joints { get; set; }
        public bool OutsideLimits { get; set; }
    }
}
