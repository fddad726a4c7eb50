// Stand-in for the simulation host's station model: a path procedure: a list of instructions in a module.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsPathProcedure : ProjectObject
    {
        public RsPathProcedure(string name)
        {
            Name = name;
            Instructions = new RsInstructionCollection(this);
        }

        public RsInstructionCollection Instructions { get; }
        public string ModuleName { get; set; } = "Module1";
        public bool Synchronize { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool ShowName { get; set; }

        internal string RapidText()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("  PROC ").Append(Name).AppendLine("()");
            foreach (RsInstruction i in Instructions) sb.Append("    ").AppendLine(i.RapidText());
            return sb.AppendLine("  ENDPROC").ToString();
        }
    }
}
