using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac;
using ProcessPac.PathViews;
using Tests.AddIn;
using Tests.Browser;
using Xunit;
using static Tests.PathView.PathViewTests;
using NodeType = ProcessPac.TreeViewNodeData.NodeBase.ENodeType;
using View = ProcessPac.PathViews.PathView;

namespace Tests.CreateInst
{
    // The Create panels of the path view (S4) that insert an action instruction, a procedure call
    // and a search after the active move of a process path, behind the licence check; each panel
    // is filled and confirmed as the user does.
    public class CreateInstTests
    {
        // A new part path opened in the path view, with one linear air move on it.
        static View OpenNewPath(AddInSession s)
        {
            View view = global::Tests.PathView.PathViewTests.OpenNewPath(s);
            AddAirMove(view, "MoveL");
            return view;
        }

        // The panel of a Create menu entry, opened on the active item.
        static CommonUCInterface Open(View view, string id, string field)
        {
            Menu(view, id);
            return (CommonUCInterface)Get(view, field);
        }

        // The plane search template of the product data, imported from the browser's menu.
        internal static void ImportSearchTemplate(AddInSession s)
        {
            string data = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new Uri(typeof(MainClass).Assembly.CodeBase).LocalPath), "ProcessPacData");
            BrowserMenu.AnswerFileDialog(System.IO.Path.Combine(data, "SearchTemplates", "PlaneSearch.xml"));
            s.Browser.Menu(s.Browser.Node(NodeType.SearchTemplates), "BROWSER_POPUPMENU_IMPORT_PROC_TMPL", "...");
        }

        static RsTask Task(AddInSession s) => s.Station.Irc5Controllers[0].Tasks[0];

        static RsInstruction Second(AddInSession s) => Task(s).PathProcedures["Part_1_Pth_1"].Instructions[1];

        [Fact]
        public void ActionInstructionWithNewDataIsInsertedAfterTheActiveMove()
        {
            using (AddInSession s = new AddInSession())
            {
                CommonUCInterface panel = Open(OpenNewPath(s), MenuNames.PathView_Create_Action_Instruction, "m_ucCreateActionInst");
                ComboBox instruction = (ComboBox)Get(panel, "m_Instruction");
                instruction.SelectedItem = instruction.Items.Cast<object>().Single(i => i.ToString() == "WaitTime");
                ComboBox time = (ComboBox)((Panel)Get(panel, "m_InstArgs")).Controls[1];
                AddInSession.AnswerNextDialog(DialogResult.OK, f =>
                {
                    f.Controls.Find("m_DataName", true)[0].Text = "nWait";
                    f.Controls.Find("m_Expression", true)[0].Text = "2.5";
                    ((Button)f.Controls.Find("m_OK", true)[0]).PerformClick();
                });
                time.SelectedItem = ResManager.GetString("CREATE_NEW_GEN_DATA");
                panel.m_OK_Click(null, EventArgs.Empty);

                RsActionInstruction wait = Assert.IsType<RsActionInstruction>(Second(s));
                Assert.Equal("WaitTime", wait.Name);
                Assert.Equal("nWait", wait.InstructionArguments["Time"].Value);
                Assert.Equal("2.5", Task(s).DataDeclarations.OfType<RsGenericDataDeclaration>().Single(d => d.Name == "nWait").InitialExpression);
            }
        }

        [Fact]
        public void ProcedureCallToASetupPathIsInsertedAfterTheActiveMove()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                string setup = SetupAndServicePathTests.CreatePath(s, NodeType.SetupCycles, "BROWSER_POPUPMENU_CREATE_SETUP_PATH").Text;
                CommonUCInterface panel = Open(view, MenuNames.PathView_Create_Procedure_Call, "m_ucCreateProcCall");
                Assert.Equal(setup, ((ComboBox)Get(panel, "m_Instruction")).SelectedItem);
                panel.m_OK_Click(null, EventArgs.Empty);

                Assert.Equal(setup, Assert.IsType<RsActionInstruction>(Second(s)).Name);
            }
        }

        // Two searches from the toolbar, each after a point picked on the plate (its top at
        // z = 205 mm): each lands at its point.
        [Fact]
        public void SearchFromAnImportedSearchTemplateIsInsertedAtThePickedPoint()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = global::Tests.PathView.PathViewTests.OpenNewPath(s);
                ImportSearchTemplate(s);
                AddAirMove(view, "MoveL");
                double[][] points = { new[] { 1.25, -0.1, 0.205 }, new[] { 1.3, -0.2, 0.205 } };
                foreach (double[] point in points)
                {
                    Tool(view, MenuNames.PathView_Create_Search_Instruction);
                    CommonUCInterface panel = Panel(view, "m_ucCreateSearch");
                    Assert.Equal("PlaneSearch", ((ComboBox)Get(panel, "m_Sequence")).SelectedItem.ToString());
                    GraphicPicker.Pick(s.Station.GraphicComponents["Plate"], new Vector3(point[0], point[1], point[2]));
                    Press(panel, "m_OK");
                }

                RsMoveInstruction[] searches = Task(s).PathProcedures["Part_1_Pth_1"].Instructions.Cast<RsInstruction>().Skip(1).Cast<RsMoveInstruction>().ToArray();
                Assert.Equal(new[] { "PlaneSearchL", "PlaneSearchL" }, searches.Select(i => i.Name));
                for (int i = 0; i < 2; i++)
                {
                    Vector3 at = Task(s).Targets[searches[i].GetToPointArgument().Value].Transform.GlobalMatrix.Translation;
                    Assert.Equal(points[i], new[] { Math.Round(at.x, 6), Math.Round(at.y, 6), Math.Round(at.z, 6) });
                }
                // The search template's default search speed.
                Assert.Equal("5", searches[0].InstructionArguments["SchSpeed"].Value);
            }
        }
    }
}
