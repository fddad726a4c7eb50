namespace ProcessPac.ObjectLogic
{
    /// <summary>
    /// Values the path helpers use: the instruction types of the process targets (as in
    /// PpInstructionType), the motion type that closes a circle segment, the seam name argument
    /// and the RAPID quote.
    /// </summary>
    public static class Consts
    {
        public const int nFirst = 0;
        public const int nTypeWeldTarg_App = (int)PpInstructionType.PpApproach;
        public const int nTypeWeldTarg_Start = (int)PpInstructionType.PpProcStart;
        public const int nTypeWeldTarg_Via = (int)PpInstructionType.PpProcVia;
        public const int nTypeWeldTarg_End = (int)PpInstructionType.PpProcEnd;
        public const int nTypeWeldTarg_Dep = (int)PpInstructionType.PpDepart;
        public const int nInstDescrTypMo_Weld = (int)PpInstructionType.PpProcStart;
        /// <summary>
        /// The path helpers join a move of this motion type (that is not itself the circle point)
        /// with the move before it into one circular move: the end of a circle segment, whose
        /// geometry positions (Frames) carry the circular code 2 (1 is linear).
        /// </summary>
        public const int LINEAR = 2;
        public const string QUOTE = "\"";
        public const string strAN_SeamName = "SeamName";
    }
}
