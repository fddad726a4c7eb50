using ProcessPac.ObjectLogic;

namespace ProcessPac.ppSupport
{
    /// <summary>
    /// Generic kinds of move instructions, as stored in a target's instruction type. The kinds of
    /// the cutting process have the values of LgTarget.e_InstructionType; the others follow them.
    /// </summary>
    public class PpMoveInstructionGeneric
    {
        public enum eInstructionType
        {
            Air = (int)LgTarget.e_InstructionType.Air,
            Default = Air,
            Move = Air,
            Search = (int)LgTarget.e_InstructionType.Search,
            Operation = (int)LgTarget.e_InstructionType.SingleProc,
            Approach = (int)LgTarget.e_InstructionType.Approach,
            Departure = (int)LgTarget.e_InstructionType.Depart,
            ProcStart = (int)LgTarget.e_InstructionType.ProcStart,
            Seam = (int)LgTarget.e_InstructionType.ProcVia,
            ProcEnd = (int)LgTarget.e_InstructionType.ProcEnd,
            SeamEnd = ProcEnd,
            SeamWeaving = 512,
            CirclePoint = 1024,
            Stop = 2048,
            Spot = 4096,
            SpotLin = 8192,
            ProcSpot = 16384
        }
    }
}
