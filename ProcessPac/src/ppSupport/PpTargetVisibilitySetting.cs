namespace ProcessPac.ppSupport
{
    /// <summary>
    /// How the targets of a path are shown in the graphics.
    /// </summary>
    public class PpTargetVisibilitySetting
    {
        public bool ShowTarget;
        public bool ShowTargetName;
        public bool ShowTargetReference;

        public PpTargetVisibilitySetting()
        {
        }

        public PpTargetVisibilitySetting(bool ShowTarget, bool ShowTargetName, bool ShowTargetReference)
        {
            this.ShowTarget = ShowTarget;
            this.ShowTargetName = ShowTargetName;
            this.ShowTargetReference = ShowTargetReference;
        }
    }
}
