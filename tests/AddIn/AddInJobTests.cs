using System.IO;
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ObjectLogic;
using ProcessPac.TreeViewNodeData;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ProcessPac;
using ProcessPac.OtherForms;
using ProcessPac.PathViews;
using ProcessPac.WELSAVO;
using Xunit;

namespace Tests.AddIn
{
    // One test a job of the add-in's start path and controller link (S1, S2), on the sample
    // station, from the ribbon command as the user gives it.
    public class AddInJobTests
    {
        static int LogCount => Logger.Messages.Count;

        static bool Logged(int from, LogMessageSeverity severity, string key) =>
            Logger.Messages.Skip(from).Any(m => m.Severity == severity && m.Text.Contains(ResManager.GetString(key)));

        static ABB.Robotics.Controllers.RapidDomain.Task VcTask(string name = "T_ROB1") =>
            MainClass.myVc.RsVirtControllers.List[0].VirtController.Rapid.GetTasks().Single(t => t.Name == name);

        [Fact]
        public void StartRefusesTheLicenceAndBehindItBuildsRibbonBrowserAndControllerLink()
        {
            using (AddInSession s = new AddInSession())
            {
                s.AddIn.OnLoad();
                Assert.True(s.AddIn.CanActivate(out string reason), reason);
                int log = LogCount;
                Assert.False(s.AddIn.OnActivate());
                Assert.True(Logged(log, LogMessageSeverity.Warning, "OUTPUT_DidNOTFindLicense"));
                Assert.Null(MainClass.RibbonTab);

                s.Activate();
                Assert.Same(MainClass.RibbonTab, UIEnvironment.RibbonTabs[MainClass.cRibbonTabNameOfPP]);
                Assert.Equal(6, MainClass.RibbonTab.Groups.Count());
                Assert.IsType<PpBrowser>(MainClass.BrowserToolWindow.Control);
                PpRsControllerInfo info = MainClass.myVc.RsVirtControllers.List.Cast<PpRsControllerInfo>().Single();
                Assert.True(info.HasCut);
                Assert.Equal(1, info.TypeCut);
                Assert.Equal("T_ROB1", info.TaskInfoList[0].TaskName);
            }
        }

        [Fact]
        public void RibbonCommandsReachTheirHandlers()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                int log = LogCount;
                s.Button("Ribbon_General_Help_Contents").Execute();
                Assert.True(Logged(log, LogMessageSeverity.Error, "MSG_HelpManualInvalidPath"));

                string seen = null;
                AddInSession.AnswerNextDialog(DialogResult.Cancel, f => seen = f.GetType().Name);
                s.Button("Ribbon_Create_Part").Execute();
                Assert.Equal("FormPartProperties", seen);

                s.Button("Ribbon_Create_PathSection").Execute();
                Assert.IsType<PathFromEdge>(ToolControlServices.ActiveToolControl);
                ToolControlServices.CloseActiveToolControl();

                MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.ShapeData, true);
                s.Button("Ribbon_Create_2DShapeData").Execute();
                Assert.IsType<ShapeDataFromEdge>(ToolControlServices.ActiveToolControl);
                ToolControlServices.CloseActiveToolControl();
            }
        }

        [Fact]
        public void AboutShowsTheNameAndTheNoLicenceText()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                string[] texts = null;
                AddInSession.AnswerNextDialog(DialogResult.OK, f => texts = ((AboutArcWeld)f).Controls.OfType<Label>().Select(l => l.Text).ToArray());
                s.Button("Ribbon_General_Help_About").Execute();
                Assert.Contains(ResManager.GetString("Help_Software_Name"), texts);
                Assert.Contains(ResManager.GetString("Help_NoLicensefound"), texts);
            }
        }

        [Fact]
        public void SyncToVcWritesThePartAndPathModulesIntoTheTask()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                RsTask task = s.Station.Irc5Controllers[0].Tasks[0];
                AddInSession.AnswerNextDialog(DialogResult.OK);
                s.Button("Ribbon_Create_Part").Execute();
                RsPathProcedure path = task.PathProcedures.Cast<RsPathProcedure>().First(p => new LgPath(p).PathType == NodeBase.ENodeType.ProcessPath);
                AddInSession.AnswerNextDialog(DialogResult.OK, f => f.Controls.Find("m_OK", true).OfType<Button>().Single().PerformClick());
                s.Button("Ribbon_Simulation_SynchToVC").Execute();

                Module module = VcTask().GetModule(path.ModuleName);
                Assert.NotNull(module);
                Assert.Contains("PROC " + path.Name + "()", module.GetText());
            }
        }

        [Fact]
        public void SaveProgramWritesTheProgramIntoHome()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                s.Button("Ribbon_VC_SaveProgram").Execute();
                string program = Path.Combine(s.SystemDir, "HOME", s.Station.Name + "_T_ROB1");
                Assert.True(Directory.Exists(program), program);
                Assert.NotEmpty(Directory.GetFiles(program, "*.mod"));
            }
        }

        [Fact]
        public void EmptyVcLoadsTheEmptyProgram()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                AddInSession.AnswerNextDialog(DialogResult.Yes);
                s.Button("Ribbon_VC_EmptyVC").Execute();
                string[] modules = VcTask().GetModules().Select(m => m.Name).ToArray();
                Assert.Contains("MainModule", modules);
                Assert.DoesNotContain("CutProgram", modules);
                // The calibration data module is kept in its resource form for the calibration view.
                Assert.NotNull(VcTask().GetRapidData("CalibData", "Calib_circle_center"));
                Assert.Equal("main", s.Station.Irc5Controllers[0].Tasks[0].EntryPoint);
            }
        }
    }
}
