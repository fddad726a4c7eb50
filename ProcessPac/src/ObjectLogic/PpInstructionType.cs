namespace ProcessPac.ObjectLogic
{
    /// <summary>
    /// The instruction kinds of a process template, with the values of the target instruction
    /// types (LgTarget.e_InstructionType).
    /// </summary>
    public enum PpInstructionType
    {
        PpAir = (int)LgTarget.e_InstructionType.Air,
        PpApproach = (int)LgTarget.e_InstructionType.Approach,
        PpProcStart = (int)LgTarget.e_InstructionType.ProcStart,
        PpProcVia = (int)LgTarget.e_InstructionType.ProcVia,
        PpProcEnd = (int)LgTarget.e_InstructionType.ProcEnd,
        PpDepart = (int)LgTarget.e_InstructionType.Depart
    }
}
