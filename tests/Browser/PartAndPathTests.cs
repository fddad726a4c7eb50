/*
 * Walks parts and paths of the sample station through the browser's context menu, drag and drop
 * and the host's Delete command. Each step is checked in the tree and in the path procedures of
 * the first task. CreatePart is shared with other test classes: it clicks Create part on the parts
 * node, accepts the part dialog with OK and returns the first PartCycle node. Rename and drop
 * invoke the browser's private handlers with built event arguments, since no real label edit or
 * mouse drag takes place.
 */
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac;
using ProcessPac.PathViews;
using ProcessPac.TreeViewForms;
using ProcessPac.TreeViewNodeData;
using Tests.AddIn;
using Xunit;
using Type = ProcessPac.TreeViewNodeData.NodeBase.ENodeType;

namespace Tests.Browser
{
    // Part and path items of the browser's context menu on the sample station.
    public class PartAndPathTests
    {
        /// <summary>
        /// The first task of the first IRC5 controller, whose procedures back the parts and paths.
        /// </summary>
        static RsTask Task(AddInSession s) => s.Station.Irc5Controllers[0].Tasks[0];
        /// <summary>
        /// Names of every path procedure of that task; part procedures are listed too, as a part
        /// named Part_1 appears among them.
        /// </summary>
        static string[] Paths(AddInSession s) => Task(s).PathProcedures.Cast<RsPathProcedure>().Select(p => p.Name).ToArray();

        /// <summary>
        /// Node returns the first match in depth-first order, so with several parts this returns
        /// the first part, not the newest.
        /// </summary>
        internal static TreeNode CreatePart(AddInSession s)
        {
            AddInSession.AnswerNextDialog(DialogResult.OK, f => PathView.PathViewTests.Press(f, "m_OK"));
            s.Browser.Menu(s.Browser.Node(Type.PartCycles), "BROWSER_POPUPMENU_CREATE_PART", "...");
            return s.Browser.Node(Type.PartCycle);
        }

        [Fact]
        public void PartAndPathAreCreatedOpenedHiddenRenamedAndDeleted()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                TreeNode part = CreatePart(s);
                Assert.Equal("Part_1", part.Text);
                // A new part comes with one path, the part name plus _Pth_1, and a procedure of
                // its own name.
                Assert.Equal(new[] { "Part_1_Pth_1" }, part.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Contains("Part_1", Paths(s));

                // Renaming in the properties dialog must change both the node text and the part's
                // procedure name.
                AddInSession.AnswerNextDialog(DialogResult.OK, f =>
                {
                    FormPartProperties form = (FormPartProperties)f;
                    ((TextBox)form.Ctrl.Controls.Find("m_PartName", true).Single()).Text = "PartA";
                    PathView.PathViewTests.Press(form, "m_OK");
                });
                b.Menu(part, "BROWSER_POPUPMENU_PROPERTIES", "...");
                Assert.Equal("PartA", part.Text);
                Assert.Contains("PartA", Paths(s));

                b.Menu(part, "BROWSER_POPUPMENU_CREATE_PROCESS_PATH");
                // Creating a path selects its node, which is how the new path is found.
                TreeNode path = b.m_ActiveProcTree.SelectedNode;
                Assert.Equal(Type.ProcessPath, ((NodeBase)path.Tag).NodeType);
                Assert.Contains(path.Text, Paths(s));

                b.Menu(path, "BROWSER_POPUPMENU_OPEN_PATH");
                Assert.True(((NodePath)path.Tag).PathIsOpen);
                // While a path is open its menu offers Close path and nothing else.
                Assert.Equal(new[] { ResManager.GetString("BROWSER_POPUPMENU_CLOSE_PATH") }, b.Items(path));
                b.Menu(path, "BROWSER_POPUPMENU_CLOSE_PATH");
                Assert.False(((NodePath)path.Tag).PathIsOpen);

                // Visibility toggles, so it is compared with the value read before the click and
                // not with a fixed one.
                bool visible = ((NodePath)path.Tag).LgPath.IsPathVisible;
                b.Menu(path, "BROWSER_POPUPMENU_PATH_VISIBLE");
                Assert.NotEqual(visible, ((NodePath)path.Tag).LgPath.IsPathVisible);

                b.Menu(path, "BROWSER_POPUPMENU_RENAME");
                // Rename only turns on label editing; the edit is finished by calling
                // ActiveProcTree_AfterLabelEdit with the new text.
                Assert.True(b.m_ActiveProcTree.LabelEdit);
                typeof(PpBrowser).GetMethod("ActiveProcTree_AfterLabelEdit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(b, new object[] { b.m_ActiveProcTree, new NodeLabelEditEventArgs(path, "Renamed") });
                Assert.Equal("Renamed", path.Text);
                Assert.Contains("Renamed", Paths(s));

                AddInSession.AnswerNextDialog(DialogResult.Yes);
                b.Menu(path, "BROWSER_POPUPMENU_DELETE");
                Assert.DoesNotContain("Renamed", Paths(s));
                // Deleting the created path leaves the part's first path only.
                Assert.Single(part.Nodes);

                AddInSession.AnswerNextDialog(DialogResult.Yes);
                // Deleting the part removes its remaining path and its own procedure, leaving the
                // parts branch and the task empty.
                b.Menu(part, "BROWSER_POPUPMENU_DELETE");
                Assert.Empty(b.Node(Type.PartCycles).Nodes);
                Assert.Empty(Paths(s));
            }
        }
    
        [Fact]
        public void DroppingAPathOnAnotherPutsItBehindThatPath()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                TreeNode part = CreatePart(s);
                b.Menu(part.Nodes[0], "BROWSER_POPUPMENU_CREATE_PROCESS_PATH");
                string[] before = part.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                TreeNode dragged = part.Nodes[0], target = part.Nodes[1];
                // The part is expanded so its path nodes have real bounds to drop on.
                part.Expand();
                b.m_ActiveProcTree.SelectedNode = dragged;
                // The drop point lies two pixels inside the target's bounds, turned into screen
                // coordinates, which DragEventArgs carries.
                System.Drawing.Point drop = b.m_ActiveProcTree.PointToScreen(new System.Drawing.Point(target.Bounds.X + 2, target.Bounds.Y + 2));
                typeof(PpBrowser).GetMethod("m_ActiveProcTree_DragDrop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(b,
                    new object[] { b.m_ActiveProcTree, new DragEventArgs(new DataObject(dragged), 0, drop.X, drop.Y, DragDropEffects.Move, DragDropEffects.Move) });
                // With two paths, dropping the first behind the second swaps them, so the reversed
                // list is expected in the tree and in the part cycle saved on the task.
                Assert.Equal(before.Reverse(), part.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(before.Reverse(), new ProcessPac.ObjectLogic.LgTask(Task(s)).SavedPartCycles.Cycles[0].ProcNames.Cast<string>());
            }
        }

        // The host's Delete command, run while a path or part is selected in the browser, removes
        // it from the tree and the task as well; with nothing selected it does nothing.
        [Fact]
        public void HostDeleteCommandRemovesTheSelectedPathAndPart()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                // The host's own Delete command; the add-in's activation listens for it.
                ABB.Robotics.RobotStudio.Environment.CommandBarButton delete = ABB.Robotics.RobotStudio.Environment.CommandBarButton.FromID("EDITDELETE");
                // Delete with nothing selected comes first; nothing is asserted, but the steps
                // below would fail if it removed anything.
                b.m_ActiveProcTree.SelectedNode = null;
                AddInSession.Press(delete);

                TreeNode part = CreatePart(s);
                b.m_ActiveProcTree.SelectedNode = part.Nodes[0];
                // Deleting the path leaves the part with no paths; only the part's own procedure
                // remains.
                AddInSession.Press(delete);
                Assert.Empty(part.Nodes);
                Assert.Equal(new[] { "Part_1" }, Paths(s));

                b.m_ActiveProcTree.SelectedNode = part;
                AddInSession.Press(delete);
                Assert.Empty(b.Node(Type.PartCycles).Nodes);
                Assert.Empty(Paths(s));
            }
        }
    }
}
