/*
 * Every test opens its own AddInSession and calls Activate, then reads results back through
 * MainClass.myVc, the static controller link that Activate creates. VcTask reaches T_ROB1 on the
 * first virtual controller, so the tests look at modules and data as the controller holds them,
 * not as the station describes them. The session's Dispose drops that link again, so no controller
 * state passes from one test to the next. One test also checks a static slot lookup that needs no
 * session.
 */
using System.Linq;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac;
using ProcessPac.WELSAVO;
using Xunit;

namespace Tests.AddIn
{
    // The rules the controller link rests on: which modules the default program gets, how station
    // controllers and tasks are matched with the virtual controller, and the task slots of the
    // process blocking arrays.
    public class ControllerLinkRuleTests
    {
        /// <summary>
        /// Single throws if the first virtual controller has no task named T_ROB1, or has more than
        /// one, so a sample system without it fails here.
        /// </summary>
        static Task VcTask() =>
            MainClass.myVc.RsVirtControllers.List[0].VirtController.Rapid.GetTasks().Single(t => t.Name == "T_ROB1");

        [Fact]
        public void DefaultModulesAddOnlyTheMissingDataModules()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                string[] modules = VcTask().GetModules().Select(m => m.Name).ToArray();
                Assert.Contains("ProcData", modules);
                // Single rather than Contains: activation must not add a second CalibData when the
                // task already has one.
                Assert.Single(modules, m => m == "CalibData");
                // The task's own calibration data stays as it was.
                Assert.NotNull(VcTask().GetRapidData("CalibData", "CalibrationList"));
            }
        }

        [Fact]
        public void TheCalibrationModuleIsWrittenInTheFormTheCalibrationViewReads()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                RsTask task = s.Station.Irc5Controllers[0].Tasks[0];
                // Loads CalibData as LgTask builds it for the task, then reads the module text
                // back from the controller. Each routine is searched as "PROC name(", so a call to
                // it or a longer name with the same start does not pass.
                Assert.True(MainClass.myVc.LoadModule(task, new ProcessPac.ObjectLogic.LgTask(task).VcCalibDataModuleInfo));
                string text = VcTask().GetModule("CalibData").GetText();
                foreach (string routine in new[] { "GoTo_pos", "CalcPtErr", "CircleCenterFr3Pts", "CalibWOBJ" })
                    Assert.Contains("PROC " + routine + "(", text);
                Assert.NotNull(VcTask().GetRapidData("CalibData", "Calib_circle_center"));
            }
        }

        [Fact]
        public void ControllersAndTasksAreMatchedByFolderAndName()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                RsIrc5Controller controller = s.Station.Irc5Controllers[0];
                PpRsControllerInfo info = MainClass.myVc.RsVirtControllers.FindRsControllerInfo(controller);
                // The same info object must come back whether it is found by the station
                // controller or by its folder. The folder with "_other" added matches none, so the
                // folder must match as a whole, not as a prefix.
                Assert.Same(info, MainClass.myVc.RsVirtControllers.FindRsControllerInfo(info.BaseDirectory));
                Assert.Null(MainClass.myVc.RsVirtControllers.FindRsControllerInfo(info.BaseDirectory + "_other"));
                // Tasks are found by name or by index. T_ROB1 is index 0, and its RsData is the
                // station's first task. A name with no task gives null.
                Assert.Equal(0, info.FindPpRsTaskInfo("T_ROB1").TaskIndex);
                Assert.Same(controller.Tasks[0], info.FindPpRsTaskInfo(0).RsData);
                Assert.Null(info.FindPpRsTaskInfo("T_ROB9"));
            }
        }

        [Fact]
        public void ActivationImportsAndValidatesTheDefaultProcessTemplate()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                RsTask task = s.Station.Irc5Controllers[0].Tasks[0];
                // Validation resolves the move templates' v1000 and z100 in the controller.
                Assert.True(new ProcessPac.InstTemplates.Process(task, "ProcessAsMove").Validate(task));
            }
        }

        [Fact]
        public void BlockingFlagsUseTheSlotOfTheTask()
        {
            // GetAwTaskIndex needs no session: T_ROB2 maps to slot 1, and a name it does not
            // recognise falls back to slot 0.
            Assert.Equal(1, VC.GetAwTaskIndex("T_ROB2"));
            Assert.Equal(0, VC.GetAwTaskIndex("T_OTHER"));
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                RsTask task = s.Station.Irc5Controllers[0].Tasks[0];
                // Loads a module that declares the four blocking arrays, four slots each and all
                // FALSE, so the set and get below have data to work on.
                ppModuleInfo blocks = new ppModuleInfo("AwBlocks", false, true);
                foreach (string name in new[] { "BlockAllInt", "BlockWeldingInt", "BlockWeavingInt", "BlockTrackingInt" })
                    blocks.ModuleGenericDatas.List.Add("PERS bool " + name + "{4}:=[FALSE,FALSE,FALSE,FALSE]");
                Assert.True(MainClass.myVc.LoadModule(task, blocks));

                // Only BlockWelding is set. Reading back must find it set and BlockAll still
                // clear, which holds only if set and get use the same slot for the task.
                MainClass.myVc.SetAwBlockingSetting(task, new PpArcWeldBlocking { BlockWelding = true });
                PpArcWeldBlocking read = MainClass.myVc.GetAwBlockingSetting(task);
                Assert.True(read.BlockWelding);
                Assert.False(read.BlockAll);
            }
        }
    }
}
