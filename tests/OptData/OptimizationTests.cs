using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac;
using ProcessPac.ObjectLogic;
using ProcessPac.Optimization;
using Tests.AddIn;
using Xunit;

namespace Tests.OptData
{
    // The optimization view (S5) on a process section of the sample station, set up as the
    // browser sets it up for the selected section.
    public class OptimizationTests
    {
        static OptimizationView View(AddInSession s, List<LgMoveInstruction> moves)
        {
            RsTask task = OptDataStation.Task(s);
            LgTask lgTask = new LgTask(task);
            OptimizationView view = new OptimizationView(moves[0].MoveInstruction.Parent as RsPathProcedure, "Section1");
            view.SetPartProgramName("Part_1");
            view.AddOptimizationTargets(moves);
            view.SetRobotParameters(task.Mechanism, lgTask.FindToolData("tLaser"), lgTask.FindWorkObject("wobjTable"), null);
            view.InitParamSetting();
            return view;
        }

        [Fact]
        public void CheckReachSetsTheConfigurationOfReachedTargetsAndMarksTheOthers()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                List<LgMoveInstruction> moves = OptDataStation.PartSection(s,
                    new Vector3(0.1, 0.1, 0.005), new Vector3(0.2, 0.1, 0.005), new Vector3(3.0, 0.1, 0.005), new Vector3(0.3, 0.1, 0.005));

                s.Press("Ribbon_Optimize_CheckReach");

                // The first target turns J6 by more than 90 degrees from the zero joints the robot
                // starts from; the third lies out of reach.
                Assert.Equal(new[] { ConfigurationStatus.ChangedByOptimizer, ConfigurationStatus.UserDefined, ConfigurationStatus.NotUpdated, ConfigurationStatus.UserDefined },
                    moves.Select(m => m.ToPoint.RobTarget.ConfigurationStatus).ToArray());
            }
        }

        // Nothing in the add-in shows the view's chart (only its check and settings are reached
        // from the browser), so a form hosts it here.
        [Fact]
        public void SweepDrawsTheErrorChartAndAcceptWritesTheTargets()
        {
            using (AddInSession s = new AddInSession())
            using (Form host = new Form { Width = 700, Height = 300 })
            {
                s.Activate();
                List<LgMoveInstruction> moves = OptDataStation.Section(s, "Path_10",
                    new Vector3(0.1, 0.1, 0.005), new Vector3(3.0, 0.1, 0.005), new Vector3(0.3, 0.1, 0.005));
                Control chart = RunAndShowChart(s, host, moves);
                using (Bitmap bmp = new Bitmap(chart.Width, chart.Height))
                {
                    chart.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
                    int red = 0;
                    for (int x = 0; x < bmp.Width; x++)
                        for (int y = 0; y < bmp.Height; y++)
                            if (bmp.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()) red++;
                    Assert.True(red > 0);
                }

                AddInSession.Press(CommandBarButton.FromID("OptView_Accept"));
                Assert.Equal(ConfigurationStatus.NotUpdated, moves[1].ToPoint.RobTarget.ConfigurationStatus);
                Assert.Equal(ConfigurationStatus.UserDefined, moves[2].ToPoint.RobTarget.ConfigurationStatus);
            }
        }
    
        // A section of one target puts every point of the chart in one column.
        [Fact]
        public void SweepOnOneTargetDrawsTheChart()
        {
            using (AddInSession s = new AddInSession())
            using (Form host = new Form { Width = 700, Height = 300 })
            {
                s.Activate();
                Control chart = RunAndShowChart(s, host, OptDataStation.Section(s, "Path_10", new Vector3(0.3, 0.1, 0.005)));
                using (Bitmap bmp = new Bitmap(chart.Width, chart.Height))
                    chart.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
            }
        }

        // Runs the sweep in a view docked in host, shows host once the run is over, and returns
        // the view's chart.
        static Control RunAndShowChart(AddInSession s, Form host, List<LgMoveInstruction> moves)
        {
            OptimizationView view = View(s, moves);
            view.Dock = DockStyle.Fill;
            host.Controls.Add(view);
            // The run fills the lists the chart paints from on a worker thread, so the chart is
            // shown when the run is over; until then only the view's window is there to report to.
            System.IntPtr window = view.Handle;

            view.InitDisplaySetting();
            CommandBarButton run = CommandBarButton.FromID("OptView_Run");
            for (int i = 0; i < 400 && run.Caption != ResManager.GetString("OptView_Update"); i++)
            {
                Application.DoEvents();
                Thread.Sleep(25);
            }
            Assert.Equal(ResManager.GetString("OptView_Update"), run.Caption);
            host.Show();

            return (Control)typeof(OptimizationView).GetField("pbOptimizationGraph", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view);
        }

        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        [Fact]
        public void SettingsAreKeptOnTheSectionStartForTheNextView()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                OptDataStation.PartSection(s, new Vector3(0.1, 0.1, 0.005), new Vector3(0.2, 0.1, 0.005));

                AddInSession.AnswerNextDialog(DialogResult.OK, f =>
                {
                    Find<ComboBox>(f, "m_cmbStepAng").SelectedIndex = 2;
                    Find<RadioButton>(f, "m_radElbowDown").Checked = true;
                    Find<Button>(f, "m_OK").PerformClick();
                });
                OptDataStation.ClickMenuItem(s, ResManager.GetString("OptView_Setting"));

                int step = 0;
                bool elbowDown = false;
                AddInSession.AnswerNextDialog(DialogResult.Cancel, f =>
                {
                    step = Find<ComboBox>(f, "m_cmbStepAng").SelectedIndex;
                    elbowDown = Find<RadioButton>(f, "m_radElbowDown").Checked;
                });
                OptDataStation.ClickMenuItem(s, ResManager.GetString("OptView_Setting"));
                Assert.Equal(2, step);
                Assert.True(elbowDown);
            }
        }

        // The sections the optimization view works on: a section left open at the end of a path
        // is closed on its last move; an approach not followed by a section start becomes air.
        [Fact]
        public void VerifyPathClosesAnOpenSectionAndDropsALoneApproach()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                List<LgMoveInstruction> open = OptDataStation.Section(s, "Path_10", new Vector3(0.1, 0.1, 0.005), new Vector3(0.2, 0.1, 0.005), new Vector3(0.3, 0.1, 0.005));
                new LgTarget(open[2].ToPoint).InstructionType = (int)LgTarget.e_InstructionType.ProcVia;
                List<LgMoveInstruction> lone = OptDataStation.Section(s, "Path_20", new Vector3(0.1, 0.2, 0.005), new Vector3(0.2, 0.2, 0.005));
                new LgTarget(lone[0].ToPoint).InstructionType = (int)LgTarget.e_InstructionType.Approach;
                new LgTarget(lone[1].ToPoint).InstructionType = (int)LgTarget.e_InstructionType.Air;

                new LgPath((RsPathProcedure)open[0].MoveInstruction.Parent).VerifyPath();
                new LgPath((RsPathProcedure)lone[0].MoveInstruction.Parent).VerifyPath();

                Assert.Equal((int)LgTarget.e_InstructionType.ProcEnd, new LgTarget(open[2].ToPoint).InstructionType);
                Assert.Equal((int)LgTarget.e_InstructionType.Air, new LgTarget(lone[0].ToPoint).InstructionType);
            }
        }
    }
}
