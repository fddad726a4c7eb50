/*
 * Drives the path view's edit and modify panels as a user would, then checks the targets, data and
 * instructions they change in the first task. Helpers open a panel from the item menu on the
 * active item and type into numeric boxes the way the user commits them. They also look up a
 * move's target and its global position by index. Most tests note the logger's message count
 * before acting, then assert that no error was logged after that mark. Some steps must run while
 * the panel is on screen, because focus and key handling need a visible control.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac;
using ProcessPac.PathLists;
using ProcessPac.PathViews;
using ProcessPac.ppUserControls;
using ProcessPac.UI;
using Tests.AddIn;
using Xunit;
using static Tests.PathView.PathViewTests;
using View = ProcessPac.PathViews.PathView;

namespace Tests.EditPanels
{
    // The path view's edit and modify panels (S4) on a process path of the sample station, behind
    // the licence check: a panel is opened from the item menu on the active move, a value is typed
    // into its fields or set on its slider as a user does, and OK or Apply is pressed.
    public class EditPanelTests
    {
        // The panel of an item menu entry, opened on the active move.
        static CommonUCInterface Open(View view, string id, string field)
        {
            // Runs the item menu entry on the active item, then fetches the panel from the view's
            // field of the given name.
            Menu(view, id);
            return Panel(view, field);
        }

        // Typed into a numeric box and confirmed with Enter.
        static void Type(NumericTextBox box, double value)
        {
            // The value is formatted in the current culture so the box parses it as typed. Commit
            // returns false when the box rejects the text, and the assertion fails the test right
            // there.
            box.Text = value.ToString(System.Globalization.CultureInfo.CurrentCulture);
            Assert.True(box.Commit());
        }

        static NumericTextBoxArray Boxes(object panel, string field) => (NumericTextBoxArray)Get(panel, field);

        static RsTask Task(AddInSession s) => s.Station.Irc5Controllers[0].Tasks[0];

        static RsMoveInstruction Move(AddInSession s, int index) => (RsMoveInstruction)Path(s).Instructions[index];

        /// <summary>
        /// A move's ToPoint argument holds a target name, and the target is looked up by that name
        /// in the first task.
        /// </summary>
        static RsTarget Target(AddInSession s, int index) => Task(s).Targets[Move(s, index).GetToPointArgument().Value];

        /// <summary>
        /// Global position of a move's target, in metres.
        /// </summary>
        static Vector3 Position(AddInSession s, int index) => Target(s, index).Transform.GlobalMatrix.Translation;

        // A click (or shift-click) on the item of the list.
        static void Click(View view, int index, PathItemEventData.eAction action) =>
            Call(view.ItemLists.ActiveView, "pathItem_ItemClick", null, new PathItemEventData(index, 0, (int)action, System.Drawing.Point.Empty));

        /// <summary>
        /// Only messages logged after position from are read, so errors from setting up the station
        /// are not counted.
        /// </summary>
        static string[] Errors(int from) => Logger.Messages.Skip(from).Where(m => m.Severity == LogMessageSeverity.Error).Select(m => m.Text).ToArray();

        [Fact]
        public void EditInstructionWritesTheChosenSpeed()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                int log = Logger.Messages.Count;
                CommonUCInterface panel = Open(view, MenuNames.PathView_Edit_Instruction, "m_ucEditInst");
                // The speed box is found as the only combo box showing v1000. Single throws if
                // there is none or more than one.
                ComboBox speed = ((Panel)Get(panel, "m_InstArgs")).Controls.OfType<ComboBox>().Single(c => c.Text == "v1000");
                // The user clicks the speed box and picks another speed.
                OnScreen(panel, () =>
                {
                    // Focus succeeds only on a visible control, which is why this runs inside
                    // OnScreen.
                    Assert.True(speed.Focus());
                    // FindIndex gives -1 when v500 is missing, and that would clear the selection
                    // instead of choosing a speed.
                    speed.SelectedIndex = speed.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == "v500");
                    Press(panel, "m_Apply");
                });

                Assert.Empty(Errors(log));
                Assert.Equal("v500", Move(s, 0).InstructionArguments["Speed"].Value);
            }
        }

        // A size typed into the edit panel of a cut hole (made on the plate as the create menu
        // makes it) is written as typed, also where the system's decimal separator is a comma.
        [Fact]
        public void EditInstructionWritesATypedSizeOnACommaDecimalSystem()
        {
            // The thread culture is saved so the finally block can restore it, and later tests do
            // not run under German settings.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                Menu(view, MenuNames.PathView_Create_CutHole_Instruction);
                CommonUCInterface hole = Panel(view, "m_ucCreateCutHole");
                foreach (double[] xy in new[] { new[] { 1.29, -0.1 }, new[] { 1.25, -0.06 }, new[] { 1.21, -0.1 } })
                    GraphicPicker.Pick(s.Station.GraphicComponents["Plate"], new Vector3(xy[0], xy[1], 0.205));
                Press(hole, "btnOK");
                try
                {
                    // German formatting uses a comma as its decimal separator. It is switched on
                    // after the hole is made, so only the edit runs under it.
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                    CommonUCInterface panel = Open(view, MenuNames.PathView_Edit_Instruction, "m_ucEditInst");
                    // The Diameter box is found by the value 80 that the create step wrote.
                    ComboBox diameter = ((Panel)Get(panel, "m_InstArgs")).Controls.OfType<ComboBox>().Single(c => c.Text == "80");
                    OnScreen(panel, () =>
                    {
                        Assert.True(diameter.Focus());
                        // The size is typed with a dot while the culture expects a comma, and it
                        // must still be stored as 85.5.
                        diameter.Text = "85.5";
                        Press(panel, "m_Apply");
                    });
                }
                finally
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                }

                Assert.Equal("85.5", Move(s, 1).InstructionArguments["Diameter"].Value);
            }
        }

        [Fact]
        public void EditTargetMovesAndTurnsTheTarget()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                Matrix4 before = Target(s, 0).Transform.GlobalMatrix;
                int log = Logger.Messages.Count;
                CommonUCInterface panel = Open(view, MenuNames.PathView_Edit_Target, "m_ucEditTarget");
                // The third position box takes 50 mm. The check below expects the target to have
                // moved 0.05 m in all.
                Type(((PosInput)Get(panel, "m_TargetPosition")).NumTextBoxArray[2], 50);
                ((SliderEx[])Get(panel, "m_Sliders"))[2].Value = 30;
                Press(panel, "m_Apply");

                Assert.Empty(Errors(log));
                Matrix4 after = Target(s, 0).Transform.GlobalMatrix;
                Assert.Equal(0.05, after.Translation.Distance(before.Translation), 6);
                Assert.Equal(30, Turn(before, after), 3);
            }
        }

        [Fact]
        public void EditJointTargetWritesTheAxisValues()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                // Adds a move to an absolute joint target from the toolbar, so the joint edit
                // panel has something to edit.
                Tool(view, "PathView_Create_AbsJoint_Instruction");
                Press(Panel(view, "m_ucCreateAbsInst"), "m_OK");
                int log = Logger.Messages.Count;
                CommonUCInterface panel = Open(view, MenuNames.PathView_Edit_JointTarget, "m_ucEditAxesValues");
                // The user types 30 on the first axis slider, which opens its edit box, and presses Enter.
                SliderEx slider = ((SliderEx[])Get(panel, "m_RobotAxes"))[0];
                OnScreen(panel, () =>
                {
                    Assert.True(slider.Focus());
                    slider.DisplayEditBox("30");
                    TextBox box = slider.Controls.OfType<TextBox>().Single();
                    // 0x100 is the Windows key-down message. Passing it through PreProcessMessage
                    // makes the box handle Enter as it would from the keyboard, and the call
                    // returns true when the box handled it.
                    Message enter = Message.Create(box.Handle, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero);
                    Assert.True(box.PreProcessMessage(ref enter));
                    // Pumps the messages the Enter key queued, so the slider takes 30 before Apply
                    // reads it.
                    Application.DoEvents();
                    Press(panel, "m_Apply");
                });

                Assert.Empty(Errors(log));
                RsJointTarget target = (RsJointTarget)Task(s).DataDeclarations.Cast<RsDataDeclaration>().Single(d => d.Name == Move(s, 0).GetToJointPosArgument().Value);
                // Rax_1 is the first robot axis of the joint target named by the move's ToJointPos
                // argument.
                Assert.Equal(30, target.GetRobotAxes(false).Rax_1, 3);
            }
        }

        // The user drags the first axis slider over six values and lets go: the robot stands at
        // the value the slider shows.
        [Fact]
        public void DraggedAxisSliderMovesTheRobotToTheShownValue()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                Tool(view, "PathView_Create_AbsJoint_Instruction");
                Press(Panel(view, "m_ucCreateAbsInst"), "m_OK");
                CommonUCInterface panel = Open(view, MenuNames.PathView_Edit_JointTarget, "m_ucEditAxesValues");
                SliderEx slider = ((SliderEx[])Get(panel, "m_RobotAxes"))[0];
                OnScreen(panel, () =>
                {
                    // Presses the mouse at one third of the slider's width, then moves it five
                    // times in 10-pixel steps and lets go at the last position. For a 300-pixel
                    // slider that means down at 100 and up at 150.
                    Mouse(slider, "OnMouseDown", slider.Width / 3);
                    for (int i = 1; i <= 5; i++)
                        Mouse(slider, "OnMouseMove", slider.Width / 3 + i * 10);
                    Mouse(slider, "OnMouseUp", slider.Width / 3 + 50);
                });

                // Joint values come back in radians and are turned into degrees to compare with
                // the slider's value.
                Assert.Equal(slider.Value, Globals.RadToDeg(Task(s).Mechanism.GetJointValues()[0]), 3);
            }
        }

        /// <summary>
        /// Calls the named protected mouse handler of Control through reflection. It sends a
        /// left-button single click at x, halfway down the control.
        /// </summary>
        static void Mouse(Control control, string handler, int x) =>
            typeof(Control).GetMethod(handler, Any).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, control.Height / 2, 0) });

        /// <summary>
        /// Angle in degrees between the x axes of two frames. The dot product is clamped at 1 so
        /// rounding above 1 cannot make Acos return NaN. A 30-degree turn about z gives a dot of
        /// 0.866 and an angle of 30. A turn about the x axis itself gives 0.
        /// </summary>
        static double Turn(Matrix4 from, Matrix4 to) => Globals.RadToDeg(Math.Acos(Math.Min(1, new Vector3(from.x).Dot(new Vector3(to.x)))));

        // The reference frame (RCS) of the selected targets is moved, then turned about its own z,
        // the targets linked to it; the move before them stays.
        [Fact]
        public void RcsPositionAndRotationMoveTheReferenceWithTheTarget()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                AddAirMove(view, "MoveL");
                AddAirMove(view, "MoveL");
                // List items 2 and 3 are the second and third moves, because item 0 is the
                // divider. The first move stays outside the selection.
                PathView.PathViewCommandTests.SelectRange(view, 2, 3);
                int log = Logger.Messages.Count;
                // The position of the unselected first move is kept to check later that it has not
                // moved.
                Vector3 other = Position(s, 0);
                CommonUCInterface pos = Open(view, MenuNames.PathView_Edit_RCS_Pos, "m_ucModifyRcsPos");
                ((CheckBox)Get(pos, "m_LinkToTarget")).Checked = true;
                // 1100 mm as the frame's x becomes 1.1 m. Since the targets are linked, their
                // positions follow the frame.
                Type(Boxes(pos, "m_RcsPosition")[0], 1100);
                Press(pos, "m_OK");
                Assert.Empty(Errors(log));
                Assert.Equal(1.1, Target(s, 1).ReferenceFrame.GlobalMatrix.Translation.x, 6);
                Assert.Equal(1.1, Position(s, 1).x, 6);
                Assert.Equal(0, Position(s, 0).Distance(other), 6);

                // Both frames are saved before the rotation so each turn is measured against them.
                Matrix4 target = Target(s, 1).Transform.GlobalMatrix, reference = Target(s, 1).ReferenceFrame.GlobalMatrix;
                CommonUCInterface rot = Open(view, MenuNames.PathView_Edit_RCS_Rot, "m_ucModifyRcsRot");
                ((CheckBox)Get(rot, "m_ModRelative")).Checked = true;
                ((CheckBox)Get(rot, "m_LinkToTarget")).Checked = true;
                // The third rotation box turns 45 degrees about z. With a relative change, that
                // adds to the frame's current rotation, and the linked target turns the same way.
                Type(Boxes(rot, "m_Rotation")[2], 45);
                Press(rot, "m_OK");
                Assert.Empty(Errors(log));
                Assert.Equal(45, Turn(reference, Target(s, 1).ReferenceFrame.GlobalMatrix), 3);
                Assert.Equal(45, Turn(target, Target(s, 1).Transform.GlobalMatrix), 3);
            }
        }

        [Fact]
        public void TargetPositionAndOffsetMoveTheTarget()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                AddAirMove(view, "MoveL");
                // Items 1 and 2 are both moves, so both targets are changed.
                PathView.PathViewCommandTests.SelectRange(view, 1, 2);
                int log = Logger.Messages.Count;
                CommonUCInterface pos = Open(view, MenuNames.PathView_Edit_target_Pos, "m_ucModifyTargetPos");
                // 200 mm typed as y sets the first target's y to 0.2 m, an absolute position.
                Type(Boxes(pos, "m_RcsPosition")[1], 200);
                Press(pos, "m_OK");
                Assert.Empty(Errors(log));
                Assert.Equal(0.2, Position(s, 0).y, 4);

                Vector3 before = Position(s, 0);
                CommonUCInterface offset = Open(view, MenuNames.PathView_Edit_Offset, "m_ucModifyOffset");
                // A 10 mm offset in z moves the target 0.01 m from where it stood.
                Type(Boxes(offset, "m_Offset")[2], 10);
                Press(offset, "m_OK");
                Assert.Empty(Errors(log));
                Assert.Equal(0.01, Position(s, 0).Distance(before), 6);
            }
        }

        // The second of two moves gets another robot configuration; the check over both then
        // warns of the axis jump between them.
        [Fact]
        public void SetConfigurationWritesTheChosenSolutionAndTheCheckWarnsOfIt()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                AddAirMove(view, "MoveL");
                int log = Logger.Messages.Count;
                CommonUCInterface panel = Open(view, MenuNames.PathView_Edit_Config_Set, "m_ucSetRobConfForm");
                ComboBox solutions = (ComboBox)Get(panel, "m_Solutions");
                string before = Target(s, 1).RobTarget.ConfigurationData.ToString();
                // Index 1 exists only when there is more than one solution. The message shows the
                // count if there is not.
                Assert.True(solutions.Items.Count > 1, "solutions: " + solutions.Items.Count);
                // Picks the second solution, not the first one in the list.
                solutions.SelectedIndex = 1;
                Press(panel, "m_Apply");
                Assert.Empty(Errors(log));
                Assert.NotEqual(before, Target(s, 1).RobTarget.ConfigurationData.ToString());

                // A click on the first move and a range mark on the second select both moves for
                // the check.
                Click(view, 1, PathItemEventData.eAction.Click);
                Click(view, 2, PathItemEventData.eAction.MarkRange);
                Open(view, MenuNames.PathView_Edit_Config_Check, "m_ucSetRobConfForm");
                Func<LogMessage, bool> warning = m => m.Severity == LogMessageSeverity.Warning && m.Text.Contains("configuration problem");
                // The warning may come after the panel opens, so messages are pumped for up to 100
                // rounds of 25 ms, about 2.5 seconds. The loop stops early once the warning
                // appears.
                for (int i = 0; i < 100 && !Logger.Messages.Skip(log).Any(warning); i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(25);
                }
                Assert.Contains(Logger.Messages.Skip(log), m => warning(m));
            }
        }

        // The solution chosen in the set-configuration panel (not the one it proposes) is the one
        // stored, though the panel comes back on the target after Apply.
        [Fact]
        public void SetConfigurationStoresTheChosenSolution()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                CommonUCInterface panel = Open(view, MenuNames.PathView_Edit_Config_Set, "m_ucSetRobConfForm");
                ComboBox solutions = (ComboBox)Get(panel, "m_Solutions");
                // Index 3 needs at least four solutions in the list.
                solutions.SelectedIndex = 3;
                // Spaces are removed so the shown text can be compared with the stored
                // configuration text.
                string chosen = solutions.Text.Replace(" ", "");
                Press(panel, "m_Apply");
                // The stored configuration text must be where the chosen text begins. The panel's
                // text may carry more after it.
                Assert.StartsWith(Target(s, 0).RobTarget.ConfigurationData.ToString(), chosen);
            }
        }

        // The stick-out of a process section's targets (a section made as the ribbon's Create
        // Path Section makes it, on the plate's hole) is lengthened.
        [Fact]
        public void StickOutMovesTheSectionTargetAlongTheTool()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                Section.SectionTests.CreateSection(s, "Cut_1");
                ItemListView list = view.ItemLists.ActiveView;
                // Takes the first list item that is a process section. First throws if the section
                // created none.
                int index = Enumerable.Range(0, list.pnItemList.Controls.Count).First(i => list.GetPathItemByIndex(i).IsProcessSection);
                Click(view, index, PathItemEventData.eAction.Click);
                RsTarget target = list.GetPathItemByIndex(index).LgTarget.Target;
                Matrix4 before = target.Transform.GlobalMatrix;
                int log = Logger.Messages.Count;

                CommonUCInterface panel = Open(view, MenuNames.PathView_Edit_StickOut, "m_ucModifyStickOut");
                NumericTextBoxArray stickOut = Boxes(panel, "m_OffsetStickOut");
                // Lengthens the current stick-out by 3 mm.
                Type(stickOut[0], stickOut[0].Value + 3);
                Press(panel, "m_OK");

                Assert.Empty(Errors(log));
                Vector3 moved = target.Transform.GlobalMatrix.Translation.Subtract(before.Translation);
                // The move must be 3 mm long. Its dot with the target's old z axis must also be 3
                // mm, so all of the move lies along that axis.
                Assert.Equal(0.003, moved.Length(), 6);
                Assert.Equal(0.003, Math.Abs(moved.Dot(new Vector3(before.z))), 6);
            }
        }

        // A track (one linear axis, external axis a) added to the task's robot; the move's
        // external axis value is set.
        [Fact]
        public void ExternalAxesWritesTheAxisValueOfTheTarget()
        {
            using (AddInSession s = new AddInSession())
            {
                // A one-joint prismatic mechanism stands for the track.
                Mechanism track = new Mechanism("Track", "Track", MechanismType.ExternalAxis, new[] { new DenavitHartenbergParameters() },
                    new[] { JointType.Prismatic }, new[] { 0.0 }, new[] { 3.0 });
                // The track is added to the first controller and bound to the first task, so that
                // task's targets get an external axis.
                s.Station.Irc5Controllers[0].MechanicalUnits.Add(new RsMechanicalUnit
                {
                    Name = "TRACK_1", Mechanism = track, Task = Task(s), MechanicalUnitType = MechanicalUnitType.Mechanical,
                });
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                AddAirMove(view, "MoveL");
                PathView.PathViewCommandTests.SelectRange(view, 1, 2);
                int log = Logger.Messages.Count;
                CommonUCInterface panel = Open(view, MenuNames.PathView_Edit_ExternalAxes, "m_ucModifyExtAxes");
                // 1500 mm typed for the first external axis is read back as 1.5 on axis a.
                Type(((NumericTextBox[])Get(panel, "m_ExtAxesValues"))[0], 1500);
                Press(panel, "m_OK");

                Assert.Empty(Errors(log));
                Assert.Equal(1.5, Target(s, 0).RobTarget.GetExternalAxes(true).Eax_a, 6);
            }
        }

        // The reference vector X of a cut hole (made on the plate as the create menu makes it)
        // is pointed at a point picked in the graphics.
        [Fact]
        public void RefVectorPointsTheCutsReferenceXAtThePickedPoint()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                Menu(view, MenuNames.PathView_Create_CutHole_Instruction);
                CommonUCInterface hole = Panel(view, "m_ucCreateCutHole");
                foreach (double[] xy in new[] { new[] { 1.29, -0.1 }, new[] { 1.25, -0.06 }, new[] { 1.21, -0.1 } })
                    GraphicPicker.Pick(s.Station.GraphicComponents["Plate"], new Vector3(xy[0], xy[1], 0.205));
                Press(hole, "btnOK");
                // The argument is kept from before the edit. Its value names the data declaration
                // checked at the end.
                RsInstructionArgument refVectX = Move(s, 1).InstructionArguments["RefVectX"];
                int log = Logger.Messages.Count;

                CommonUCInterface panel = Open(view, MenuNames.PathView_Edit_RefVect, "m_ucEditRefVector");
                // The pick lies 0.1 m in +y from the cut's target on the plate, so the reference x
                // should turn toward +y.
                GraphicPicker.Pick(s.Station.GraphicComponents["Plate"], Position(s, 1).Add(new Vector3(0, 0.1, 0)));
                Press(panel, "m_Apply");

                Assert.Empty(Errors(log));
                // A dot of 1 with the unit y vector means the reference frame's x axis points
                // exactly along +y.
                Assert.Equal(1, new Vector3(Target(s, 1).ReferenceFrame.GlobalMatrix.x).Dot(new Vector3(0, 1, 0)), 6);
                RsGenericDataDeclaration data = (RsGenericDataDeclaration)Task(s).DataDeclarations.Cast<RsDataDeclaration>().Single(d => d.Name == refVectX.Value);
                Assert.Equal("[0,1,0]", data.InitialExpression);
            }
        }

        // A section's depart target is edited as its approach target is, not as an air target.
        [Fact]
        public void EditTargetTreatsTheDepartTargetAsTheApproachTarget()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                Tests.Section.SectionTests.CreateSection(s, "Cut_1");
                // Makes the first item whose target has the given instruction type active. It then
                // opens the target edit panel and returns the texts of its modify-type choices.
                Func<ProcessPac.ObjectLogic.LgTarget.e_InstructionType, string[]> modifyTypes = type =>
                {
                    ItemListView list = view.ItemLists.ActiveView;
                    list.ActiveIndex = Enumerable.Range(0, list.pnItemList.Controls.Count)
                        .First(i => list.GetPathItemByIndex(i).HasTarget && list.GetPathItemByIndex(i).LgTarget.InstructionType == (int)type);
                    CommonUCInterface panel = Open(view, MenuNames.PathView_Edit_Target, "m_ucEditTarget");
                    return ((ComboBox)Get(panel, "m_RefModifyType")).Items.Cast<object>().Select(i => i.ToString()).ToArray();
                };
                // The depart target must offer the same choices, in the same order, as the
                // approach target.
                Assert.Equal(modifyTypes(ProcessPac.ObjectLogic.LgTarget.e_InstructionType.Approach), modifyTypes(ProcessPac.ObjectLogic.LgTarget.e_InstructionType.Depart));
            }
        }
    }
}
