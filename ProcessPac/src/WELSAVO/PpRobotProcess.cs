namespace ProcessPac.WELSAVO
{
    /// <summary>
    /// The process of a robot task and the process options it has. ApplicationDirectoryName is the
    /// sub folder of the product's description folders that holds the process's own files.
    /// </summary>
    public class PpRobotProcess
    {
        public int Type;
        public bool HasSmarTac;
        public bool HasNavigator;
        public bool HasPartAdvData;

        public PpRobotProcess(int Type, bool HasPartAdvData)
        {
            this.Type = Type;
            this.HasPartAdvData = HasPartAdvData;
        }

        public string ApplicationDirectoryName
        {
            get { return (Type == ProcessType.ArcWelding) ? "Arc" : "Common"; }
        }

        /// <summary>The process's name, as the task properties show it.</summary>
        public override string ToString()
        {
            return (Type == ProcessType.ArcWelding) ? "Arc Welding" : (Type == ProcessType.Cutting) ? "Cutting" : "None";
        }
    }
}
