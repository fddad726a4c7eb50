namespace ProcessPac.ppSupport
{
    /// <summary>
    /// Settings of the synchronisation to the controller. No setting is read yet; the class keeps
    /// its place in the settings file.
    /// </summary>
    public class PpSyncSettings
    {
        public PpSyncSettings()
        {
        }
    }
}
