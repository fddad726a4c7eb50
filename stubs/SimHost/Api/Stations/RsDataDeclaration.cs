// Stand-in for the simulation host's station model: a RAPID data declaration in a task.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsDataDeclaration : ProjectObject
    {
        string dataType;

        protected RsDataDeclaration(string dataType) { this.dataType = dataType; }

        public string ModuleName { get; set; } = "Module1";
        public RapidStorageType StorageType { get; set; } = RapidStorageType.Persistent;
        public virtual string DataType { get => dataType; set => dataType = value; }
        public bool Synchronize { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool ShowName { get; set; }
        /// <summary>True when the value is written into the instruction instead of a declaration.</summary>
        public bool IsInline { get; set; }
        public override string TypeDisplayName => DataType;

        /// <summary>The value as a RAPID literal.</summary>
        internal virtual string RapidValue => "";

        internal virtual string Dimensions => "";

        /// <summary>The declaration line written into the task's module when synchronized.</summary>
        internal string RapidDeclaration
        {
            get
            {
                string storage = StorageType == RapidStorageType.Constant ? "CONST" : StorageType == RapidStorageType.Variable ? "VAR" : "PERS";
                string value = RapidValue;
                return storage + " " + DataType + " " + Name + Dimensions + (value.Length > 0 ? ":=" + value : "") + ";";
            }
        }
    }
}
