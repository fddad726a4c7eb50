// Stand-in for the simulation host's station model: a parameter of an instruction description.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsInstructionParameter : ProjectObject
    {
        public string DataType { get; set; } = "num";
        public ParameterAccessMode AccessMode { get; set; } = ParameterAccessMode.Read;
        public bool Optional { get; set; }
        public RsPointType PointType { get; set; } = RsPointType.None;
        public int Dimensions { get; set; }
        /// <summary>True when the data the argument names is synchronized with the instruction.</summary>
        public bool SyncReferencedData { get; set; } = true;
    }
}
