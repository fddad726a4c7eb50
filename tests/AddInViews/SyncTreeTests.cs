/*
 * Builds a three-level Sync to VC tree in TreeViewListControl: the system as root, a Part cycles
 * group and two part cycles. It then sets check states through the tree's check box column on the
 * model. It checks that the group's state sums up its children, that a full group passes up to the
 * root, and that unchecking the group passes down to both children.
 */
using System.Windows.Forms;
using System.Windows.Forms.TreeListView.Tree;
using System.Windows.Forms.TreeListView.Tree.NodeControls;
using ProcessPac.Simulation;
using Xunit;

namespace Tests.AddInViews
{
    public class SyncTreeTests
    {
        /// <summary>
        /// Every node starts unchecked in both check states. The test relies on KeepAsSelected:
        /// after the four create calls, SelectedNode is the group, and the two part cycles are its
        /// children.
        /// </summary>
        private static NodeDetails Details(string name, bool keepSelected)
        {
            return new NodeDetails { NodeName = name, CheckState1 = CheckState.Unchecked, CheckState2 = CheckState.Unchecked, KeepAsSelected = keepSelected, NodeType = "PartCycle" };
        }

        /// <summary>
        /// The Sync to VC tree: checking one of two part cycles makes their group indeterminate,
        /// checking the other makes it checked, and unchecking the group clears both.
        /// </summary>
        [Fact]
        public void CheckingCyclesSummarisesTheirGroup()
        {
            using (var control = new TreeViewListControl())
            {
                control.CreateRootNode(Details("SampleSystem", true));
                control.CreateChildNode(Details("Part cycles", true));
                control.CreateChildNode(Details("Part_1", false));
                control.CreateChildNode(Details("Part_2", false));
                Node group = control.SelectedNode;
                var tree = (TreeViewAdv)control.Controls[0];
                // SetState goes through the model, so parent and child states are checked on the
                // Node objects, not on rows shown.
                var box = (NodeCheckBox)tree.NodeControls.Find(c => c is NodeCheckBox);

                box.SetState(tree.Model, group.Nodes[0], CheckState.Checked);
                // One of two children checked gives the group Indeterminate.
                Assert.Equal(CheckState.Indeterminate, group.CheckState1);
                box.SetState(tree.Model, group.Nodes[1], CheckState.Checked);
                Assert.Equal(CheckState.Checked, group.CheckState1);
                // With both children checked the group is Checked, and that passes up to the root
                // too.
                Assert.Equal(CheckState.Checked, group.Parent.CheckState1);

                // Unchecking the group must clear each child as well.
                box.SetState(tree.Model, group, CheckState.Unchecked);
                Assert.Equal(CheckState.Unchecked, group.Nodes[0].CheckState1);
                Assert.Equal(CheckState.Unchecked, group.Nodes[1].CheckState1);
            }
        }
    }
}
