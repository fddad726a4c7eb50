using ProcessPac.ObjectLogic;

namespace ProcessPac.ppSupport
{
    /// <summary>
    /// Generic kinds of move instructions, as stored in a target's instruction type. The kinds of
    /// the cutting process have the values of LgTarget.e_InstructionType; the others follow them.
    /// A process section runs Operation (its approach), Seam (its start), SeamWeaving (the vias),
    /// SeamEnd and Departure, as the path tools write ProcStart, ProcVia and ProcEnd.
    /// </summary>
    public class PpMoveInstructionGeneric
    {
        public enum eInstructionType
        {
            Air = (int)LgTarget.e_InstructionType.Air,
            Default = Air,
            Move = Air,
            Search = (int)LgTarget.e_InstructionType.Search,
            Approach = (int)LgTarget.e_InstructionType.Approach,
            Operation = Approach,
            Departure = (int)LgTarget.e_InstructionType.Depart,
            ProcStart = (int)LgTarget.e_InstructionType.ProcStart,
            Seam = ProcStart,
            SeamWeaving = (int)LgTarget.e_InstructionType.ProcVia,
            ProcEnd = (int)LgTarget.e_InstructionType.ProcEnd,
            SeamEnd = ProcEnd,
            CirclePoint = 1024,
            Stop = 2048,
            Spot = 4096,
            SpotLin = 8192,
            ProcSpot = 16384
        }
    }
}
