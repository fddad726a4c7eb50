namespace ProcessPac.ObjectLogic
{
    /// <summary>
    /// Sync settings of a joint target: importAspdSetting (the default) lets the task's inline
    /// data setting decide whether the target is written inline.
    /// </summary>
    public enum SyncAsInlineSetting
    {
        importAspdSetting = (int)SyncAsReference.ModuleNameSync.SyncAsImported
    }
}
