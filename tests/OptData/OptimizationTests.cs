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
        public void CheckPathSetsTheConfigurationOfReachedTargetsAndMarksTheOthers()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                List<LgMoveInstruction> moves = OptDataStation.Section(s, "Path_10",
                    new Vector3(0.1, 0.1, 0.005), new Vector3(0.2, 0.1, 0.005), new Vector3(3.0, 0.1, 0.005), new Vector3(0.3, 0.1, 0.005));

                Assert.True(View(s, moves).CheckPath());

                // The first target turns J6 by more than 90 degrees from the zero joints the robot
                // starts from; the third lies out of reach.
                Assert.Equal(new[] { ConfigurationStatus.ChangedByOptimizer, ConfigurationStatus.UserDefined, ConfigurationStatus.NotUpdated, ConfigurationStatus.UserDefined },
                    moves.Select(m => m.ToPoint.RobTarget.ConfigurationStatus).ToArray());
            }
        }

        [Fact]
        public void SweepDrawsTheErrorChartAndAcceptWritesTheTargets()
        {
            using (AddInSession s = new AddInSession())
            using (Form host = new Form { Width = 700, Height = 300 })
            {
                s.Activate();
                List<LgMoveInstruction> moves = OptDataStation.Section(s, "Path_10",
                    new Vector3(0.1, 0.1, 0.005), new Vector3(3.0, 0.1, 0.005), new Vector3(0.3, 0.1, 0.005));
                OptimizationView view = View(s, moves);
                view.Dock = DockStyle.Fill;
                host.Controls.Add(view);
                host.Show();

                view.InitDisplaySetting();
                CommandBarButton run = CommandBarButton.FromID("OptView_Run");
                for (int i = 0; i < 400 && run.Caption != ResManager.GetString("OptView_Update"); i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(25);
                }
                Assert.True(run.Caption == ResManager.GetString("OptView_Update"), string.Join("\n", ABB.Robotics.RobotStudio.Logger.Messages.Select(m => m.Text)));

                using (Bitmap bmp = new Bitmap(host.ClientSize.Width, host.ClientSize.Height))
                {
                    view.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size)); bmp.Save("/tmp/optdata_chart.png");
                    int red = 0;
                    for (int x = 0; x < bmp.Width; x++)
                        for (int y = 0; y < bmp.Height; y++)
                            if (bmp.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()) red++;
                    Assert.True(red > 0);
                }

                CommandBarButton.FromID("OptView_Accept").Execute();
                Assert.Equal(ConfigurationStatus.NotUpdated, moves[1].ToPoint.RobTarget.ConfigurationStatus);
                Assert.Equal(ConfigurationStatus.UserDefined, moves[2].ToPoint.RobTarget.ConfigurationStatus);
            }
        }
    }
}
