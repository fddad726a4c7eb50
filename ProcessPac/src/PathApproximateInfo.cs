/*
 * Holds two flags marking a path approximation as circular and as constant.
 */
namespace ProcessPac
{
    class PathApproximateInfo
    {
        public bool IsCircular;
        public bool IsConstant;
        
        public PathApproximateInfo()
        {
        }
        public PathApproximateInfo(bool isCirc, bool isConst)
        {
            IsCircular = isCirc;
            IsConstant = isConst;
        }
    }
}
