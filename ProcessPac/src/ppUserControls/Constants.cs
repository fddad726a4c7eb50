namespace ProcessPac.ppUserControls
{
    /// <summary>
    /// Layout and robot constants of the panels.
    /// </summary>
    public static class Constants
    {
        /// <summary>Gap in pixels between neighbouring controls.</summary>
        public const int cGAP = 4;

        /// <summary>Number of robot joints.</summary>
        public const int MaxJoints = 6;
    }
}
