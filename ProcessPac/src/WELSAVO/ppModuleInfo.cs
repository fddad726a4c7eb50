using System.Collections.Generic;

namespace ProcessPac.WELSAVO
{
    /// <summary>
    /// A RAPID module to find in, or write to, a controller task: its name, kind (system module
    /// .sys or program module .mod), whether it is open, and the text a new module gets (comment,
    /// data declarations and one procedure). A resource file module takes its text from the
    /// add-in's resources instead.
    /// </summary>
    public class ppModuleInfo
    {
        public class PpProcedureInfo
        {
            public string ProcedureName = string.Empty;
            public List<string> List = new List<string>();
        }

        public class PpModuleGenericDatas
        {
            public List<string> List = new List<string>();
        }

        public string Name;
        public bool IsSystem;
        public bool IsOpen;
        public bool IsResourceFile;
        public bool ShowModuleType;
        public string Comment = string.Empty;
        public PpProcedureInfo ProcedureInfo = new PpProcedureInfo();
        public PpModuleGenericDatas ModuleGenericDatas = new PpModuleGenericDatas();

        public ppModuleInfo(string Name, bool IsSystem, bool IsOpen)
        {
            this.Name = Name;
            this.IsSystem = IsSystem;
            this.IsOpen = IsOpen;
        }

        public string FileExtension
        {
            get { return IsSystem ? ".sys" : ".mod"; }
        }

        public override string ToString()
        {
            return ShowModuleType ? Name + FileExtension : Name;
        }
    }
}
