namespace ProcessPac.ppSupport
{
    /// <summary>
    /// How a path and its targets are shown in one view mode.
    /// </summary>
    public class PpVisibilitySetting
    {
        public enum ViewMode
        {
            Visible = 0,
            DependOn = 1,
            PathSelected = 2,
            PathEdited = 3
        }

        public bool ShowPath;
        public bool ShowPathName;
        public PpTargetVisibilitySetting TargetVisibility = new PpTargetVisibilitySetting();

        public PpVisibilitySetting()
        {
        }

        public PpVisibilitySetting(bool ShowPath, bool ShowPathName, PpTargetVisibilitySetting TargetVisibility)
        {
            this.ShowPath = ShowPath;
            this.ShowPathName = ShowPathName;
            this.TargetVisibility = TargetVisibility;
        }

        /// <summary>The same target setting applies to every instruction type.</summary>
        public PpTargetVisibilitySetting GetTargetVisibilitySetting(int InstructionType)
        {
            return TargetVisibility;
        }
    }
}
