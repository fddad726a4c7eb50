// Stand-in for the simulation host's station model: an argument of an instruction (parameter name, RAPID value, enabled).
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsInstructionArgument : ProjectObject
    {
        public RsInstructionArgument(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Value { get; set; }
        public bool Enabled { get; set; } = true;
    }
}
