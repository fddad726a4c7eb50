/*
 * Tests that drive the add-in through AddInSession, one user job each. Each test builds a session
 * on a copy of a sample station, activates it, and presses ribbon buttons as a user would. It
 * answers the modal windows that follow with AnswerNextDialog. It then checks the browser tree,
 * the active tool control, the logger, the first virtual controller's RAPID task, or the files
 * written into the copied system. Log checks record the message count before an action and search
 * only the messages after it, so output from activation cannot satisfy them. Each session is
 * disposed inside its test, which resets the static host state the next test starts from.
 */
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
using ProcessPac.TreeViewForms;
using ProcessPac.WELSAVO;
using Xunit;

namespace Tests.AddIn
{
    // One test a job of the add-in's start path and controller link (S1, S2), on the sample
    // station, from the ribbon command as the user gives it.
    public class AddInJobTests
    {
        /// <summary>
        /// The current length of the shared message list. A test takes it just before an action and
        /// passes it to Logged.
        /// </summary>
        static int LogCount => Logger.Messages.Count;

        /// <summary>
        /// Skips the first from messages and needs one with the same severity whose text contains
        /// the resource string of key. The message may carry a prefix or more text. Example: with
        /// from = 5 and seven messages, only the last two are searched.
        /// </summary>
        static bool Logged(int from, LogMessageSeverity severity, string key) =>
            Logger.Messages.Skip(from).Any(m => m.Severity == severity && m.Text.Contains(ResManager.GetString(key)));

        /// <summary>
        /// Reads a non-public instance field by name. The field must be declared on the object's
        /// own class, because private fields of base classes are not found this way.
        /// </summary>
        static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// After a create command, tests read this to get the node the command added, as the parent
        /// and type checks below show.
        /// </summary>
        static TreeNode Selected(AddInSession s) => s.Browser.m_ActiveProcTree.SelectedNode;

        /// <summary>
        /// The RAPID task of that name on the first virtual controller of the link. Single throws
        /// when no task or more than one task matches.
        /// </summary>
        static ABB.Robotics.Controllers.RapidDomain.Task VcTask(string name = "T_ROB1") =>
            MainClass.myVc.RsVirtControllers.List[0].VirtController.Rapid.GetTasks().Single(t => t.Name == name);

        [Fact]
        public void StartRefusesTheLicenceAndBehindItBuildsRibbonBrowserAndControllerLink()
        {
            using (AddInSession s = new AddInSession())
            {
                // OnLoad and CanActivate must pass; OnActivate must then return false, log the
                // licence warning and add no ribbon tab.
                s.AddIn.OnLoad();
                Assert.True(s.AddIn.CanActivate(out string reason), reason);
                int log = LogCount;
                Assert.False(s.AddIn.OnActivate());
                Assert.True(Logged(log, LogMessageSeverity.Warning, "OUTPUT_DidNOTFindLicense"));
                Assert.Null(MainClass.RibbonTab);

                // Activate takes the remaining start steps. The path section button stays disabled
                // because no target is selected yet.
                s.Activate();
                Assert.False(s.Button("Ribbon_Create_PathSection").IsEnabled());
                Assert.Same(MainClass.RibbonTab, UIEnvironment.RibbonTabs[MainClass.cRibbonTabNameOfPP]);
                Assert.Equal(6, MainClass.RibbonTab.Groups.Count());
                Assert.IsType<PpBrowser>(MainClass.BrowserToolWindow.Control);
                // Single also proves the link found exactly one controller. For the sample station
                // it has cut type 1 and a first task named T_ROB1.
                PpRsControllerInfo info = MainClass.myVc.RsVirtControllers.List.Cast<PpRsControllerInfo>().Single();
                Assert.True(info.HasCut);
                Assert.Equal(1, info.TypeCut);
                Assert.Equal("T_ROB1", info.TaskInfoList[0].TaskName);
            }
        }

        // When the start finds no running controller for the station, it says so and builds no
        // browser; the host's Delete command then leaves the empty browser window alone.
        [Fact]
        public void HostDeleteAfterAStartWithoutControllerDoesNothing()
        {
            using (AddInSession s = new AddInSession())
            {
                // Points the variable at the session folder rather than SystemDir. Dispose clears
                // it, so later sessions do not inherit it.
                System.Environment.SetEnvironmentVariable("RC_SYSTEM_DIR", s.Dir);
                // OK answers the message box that the failed start shows; the start then ends in
                // InvalidOperationException.
                AddInSession.AnswerNextDialog(DialogResult.OK);
                Assert.Throws<System.InvalidOperationException>(() => s.Activate());
                Assert.IsNotType<PpBrowser>(MainClass.BrowserToolWindow.Control);
                // Press first asserts that the button is enabled. The test passes if executing it
                // throws nothing.
                AddInSession.Press(CommandBarButton.FromID("EDITDELETE"));
            }
        }

        [Fact]
        public void RibbonCommandsReachTheirHandlers()
        {
            using (AddInSession s = new AddInSession())
            {
                ProcessPac.PathViews.PathView view = Tests.PathView.PathViewTests.OpenNewPath(s);
                int log = LogCount;
                s.Press("Ribbon_General_Help_Contents");
                // The help command finds no manual at its path and logs an error.
                Assert.True(Logged(log, LogMessageSeverity.Error, "MSG_HelpManualInvalidPath"));

                string seen = null;
                // Cancel closes the part dialog without creating a part. The check records which
                // form came up.
                AddInSession.AnswerNextDialog(DialogResult.Cancel, f => seen = f.GetType().Name);
                s.Press("Ribbon_Create_Part");
                Assert.Equal("FormPartProperties", seen);

                // The path section and shape data commands wait for a target selected in the path view.
                Tests.PathView.PathViewTests.AddAirMove(view, "MoveL");
                // Needs the air move added above, which leaves a target selected. Each panel is
                // closed before the next command so the next type check sees the new panel.
                s.Press("Ribbon_Create_PathSection");
                Assert.IsType<PathFromEdge>(ToolControlServices.ActiveToolControl);
                ToolControlServices.CloseActiveToolControl();

                s.Press("Ribbon_Create_2DShapeData");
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
                // Collects every label text on the About form before OK closes it. Contains
                // matches whole label texts.
                AddInSession.AnswerNextDialog(DialogResult.OK, f => texts = ((AboutArcWeld)f).Controls.OfType<Label>().Select(l => l.Text).ToArray());
                s.Press("Ribbon_General_Help_About");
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
                // OK on the part dialog creates the part together with its paths.
                AddInSession.AnswerNextDialog(DialogResult.OK, f => Tests.PathView.PathViewTests.Press(f, "m_OK"));
                s.Press("Ribbon_Create_Part");
                // The first procedure whose type is ProcessPath.
                RsPathProcedure path = task.PathProcedures.Cast<RsPathProcedure>().First(p => new LgPath(p).PathType == NodeBase.ENodeType.ProcessPath);
                // The sync dialog's own OK button is clicked inside the check, and the window is
                // then closed with OK.
                AddInSession.AnswerNextDialog(DialogResult.OK, f => f.Controls.Find("m_OK", true).OfType<Button>().Single().PerformClick());
                s.Press("Ribbon_Simulation_SynchToVC");

                // The path's module must now exist in the controller task and declare the path as
                // a procedure with an empty parameter list.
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
                s.Press("Ribbon_VC_SaveProgram");
                // The station name carries the session suffix, so each session writes its own
                // program folder.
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
                // Yes confirms emptying the controller program.
                AddInSession.AnswerNextDialog(DialogResult.Yes);
                s.Press("Ribbon_VC_EmptyVC");
                string[] modules = VcTask().GetModules().Select(m => m.Name).ToArray();
                Assert.Contains("MainModule", modules);
                Assert.DoesNotContain("CutProgram", modules);
                // The calibration data module is kept in its resource form for the calibration view.
                Assert.NotNull(VcTask().GetRapidData("CalibData", "Calib_circle_center"));
                Assert.Equal("main", s.Station.Irc5Controllers[0].Tasks[0].EntryPoint);
            }
        }

        [Fact]
        public void CreatePathCommandsPutEachPathUnderItsBranch()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                RsTask task = s.Station.Irc5Controllers[0].Tasks[0];
                AddInSession.AnswerNextDialog(DialogResult.OK, f => Tests.PathView.PathViewTests.Press(f, "m_OK"));
                s.Press("Ribbon_Create_Part");
                TreeNode part = Selected(s);
                s.Press("Ribbon_Create_ProcessPath");
                TreeNode path = Selected(s);
                Assert.Same(part, path.Parent);
                Assert.Equal(NodeBase.ENodeType.ProcessPath, ((NodeBase)path.Tag).NodeType);
                Assert.NotNull(task.PathProcedures[path.Text]);

                // With a process path selected, setup and service paths go to their own branches.
                foreach (var (id, type) in new[] { ("Ribbon_Create_SetupPath", NodeBase.ENodeType.SetupCycle), ("Ribbon_Create_ServicePath", NodeBase.ENodeType.ServiceCycle) })
                {
                    s.Browser.m_ActiveProcTree.SelectedNode = path;
                    AddInSession.AnswerNextDialog(DialogResult.OK, f => PathView.PathViewTests.Press(f, "m_OK"));
                    s.Press(id);
                    Assert.Equal(type, ((NodeBase)Selected(s).Tag).NodeType);
                    Assert.NotNull(task.PathProcedures[Selected(s).Text]);
                }

                // Check reach is offered only with a process section selected.
                Assert.False(s.Button("Ribbon_Optimize_CheckReach").IsEnabled());

                // The calibration command opens its editor panel, which is closed again before the
                // test ends.
                s.Press("RIBBON_CREATE_CALIBRATION");
                Assert.IsType<ProcessPac.PpSettingCtrl.CreateCalibEditor>(ToolControlServices.ActiveToolControl);
                ToolControlServices.CloseActiveToolControl();
            }
        }

        [Fact]
        public void OptionsDataManagerAndLaserTableStatusWorkOnTheController()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                // (before + 1) % 10 always differs from a before of 0 to 9. For example, 9 gives
                // 0. It is used as the combo box index.
                int before = ProcessPac.ppSupport.AppSettings.OutputDecimalNumber, decimals = (before + 1) % 10;
                AddInSession.AnswerNextDialog(DialogResult.OK, f =>
                {
                    Field<ComboBox>(f, "m_cbOutputDecimalNum").SelectedIndex = decimals;
                    // XOR with true flips the box, so the setting changes whatever its old state
                    // was.
                    Field<CheckBox>(f, "m_ProcessOn").Checked ^= true;
                });
                // CW_State is read before Options, so a changed value afterwards shows that the
                // dialog wrote to the controller.
                string state = VcTask().GetRapidData("CwInterfaceData", "CW_State").Value.ToString();
                s.Press("Ribbon_VC_Options");
                Assert.Equal(decimals, ProcessPac.ppSupport.AppSettings.OutputDecimalNumber);
                // AppSettings is static, so the old decimal count is restored for later tests.
                ProcessPac.ppSupport.AppSettings.OutputDecimalNumber = before;
                Assert.NotEqual(state, VcTask().GetRapidData("CwInterfaceData", "CW_State").Value.ToString());

                int log = LogCount;
                // The sync-to-station button is clicked inside the data manager, which is then
                // closed with Cancel.
                AddInSession.AnswerNextDialog(DialogResult.Cancel, f => Field<Button>(f, "m_SyncToStation").PerformClick());
                s.Press("Ribbon_Task_DM");
                Assert.True(Logged(log, LogMessageSeverity.Information, "OUTPUT_SyncronizeOtherDataToStationComplete"));

                // The status window is modeless: it is looked up among the open forms and closed
                // by hand.
                s.Press("Ribbon_Task_LaserTable");
                FormTableChecking status = Application.OpenForms.OfType<FormTableChecking>().Single();
                Assert.True(status.Visible);
                // Its first tab carries the controller's name.
                Assert.Equal(s.Station.Irc5Controllers[0].Name, Field<TabControl>(status, "tabControl1").TabPages[0].Text);
                status.Close();
            }
        }

        // On the second sample station (production manager), Options shows the production-manager
        // group; a changed auto-reply delay is written back to the controller.
        [Fact]
        public void OptionsShowTheProductionManagerGroupAndWriteTheAutoReplyDelay()
        {
            // Uses the second sample station and system, which have the production-manager setup.
            using (AddInSession s = new AddInSession("SampleStation2", "SampleSystem2"))
            {
                s.Activate();
                AddInSession.AnswerNextDialog(DialogResult.OK, f =>
                {
                    Assert.True(Field<GroupBox>(f, "m_grProdManagerSettings").Visible);
                    Field<CheckBox>(f, "m_AutoReplyUserMsg").Checked = true;
                    Field<TextBox>(f, "m_AutoDelayTime").Text = "12";
                    Tests.PathView.PathViewTests.Press(f, "m_OK");
                });
                s.Press("Ribbon_VC_Options");
                // RAPID values are compared as text.
                Assert.Equal("12", VcTask().GetRapidData("PmEngine", "pmAutoReplyDelay").Value.ToString());
                Assert.Equal("2", VcTask().GetRapidData("PmEngine", "nPmVcExecMode").Value.ToString());
            }
        }

        [Fact]
        public void MoveToTakesTheRobotToTheActiveTarget()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                AddInSession.AnswerNextDialog(DialogResult.OK, f => Tests.PathView.PathViewTests.Press(f, "m_OK"));
                s.Press("Ribbon_Create_Part");
                // Opens the path under the new part through the browser's popup menu, which shows
                // it in the path view.
                Tests.Browser.BrowserMenu.Menu(s.Browser, Selected(s).Nodes[0], "BROWSER_POPUPMENU_OPEN_PATH");
                ProcessPac.PathViews.PathView view = (ProcessPac.PathViews.PathView)MainClass.PathViewToolWindow.Control;
                // An air move at the tool, where the robot stands with all joints at zero.
                Tests.PathView.PathViewTests.AddAirMove(view, "MoveL");

                Mechanism robot = s.Station.Irc5Controllers[0].Tasks[0].Mechanism;
                // Moves the robot away from zero; true means the joint values were accepted.
                Assert.True(robot.SetJointValues(new[] { 0.3, 0.2, 0.1, 0, 0.5, 0 }, false));
                s.Press("Ribbon_Optimize_MoveTo");
                // Moving to the target is not immediate. The loop pumps messages and waits 25 ms
                // per turn, up to 100 turns (about 2.5 s), until joint 1 is within 1e-6 of zero.
                for (int i = 0; i < 100 && System.Math.Abs(robot.GetJointValues()[0]) > 1e-6; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(25);
                }
                // Every joint must then be zero to six decimal places.
                Assert.All(robot.GetJointValues(), v => Assert.Equal(0, v, 6));
            }
        }
    }
}
