/*
 * Instruction kinds as single bits for masks; None is its own bit, so a zero value matches no
 * member.
 */
namespace ProcessPac.SimulationLog
{
	public enum InstructionType
	{	Air			= 0x00000001,
		Search		= 0x00000002,
		SingleProc	= 0x00000004,
		Approach	= 0x00000008,
		Depart		= 0x00000010,
		ProcStart	= 0x00000020,
		ProcVia		= 0x00000040,
		ProcEnd		= 0x00000080,
		None		= 0x00000100
	}
}
