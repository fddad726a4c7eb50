/*
 * Drives the create-data and edit-data forms the way a user would, then checks the declaration
 * found in the task and, after a sync, the value read back from the virtual controller. Each modal
 * dialog gets its answer from a callback registered before ShowDialog, because ShowDialog blocks
 * until the form closes. The first test creates a num as 42, edits it to 7 and syncs it. The
 * second test creates a string whose value holds brackets and checks how the editor splits it.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac;
using ProcessPac.GenericData;
using ProcessPac.ObjectLogic;
using ProcessPac.ppSupport;
using Tests.AddIn;
using Xunit;

namespace Tests.OptData
{
    // Generic data (S6): created from an instruction argument, edited in the data editor and
    // synchronised to the virtual controller from there, as the panels that use them do.
    public class GenericDataTests
    {
        /// <summary>
        /// An argument description of RAPID type num named Speed, which the create form uses to
        /// propose and type the new data.
        /// </summary>
        static PpInstructionArgumentData NumArgument() =>
            new PpInstructionArgumentData(0, true, 0, "Speed", "num", false, true, ParameterAccessMode.ReadWrite, 0, 1, 0, true, "", RsPointType.None);

        /// <summary>
        /// Searches child controls at every depth; Single throws unless exactly one control has
        /// that name.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        [Fact]
        public void CreateEditAndSyncToTheController()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                RsTask task = OptDataStation.Task(s);
                LgTask lgTask = new LgTask(task);

                // nSpeed is only the proposed name; the lookups below use create.DataName, the
                // name the form ended with.
                FormCreateGenData create = new FormCreateGenData(task, ResManager.GetString("CREATE_NEW_GEN_DATA"), NumArgument(), "nSpeed", Point.Empty);
                AddInSession.AnswerNextDialog(DialogResult.OK, f =>
                {
                    ((FormCreateGenData)f).SetExpression("42");
                    Find<Button>(f, "m_OK").PerformClick();
                });
                Assert.Equal(DialogResult.OK, create.ShowDialog());
                // The form only gathers the input; the declaration is added to the task by
                // CreateData, after the dialog has returned OK.
                Assert.True(create.CreateData());
                RsGenericDataDeclaration data = lgTask.FindGenericDataByTypeAndName("num", create.DataName);
                // The null-conditional makes a missing declaration fail this assertion instead of
                // throwing a NullReferenceException.
                Assert.Equal("42", data?.InitialExpression);

                FormEditGenericdata edit = new FormEditGenericdata(lgTask, new PpGenericDataDescription(data), Point.Empty, 400);
                AddInSession.AnswerNextDialog(DialogResult.OK, f =>
                {
                    // Takes the first text box of the component list; the string test uses Single
                    // to require exactly one.
                    Find<Panel>(f, "m_DataComponentList").Controls.OfType<TextBox>().First().Text = "7";
                    Find<Button>(f, "m_SyncToVC").PerformClick();
                    Find<Button>(f, "m_OK").PerformClick();
                });
                Assert.Equal(DialogResult.OK, edit.ShowDialog());

                Assert.Equal("7", data.InitialExpression);
                Assert.Equal("7", MainClass.myVc.GetGenericDatasInTask(task, "num", create.DataName).Expression);
            }
        }

        // A string value holding brackets stays one value in the data editor.
        [Fact]
        public void StringWithBracketsIsEditedAsOneValue()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                RsTask task = OptDataStation.Task(s);
                LgTask lgTask = new LgTask(task);
                PpInstructionArgumentData argument = new PpInstructionArgumentData(0, true, 0, "Label", "string", false, true, ParameterAccessMode.ReadWrite, 0, 1, 0, true, "", RsPointType.None);

                FormCreateGenData create = new FormCreateGenData(task, ResManager.GetString("CREATE_NEW_GEN_DATA"), argument, "sLabel", Point.Empty);
                AddInSession.AnswerNextDialog(DialogResult.OK, f =>
                {
                    ((FormCreateGenData)f).SetExpression("\"Hole[1]\"");
                    Find<Button>(f, "m_OK").PerformClick();
                });
                Assert.Equal(DialogResult.OK, create.ShowDialog());
                Assert.True(create.CreateData());
                RsGenericDataDeclaration data = lgTask.FindGenericDataByTypeAndName("string", create.DataName);

                FormEditGenericdata edit = new FormEditGenericdata(lgTask, new PpGenericDataDescription(data), Point.Empty, 400);
                AddInSession.AnswerNextDialog(DialogResult.OK, f =>
                {
                    // The user types the value without quotes; Single fails if the brackets had
                    // split the value into several boxes.
                    Find<Panel>(f, "m_DataComponentList").Controls.OfType<TextBox>().Single().Text = "Slot[2]";
                    Find<Button>(f, "m_OK").PerformClick();
                });
                Assert.Equal(DialogResult.OK, edit.ShowDialog());
                // The quotes are added back around the typed text, so Slot[2] becomes "Slot[2]".
                Assert.Equal("\"Slot[2]\"", edit.GenericDataDescription.Expression);
            }
        }
    }
}
