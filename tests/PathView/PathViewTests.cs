using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac;
using ProcessPac.PathViews;
using ProcessPac.TreeViewNodeData;
using Tests.Browser;
using Tests.AddIn;
using Xunit;
using View = ProcessPac.PathViews.PathView;

namespace Tests.PathView
{
    // The path view (S4) on a process path of the sample station, behind the licence check: the
    // browser makes a part program with one path and opens it as its Open Path menu does; the
    // toolbar buttons and the item menu entries are then given as the user gives them.
    public class PathViewTests
    {
        internal const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        internal static object Get(object target, string field) => target.GetType().GetField(field, Any).GetValue(target);

        internal static object Call(object target, string method, params object[] args) => target.GetType().GetMethod(method, Any).Invoke(target, args);

        internal static View OpenNewPath(AddInSession s)
        {
            s.Activate();
            PpBrowser browser = s.Browser;
            TreeNode part = (TreeNode)Call(browser, "pvCreatePart", browser.GetPartCyclesNode(0, 0), "", "Part_1", "",
                new[] { "Part_1_Pth_1" }, "", "Part_1_Mod", null, false, null);
            browser.m_ActiveProcTree.SelectedNode = part.Nodes[0];
            Call(browser, "mnuPathOpen_Click", null, EventArgs.Empty);
            return (View)MainClass.PathViewToolWindow.Control;
        }

        internal static void Tool(View view, string id) =>
            ((ToolBarControl)Get(view, "m_ToolStrip")).CommandBar.Controls.Cast<CommandBarControl>()
                .SelectMany(c => c is CommandBarPopup p ? p.Controls.Cast<CommandBarControl>() : new[] { c })
                .OfType<CommandBarButton>().Single(b => b.Id == id).Execute();

        // An entry of the item menu, named by its id, clicked.
        internal static void Menu(View view, string handler, string id) =>
            Call(view, handler, new System.Windows.Forms.MenuItem { Name = id }, EventArgs.Empty);

        internal static CommonUCInterface Panel(View view, string field) => (CommonUCInterface)Get(view, field);

        // The air move panel with the named move instruction, at the active tool, confirmed.
        internal static void AddAirMove(View view, string instruction)
        {
            Tool(view, "PathView_Create_Air_Instruction");
            CommonUCInterface panel = Panel(view, "m_ucCreateAirInst");
            ComboBox process = (ComboBox)Get(panel, "m_ActiveProcess");
            process.SelectedIndex = process.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == instruction);
            panel.m_OK_Click(null, EventArgs.Empty);
        }

        internal static RsPathProcedure Path(AddInSession s) => s.Station.Irc5Controllers[0].Tasks[0].PathProcedures["Part_1_Pth_1"];

        internal static string[] Instructions(AddInSession s) => Path(s).Instructions.Cast<RsInstruction>().Select(i => i.Name).ToArray();

        [Fact]
        public void OpenPathShowsThePathAndEnablesTheToolbar()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                Assert.True(MainClass.PathViewToolWindow.Visible);
                Assert.Equal("Part_1_Pth_1", view.ItemLists.ActiveView.SelectedBrowserNode.Text);
                Assert.True(((Control)Get(view, "m_ToolStrip")).Enabled);
            }
        }

        [Fact]
        public void CreateAirAndAbsJointMovesAddThemToThePath()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                AddAirMove(view, "MoveJ");
                Tool(view, "PathView_Create_AbsJoint_Instruction");
                Panel(view, "m_ucCreateAbsInst").m_OK_Click(null, EventArgs.Empty);

                Assert.Equal(new[] { "MoveL", "MoveJ", "MoveAbsJ" }, Instructions(s));
                RsMoveInstruction first = (RsMoveInstruction)Path(s).Instructions[0];
                Assert.NotNull(s.Station.Irc5Controllers[0].Tasks[0].Targets[first.GetToPointArgument().Value]);
            }
        }
        [Fact]
        public void JointAndLinearConversionsChangeTheMotionOfTheSelectedMove()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                AddAirMove(view, "MoveJ");
                Tool(view, "PathView_Convert_Joint_To_Linear");
                Assert.Equal(new[] { "MoveL", "MoveL" }, Instructions(s));

                Menu(view, "mnuModifyMenu_Click", MenuNames.PathView_Convert_Linear_To_Joint);
                Assert.Equal(new[] { "MoveL", "MoveJ" }, Instructions(s));
            }
        }

        [Fact]
        public void EditMenuEntriesOpenTheirPanelsOnTheActiveMove()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                foreach (var entry in new[]
                {
                    (MenuNames.PathView_Edit_Instruction, "m_ucEditInst"),
                    (MenuNames.PathView_Edit_Target, "m_ucEditTarget"),
                    (MenuNames.PathView_Edit_JointTarget, "m_ucEditAxesValues"),
                    (MenuNames.PathView_Edit_RefVect, "m_ucEditRefVector"),
                    (MenuNames.PathView_Edit_RCS_Pos, "m_ucModifyRcsPos"),
                    (MenuNames.PathView_Edit_RCS_Rot, "m_ucModifyRcsRot"),
                    (MenuNames.PathView_Edit_target_Pos, "m_ucModifyTargetPos"),
                    (MenuNames.PathView_Edit_Offset, "m_ucModifyOffset"),
                    (MenuNames.PathView_Edit_StickOut, "m_ucModifyStickOut"),
                    (MenuNames.PathView_Edit_ExternalAxes, "m_ucModifyExtAxes"),
                    (MenuNames.PathView_Optimize_SelectedTargets, "m_ucOptimizeTargets"),
                    (MenuNames.PathView_Create_MultiMove, "m_ucCreateMultiMoveSection"),
                })
                {
                    Menu(view, "mnuModifyMenu_Click", entry.Item1);
                    Assert.True(Panel(view, entry.Item2)?.UserControlVisibleFlag == true, entry.Item1);
                }
                Menu(view, "mnuConfigMenu_Click", MenuNames.PathView_Edit_Config_Set);
                Assert.True(Panel(view, "m_ucSetRobConfForm").UserControlVisibleFlag);
                foreach (var entry in new[]
                {
                    (MenuNames.PathView_Create_Cutting_Instruction, "m_ucCreateProcInst"),
                    (MenuNames.PathView_Create_Procedure_Call, "m_ucCreateProcCall"),
                    (MenuNames.PathView_Create_Search_Instruction, "m_ucCreateSearch"),
                    (MenuNames.PathView_Create_Action_Instruction, "m_ucCreateActionInst"),
                })
                {
                    Menu(view, "mnuCreateMenu_Click", entry.Item1);
                    Assert.True(Panel(view, entry.Item2).UserControlVisibleFlag, entry.Item1);
                }
                Call(view, "mnuShowItemInfo_Click", null, EventArgs.Empty);
                Assert.True(Panel(view, "m_ucItemInfo").UserControlVisibleFlag);
            }
        }

        [Fact]
        public void DeleteRemovesTheActiveInstructionAndCloseEmptiesTheView()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                AddAirMove(view, "MoveJ");
                Call(view, "mnuDeleteItem_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "MoveL" }, Instructions(s));

                Call(view, "mnuClosePath", null, EventArgs.Empty);
                Assert.Equal(0, view.ItemLists.OpenViewCount);
            }
        }

        // Selecting the part node in the browser selects its path's targets in the shown view,
        // passing over the joint-target move, the procedure call and the action instruction; the
        // view's undo step is closed, so the path's menu opens again and its Close path closes it.
        [Fact]
        public void SelectingThePartNodePassesOverItemsWithoutTargetsAndClosePathClosesTheView()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                Tool(view, "PathView_Create_AbsJoint_Instruction");
                Panel(view, "m_ucCreateAbsInst").m_OK_Click(null, EventArgs.Empty);
                SetupAndServicePathTests.CreatePath(s, NodeBase.ENodeType.SetupCycles, "BROWSER_POPUPMENU_CREATE_SETUP_PATH");
                Menu(view, "mnuCreateMenu_Click", MenuNames.PathView_Create_Procedure_Call);
                Panel(view, "m_ucCreateProcCall").m_OK_Click(null, EventArgs.Empty);
                Menu(view, "mnuCreateMenu_Click", MenuNames.PathView_Create_Action_Instruction);
                ComboBox action = (ComboBox)Get(Panel(view, "m_ucCreateActionInst"), "m_Instruction");
                action.SelectedItem = action.Items.Cast<object>().Single(i => i.ToString() == "WaitTime");
                Panel(view, "m_ucCreateActionInst").m_OK_Click(null, EventArgs.Empty);
                AddAirMove(view, "MoveL");
                Assert.Equal(new[] { "MoveL", "MoveAbsJ", "Path_1", "WaitTime", "MoveL" }, Instructions(s));

                EditPanels.EditPanelTests.OnScreen(view, () => s.Browser.Items(s.Browser.Node(NodeBase.ENodeType.PartCycle)));
                Assert.False(view.UndoActive);
                Call(view, "mnuClosePath", null, EventArgs.Empty);
                Assert.Equal(0, view.ItemLists.OpenViewCount);
            }
        }

        [Fact]
        public void JumpToPutsTheRobotOnTheActiveTarget()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                Mechanism robot = s.Station.Irc5Controllers[0].Tasks[0].Mechanism;
                AddAirMove(view, "MoveL");
                Assert.True(robot.SetJointValues(new[] { 0.3, 0.2, 0.1, 0, 0.5, 0 }, false));

                Tool(view, "PathView_Button_Execute_JumpTo");
                for (int i = 0; i < 100 && Math.Abs(robot.GetJointValues()[0]) > 1e-6; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(25);
                }
                Assert.All(robot.GetJointValues(), v => Assert.Equal(0, v, 6));
            }
        }
        [Fact]
        public void SetRcsAsUcsMovesTheUcsOntoTheActiveTarget()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                RsMoveInstruction move = (RsMoveInstruction)Path(s).Instructions[0];
                RsTarget target = s.Station.Irc5Controllers[0].Tasks[0].Targets[move.GetToPointArgument().Value];

                Call(view, "mnuSetTargetRefAsUCS_Click", null, EventArgs.Empty);
                Assert.Equal(target.Transform.GlobalMatrix.Translation.x, s.Station.UCS.GlobalMatrix.Translation.x, 6);
                Assert.Equal(target.Transform.GlobalMatrix.Translation.y, s.Station.UCS.GlobalMatrix.Translation.y, 6);
            }
        }
    }
}
