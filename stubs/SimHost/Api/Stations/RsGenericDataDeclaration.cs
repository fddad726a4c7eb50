// Stand-in for the simulation host's station model: a data declaration of any other RAPID type, held as its literal value.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsGenericDataDeclaration : RsDataDeclaration
    {
        readonly int[] dimensions;

        public RsGenericDataDeclaration(string name, string dataType) : this(name, dataType, null) { }

        public RsGenericDataDeclaration(string name, string dataType, int[] dimensions) : base(dataType)
        {
            Name = name;
            this.dimensions = dimensions;
        }

        /// <summary>The RAPID literal the data starts with.</summary>
        public string InitialExpression { get; set; } = "";

        public int[] GetDimensions() => dimensions;

        internal override string RapidValue => InitialExpression ?? "";
        internal override string Dimensions => dimensions == null || dimensions.Length == 0 ? "" : "{" + string.Join(",", dimensions) + "}";
    }
}
