/*
 * Carries the state of one sync-move item: its index, the syncident name, whether sync move is on,
 * a motion item counter, an IdentNo and a mechanical unit name. Both constructors start IdentNo at
 * -1 and MotionItemIndex at 0. IncrementMotionItemIndex advances the counter by one.
 */
namespace ProcessPac.ppSupport
{
    public class PpSyncMoveData
    {
        public int SyncItemIndex;
        public string SyncIdentName;
        public bool SyncMoveOn;
        public int MotionItemIndex;
        public float IdentNo;
        public string UfMechUnitName;

        public PpSyncMoveData()
        {
            MotionItemIndex = 0;
            SyncItemIndex = 0;
            SyncIdentName = string.Empty;
            IdentNo = -1;
            SyncMoveOn = false;
            UfMechUnitName = string.Empty;
        }

        public PpSyncMoveData(int SyncItemIndex, string SyncIdentName, bool SyncMoveOn)
        {
            MotionItemIndex = 0;
            this.SyncItemIndex = SyncItemIndex;
            this.SyncIdentName = SyncIdentName;
            IdentNo = -1;
            this.SyncMoveOn = SyncMoveOn;
            UfMechUnitName = string.Empty;
        }

        /// <summary>
        /// Changes to the copy never reach the original, since every field is a value type or an
        /// immutable string.
        /// </summary>
        public PpSyncMoveData Copy()
        {
            PpSyncMoveData Data = new PpSyncMoveData(this.SyncItemIndex, this.SyncIdentName, this.SyncMoveOn);
            Data.MotionItemIndex = MotionItemIndex;
            Data.IdentNo = IdentNo;
            Data.UfMechUnitName = UfMechUnitName;
            return Data;
        }

        public void IncrementMotionItemIndex()
        {
            MotionItemIndex++;
        }
    }
}
