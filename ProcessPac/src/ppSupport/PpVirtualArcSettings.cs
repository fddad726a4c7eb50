namespace ProcessPac.ppSupport
{
    /// <summary>
    /// The external arc simulation program: whether it is installed, its process name (without
    /// ".exe") and the folder it runs in.
    /// </summary>
    public class PpVirtualArcSettings
    {
        public bool Installed = false;
        public string ProcessName = "VirtualArc";
        public string ApplicationDirectory = string.Empty;

        public PpVirtualArcSettings()
        {
        }
    }
}
