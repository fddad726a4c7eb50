namespace ProcessPac.Calibration.Data
{
    /// <summary>
    /// Defines type of calibration 
    /// </summary>
    public enum CalibrationType
    {
        /// <summary>
        /// Named types start at 1, so a zero default matches none of them; Invalid is -1.
        /// </summary>
        Invalid = -1,
        /// <summary>
        /// Defines base frame calibration
        /// </summary>
        BaseFrame = 1,

        /// <summary>
        /// Defines tool calibration
        /// </summary>
        Tool = 2,

        /// <summary>
        /// Defines work object frame calibration
        /// </summary>
        WorkObject = 3
    }

    /// <summary>
    /// Describes how the robot is moved in RobCalib
    /// </summary>
    public enum ReferenceFrame
    {
        World,
        Local,
        Workobject,
        Tool,
        UCS
    }
}
