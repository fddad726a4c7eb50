namespace ProcessPac.ObjectLogic
{
    /// <summary>
    /// The task's inline data setting: None writes no target inline; a positive value is a mask
    /// of the instruction types whose targets are written inline.
    /// </summary>
    public enum SyncAsInlineDataSettingType
    {
        None = 0
    }
}
