using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac;
using ProcessPac.PathViews;
using Tests.AddIn;
using Xunit;
using View = ProcessPac.PathViews.PathView;

namespace Tests.AddIn
{
    // The path view (S4) on a process path of the sample station, behind the licence check: the
    // browser makes a part program with one path and opens it as its Open Path menu does; the
    // toolbar buttons and the item menu entries are then given as the user gives them.
    public class ProcDataScratch2
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        static object Get(object target, string field) => target.GetType().GetField(field, Any).GetValue(target);

        static object Call(object target, string method, params object[] args) => target.GetType().GetMethod(method, Any).Invoke(target, args);

        static View OpenNewPath(AddInSession s)
        {
            s.Activate();
            PpBrowser browser = s.Browser;
            TreeNode part = (TreeNode)Call(browser, "pvCreatePart", browser.GetPartCyclesNode(0, 0), "", "Part_1", "",
                new[] { "Part_1_Pth_1" }, "", "Part_1_Mod", null, false, null);
            browser.m_ActiveProcTree.SelectedNode = part.Nodes[0];
            Call(browser, "mnuPathOpen_Click", null, EventArgs.Empty);
            return (View)MainClass.PathViewToolWindow.Control;
        }

        static void Tool(View view, string id) =>
            ((ToolBarControl)Get(view, "m_ToolStrip")).CommandBar.Controls.Cast<CommandBarControl>()
                .SelectMany(c => c is CommandBarPopup p ? p.Controls.Cast<CommandBarControl>() : new[] { c })
                .OfType<CommandBarButton>().Single(b => b.Id == id).Execute();

        // An entry of the item menu, named by its id, clicked.
        static void Menu(View view, string handler, string id) =>
            Call(view, handler, new System.Windows.Forms.MenuItem { Name = id }, EventArgs.Empty);

        static CommonUCInterface Panel(View view, string field) => (CommonUCInterface)Get(view, field);

        // The air move panel with the named move instruction, at the active tool, confirmed.
        static void AddAirMove(View view, string instruction)
        {
            Tool(view, "PathView_Create_Air_Instruction");
            CommonUCInterface panel = Panel(view, "m_ucCreateAirInst");
            ComboBox process = (ComboBox)Get(panel, "m_ActiveProcess");
            process.SelectedIndex = process.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == instruction);
            panel.m_OK_Click(null, EventArgs.Empty);
        }

        static RsPathProcedure Path(AddInSession s) => s.Station.Irc5Controllers[0].Tasks[0].PathProcedures["Part_1_Pth_1"];

        static string[] Instructions(AddInSession s) => Path(s).Instructions.Cast<RsInstruction>().Select(i => i.Name).ToArray();
        readonly Xunit.Abstractions.ITestOutputHelper o;
        public ProcDataScratch2(Xunit.Abstractions.ITestOutputHelper o) { this.o = o; }
        [Fact]
        public void ProcDataScratchConvert()
        {
            using (AddInSession s = new AddInSession())
            {
                View view = OpenNewPath(s);
                AddAirMove(view, "MoveL");
                int n = ABB.Robotics.RobotStudio.Logger.Messages.Count;
                
                try { var iv = view.ItemLists.ActiveView; o.WriteLine("ITEMS " + iv.pnItemList.Controls.Count + " min " + iv.SelectedIndexMin); var pi = iv.GetMotionItemByIndex(iv.SelectedIndexMin, true, true); o.WriteLine("PI " + (pi == null ? "null" : pi.ItemType + " " + (pi.PathProcedure == null ? "nullproc" : pi.PathProcedure.Name) + " " + pi.InstructionIndex));
                  o.WriteLine("SEAM " + new ProcessPac.ObjectLogic.LgPath(pi.PathProcedure).GetSeamNameNextSeam(pi.InstructionIndex)); } catch (Exception e) { o.WriteLine("EXC0 " + e); }
                try { Call(view, "ShowConvertToProcess"); } catch (Exception e) { o.WriteLine("EXC " + e); }
                foreach (var m in ABB.Robotics.RobotStudio.Logger.Messages.Skip(n)) o.WriteLine("LOG " + m.Severity + " " + m.Text + " " + m.DetailedText);
            }
        }
    }
}
