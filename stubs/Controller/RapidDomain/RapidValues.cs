// Stand-in for the robot controller's PC API: makes the value object for a RAPID type name.
namespace ABB.Robotics.Controllers.RapidDomain
{
    /// <summary>
    /// Makes the empty value for a type name in any case, dnum as Num, unknown as UserDefined,
    /// arrays as ArrayData; Parse fills it from text.
    /// </summary>
    internal static class RapidValues
    {
        public static IRapidData Create(string type)
        {
            switch ((type ?? string.Empty).ToLowerInvariant())
            {
                case "num":
                case "dnum":
                    return new Num();
                case "bool":
                    return new Bool();
                case "string":
                    return new String(string.Empty);
                case "pos":
                    return new Pos();
                case "orient":
                    return new Orient();
                case "pose":
                    return new Pose();
                case "robtarget":
                    return new RobTarget();
                case "wobjdata":
                    return new WobjData();
                default:
                    return new UserDefined();
            }
        }

        public static IRapidData Create(string type, int[] dims)
        {
            if (dims != null && dims.Length > 0)
            {
                return new ArrayData(type, dims);
            }
            return Create(type);
        }

        public static IRapidData Parse(string type, int[] dims, string text)
        {
            IRapidData value = Create(type, dims);
            value.FillFromString(text);
            return value;
        }
    }
}
