namespace ProcessPac
{
    /// <summary>
    /// How the tool is oriented along a generated path; the values are the item indexes of the
    /// axis configuration list of "Create path section".
    /// </summary>
    public static class AxisConfigType
    {
        public const int FollowToolPath = 0;
        public const int FixedOrient = 1;
        public const int SphericalInterp = 2;
    }
}
