/*
 * Writes small process definition XML documents to files in the session folder, imports each
 * through the browser's context menu, and checks the RobotStudio task or the tree for the result.
 * The Import helper writes the file, sets up the file dialog's answer and clicks the menu item on
 * the Robot node. The search test does the same by hand against the search templates node. Within
 * the first test the order of imports matters, since each later document refers by name to
 * something an earlier one brought in.
 */
using System.IO;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.PathViews;
using Tests.AddIn;
using Xunit;
using Type = ProcessPac.TreeViewNodeData.NodeBase.ENodeType;

namespace Tests.Browser
{
    // The task node's imports of instruction descriptions and process definitions from files.
    public class ImportTests
    {
        /// <summary>
        /// An action instruction SetLamp with one switch parameter On and a Default template that
        /// leaves its value empty.
        /// </summary>
        const string Action =
            "<ProcessDefinitions><ActionInstructionDescription Name='SetLamp'>" +
            "<InstructionParameterGroup Name='On'><InstructionParameter Name='On' DataType='switch' /></InstructionParameterGroup>" +
            "<InstructionTemplate Name='Default'><InstructionArgument Name='On' Value='' /></InstructionTemplate>" +
            "</ActionInstructionDescription></ProcessDefinitions>";

        /// <summary>
        /// A linear move instruction GlueL whose only parameter is the robtarget ToPoint, with a
        /// template of the same name.
        /// </summary>
        const string Move =
            "<ProcessDefinitions><MoveInstructionDescription Name='GlueL' MotionType='Linear'>" +
            "<InstructionParameterGroup Name='ToPoint'><InstructionParameter Name='ToPoint' DataType='robtarget' PointType='ToPoint' /></InstructionParameterGroup>" +
            "<InstructionTemplate Name='GlueL'><InstructionArgument Name='ToPoint' Value='' /></InstructionTemplate>" +
            "</MoveInstructionDescription></ProcessDefinitions>";

        /// <summary>
        /// A process definition Glue whose Default template uses GlueL for linear motion, naming it
        /// only by its Name.
        /// </summary>
        const string Definition =
            "<ProcessDefinitions><ProcessDefinition Name='Glue'><ProcessTemplate Name='Default' ActiveMotionType='Linear'>" +
            "<Template MotionType='Linear' Instruction='GlueL' Name='GlueL' />" +
            "</ProcessTemplate></ProcessDefinition></ProcessDefinitions>";

        // A search sequence: a definition whose template's move instruction searches (SearchType=1).
        const string Search =
            "<ProcessDefinitions><MoveInstructionDescription Name='EdgeSearchL' MotionType='Linear' InformationText='SearchType=1'>" +
            "<InstructionParameterGroup Name='ToPoint'><InstructionParameter Name='ToPoint' DataType='robtarget' PointType='ToPoint' /></InstructionParameterGroup>" +
            "<InstructionTemplate Name='EdgeSearchL'><InstructionArgument Name='ToPoint' Value='' /></InstructionTemplate>" +
            "</MoveInstructionDescription><ProcessDefinition Name='EdgeSearch'><ProcessTemplate Name='Default' ActiveMotionType='Joint'>" +
            "<Template MotionType='Linear' Instruction='EdgeSearchL' Name='EdgeSearchL' /><Template MotionType='Joint' Instruction='EdgeSearchL' Name='EdgeSearchL' />" +
            "</ProcessTemplate></ProcessDefinition></ProcessDefinitions>";

        [Fact]
        public void InstructionDescriptionsAndAProcessDefinitionAreImported()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                // The first task of the first IRC5 controller, where imported descriptions and
                // definitions are looked up by name.
                RsTask task = s.Station.Irc5Controllers[0].Tasks[0];

                Import(s, "SetLamp.xml", Action, "BROWSER_POPUPMENU_IMPORT_ACTION_INSTRUCTION");
                // Each file is checked by kind: the action document must yield an
                // RsActionInstructionDescription, the move document an
                // RsMoveInstructionDescription.
                Assert.IsType<RsActionInstructionDescription>(task.InstructionDescriptions["SetLamp"]);

                Import(s, "GlueL.xml", Move, "BROWSER_POPUPMENU_IMPORT_MOVE_INSTRUCTION");
                Assert.IsType<RsMoveInstructionDescription>(task.InstructionDescriptions["GlueL"]);

                // The definition's template names the move instruction imported just before.
                Import(s, "Glue.xml", Definition, "BROWSER_POPUPMENU_IMPORT_PROCESS_DEFINITION");
                // The first process template's linear entry must be the GlueL template.
                Assert.Equal("GlueL", task.ProcessDefinitions["Glue"].ProcessTemplates[0].GetTemplate(MotionType.Linear).Name);
            }
        }

        [Fact]
        public void SearchTemplateIsImported()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                string file = Path.Combine(s.Dir, "EdgeSearch.xml");
                // One file holds both the search instruction and its definition, imported in a
                // single step from the search templates node.
                File.WriteAllText(file, Search);
                BrowserMenu.AnswerFileDialog(file);
                b.Menu(b.Node(Type.SearchTemplates), "BROWSER_POPUPMENU_IMPORT_PROC_TMPL", "...");
                // The definition shows as a search sequence node named after it, with its template
                // Default as first child.
                System.Windows.Forms.TreeNode sequence = b.Node(Type.SearchSequence);
                Assert.Equal("EdgeSearch", sequence.Text);
                Assert.Equal("Default", sequence.Nodes[0].Text);
            }
        }

        /// <summary>
        /// Writes xml under name in the session folder and imports it with the menuKey item of the
        /// Robot node; the file dialog's answer is set up before the click, since the click is what
        /// opens that dialog.
        /// </summary>
        static void Import(AddInSession s, string name, string xml, string menuKey)
        {
            string file = Path.Combine(s.Dir, name);
            File.WriteAllText(file, xml);
            BrowserMenu.AnswerFileDialog(file);
            s.Browser.Menu(s.Browser.Node(Type.Robot), menuKey, "...");
        }
    }
}
