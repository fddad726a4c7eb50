namespace ProcessPac
{
    /// <summary>
    /// Point type bits of 2D shape data files; the same values as PathGenerator.e_2DPathPosType.
    /// </summary>
    [System.Flags]
    public enum eCutPointType
    {
        LINE = 1,
        ARC = 2,
        LEADIN = 4,
        LEADOUT = 8
    }
}
