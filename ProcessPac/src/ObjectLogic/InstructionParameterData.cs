/*
 * Holds the display data for one parameter of an instruction description, together with its
 * position inside its parameter group.
 */
namespace ProcessPac.ObjectLogic
{
	public struct InstructionParameterData
	{
		public string ParameterName;
		public string ParameterText;
		public bool Optional;
		public int ParameterGroupCount;
		public int ParameterGroupIndex;

		public InstructionParameterData(string ParameterName,
				bool Optional,
				int ParameterGroupCount,
				int ParameterGroupIndex)
		{
			this.ParameterName = ParameterName;
			this.Optional = Optional;
			this.ParameterGroupCount = ParameterGroupCount;
			this.ParameterGroupIndex = ParameterGroupIndex;
			// Prefix rule: in a group with optional "A" then optional "B", the texts become "\ A"
			// and "| B", while a required "C" gets two spaces.
			if (Optional && ParameterGroupIndex == 0)
				ParameterText = "\\ " + this.ParameterName;
			else if (Optional)
				ParameterText = "| " + this.ParameterName;
			else
				ParameterText = "  " + this.ParameterName;
		}
	}
}
