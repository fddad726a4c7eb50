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

        // WaitTime with new data: the create form proposes the num's name and initial value from
        // the default data; the task data manager lists the new num, and its editor changes the
        // value and syncs it to the controller.
        [Fact]
        public void ActionInstructionWithNewDataIsInsertedAfterTheActiveMove()
        {
            using (AddInSession s = new AddInSession())
            {
                CommonUCInterface panel = Open(OpenNewPath(s), MenuNames.PathView_Create_Action_Instruction, "m_ucCreateActionInst");
                ComboBox instruction = (ComboBox)Get(panel, "m_Instruction");
                instruction.SelectedItem = instruction.Items.Cast<object>().Single(i => i.ToString() == "WaitTime");
                ComboBox time = (ComboBox)((Panel)Get(panel, "m_InstArgs")).Controls[1];
                string[] proposed = null;
                AddInSession.AnswerNextDialog(DialogResult.OK, f =>
                {
                    proposed = new[] { "m_DataName", "m_Expression" }.Select(n => f.Controls.Find(n, true)[0].Text).ToArray();
                    Press(f, "m_OK");
                });
                // The user picks new data in the time box. Windows gives the focus back to the box
                // as the dialog closes, before the box shows the new data; Mono does so later.
                time.SelectedIndexChanged += (o, e) => time.Focus();
                OnScreen(panel, () =>
                {
                    Assert.True(time.Focus());
                    time.SelectedItem = ResManager.GetString("CREATE_NEW_GEN_DATA");
                });
                Press(panel, "m_OK");

                Assert.Matches("^num_[0-9]+$", proposed[0]);
                Assert.Equal("0", proposed[1]);
                RsActionInstruction wait = Assert.IsType<RsActionInstruction>(Second(s));
                Assert.Equal("WaitTime", wait.Name);
                Assert.Equal(proposed[0], wait.InstructionArguments["Time"].Value);
                RsGenericDataDeclaration data = Task(s).DataDeclarations.OfType<RsGenericDataDeclaration>().Single(d => d.Name == proposed[0]);
                Assert.Equal("0", data.InitialExpression);

                AddInSession.AnswerNextDialog(DialogResult.Cancel, f =>
                {
                    Control list = ((ProcessPac.TreeViewForms.FormEditGenDataList)f).Ctrl;
                    TreeView tree = list.Controls.OfType<TreeView>().Single();
                    ((ProcessPac.TreeViewUserControls.TreeViewMS)tree).SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "num")
                        .Nodes.Cast<TreeNode>().Single(n => n.Text.Contains(proposed[0]));
                    AddInSession.AnswerNextDialog(DialogResult.OK, e =>
                    {
                        e.Controls.Find("m_DataComponentList", true).Single().Controls.OfType<TextBox>().First().Text = "2.5";
                        ((Button)e.Controls.Find("m_SyncToVC", true).Single()).PerformClick();
                        ((Button)e.Controls.Find("m_OK", true).Single()).PerformClick();
                    });
                    ContextMenu menu = (ContextMenu)Get(list, "m_Menu");
                    Call(list, "m_Menu_Popup", menu, EventArgs.Empty);
                    menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == ResManager.GetString("BROWSER_EDIT_PROPERTIES_GEN_DATA")).PerformClick();
                });
                s.Press("Ribbon_Task_DM");
                Assert.Equal("2.5", data.InitialExpression);
                Assert.Equal("2.5", MainClass.myVc.GetGenericDatasInTask(Task(s), "num", proposed[0]).Expression);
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
                Press(panel, "m_OK");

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
