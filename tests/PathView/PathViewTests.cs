using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac;
using ProcessPac.PathViews;
using ProcessPac.TreeViewNodeData;
using Tests.AddIn;
using Tests.Browser;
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

        // The session is activated with the path of the first task; a later task's path joins the view.
        internal static View OpenNewPath(AddInSession s, int task = 0)
        {
            if (task == 0) s.Activate();
            PpBrowser browser = s.Browser;
            TreeNode part = (TreeNode)Call(browser, "pvCreatePart", browser.GetPartCyclesNode(0, task), "", "Part_1", "",
                new[] { "Part_1_Pth_1" }, "", "Part_1_Mod", null, false, null);
            browser.Menu(part.Nodes[0], "BROWSER_POPUPMENU_OPEN_PATH");
            return (View)MainClass.PathViewToolWindow.Control;
        }

        // A toolbar button pressed: only an enabled one can be.
        internal static void Tool(View view, string id) =>
            AddInSession.Press(((ToolBarControl)Get(view, "m_ToolStrip")).CommandBar.Controls.Cast<CommandBarControl>()
                .SelectMany(c => c is CommandBarPopup p ? p.Controls.Cast<CommandBarControl>() : new[] { c })
                .OfType<CommandBarButton>().Single(b => b.Id == id));

        // A right click on the active item (or on the given part of the view) opens its menu; the
        // entry the menu offers under the id (or the text of that resource key) is clicked, and the
        // menu closes.
        internal static void Menu(View view, string id, Control at = null)
        {
            string text = ResManager.GetString(id, id);
            ContextMenu menu = (ContextMenu)Get(view, "m_Menu");
            MenuItem entry = null;
            string offered = null;
            EventHandler click = (s, e) =>
            {
                offered = string.Join(", ", Entries(menu.MenuItems).Select(m => m.Name + " " + m.Text));
                entry = Entries(menu.MenuItems).FirstOrDefault(m => m.Enabled && (m.Name == id || m.Text.TrimEnd('.') == text || m.Text.StartsWith(text + ":")));
                entry?.PerformClick();
                menu.MenuItems.Clear();
            };
            menu.Popup += click;
            try
            {
                Control item = at ?? (Control)Get(view.ItemLists.ActiveView.ActivePathItem, "m_Item");
                foreach (string mouse in new[] { "OnMouseDown", "OnMouseUp" })
                    typeof(Control).GetMethod(mouse, Any).Invoke(item, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 2, 2, 0) });
            }
            finally { menu.Popup -= click; }
            Assert.True(entry != null, id + " is offered, among: " + offered);
        }

        static System.Collections.Generic.IEnumerable<MenuItem> Entries(Menu.MenuItemCollection items) =>
            items.Cast<MenuItem>().SelectMany(m => new[] { m }.Concat(Entries(m.MenuItems)));

        // The host shows its window with the panel's window in front while the user works in it.
        internal static void OnScreen(Control panel, Action user)
        {
            UIEnvironment.MainWindow.Show();
            UIEnvironment.MainWindow.Activate();
            UIEnvironment.Windows.Single(w => w.Page.Contains(panel)).ActiveTab = true;
            try
            {
                Application.DoEvents();
                user();
            }
            finally { UIEnvironment.MainWindow.Hide(); }
        }

        // A button pressed on screen: only an enabled one can be. A button of a shown window (a
        // dialog, a pendant view) is pressed there; one of a host panel with the host's window shown.
        internal static void Press(Button b, string name = null)
        {
            Action press = () =>
            {
                Assert.True(b.Enabled, (name ?? b.Text) + " is enabled");
                Assert.True(b.CanSelect, (name ?? b.Text) + " is on screen");
                b.PerformClick();
            };
            if (b.FindForm()?.Visible == true) press();
            else OnScreen(b, press);
        }

        // The panel's or form's button of that field pressed.
        internal static void Press(Control panel, string button) => Press((Button)Get(panel, button), button);

        internal static CommonUCInterface Panel(View view, string field) => (CommonUCInterface)Get(view, field);

        // Each entry, given as the user gives it, shows its panel.
        static void EachOpensItsPanel(View view, Action<View, string> open, params (string id, string field)[] entries)
        {
            foreach (var entry in entries)
            {
                open(view, entry.id);
                Assert.True(Panel(view, entry.field)?.UserControlVisibleFlag == true, entry.id);
            }
        }

        // The air move panel with the named move instruction, at the active tool, confirmed.
        internal static void AddAirMove(View view, string instruction)
        {
            Tool(view, "PathView_Create_Air_Instruction");
            CommonUCInterface panel = Panel(view, "m_ucCreateAirInst");
            ComboBox process = (ComboBox)Get(panel, "m_ActiveProcess");
            process.SelectedIndex = process.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == instruction);
            Press(panel, "m_OK");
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
                Press(Panel(view, "m_ucCreateAbsInst"), "m_OK");

                Assert.Equal(new[] { "MoveL", "MoveJ", "MoveAbsJ" }, Instructions(s));
                RsMoveInstruction first = (RsMoveInstruction)Path(s).Instructions[0];
                Assert.NotNull(s.Station.Irc5Controllers[0].Tasks[0].Targets[first.GetToPointArgument().Value]);
            }
        }

        // On the sample robot every Create and Shapes button of the toolbar is enabled on an air
        // move and opens its panel (Cutting opens the path-from-edge tool).
        [Fact]
        public void CreateAndShapeButtonsAreEnabledAndOpenTheirPanels()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                global::Tests.CreateInst.CreateInstTests.ImportSearchTemplate(s);
                AddAirMove(view, "MoveL");
                EachOpensItsPanel(view, Tool,
                    (MenuNames.PathView_Create_Air_Instruction, "m_ucCreateAirInst"),
                    (MenuNames.PathView_Create_AbsJoint_Instruction, "m_ucCreateAbsInst"),
                    (MenuNames.PathView_Create_Procedure_Call, "m_ucCreateProcCall"),
                    (MenuNames.PathView_Create_Search_Instruction, "m_ucCreateSearch"),
                    (MenuNames.PathView_Create_Action_Instruction, "m_ucCreateActionInst"),
                    (MenuNames.PathView_Create_CutHole_Instruction, "m_ucCreateCutHole"),
                    (MenuNames.PathView_Create_CutWristHole_Instruction, "m_ucCreateCutHole"),
                    (MenuNames.PathView_Create_CutRectangle_Instruction, "m_ucCreateCutRectangle"),
                    (MenuNames.PathView_Create_CutSlot_Instruction, "m_ucCreateCutSlot"),
                    (MenuNames.PathView_Create_CutHexagon_Instruction, "m_ucCreateCutHexagon"),
                    (MenuNames.PathView_Create_Cut2DShape_Instruction, "m_ucCreateCut2DShape"));
                Tool(view, MenuNames.PathView_Create_Cutting);
                Assert.IsType<PathFromEdge>(ToolControlServices.ActiveToolControl);
                ToolControlServices.CloseActiveToolControl();
            }
        }

        // The item menu offers the conversion that changes the move, as the toolbar does.
        [Fact]
        public void JointAndLinearConversionsChangeTheMotionOfTheSelectedMove()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveJ");
                Menu(view, MenuNames.PathView_Convert_Joint_To_Linear);
                Assert.Equal(new[] { "MoveL" }, Instructions(s));
                Menu(view, MenuNames.PathView_Convert_Linear_To_Joint);
                Assert.Equal(new[] { "MoveJ" }, Instructions(s));
                Tool(view, MenuNames.PathView_Convert_Joint_To_Linear);
                Assert.Equal(new[] { "MoveL" }, Instructions(s));
            }
        }

        [Fact]
        public void EditMenuEntriesOpenTheirPanelsOnTheActiveMove()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                EachOpensItsPanel(view, (v, id) => Menu(v, id),
                    (MenuNames.PathView_Edit_Instruction, "m_ucEditInst"),
                    (MenuNames.PathView_Edit_Target, "m_ucEditTarget"),
                    (MenuNames.PathView_Edit_JointTarget, "m_ucEditAxesValues"),
                    (MenuNames.PathView_Optimize_SelectedTargets, "m_ucOptimizeTargets"),
                    (MenuNames.PathView_Edit_Config_Set, "m_ucSetRobConfForm"),
                    ("PathView_Show_ItemInfo", "m_ucItemInfo"));
                // The range entries, on two moves.
                AddAirMove(view, "MoveL");
                PathViewCommandTests.SelectRange(view, 1, 2);
                EachOpensItsPanel(view, (v, id) => Menu(v, id),
                    (MenuNames.PathView_Edit_RCS_Pos, "m_ucModifyRcsPos"),
                    (MenuNames.PathView_Edit_RCS_Rot, "m_ucModifyRcsRot"),
                    (MenuNames.PathView_Edit_target_Pos, "m_ucModifyTargetPos"),
                    (MenuNames.PathView_Edit_Offset, "m_ucModifyOffset"),
                    (MenuNames.PathView_Edit_StickOut, "m_ucModifyStickOut"),
                    (MenuNames.PathView_Edit_ExternalAxes, "m_ucModifyExtAxes"),
                    (MenuNames.PathView_Create_MultiMove, "m_ucCreateMultiMoveSection"));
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
                Menu(view, "PathView_Delete_Item");
                Assert.Equal(new[] { "MoveL" }, Instructions(s));

                Menu(view, "PathView_Close_Path", (Control)Get(view.ItemLists.ActiveView, "vlTaskName"));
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
                Press(Panel(view, "m_ucCreateAbsInst"), "m_OK");
                SetupAndServicePathTests.CreatePath(s, NodeBase.ENodeType.SetupCycles, "BROWSER_POPUPMENU_CREATE_SETUP_PATH");
                Tool(view, MenuNames.PathView_Create_Procedure_Call);
                Press(Panel(view, "m_ucCreateProcCall"), "m_OK");
                Tool(view, MenuNames.PathView_Create_Action_Instruction);
                ComboBox action = (ComboBox)Get(Panel(view, "m_ucCreateActionInst"), "m_Instruction");
                action.SelectedItem = action.Items.Cast<object>().Single(i => i.ToString() == "WaitTime");
                ComboBox time = (ComboBox)((Panel)Get(Panel(view, "m_ucCreateActionInst"), "m_InstArgs")).Controls[1];
                OnScreen(time, () => { Assert.True(time.Focus()); time.SelectedItem = "nHexId"; });
                Press(Panel(view, "m_ucCreateActionInst"), "m_OK");
                AddAirMove(view, "MoveL");
                Assert.Equal(new[] { "MoveL", "MoveAbsJ", "Path_1", "WaitTime", "MoveL" }, Instructions(s));

                OnScreen(view, () => s.Browser.Items(s.Browser.Node(NodeBase.ENodeType.PartCycle)));
                Assert.False(view.UndoActive);
                Menu(view, "PathView_Close_Path", (Control)Get(view.ItemLists.ActiveView, "vlTaskName"));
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

                Menu(view, "PathView_Set_RCS_As_UCS");
                Assert.Equal(target.Transform.GlobalMatrix.Translation.x, s.Station.UCS.GlobalMatrix.Translation.x, 6);
                Assert.Equal(target.Transform.GlobalMatrix.Translation.y, s.Station.UCS.GlobalMatrix.Translation.y, 6);
            }
        }
    }
}
