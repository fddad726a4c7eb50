namespace ProcessPac.ppSupport
{
    /// <summary>
    /// Path line widths and one visibility setting for each PpVisibilitySetting.ViewMode, indexed
    /// by the mode's value.
    /// </summary>
    public class PpVisibilitySettings
    {
        public double PathThicknessDefault = 1;
        public double PathThicknessProcess = 3;
        public PpVisibilitySetting[] Settings = new PpVisibilitySetting[]
        {
            new PpVisibilitySetting(true, false, new PpTargetVisibilitySetting(false, false, false)),
            new PpVisibilitySetting(false, false, new PpTargetVisibilitySetting(false, false, false)),
            new PpVisibilitySetting(true, true, new PpTargetVisibilitySetting(true, false, false)),
            new PpVisibilitySetting(true, true, new PpTargetVisibilitySetting(true, true, false))
        };

        public PpVisibilitySettings()
        {
        }

        /// <summary>An unknown mode gets the setting of ViewMode.Visible.</summary>
        public PpVisibilitySetting GetSetting(int ViewMode)
        {
            if ((ViewMode >= 0) && (ViewMode < Settings.Length))
            {
                return Settings[ViewMode];
            }
            return Settings[(int)PpVisibilitySetting.ViewMode.Visible];
        }
    }
}
