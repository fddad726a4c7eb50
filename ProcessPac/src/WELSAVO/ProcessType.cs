namespace ProcessPac.WELSAVO
{
    /// <summary>
    /// The process a robot task runs, as found from the controller's options. The values are
    /// ints, as PpRobotProcess.Type is compared with plain numbers too.
    /// </summary>
    public static class ProcessType
    {
        public const int None = 0;
        public const int ArcWelding = 1;
        public const int ARC_WELD = ArcWelding;
        public const int Cutting = 2;
    }
}
