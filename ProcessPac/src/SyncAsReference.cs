namespace ProcessPac
{
    /// <summary>
    /// Where data that an instruction refers to is written in the controller: the setting 1 keeps
    /// the data's own module, 2 to 4 move it to the task's program, process data or calibration
    /// data module.
    /// </summary>
    public static class SyncAsReference
    {
        public enum ModuleNameSync
        {
            SyncAsImported = 1,
            SyncToProgramModule = 2,
            SyncToProcessDataModule = 3,
            SyncToCalibDataModule = 4
        }
    }
}
