/*
 * Checks path view commands against the station's own data. Each test opens a new path and adds
 * air moves at poses reached by setting the robot's joints. It then selects items through the
 * list's private click handler, runs a command from the menu, toolbar or a panel, and reads back
 * the path procedure's instructions and targets. Items in the view count from 1, while
 * Path(s).Instructions and Target count from 0, so item n is instruction n - 1. OpenPathWithMoves
 * waits out the browser's refresh timer and WaitForOperation waits out simulation and move-to
 * runs, so the next click or check sees the finished state.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.PathViews;
using ProcessPac.TreeViewNodeData;
using Tests.AddIn;
using Tests.Browser;
using Xunit;
using static Tests.PathView.PathViewTests;
using View = ProcessPac.PathViews.PathView;

namespace Tests.PathView
{
    // The path view's range commands, conversions, simulation, section export/import and close, on
    // a process path of the sample station behind the licence check.
    public class PathViewCommandTests
    {
        /// <summary>
        /// Each row is one set of joint values for SetJointValues, one row per move, so
        /// OpenPathWithMoves takes at most six moves. The last two rows repeat the second and third
        /// with the first joint negated.
        /// </summary>
        static readonly double[][] Poses = { new[] { 0, 0, 0, 0, 0.5, 0.0 }, new[] { 0.3, 0.1, 0.1, 0, 0.6, 0.4 }, new[] { 0.5, 0.2, 0, 0.2, 0.7, -0.3 },
            new[] { 0.2, 0, 0.1, 0, 0.5, 0.0 }, new[] { -0.3, 0.1, 0.1, 0, 0.6, 0.4 }, new[] { -0.5, 0.2, 0, 0.2, 0.7, -0.3 } };

        // Air moves with the robot at each pose in turn: targets at different places and angles.
        internal static View OpenPathWithMoves(AddInSession s, string instruction, int count)
        {
            View view = OpenNewPath(s);
            Mechanism robot = s.Station.Irc5Controllers[0].Tasks[0].Mechanism;
            for (int i = 0; i < count; i++)
            {
                // A pose that is not set fails the test here, instead of adding a move at the
                // previous pose.
                Assert.True(robot.SetJointValues(Poses[i], false));
                AddAirMove(view, instruction);
            }
            // The browser refreshes the changed path half a second later, before the user's next click.
            Timer refresh = (Timer)Get(s.Browser, "tiDoRefreshOperations");
            // At most 100 rounds of 25 ms, 2.5 s. If the timer is still on after that, the test
            // goes on without an assertion.
            for (int i = 0; i < 100 && refresh.Enabled; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(25);
            }
            return view;
        }

        // A click on the item with Ctrl held: the item joins the selection.
        static void CtrlClick(View view, int index) =>
            Call(view.ItemLists.ActiveView, "pathItem_ItemClick", null, new ProcessPac.PathLists.PathItemEventData(index, 1, 3));

        // A click on the first item, then one with Shift held on the last: the range is selected.
        internal static void SelectRange(View view, int first, int last)
        {
            // Setting ActiveIndex gives the anchor that the shift-click extends from, so no first
            // click is sent. Both ends are item numbers counted from 1.
            view.ItemLists.ActiveView.ActiveIndex = first;
            Call(view.ItemLists.ActiveView, "pathItem_ItemClick", null, new ProcessPac.PathLists.PathItemEventData(last, 1, 4));
        }

        /// <summary>
        /// The target is found by the name in the move's ToPoint argument. The index is an
        /// instruction index from 0, and the cast throws for an instruction that is not a move.
        /// </summary>
        static RsTarget Target(AddInSession s, int index) =>
            s.Station.Irc5Controllers[0].Tasks[0].Targets[((RsMoveInstruction)Path(s).Instructions[index]).GetToPointArgument().Value];

        [Fact]
        public void EditSelectedTargetsCopiesTheOrientationOfTheActiveTarget()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenPathWithMoves(s, "MoveL", 3);
                // The first and third targets must differ in tool Z to three places, or copying
                // the orientation would prove nothing.
                Assert.NotEqual(Target(s, 0).Transform.GlobalMatrix.z.x, Target(s, 2).Transform.GlobalMatrix.z.x, 3);
                // ActiveIndex becomes 1, so the first move's target is the active one, whose
                // orientation the others take.
                SelectRange(view, 1, 3);
                Tool(view, MenuNames.PathView_Edit_SelectedTargets);
                CommonUCInterface panel = Panel(view, "m_ucModifySelectedTargets");
                Assert.True(panel.UserControlVisibleFlag);
                ((RadioButton)Get(panel, "radCopyOrient")).Checked = true;
                ((ProcessPac.UI.SliderEx)Get(panel, "sliderExFirstZ")).Value += 30;
                Press(panel, "m_Apply");

                // Tool Z's x part and tool X's y part of the second and third targets must match
                // the first target's to six places.
                Matrix4 first = Target(s, 0).Transform.GlobalMatrix;
                foreach (int i in new[] { 1, 2 })
                {
                    Matrix4 m = Target(s, i).Transform.GlobalMatrix;
                    Assert.Equal(first.z.x, m.z.x, 6);
                    Assert.Equal(first.x.y, m.x.y, 6);
                }
            }
        }

        // Six moves are made process moves, and moves 3 and 4 are joined into one circular move.
        private static View PathWithCircularMove(AddInSession s)
        {
            // All six moves go into one process section before two of them are joined.
            View view = OpenPathWithMoves(s, "MoveL", 6);
            SelectRange(view, 1, 6);
            Menu(view, MenuNames.PathView_Convert_Air_To_Weld);
            Press(Panel(view, "m_ucConvertToProcess"), "mOk");
            // Item 3 made active plus a Ctrl-click on item 4 selects instructions 2 and 3, the
            // moves to p3 and p4.
            view.ItemLists.ActiveView.ActiveIndex = 3;
            CtrlClick(view, 4);
            Menu(view, MenuNames.PathView_Convert_Linear_To_Circular);
            return view;
        }

        // Moves 3 and 4 of six process moves become one circular move through their points; the
        // view's undo step is closed, so its item menu opens again.
        [Fact]
        public void LinearToCircularJoinsTwoMovesIntoOneCircularMove()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = PathWithCircularMove(s);

                // Six moves become five: the moves to p3 and p4 are now one MoveC, with p3 as
                // circle point and p4 as end.
                Assert.Equal(new[] { "MoveL", "MoveL", "MoveC", "MoveL", "MoveL" }, Instructions(s));
                RsMoveInstruction circular = (RsMoveInstruction)Path(s).Instructions[2];
                Assert.Equal("p3", circular.GetCirPointArgument().Value);
                Assert.Equal("p4", circular.GetToPointArgument().Value);
                Assert.False(view.UndoActive);
            }
        }

        // The circle point of a circular move whose end lies straight on along the incoming move
        // is adjusted onto that straight line, midway between the move's start and end.
        [Fact]
        public void AdjustCirclePointOnAStraightLinePutsItMidway()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = PathWithCircularMove(s);
                Vector3 p1 = Target(s, 0).Transform.GlobalMatrix.Translation, p2 = Target(s, 1).Transform.GlobalMatrix.Translation;
                // end = p2 + (p2 - p1). With p1 at (0,0,0) and p2 at (1,0,0), end is (2,0,0), and
                // the circle point is expected at (1.5,0,0), halfway from p2, where the circular
                // move starts, to end.
                Vector3 end = p2.Add(p2.Subtract(p1));
                RsTarget to = s.Station.Irc5Controllers[0].Tasks[0].Targets["p4"];
                foreach (Transform t in new[] { to.Transform, to.ReferenceFrame })
                {
                    Matrix4 m = t.GlobalMatrix;
                    m.Translation = end;
                    t.GlobalMatrix = m;
                }

                // Item 3 is the MoveC, instruction 2.
                view.ItemLists.ActiveView.ActiveIndex = 3;
                Menu(view, MenuNames.PathView_Adjust_CircPoint);
                Vector3 circle = s.Station.Irc5Controllers[0].Tasks[0].Targets["p3"].Transform.GlobalMatrix.Translation;
                Assert.Equal(0, circle.Subtract(p2.Add(end).Divide(2)).Length(), 6);
            }
        }

        [Fact]
        public void AirToProcessMakesAProcessSectionAndProcessToAirUndoesIt()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenPathWithMoves(s, "MoveL", 3);
                SelectRange(view, 1, 3);
                Menu(view, MenuNames.PathView_Convert_Air_To_Weld);
                Press(Panel(view, "m_ucConvertToProcess"), "mOk");
                // The three moves get three different process definition names. After the
                // conversion back, every move has ProcessAsMove_0.
                Assert.Equal(new[] { "ProcessAsMove_2", "ProcessAsMove_3", "ProcessAsMove_4" },
                    Path(s).Instructions.Cast<RsMoveInstruction>().Select(i => i.ProcessDefinitionName));
                Assert.True(view.ItemLists.ActiveView.GetPathItemByIndex(2).IsProcessSection);

                // The item info of a process target gives its path angle (a plain target has none).
                view.ItemLists.ActiveView.ActiveIndex = 2;
                Menu(view, "PathView_Show_ItemInfo");
                double angle;
                // TryParse succeeding is the check that a numeric path angle is shown.
                Assert.True(double.TryParse(((Control)Get(Panel(view, "m_ucItemInfo"), "m_PathAngle")).Text, out angle));
                // Inside the section the toolbar adds cut instructions.
                Tool(view, MenuNames.PathView_Create_Cutting_Instruction);
                Assert.True(Panel(view, "m_ucCreateProcInst").UserControlVisibleFlag);

                // Item 1 is the section's first move. Converting from it turns the whole section
                // back, so item 2 is no longer in a section.
                view.ItemLists.ActiveView.ActiveIndex = 1;
                Menu(view, MenuNames.PathView_Convert_Weld_To_Air);
                Assert.All(Path(s).Instructions.Cast<RsMoveInstruction>(), i => Assert.Equal("ProcessAsMove_0", i.ProcessDefinitionName));
                Assert.False(view.ItemLists.ActiveView.GetPathItemByIndex(2).IsProcessSection);
            }
        }

        // The start of a second process section, right after the end of the first, becomes a via
        // move: an argument left out on the old move is not taken out of the new one, which keeps
        // the work object it is built with.
        [Fact]
        public void ConvertToViaKeepsTheWorkObjectOfTheNewMove()
        {
            using (AddInSession s = new AddInSession())
            {
                // Items 1 to 3 and 4 to 6 become two sections, instructions 0 to 2 and 3 to 5.
                View view = OpenPathWithMoves(s, "MoveL", 6);
                foreach (int first in new[] { 1, 4 })
                {
                    SelectRange(view, first, first + 2);
                    Menu(view, MenuNames.PathView_Convert_Air_To_Weld);
                    Press(Panel(view, "m_ucConvertToProcess"), "mOk");
                }
                ((RsMoveInstruction)Path(s).Instructions[3]).InstructionArguments["WObj"].Enabled = false;
                // Item 4 is instruction 3, the start of the second section, whose WObj argument
                // was just disabled.
                view.ItemLists.ActiveView.ActiveIndex = 4;
                Menu(view, MenuNames.PathView_Convert_To_Via);

                RsMoveInstruction via = (RsMoveInstruction)Path(s).Instructions[3];
                // ProcessAsMove_3 is the name the middle move of a three-move section gets in the
                // test above, so the former start now carries a via's definition.
                Assert.Equal("ProcessAsMove_3", via.ProcessDefinitionName);
                Assert.True(via.InstructionArguments["WObj"].Enabled);
                Assert.Equal("wobjTable", via.InstructionArguments["WObj"].Value);
            }
        }

        // The optimize panel's button, with its first operation (tool X towards the robot base),
        // turns the target about its tool Z and leaves it in place.
        [Fact]
        public void OptimizeTargetsTurnsTheToolXTowardsTheRobotBase()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenPathWithMoves(s, "MoveL", 2);
                Matrix4 before = Target(s, 1).Transform.GlobalMatrix;
                Menu(view, MenuNames.PathView_Optimize_SelectedTargets);
                Press(Panel(view, "m_ucOptimizeTargets"), "m_Apply");

                Matrix4 after = Target(s, 1).Transform.GlobalMatrix;
                // Same position to six places, tool Z unchanged (dot 1) and tool X changed at
                // three places: the target turned about its own Z only.
                Assert.Equal(0, after.Translation.Distance(before.Translation), 6);
                Assert.Equal(1, new Vector3(after.z).Dot(new Vector3(before.z)), 6);
                Assert.NotEqual(before.x.x, after.x.x, 3);
            }
        }

        // Pivoting the tool turns the target's reference frame with it, so the target keeps its
        // pose in its reference frame.
        [Fact]
        public void PivotToolTurnsTheReferenceFrameWithTheTarget()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenPathWithMoves(s, "MoveL", 2);
                Matrix4 before = Target(s, 1).Transform.GlobalMatrix;
                Menu(view, MenuNames.PathView_Optimize_SelectedTargets);
                CommonUCInterface panel = Panel(view, "m_ucOptimizeTargets");
                ((RadioButton)Get(panel, "m_rbPivotToolX")).Checked = true;
                Press(panel, "m_Apply");

                Matrix4 after = Target(s, 1).Transform.GlobalMatrix;
                // A dot below 0.9999 means tool Z tilted by at least about 0.8 degrees (acos
                // 0.9999 is about 0.0141 rad).
                Assert.True(new Vector3(after.z).Dot(new Vector3(before.z)) < 0.9999);
                // The absolute value lets the frame's Z point with or against tool Z.
                Assert.Equal(1, System.Math.Abs(new Vector3(after.z).Dot(new Vector3(Target(s, 1).ReferenceFrame.GlobalMatrix.z))), 6);
            }
        }

        [Fact]
        public void InterpolateExternalAxesSpreadsTheEndValuesOverThePathLength()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenPathWithMoves(s, "MoveL", 3);
                // Only axis a is set at the ends: 0 at the first move and 1 at the third.
                Target(s, 0).RobTarget.SetExternalAxes(new ExternalAxisValues { Eax_a = 0 }, true);
                Target(s, 2).RobTarget.SetExternalAxes(new ExternalAxisValues { Eax_a = 1 }, true);
                SelectRange(view, 1, 3);
                Menu(view, MenuNames.PathView_Optimize_SelectedTargets);
                CommonUCInterface panel = Panel(view, "m_ucOptimizeTargets");
                ((RadioButton)Get(panel, "m_rbInterpolateExtAxes")).Checked = true;
                Press(panel, "m_Apply");

                Func<int, Vector3> at = i => Target(s, i).Transform.GlobalMatrix.Translation;
                double first = at(1).Subtract(at(0)).Length(), second = at(2).Subtract(at(1)).Length();
                // The middle value is its share of the path length. Legs of 0.3 and 0.1 give 0.3 /
                // 0.4 = 0.75.
                Assert.Equal(first / (first + second), Target(s, 1).RobTarget.GetExternalAxes(true).Eax_a, 6);
                // Axis b, set at neither end, stays NotUsed.
                Assert.Equal(ExternalAxisValues.NotUsed, Target(s, 1).RobTarget.GetExternalAxes(true).Eax_b);
            }
        }

        [Fact]
        public void ExportedPathSectionIsImportedAfterTheActiveItem()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenPathWithMoves(s, "MoveL", 2);
                SelectRange(view, 1, 2);
                string file = System.IO.Path.Combine(s.Dir, "section.xml");
                BrowserMenu.AnswerFileDialog(file, f => Press(f, "m_OK"));
                Menu(view, "PathView_Export_PathSection");
                Assert.True(System.IO.File.Exists(file));

                // With item 2 active, the import goes after the second move, so instructions 2 and
                // 3 are the copies.
                view.ItemLists.ActiveView.ActiveIndex = 2;
                BrowserMenu.AnswerFileDialog(file);
                Menu(view, MenuNames.PathView_Import_PathSection);
                Press(Panel(view, "m_ucImportPathSection"), "m_OK");

                Assert.Equal(4, Path(s).Instructions.Count);
                for (int i = 0; i < 2; i++)
                {
                    // Each copy must lie where its original does, target i against target i + 2.
                    Vector3 original = Target(s, i).Transform.GlobalMatrix.Translation, imported = Target(s, i + 2).Transform.GlobalMatrix.Translation;
                    Assert.Equal(0, imported.Subtract(original).Length(), 6);
                }
            }
        }

        // Pumps the message loop until the started operation has ended and the toolbar is back.
        static void WaitForOperation(View view)
        {
            // At most 800 rounds of 25 ms, 20 s. The start timer is waited on as well as the stop
            // button, so the loop does not end in the moment before an operation has set the
            // button.
            for (int i = 0; i < 800 && ((bool)Get(view, "_StopButtonActive") || ((Timer)Get(view, "_StartOperationTimer")).Enabled); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(25);
            }
            // A run still going after 20 s fails the test here.
            Assert.False((bool)Get(view, "_StopButtonActive"));
        }

        [Fact]
        public void SimulateWithTheLogOnShowsTheLogAndClosingThePathClosesIt()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenPathWithMoves(s, "MoveL", 1);
                // The log setting is switched on before the run, so the run produces the result
                // log checked below.
                Tool(view, "PathView_Simulation_Setting_Use_Log");
                Tool(view, MenuNames.PathView_Button_Execute_Simulate);
                // The stop button is already on right after the press, so the simulation runs
                // while the test pumps messages in WaitForOperation.
                Assert.True((bool)Get(view, "_StopButtonActive"));
                WaitForOperation(view);
                CommonUCInterface log = (CommonUCInterface)Get(view, "_SimulationResultLog");
                Assert.True(log.UserControlVisibleFlag);

                // Closing is done from the menu of the active list's task name label. Closing the
                // path also hides the log.
                Menu(view, "PathView_Close_Path", (Control)Get(view.ItemLists.ActiveView, "vlTaskName"));
                Assert.Equal(0, view.ItemLists.OpenViewCount);
                Assert.False(log.UserControlVisibleFlag);
            }
        }

        [Fact]
        public void StopEndsAMoveToBeforeTheRobotMoves()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenPathWithMoves(s, "MoveL", 3);
                Mechanism robot = s.Station.Irc5Controllers[0].Tasks[0].Mechanism;
                // A pose away from all three targets, so any motion would change the joint values.
                double[] away = { -0.4, 0.1, 0.2, 0, 0.4, 0 };
                Assert.True(robot.SetJointValues(away, false));
                SelectRange(view, 1, 3);

                Tool(view, MenuNames.PathView_Button_Execute_MoveTo);
                // Stop is pressed right after Move to, with no messages pumped between the two
                // presses.
                Tool(view, "PathView_Button_Execute_Stop");
                WaitForOperation(view);
                // Exact equality of the joint arrays shows the robot did not move at all.
                Assert.Equal(away, robot.GetJointValues());
            }
        }

        // Move to on a target the robot can't reach leaves it an all-zero configuration, failed;
        // the path view's rebuild after Sync to VC reads it without an error.
        [Fact]
        public void MoveToAnUnreachableTargetLeavesAZeroConfigurationThatTheRefreshReads()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                Tests.Section.SectionTests.CreateSection(s, "EdgeZ", 1.7);
                // last is the instruction count, so item last is the path's final instruction,
                // which Target reads at index last - 1.
                int last = Path(s).Instructions.Count;
                view.ItemLists.ActiveView.ActiveIndex = last;
                s.Press("Ribbon_Optimize_MoveTo");
                WaitForOperation(view);
                // Only messages logged after this point, from the sync and the refresh, are
                // checked for errors.
                int log = Logger.Messages.Count;
                AddInSession.AnswerNextDialog(DialogResult.OK, f => Press(f, "m_OK"));
                s.Press("Ribbon_Simulation_SynchToVC");
                s.Browser.Menu(s.Browser.Node(NodeBase.ENodeType.Robot), "BROWSER_POPUPMENU_REFRESH");
                Assert.DoesNotContain(Logger.Messages.Skip(log), m => m.Severity == LogMessageSeverity.Error);
                Assert.Equal("[0,0,0,0]", Target(s, last - 1).RobTarget.ConfigurationData.ToString());
                Assert.Equal(ConfigurationStatus.NoConfiguration, Target(s, last - 1).RobTarget.ConfigurationStatus);
            }
        }
    }
}
