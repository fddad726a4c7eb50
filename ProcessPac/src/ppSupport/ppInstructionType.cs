using ProcessPac.ObjectLogic;

namespace ProcessPac.ppSupport
{
    /// <summary>
    /// Instruction types of reference frames and joint targets, with the values of the target
    /// instruction types (LgTarget.e_InstructionType): joint moves are air moves. NotDefined is -1,
    /// the value the browser reads as "no search sequence".
    /// </summary>
    public enum ppInstructionType
    {
        NotDefined = -1,
        MoveJoint = (int)LgTarget.e_InstructionType.Air,
        ProcessStart = (int)LgTarget.e_InstructionType.ProcStart,
        MovePathL = (int)LgTarget.e_InstructionType.ProcVia,
        ProcessEnd = (int)LgTarget.e_InstructionType.ProcEnd
    }
}
