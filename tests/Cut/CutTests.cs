/*
 * Drives the path view's create panels as a user would and checks what they write to the first
 * task's path. Each test opens a session, starts a new path and adds one MoveL air move. It then
 * opens a panel, picks points on the plate and presses the panel's OK or create button. The cut
 * tests read the new instruction back through its arguments. One pair of tests first imports a
 * custom hole cut process through the browser menu, and the hole panel's process box then offers
 * its instructions. The shape data test reads the saved module file back.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac;
using ProcessPac.PathViews;
using Tests.AddIn;
using Tests.Browser;
using Xunit;
using static Tests.PathView.PathViewTests;

namespace Tests.Cut
{
    // The cut panels of the path view (S4) on a path with one air move, behind the licence check:
    // the user opens a panel from the create menu, picks points on the sample station's plate
    // (its top face lies at z = 205 mm), fills the fields and presses OK.
    public class CutTests
    {
        /// <summary>
        /// Z of the plate's top face in metres, so that every pick lands on the face.
        /// </summary>
        const double Top = 0.205;

        /// <summary>
        /// Picks a flat list of points on the plate, one pick for each x,y pair, all at the top
        /// face's z.
        /// </summary>
        static void PickOnPlate(AddInSession s, double[] xy)
        {
            // The array must hold whole x,y pairs. An odd length would read past its end on the
            // last pair.
            for (int i = 0; i < xy.Length; i += 2)
                GraphicPicker.Pick(s.Station.GraphicComponents["Plate"], new Vector3(xy[i], xy[i + 1], Top));
        }

        /// <summary>
        /// Reads an instruction argument's value by its argument name.
        /// </summary>
        static string Argument(RsInstruction instruction, string name) => instruction.InstructionArguments[name].Value;

        /// <summary>
        /// The three hole picks lie on a circle centred at (1.25, -0.1) with radius 0.04 m, which
        /// gives the expected Diameter=80 in millimetres.
        /// </summary>
        [Theory]
        [InlineData(MenuNames.PathView_Create_CutHole_Instruction, "m_ucCreateCutHole", new[] { 1.29, -0.1, 1.25, -0.06, 1.21, -0.1 }, "LsCutCircleL", "Diameter=80")]
        [InlineData(MenuNames.PathView_Create_CutWristHole_Instruction, "m_ucCreateCutHole", new[] { 1.29, -0.1, 1.25, -0.06, 1.21, -0.1 }, "LsWristCutCircleL", "Diameter=80")]
        [InlineData(MenuNames.PathView_Create_CutRectangle_Instruction, "m_ucCreateCutRectangle", new[] { 1.2, -0.2, 1.3, -0.2, 1.31, -0.2, 1.25, -0.15 }, "LsCutRectL", "X=120 Y=50 Radius=10")]
        [InlineData(MenuNames.PathView_Create_CutSlot_Instruction, "m_ucCreateCutSlot", new[] { 1.2, -0.2, 1.3, -0.2, 1.25, -0.15 }, "LsCutSlotL", "X=150 Y=50")]
        [InlineData(MenuNames.PathView_Create_CutHexagon_Instruction, "m_ucCreateCutHexagon", new[] { 1.2, -0.2, 1.25, -0.2, 1.22, -0.1 }, "LsCutHexL", "Radius=6.699 Y=100")]
        [InlineData(MenuNames.PathView_Create_Cut2DShape_Instruction, "m_ucCreateCut2DShape", new[] { 1.25, -0.1 }, "LsCutCadL", "CadShapeName=\"Square\"")]
        public void EachCutShapeAddsItsCutInstructionWithTheShapesSizes(string menu, string panelField, double[] points, string instruction, string sizes)
        {
            // Each session is disposed at the end of its test, so every test starts from the
            // sample station.
            using (AddInSession s = new AddInSession())
            {
                ProcessPac.PathViews.PathView view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                Menu(view, menu);
                CommonUCInterface panel = Panel(view, panelField);
                // The 2D shape panel needs a shape data name before its single pick. The same name
                // comes back in the expected CadShapeName argument, quotes included.
                if (panel is ProcessPac.CreateForms.ucCreateCut2DShape) ((TextBox)Get(panel, "tbShapeDataName")).Text = "Square";
                PickOnPlate(s, points);
                Press(panel, "btnOK");

                // The path holds just the air move, followed by the cut in second place.
                Assert.Equal(new[] { "MoveL", instruction }, Instructions(s));
                RsInstruction cut = Path(s).Instructions[1];
                foreach (string size in sizes.Split(' '))
                    Assert.Equal(size, size.Split('=')[0] + "=" + Argument(cut, size.Split('=')[0]));
                // The indexer lookup checks that ToPoint names a target that exists in the first
                // task.
                Assert.NotNull(s.Station.Irc5Controllers[0].Tasks[0].Targets[Argument(cut, "ToPoint")]);
                // A non-zero FeatureId shows that the create step gave the cut a feature id of its
                // own.
                Assert.NotEqual("0", Argument(cut, "FeatureId"));
            }
        }

        // Create 2D shape data (S2) from both hole loops of the plate: the saved shape holds both
        // holes, so its points lie up to 350 mm apart (one hole alone spans 120 mm).
        [Fact]
        public void ShapeDataFromTwoPickedLoopsHoldsBothHoles()
        {
            using (AddInSession s = new AddInSession())
            {
                AddAirMove(OpenNewPath(s), "MoveL");
                s.Press("Ribbon_Create_2DShapeData");
                ShapeDataFromEdge panel = (ShapeDataFromEdge)ToolControlServices.ActiveToolControl;
                Face top = ((Part)s.Station.GraphicComponents["Plate"]).Bodies[0].Shells[0].Faces[0];
                // Each pick on the top face adds one edge loop of the face to the panel, so two
                // picks give an EdgeCount of 2.
                GraphicPicker.Pick(top, new Vector3(1.29, -0.1, Top));
                GraphicPicker.Pick(top, new Vector3(1.56, -0.1, Top));
                Assert.Equal(2, panel.EdgeCount);
                string file = System.IO.Path.Combine(s.Dir, "Holes.mod");
                // The file name is queued before the create press, because that press asks where
                // to save the shape data.
                Tests.Browser.BrowserMenu.AnswerFileDialog(file);
                Press(panel, "m_btnCreate");

                // Takes the x and y of each point written as [[x,y,0], from the module. The
                // numbers are parsed with the invariant culture, because the file uses '.' as its
                // decimal separator.
                Vector3[] points = Regex.Matches(File.ReadAllText(file), @"\[\[(-?[0-9.]+),(-?[0-9.]+),0\],")
                    .Cast<Match>().Select(m => new Vector3(double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture), 0)).ToArray();
                // The largest distance between any two points must round to 350 at zero decimal
                // places.
                Assert.Equal(350, points.Max(p => points.Max(q => p.Distance(q))), 0);
            }
        }

        // A hole cut process of the user's, imported from the browser's menu: its linear cut
        // names an outside direction (oCW), its joint cut moves to a joint target.
        const string HoleCuts =
            "<ProcessDefinitions><MoveInstructionDescription Name='LsCutCircleOutL' MotionType='Linear'>" +
            "<InstructionParameterGroup Name='FeatureId'><InstructionParameter Name='FeatureId' DataType='num' /></InstructionParameterGroup>" +
            "<InstructionParameterGroup Name='ToPoint'><InstructionParameter Name='ToPoint' DataType='robtarget' PointType='ToPoint' /></InstructionParameterGroup>" +
            "<InstructionParameterGroup Name='CutDirection' Optional='true'><InstructionParameter Name='CutDirection' DataType='cwdirection' /></InstructionParameterGroup>" +
            "<InstructionParameterGroup Name='Ilc' Optional='true'><InstructionParameter Name='Ilc' DataType='switch' /></InstructionParameterGroup>" +
            "<InstructionParameterGroup Name='Tool'><InstructionParameter Name='Tool' DataType='tooldata' /></InstructionParameterGroup>" +
            "<InstructionTemplate Name='LsCutCircleOutL'><InstructionArgument Name='FeatureId' Value='0' /><InstructionArgument Name='ToPoint' Value='' />" +
            "<InstructionArgument Name='CutDirection' Value='oCW' /><InstructionArgument Name='Ilc' Value='' Enabled='false' /><InstructionArgument Name='Tool' Value='tool0' /></InstructionTemplate>" +
            "</MoveInstructionDescription><MoveInstructionDescription Name='LsCutCircleOutJ' MotionType='Joint'>" +
            "<InstructionParameterGroup Name='ToJointPos'><InstructionParameter Name='ToJointPos' DataType='jointtarget' PointType='ToJointPoint' /></InstructionParameterGroup>" +
            "<InstructionParameterGroup Name='Tool'><InstructionParameter Name='Tool' DataType='tooldata' /></InstructionParameterGroup>" +
            "<InstructionTemplate Name='LsCutCircleOutJ'><InstructionArgument Name='ToJointPos' Value='' /><InstructionArgument Name='Tool' Value='tool0' /></InstructionTemplate>" +
            "</MoveInstructionDescription></ProcessDefinitions>";

        /// <summary>
        /// Joins the two imported instructions in one process, with Linear as the active motion
        /// type. It refers to them by name, so they must be imported first.
        /// </summary>
        const string HoleCutProcess =
            "<ProcessDefinitions><ProcessDefinition Name='LsCutCircleOut'><ProcessTemplate Name='Default' ActiveMotionType='Linear'>" +
            "<Template MotionType='Linear' Instruction='LsCutCircleOutL' Name='LsCutCircleOutL' /><Template MotionType='Joint' Instruction='LsCutCircleOutJ' Name='LsCutCircleOutJ' />" +
            "</ProcessTemplate></ProcessDefinition></ProcessDefinitions>";

        /// <summary>
        /// Writes each definition into the session directory and answers the file dialog with that
        /// path. It then runs the import entry of the robot node's browser menu.
        /// </summary>
        static void ImportHoleCutProcess(AddInSession s)
        {
            // The instructions are imported first because the process definition that follows
            // names them.
            foreach (var (file, xml, menu) in new[] { ("LsCutCircleOutL.xml", HoleCuts, "BROWSER_POPUPMENU_IMPORT_MOVE_INSTRUCTION"), ("LsCutCircleOut.xml", HoleCutProcess, "BROWSER_POPUPMENU_IMPORT_PROCESS_DEFINITION") })
            {
                File.WriteAllText(System.IO.Path.Combine(s.Dir, file), xml);
                BrowserMenu.AnswerFileDialog(System.IO.Path.Combine(s.Dir, file));
                s.Browser.Menu(s.Browser.Node(ProcessPac.TreeViewNodeData.NodeBase.ENodeType.Robot), menu, "...");
            }
        }

        // The hole panel, opened from the toolbar on the active item, with the given cut instruction.
        static CommonUCInterface OpenHole(ProcessPac.PathViews.PathView view, string instruction)
        {
            // The panel is opened from the toolbar, not the item menu.
            Tool(view, MenuNames.PathView_Create_CutHole_Instruction);
            CommonUCInterface panel = Panel(view, "m_ucCreateCutHole");
            ComboBox process = (ComboBox)Get(panel, "cbActiveProcess");
            // Single throws unless exactly one process item shows the given name, so the import
            // must come before this call.
            process.SelectedItem = process.Items.Cast<object>().Single(i => i.ToString() == instruction);
            return panel;
        }

        // The preview after the last pick and the create each read the outside direction; the cut
        // gets the outside sense of the picked hole.
        [Fact]
        public void OutsideCutDirectionOfTheTemplateIsWrittenToTheCut()
        {
            using (AddInSession s = new AddInSession())
            {
                ProcessPac.PathViews.PathView view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                ImportHoleCutProcess(s);
                CommonUCInterface panel = OpenHole(view, "LsCutCircleOutL");
                PickOnPlate(s, new[] { 1.29, -0.1, 1.25, -0.06, 1.21, -0.1 });
                Press(panel, "btnOK");

                // The template holds oCW, yet the cut must read oCCW. The template's value is
                // therefore not simply copied into the cut.
                Assert.Equal("oCCW", Argument(Path(s).Instructions[1], "CutDirection"));
            }
        }

        // A joint cut at the start of the path on a hole out of the robot's reach is refused; the
        // path keeps only its move.
        [Fact]
        public void UnreachableJointCutAtThePathStartLeavesThePathAsItWas()
        {
            using (AddInSession s = new AddInSession())
            {
                ProcessPac.PathViews.PathView view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                ImportHoleCutProcess(s);
                // The user clicks the path's divider at the top of the list.
                Call(view.ItemLists.ActiveView, "pathItem_ItemClick", null, new ProcessPac.PathLists.PathItemEventData(0, 0, (int)ProcessPac.PathLists.PathItemEventData.eAction.Click, System.Drawing.Point.Empty));
                CommonUCInterface panel = OpenHole(view, "LsCutCircleOutJ");
                // The picks lie on a circle centred at (1.67, 0.09) with radius 0.02 m, beyond the
                // robot's reach.
                PickOnPlate(s, new[] { 1.69, 0.09, 1.67, 0.07, 1.65, 0.09 });
                // The answer is queued before OK, so the dialog that comes with the refused cut is
                // closed without a user.
                AddInSession.AnswerNextDialog(DialogResult.OK);
                Press(panel, "btnOK");

                Assert.Equal(new[] { "MoveL" }, Instructions(s));
            }
        }

        /// <summary>
        /// A cutting instruction with one pick must add a MoveL whose target stands exactly at the
        /// picked point. Rounding to six decimals removes floating-point noise from the comparison.
        /// </summary>
        [Fact]
        public void CuttingInstructionAddsAMoveToThePickedPointAfterTheActiveOne()
        {
            using (AddInSession s = new AddInSession())
            {
                ProcessPac.PathViews.PathView view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                Menu(view, MenuNames.PathView_Create_Cutting_Instruction);
                CommonUCInterface panel = Panel(view, "m_ucCreateProcInst");
                PickOnPlate(s, new[] { 1.3, -0.2 });
                Press(panel, "m_OK");

                Assert.Equal(new[] { "MoveL", "MoveL" }, Instructions(s));
                RsTarget target = s.Station.Irc5Controllers[0].Tasks[0].Targets[Argument(Path(s).Instructions[1], "ToPoint")];
                Vector3 at = target.Transform.GlobalMatrix.Translation;
                Assert.Equal(new[] { 1.3, -0.2, Top }, new[] { Math.Round(at.x, 6), Math.Round(at.y, 6), Math.Round(at.z, 6) });
            }
        }
    }
}
