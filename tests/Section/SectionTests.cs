using System;
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using ProcessPac.TreeViewNodeData;
using Tests.AddIn;
using Tests.Browser;
using Xunit;
using static Tests.PathView.PathViewTests;
using View = ProcessPac.PathViews.PathView;

namespace Tests.Section
{
    // Process sections (browser, S3) on a process path of the sample station, behind the licence
    // check, as PathViewTests opens one.
    public class SectionTests
    {
        static RsTask Task(AddInSession s) => s.Station.Irc5Controllers[0].Tasks[0];

        static TreeNode SectionNode(AddInSession s) => s.Browser.Node(NodeBase.ENodeType.ProcessSection);

        static LgMoveInstruction[] Moves(RsInstructionCollection insts) =>
            insts.OfType<RsMoveInstruction>().Select(m => new LgMoveInstruction(m)).ToArray();

        static LgMoveInstruction[] Moves(AddInSession s) => Moves(Path(s).Instructions);

        // A process section as the ribbon's Create Path Section makes it: an edge of the plate's
        // hole picked in the graphics, the section named and created after the active move.
        internal static void CreateSection(AddInSession s, string name, double x = 1.29)
        {
            s.Press("Ribbon_Create_PathSection");
            PathFromEdge panel = (PathFromEdge)ToolControlServices.ActiveToolControl;
            Part plate = (Part)s.Station.GraphicComponents.Cast<GraphicComponent>().Single(g => g.Name == "Plate");
            GraphicPicker.Pick(plate.Bodies[0].Shells[0].Faces[0], new Vector3(x, -0.1, 0.205));
            Create(panel, name);
        }

        // On the panel's last tab the section is named and created.
        static void Create(PathFromEdge panel, string name)
        {
            ((TabControl)Get(panel, "m_tabControl")).SelectedIndex = 2;
            ((TextBox)Get(panel, "m_txtCutName")).Text = name;
            Press(panel, "m_btnCreateInst");
        }

        // The process section node's menu (S3): optimize setting, edit, open and delete.
        [Fact]
        public void ProcessSectionMenuSetsEditsOpensAndDeletesTheSection()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                CreateSection(s, "Cut_1");
                Assert.Equal("Cut_1", SectionNode(s).Text);
                int count = Path(s).Instructions.Count;
                Assert.True(count > 4);

                AddInSession.AnswerNextDialog(DialogResult.OK, f => Press(f, "m_OK"));
                s.Browser.Menu(SectionNode(s), "OptView_Setting");
                Assert.Contains("<StepAngle>", Moves(s).Single(m => m.InstructionType == (int)LgTarget.e_InstructionType.ProcStart).OptimizeSettingInfo);

                s.Browser.Menu(SectionNode(s), "BROWSER_POPUPMENU_EDIT");
                PathFromEdge panel = (PathFromEdge)ToolControlServices.ActiveToolControl;
                AddInSession.AnswerNextDialog(DialogResult.Yes);
                Create(panel, "Cut_2");
                Assert.Equal(new[] { "Cut_2" }, s.Browser.Node(NodeBase.ENodeType.ProcessPath).Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(count, Path(s).Instructions.Count);

                Menu(view, "PathView_Close_Path", (Control)Get(view.ItemLists.ActiveView, "vlTaskName"));
                s.Browser.Menu(SectionNode(s), "BROWSER_POPUPMENU_OPEN_PATH");
                Assert.Equal(1, view.ItemLists.OpenViewCount);

                string[] sectionTargets = Moves(s).Skip(1).Select(m => m.ToPointName).ToArray();
                s.Browser.Menu(SectionNode(s), "BROWSER_POPUPMENU_DELETE");
                Assert.Equal(new[] { "MoveL" }, Instructions(s));
                Assert.Null(SectionNode(s));
                Assert.All(sectionTargets, t => Assert.Null(Task(s).Targets[t]));
            }
        }

        // A cut along the edge of the plate's 120 mm hole (centre 1.5, -0.1 on its top at 0.205)
        // writes circular moves whose circle and end points lie on the hole's 60 mm radius.
        [Fact]
        public void SectionAlongTheHoleEdgeCutsWithCircularMoves()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                CreateSection(s, "Cut_1", 1.56);
                RsMoveInstruction[] arcs = Path(s).Instructions.OfType<RsMoveInstruction>().Where(m => m.Name == "MoveC").ToArray();
                Assert.NotEmpty(arcs);
                foreach (RsMoveInstruction arc in arcs)
                    foreach (RsInstructionArgument point in new[] { arc.GetCirPointArgument(), arc.GetToPointArgument() })
                    {
                        Vector3 p = Task(s).Targets[point.Value].Transform.GlobalMatrix.Translation;
                        Assert.Equal(0.06, new Vector3(p.x - 1.5, p.y + 0.1, 0).Length(), 6);
                        Assert.Equal(0.205, p.z, 6);
                    }
            }
        }

        // Check reach reopens the path view on the section; while the section's node is rebuilt,
        // the browser's selection passes over the part's other path (shown in the view), whose
        // joint-target move has no target. The section node then comes back with its menu.
        [Fact]
        public void CheckReachLeavesTheSectionNodeSelectableWithItsMenu()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                TreeNode part = (TreeNode)Call(s.Browser, "pvCreatePart", s.Browser.GetPartCyclesNode(0, 0), "", "Part_1", "",
                    new[] { "Part_1_Pth_1", "Part_1_Pth_2" }, "", "Part_1_Mod", null, false, null);
                s.Browser.Menu(part.Nodes[1], "BROWSER_POPUPMENU_OPEN_PATH");
                View view = (View)MainClass.PathViewToolWindow.Control;
                AddAirMove(view, "MoveL");
                Tool(view, "PathView_Create_AbsJoint_Instruction");
                Press(Panel(view, "m_ucCreateAbsInst"), "m_OK");
                AddAirMove(view, "MoveL");
                s.Browser.Menu(part.Nodes[1], "BROWSER_POPUPMENU_CLOSE_PATH");
                s.Browser.Menu(part.Nodes[0], "BROWSER_POPUPMENU_OPEN_PATH");
                AddAirMove(view, "MoveL");
                CreateSection(s, "Cut_1");
                s.Browser.Menu(part.Nodes[0], "BROWSER_POPUPMENU_CLOSE_PATH");
                s.Browser.Menu(part, "BROWSER_POPUPMENU_OPEN_PATH");

                OnScreen(view, () =>
                {
                    s.Browser.Items(SectionNode(s));
                    s.Press("Ribbon_Optimize_CheckReach");
                    Assert.Contains(ResManager.GetString("BROWSER_POPUPMENU_EDIT"), s.Browser.Items(SectionNode(s)));
                });
                Assert.False(view.UndoActive);
            }
        }

        // Check reach on a section just made: the targets the solver reaches take its configuration
        // (their items show as configured); the two it flags for a wrist flip or joint jump are marked.
        [Fact]
        public void CheckReachConfiguresTheTargetsOfAFreshSection()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                CreateSection(s, "Cut_1");
                OnScreen(view, () =>
                {
                    s.Browser.Items(SectionNode(s));
                    s.Press("Ribbon_Optimize_CheckReach");
                });
                RsRobTarget[] targets = Moves(s).Skip(1).Select(m => m.ToPoint.RobTarget).ToArray();
                Assert.Equal(new[] { ConfigurationStatus.Unknown, ConfigurationStatus.Ok, ConfigurationStatus.Unknown, ConfigurationStatus.Ok, ConfigurationStatus.Ok, ConfigurationStatus.Ok },
                    targets.Select(t => t.ConfigurationStatus).ToArray());
                Assert.All(targets.Where(t => t.ConfigurationStatus == ConfigurationStatus.Ok), t => Assert.NotEqual("[0,0,0,0]", t.ConfigurationData.ToString()));
            }
        }

        // With the view opened on a section, Sync to VC and the browser's refreshes keep the open
        // path's section node, so the view still refreshes and shows every move of the path.
        [Fact]
        public void RefreshAfterSyncToVcKeepsTheSectionShownInTheView()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                CreateSection(s, "Cut_1");
                Menu(view, "PathView_Close_Path", (Control)Get(view.ItemLists.ActiveView, "vlTaskName"));
                s.Browser.Menu(SectionNode(s), "BROWSER_POPUPMENU_OPEN_PATH");
                int log = Logger.Messages.Count;
                AddInSession.AnswerNextDialog(DialogResult.OK, f => Press(f, "m_OK"));
                s.Press("Ribbon_Simulation_SynchToVC");
                s.Browser.Menu(s.Browser.Node(NodeBase.ENodeType.Robot), "BROWSER_POPUPMENU_REFRESH");
                s.Browser.Menu(s.Browser.Node(NodeBase.ENodeType.Robot), "BROWSER_POPUPMENU_REFRESH");
                Assert.DoesNotContain(Logger.Messages.Skip(log), m => m.Text.Contains("RefreshItemList"));
                Assert.All(Path(s).Instructions.Cast<RsInstruction>(), i => ItemOf(view, i));
            }
        }

        // The plate's outer border picked edge by edge closes a loop; the <Start> row then armed,
        // the click on the first edge sets the start position and adds no edge to the chain; so
        // does the end position set there.
        [Fact]
        public void PickingTheStartOnAClosedChainAddsNoEdge()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                s.Press("Ribbon_Create_PathSection");
                PathFromEdge panel = (PathFromEdge)ToolControlServices.ActiveToolControl;
                Face top = ((Part)s.Station.GraphicComponents.Cast<GraphicComponent>().Single(g => g.Name == "Plate")).Bodies[0].Shells[0].Faces[0];
                foreach (Vector3 p in new[] { new Vector3(1.4, -0.3, 0.205), new Vector3(1.7, -0.1, 0.205), new Vector3(1.4, 0.1, 0.205), new Vector3(1.1, -0.1, 0.205) })
                    GraphicPicker.Pick(top, p);
                ListBox edges = (ListBox)Get(panel, "listBoxEdges");
                Assert.Equal(6, edges.Items.Count);

                edges.SelectedIndex = 0;
                GraphicPicker.Pick(top, new Vector3(1.3, -0.3, 0.205));
                Assert.Equal(6, edges.Items.Count);
                edges.SelectedIndex = 5;
                GraphicPicker.Pick(top, new Vector3(1.6, -0.3, 0.205));
                Assert.Equal(6, edges.Items.Count);
            }
        }

        // The list index of the item that shows the instruction.
        static int ItemOf(View view, RsInstruction inst) => Enumerable.Range(0, 20).First(i =>
        {
            var item = view.ItemLists.ActiveView.GetPathItemByIndex(i);
            return item?.PathProcedure != null && item.ItemType != (int)ProcessPac.ppUserControls.PathItem.eType.PathDivider && item.InstructionIndex >= 0 && item.InstructionIndex < item.PathProcedure.Instructions.Count
                && item.PathProcedure.Instructions[item.InstructionIndex] == inst;
        });
    }
}
