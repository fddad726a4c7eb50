namespace ProcessPac.ppSupport
{
    /// <summary>
    /// Default module names that a task uses in the controller when it has none of its own.
    /// </summary>
    public class PpVcSettings
    {
        public string DefaultMainModuleName = "MainModule";
        public string DefaultProcDataModuleName = "ProcData";
        public string DefaultCalibDataModuleName = "CalibData";
        public string DefaultSetupModuleName = "SetupModule";
        public string DefaultServiceModuleName = "ServiceModule";

        public PpVcSettings()
        {
        }
    }
}
