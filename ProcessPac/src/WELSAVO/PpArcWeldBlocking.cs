namespace ProcessPac.WELSAVO
{
    /// <summary>
    /// The process blocking flags of one task, kept in the controller's Block*Int bool arrays at
    /// the task's slot (VC.GetAwTaskIndex).
    /// </summary>
    public class PpArcWeldBlocking
    {
        public bool BlockAll;
        public bool BlockWelding;
        public bool BlockWeaving;
        public bool BlockTracking;

        public bool IsEqual(PpArcWeldBlocking Other)
        {
            return (Other != null) && (BlockAll == Other.BlockAll) && (BlockWelding == Other.BlockWelding)
                && (BlockWeaving == Other.BlockWeaving) && (BlockTracking == Other.BlockTracking);
        }
    }
}
