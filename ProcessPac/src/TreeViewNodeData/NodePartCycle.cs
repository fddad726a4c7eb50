/*
 * Tree node data for a part cycle, wrapping its path procedure in an LgPath.
 */
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ObjectLogic;

namespace ProcessPac.TreeViewNodeData
{
    public class NodePartCycle : NodeBase
    {
        public LgPath LgPartCycleProc;

        public NodePartCycle(int ControllerIndex, int TaskIndex, int PathViewListIndex, RsPathProcedure PartCycleProc) 
            : base(NodeBase.ENodeType.PartCycle, ControllerIndex, TaskIndex, PathViewListIndex)
        {
            // Overrides the PartCycle default so the label can't be edited.
            this.AllowLabelEdit = false;
            LgPartCycleProc = new LgPath(PartCycleProc);
        }
    }
}
