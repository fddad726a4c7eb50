namespace ProcessPac.RobotConfigurationTools
{
    /// <summary>
    /// The configuration a target is to be reached with: arm (1, 2, -2, -1), wrist and tool
    /// settings, stored on targets as attributes. Defaults are arm 1, wrist 1, tool 0.
    /// </summary>
    public class RobotConfiguration
    {
        public int ArmConfig = 1;
        public int WristConfig = 1;
        public int ToolConfig = 0;

        public RobotConfiguration()
        {
        }

        public RobotConfiguration(int ArmConfig, int WristConfig, int ToolConfig)
        {
            this.ArmConfig = ArmConfig;
            this.WristConfig = WristConfig;
            this.ToolConfig = ToolConfig;
        }

        public RobotConfiguration Copy()
        {
            return new RobotConfiguration(ArmConfig, WristConfig, ToolConfig);
        }
    }
}
