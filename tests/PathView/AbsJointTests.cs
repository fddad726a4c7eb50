/*
 * Path view tests that add moves next to others: an air move after a joint-target move, and an
 * approach and a depart around a section converted to a process. Helpers come from the two static
 * imports.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.PathViews;
using Tests.AddIn;
using Xunit;
using static Tests.PathView.PathViewCommandTests;
using static Tests.PathView.PathViewTests;
using View = ProcessPac.PathViews.PathView;

namespace Tests.PathView
{
    // Moves added around others in the path view: after a move to a joint target, and the approach
    // and depart of a process section, behind the licence check.
    public class AbsJointTests
    {
        [Fact]
        public void AMoveAfterAnAbsJointMoveIsListedAndActive()
        {
            using (AddInSession s = new AddInSession())
            {
                // The joint-target move is added first, so the air move that follows must be
                // inserted after an item without a robtarget.
                View view = OpenNewPath(s);
                Tool(view, "PathView_Create_AbsJoint_Instruction");
                Press(Panel(view, "m_ucCreateAbsInst"), "m_OK");
                AddAirMove(view, "MoveL");

                Assert.Equal(new[] { "MoveAbsJ", "MoveL" }, Instructions(s));
                // Assert.True on a bool? also fails when there is no active item.
                Assert.True(view.ItemLists.ActiveView.ActivePathItem?.HasTarget);
            }
        }

        [Fact]
        public void CreateApproachAndDepartAddThemAroundAProcessSection()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenPathWithMoves(s, "MoveL", 3);
                // Selects all three moves to convert them into one process section.
                SelectRange(view, 1, 3);
                Menu(view, MenuNames.PathView_Convert_Air_To_Weld);
                // This panel's OK button field is mOk, not m_OK.
                Press(Panel(view, "m_ucConvertToProcess"), "mOk");

                // The approach goes before the first section move at index 1. That shifts the
                // section's last move to index 4, so the depart is added after it, giving five
                // moves.
                view.ItemLists.ActiveView.ActiveIndex = 1;
                Menu(view, MenuNames.PathView_Create_Approach_Instruction);
                view.ItemLists.ActiveView.ActiveIndex = 4;
                Menu(view, MenuNames.PathView_Create_Depart_Instruction);
                Assert.Equal(new[] { "ProcessAsMove_1", "ProcessAsMove_2", "ProcessAsMove_3", "ProcessAsMove_4", "ProcessAsMove_5" },
                    Path(s).Instructions.Cast<RsMoveInstruction>().Select(i => i.ProcessDefinitionName));
            }
        }
    }
}
