/*
 * Drives the path view on a two-robot station through private click handlers and its menus, then
 * reads the resulting instructions straight from each task's Part_1_Pth_1 procedure.
 * OpenPathOnEachRobot is the shared setup for both tests. ClickList has to come before each
 * per-robot command, since the selection helpers work on ItemLists.ActiveView. Moves turns a
 * task's instructions into arrays that can be compared across tasks, one slot per move.
 */
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.PathLists;
using ProcessPac.PathViews;
using Tests.AddIn;
using Xunit;
using static Tests.PathView.PathViewTests;
using View = ProcessPac.PathViews.PathView;

namespace Tests.PathView
{
    // The multi-move jobs and Close all of the path view on the second sample station: a path with
    // two air moves opened on each of its two robots, behind the licence check.
    public class MultiMoveTests
    {
        static View OpenPathOnEachRobot(AddInSession s)
        {
            View view = OpenNewPath(s);
            AddAirMove(view, "MoveL");
            AddAirMove(view, "MoveL");
            // Opening the path for the robot of task 1 adds a second list to the same view rather
            // than a new view, and an OpenViewCount of 2 confirms both lists are open.
            Assert.Same(view, OpenNewPath(s, 1));
            AddAirMove(view, "MoveL");
            AddAirMove(view, "MoveL");
            Assert.Equal(2, view.ItemLists.OpenViewCount);
            return view;
        }

        // A click on an item of the list that is not active makes it the active one.
        static void ClickList(View view, int list) =>
            Call(view.ItemLists.List[list], "pathItem_ItemClick", null, new PathItemEventData(1, 1, (int)PathItemEventData.eAction.ActivateItemList));

        // A click on SyncMoveOn, then one with Shift held on SyncMoveOff: the section is selected.
        static void SelectSection(View view)
        {
            // Items count from 1. After creation the list reads SyncMoveOn, MoveL, MoveL,
            // SyncMoveOff, so items 1 and 4 span the whole section.
            Call(view.ItemLists.ActiveView, "pathItem_ItemClick", null, new PathItemEventData(1, 1, (int)PathItemEventData.eAction.Click));
            Call(view.ItemLists.ActiveView, "pathItem_ItemClick", null, new PathItemEventData(4, 1, (int)PathItemEventData.eAction.MarkRange));
        }

        /// <summary>
        /// A disabled argument gives "" instead of being skipped, so both tasks' arrays line up
        /// move by move. Only move instructions are read, so the ID check below sees just the two
        /// MoveL entries.
        /// </summary>
        static string[] Moves(AddInSession s, int task, string argument) =>
            s.Station.Irc5Controllers[0].Tasks[task].PathProcedures["Part_1_Pth_1"].Instructions.OfType<RsMoveInstruction>()
                .Select(m => m.InstructionArguments[argument].Enabled ? m.InstructionArguments[argument].Value : "").ToArray();

        [Fact]
        public void CreateCheckAndResequenceMultiMoveGiveMatchingSyncIdentifiers()
        {
            using (AddInSession s = new AddInSession("SampleStation2", "SampleSystem2"))
            {
                View view = OpenPathOnEachRobot(s);
                // The second robot is done first, so the loop ends with the first robot's list
                // active, and the check below runs from that list.
                foreach (int list in new[] { 1, 0 })
                {
                    ClickList(view, list);
                    PathViewCommandTests.SelectRange(view, 1, 2);
                    Menu(view, MenuNames.PathView_Create_MultiMove);
                    Press(Panel(view, "m_ucCreateMultiMoveSection"), "m_OK");
                }
                Assert.Equal(new[] { "SyncMoveOn", "MoveL", "MoveL", "SyncMoveOff" }, s.Station.Irc5Controllers[0].Tasks[1].PathProcedures["Part_1_Pth_1"].Instructions.Cast<RsInstruction>().Select(i => i.Name));
                // A fine point in one task makes its partner in the other fine.
                s.Station.Irc5Controllers[0].Tasks[1].PathProcedures["Part_1_Pth_1"].Instructions.OfType<RsMoveInstruction>().First().InstructionArguments["Zone"].Value = "fine";
                // The check runs from the first robot's list, yet the zone set to fine in task 1
                // reaches task 0, so it works across both tasks.
                SelectSection(view);
                Menu(view, MenuNames.PathView_Check_MultiMove);
                Assert.Equal("fine", Moves(s, 0, "Zone")[0]);
                // A mismatched ID in task 1 gives the resequence something to overwrite.
                // Afterwards both tasks' moves carry 10 and 20.
                s.Station.Irc5Controllers[0].Tasks[1].PathProcedures["Part_1_Pth_1"].Instructions.OfType<RsMoveInstruction>().First().InstructionArguments["ID"].Value = "55";
                foreach (int list in new[] { 0, 1 })
                {
                    ClickList(view, list);
                    SelectSection(view);
                    Menu(view, MenuNames.PathView_Resequence_MultiMove);
                }
                Assert.Equal(new[] { "10", "20" }, Moves(s, 0, "ID"));
                Assert.Equal(Moves(s, 0, "ID"), Moves(s, 1, "ID"));
                Assert.Equal(Moves(s, 0, "Zone"), Moves(s, 1, "Zone"));
            }
        }

        [Fact]
        public void CloseAllClosesThePathOfEachRobot()
        {
            using (AddInSession s = new AddInSession("SampleStation2", "SampleSystem2"))
            {
                View view = OpenPathOnEachRobot(s);
                // Close all is taken from the menu of the active list's task name label, and it
                // closes both lists, not only the active one.
                Menu(view, "PathView_Close_Path_All", (Control)Get(view.ItemLists.ActiveView, "vlTaskName"));
                Assert.Equal(0, view.ItemLists.OpenViewCount);
            }
        }
    }
}
