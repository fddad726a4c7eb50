/*
 * Exercises the calibration view and its helpers against the sample module CalibData. For each
 * test the constructor resets the shared fixture, then a new TpsForm_calibration is put on a shown
 * Form so its load code runs. The tests select points, press menu items and check the labels,
 * child forms and RAPID data that result. The last tests call CalibrationHelper, RapidParser and
 * MiddleLayer directly, pinning down the circle-centre, result and instruction-parsing rules the
 * view rests on. Field, Click, Data, Set and Reset come from ViewsFixture, and the Views
 * collection keeps these tests from running alongside the other tests of that collection.
 */
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.Math;
using TpsView_Calibration;
using Xunit;
using static Tests.Views.ViewsFixture;
using TpsListView = ABB.Robotics.Tps.Windows.Forms.ListView;
using TpsLabel = ABB.Robotics.Tps.Windows.Forms.TpsLabel;
using TpsComboBox = ABB.Robotics.Tps.Windows.Forms.ComboBox;

namespace Tests.Views
{
    /// <summary>P4: the calibration view (007) on the sample module CalibData.</summary>
    [Collection("Views")]
    public class CalibrationViewTests
    {
        public CalibrationViewTests()
        {
            // xUnit builds a new instance per test, so every test starts from a freshly reset
            // system.
            Reset();
        }

        private static Form Host(Control view)
        {
            // The view needs a shown parent so that its load code runs and its menu items count as
            // on screen for Click.
            Form form = new Form { ClientSize = new System.Drawing.Size(640, 390) };
            form.Controls.Add(view);
            form.Show();
            return form;
        }

        private static void Select(TpsForm_calibration view, string point)
        {
            TpsListView list = Field<TpsListView>(view, "listBox_calibPts");
            // FindIndex gives -1 when no row has that text, which leaves the list with nothing
            // selected.
            list.SelectedIndex = list.Items.Cast<ListViewItem>().ToList().FindIndex(i => i.Text == point);
            Application.DoEvents();
        }

        [Fact]
        public void P4_LoadShowsTheFirstCalibration()
        {
            using (Form host = Host(new TpsForm_calibration()))
            {
                TpsForm_calibration view = (TpsForm_calibration)host.Controls[0];
                Assert.Equal("Calib1", view.Text);
                Assert.Equal(new[] { "A", "B", "C_CC" },
                    Field<TpsListView>(view, "listBox_calibPts").Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal("tool0", Field<TpsLabel>(view, "lable_toolName").Text);
                Assert.Equal("wobjPart1", Field<TpsLabel>(view, "label_newWobjName").Text);
                // The expected text is formatted with the current culture, as the view formats the
                // label.
                Assert.Equal(0.412.ToString(), Field<TpsLabel>(view, "label_errMaxValue").Text);
                Assert.Equal(0.275.ToString(), Field<TpsLabel>(view, "label_ErrMeanValue").Text);
                Assert.Equal("2026-12-01 10:15:00", Field<TpsLabel>(view, "label_dateValue").Text);
                Assert.NotNull(Field<PictureBox>(view, "pictureBox_calib").Image);
            }
        }

        [Fact]
        public void P4_ResultIsReadUnderACommaDecimalLocale()
        {
            System.Globalization.CultureInfo before = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                using (Form host = Host(new TpsForm_calibration()))
                {
                    TpsForm_calibration view = (TpsForm_calibration)host.Controls[0];
                    // The label shows the comma form, so the result was parsed correctly despite
                    // the comma culture and then formatted in it.
                    Assert.Equal("0,412", Field<TpsLabel>(view, "label_errMaxValue").Text);
                    Assert.Equal("0,275", Field<TpsLabel>(view, "label_ErrMeanValue").Text);
                }
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = before;
            }
        }

        [Fact]
        public void P4_GoToCopiesThePointIntoGoToPos()
        {
            using (Form host = Host(new TpsForm_calibration()))
            {
                TpsForm_calibration view = (TpsForm_calibration)host.Controls[0];
                Select(view, "B");
                Click(view, "menuItem_GoTo");
                // Point B of Calib1 maps to Part1_pB, and GoTo copies its value unchanged into
                // GoTo_pos.
                Assert.Equal(Data("CalibData", "Part1_pB").StringValue, Data("CalibData", "GoTo_pos").StringValue);
            }
        }

        [Fact]
        public void P4_Modify1PosWritesTheRobotPosition()
        {
            using (Form host = Host(new TpsForm_calibration()))
            {
                TpsForm_calibration view = (TpsForm_calibration)host.Controls[0];
                Select(view, "A");
                // Index 0 in the type box means a point taken from a single position.
                Assert.Equal(0, Field<TpsComboBox>(view, "comboBox_PtType").SelectedIndex);
                Click(view, "menuItem_Modify");
                RobTarget written = (RobTarget)Data("CalibData", "Part1_pA").Value;
                // 600 and 800 are the robot position the sample system reports, the same one the
                // SelbeVia frame test uses.
                Assert.Equal(600f, written.Trans.X);
                Assert.Equal(800f, written.Trans.Z);
            }
        }

        [Fact]
        public void P4_Modify3PosOpensTheCircleCentreFormAndStoresItsCentre()
        {
            using (Form host = Host(new TpsForm_calibration()))
            {
                TpsForm_calibration view = (TpsForm_calibration)host.Controls[0];
                Select(view, "C_CC");
                // A name ending in _CC selects type 1, a centre measured from three circle points.
                Assert.Equal(1, Field<TpsComboBox>(view, "comboBox_PtType").SelectedIndex);
                Click(view, "menuItem_Modify");
                TpsForm_CircleCenter form = host.Controls.OfType<TpsForm_CircleCenter>().Single();
                TpsListView points = Field<TpsListView>(form, "listView_Points");
                for (int i = 0; i < 3; i++)
                {
                    points.SelectedIndex = i;
                    Click(form, "menuItem_modifypos");
                }
                // The centre is set after the three captures and before OK, so the stored value
                // shows that OK takes Calib_circle_center as it stands then.
                Set("CalibData", "Calib_circle_center", "[610,5,790]");
                Click(form, "menuItem_ok");
                // Each capture writes the robot position into its Calib_circle_n variable.
                Assert.Equal("[600,0,800]", Data("CalibData", "Calib_circle_1").StringValue);
                RobTarget written = (RobTarget)Data("CalibData", "Part1_pC_CC").Value;
                Assert.Equal(new[] { 610f, 5f, 790f }, new[] { written.Trans.X, written.Trans.Y, written.Trans.Z });
            }
        }

        [Fact]
        public void P4_CalcRereadsTheResultOfTheCalibration()
        {
            using (Form host = Host(new TpsForm_calibration()))
            {
                TpsForm_calibration view = (TpsForm_calibration)host.Controls[0];
                // The result is a RAPID array of three strings: maximum error, mean error and
                // date.
                Set("CalibData", "Calib1__Result", "[\"0.100\",\"0.050\",\"2026-12-13 09:00:00\"]");
                Click(view, "menuItem_Calc");
                Assert.Equal(0.1.ToString(), Field<TpsLabel>(view, "label_errMaxValue").Text);
                Assert.Equal("2026-12-13 09:00:00", Field<TpsLabel>(view, "label_dateValue").Text);
            }
        }

        [Fact]
        public void P4_DetailShowsErrorsPerPointAndBothFrames()
        {
            using (Form host = Host(new TpsForm_calibration()))
            {
                TpsForm_calibration view = (TpsForm_calibration)host.Controls[0];
                Click(view, "menuItem_Detail");
                TpsForm_calibrationResultDetals detail = host.Controls.OfType<TpsForm_calibrationResultDetals>().Single();
                TpsListView errors = Field<TpsListView>(detail, "listView_pointErr");
                Assert.Equal(3, errors.Items.Count);
                // The first row's second column is that point's error, formatted with the current
                // culture.
                Assert.Equal(0.125.ToString(), errors.Items[0].SubItems[1].Text);
                // Each frame's orientation stands under its own position.
                Assert.Equal("[800,0,200]", Field<TpsLabel>(detail, "label_oldwobjvalue").Text);
                Assert.Equal("[1,0,0,0]", Field<TpsLabel>(detail, "tpsLabel2").Text);
                Assert.Equal("[800.4,0.2,199.8]", Field<TpsLabel>(detail, "label_newwobjvalue").Text);
                Assert.Equal("[0.99999,0,0,0.00436]", Field<TpsLabel>(detail, "tpsLabel1").Text);
            }
        }

        [Fact]
        public void P4_SettingPicksAnotherCalibration()
        {
            using (Form host = Host(new TpsForm_calibration()))
            {
                TpsForm_calibration view = (TpsForm_calibration)host.Controls[0];
                Click(view, "menuItem_Setting");
                TpsForm_calibrationList list = host.Controls.OfType<TpsForm_calibrationList>().Single();
                TpsListView rows = Field<TpsListView>(list, "listView1");
                Assert.Equal(new[] { "Calib1", "Calib2" }, rows.Items.Cast<ListViewItem>().Select(i => i.Text));
                // Picking Calib2 and pressing OK reloads the view with that calibration's points
                // and work object.
                rows.SelectedIndex = 1;
                Click(list, "menuItem_ok");
                Assert.Equal("Calib2", view.Text);
                Assert.Equal(new[] { "A", "B", "C" },
                    Field<TpsListView>(view, "listBox_calibPts").Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal("wobjPart2", Field<TpsLabel>(view, "label_newWobjName").Text);
            }
        }

        [Fact]
        public void P4_AnEmptyCalibrationListOpensAnEmptyView()
        {
            // Reset swaps the first declaration text for the second, leaving a calibration list
            // with no entries.
            Reset("CalibrationList{2,2}:=[[\"Part1\",\"Part2\"],[\"Calib1\",\"Calib2\"]]", "CalibrationList{2,0}:=[[],[]]");
            using (Form host = Host(new TpsForm_calibration()))
            {
                TpsForm_calibration view = (TpsForm_calibration)host.Controls[0];
                Assert.Empty(Field<TpsListView>(view, "listBox_calibPts").Items);
                // With no calibration the view stays empty and has no title instead of failing.
                Assert.Equal(string.Empty, view.Text);
            }
        }

        // Rules the calibration jobs rest on.
        [Fact]
        public void CircleCentreIsTheCircumcentreWithTheMeanHeight()
        {
            Vector3 centre = new Vector3();
            // In the XY plane the points (11,2), (1,12) and (-9,2) lie 10 from (1,2); the centre's
            // height is the mean (10+20+30)/3 = 20.
            Assert.True(CalibrationHelper.Instance().CalcCircleCenter(
                new Vector3(11, 2, 10), new Vector3(1, 12, 20), new Vector3(-9, 2, 30), ref centre));
            Assert.Equal(new[] { 1.0, 2.0, 20.0 }, new[] { centre.x, centre.y, centre.z });
            // Only names ending in _CC count as circle centres.
            Assert.True(CalibrationHelper.IsCircleCenter("P_CC"));
            Assert.False(CalibrationHelper.IsCircleCenter("P_C"));
        }

        [Fact]
        public void CircleCentreOfCollinearOrRepeatedPointsIsRefused()
        {
            Vector3 centre = new Vector3(1, 2, 3);
            Assert.False(CalibrationHelper.Instance().CalcCircleCenter(
                new Vector3(0, 0, 0), new Vector3(1, 1, 0), new Vector3(2, 2, 0), ref centre));
            Assert.False(CalibrationHelper.Instance().CalcCircleCenter(
                new Vector3(5, 5, 0), new Vector3(5, 5, 0), new Vector3(1, 2, 0), ref centre));
            // Neither refused call may change the centre passed by ref.
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, new[] { centre.x, centre.y, centre.z });
        }

        [Fact]
        public void ResultThatIsNotANumberIsRefused()
        {
            // Connects the SDK wrapper first, since the helper reads RAPID through it.
            SDKWrapper.GetController();
            Set("CalibData", "Calib1__Result", "[\"n/a\",\"0.1\",\"x\"]");
            double max = 0, mean = 0;
            string date = string.Empty;
            // A result whose numbers do not parse is refused as a whole.
            Assert.False(CalibrationHelper.Instance().ReadRapidResultDate("Calib1", ref max, ref mean, ref date));
            Assert.True(CalibrationHelper.Instance().ReadRapidResultDate("Calib2", ref max, ref mean, ref date));
            // Calib2's stored result still reads, with a maximum of 0.53.
            Assert.Equal(0.53, max);
        }

        [Fact]
        public void LaserCutInstructionIsParsedIntoItsTuningArguments()
        {
            SDKWrapper.GetController();
            RapidParser parser = new RapidParser();
            // Each shape's command format is read from its L-variant XML file and registered under
            // the J variant name as well.
            foreach (string shape in new[] { "LsCutCircle", "LsCutRect", "LsCutSlot", "LsCutHex", "LsCutCad", "LsWristCutCircle" })
                Assert.True(parser.ParseCmdFormatFromXML(shape + "L.xml", shape + "J"));
            // The argument index tables are built once every format is loaded.
            parser.FillArgIndexCollect();
            parser.SetLineSeparator("\n");
            CommandItem[] items;
            // The commented first line is skipped, so the second line comes back as one item even
            // though it spans two text lines.
            Assert.True(parser.ParseMultiCmdLines(
                "  ! LsCutRectL 9, p0, v10, 1, 1, 1, tool0;\n" +
                "  LsCutRectL 7, p20 \\RefVectZ:=[0,0,1], v100, 40, 30, 5 \\udLSTableConf:=3\n" +
                "    \\ExFocusState:=GlobalFricData_1 \\ExILCState, tool1 \\WObj:=wobjPart1;\n", true, out items));
            MiddleLayer ml = new MiddleLayer();
            ml.FillFromCI(items.Single(), CutShapes.CutRectL, null);
            Assert.Equal(2, ml.LINEINDEX);
            Assert.Equal(ShapeType.Rect, ml.SHAPETYPE);
            // The three plain numbers after the speed are the X size, Y size and corner radius.
            Assert.Equal(new[] { "40", "30", "5" }, new[] { ml.XSIZE.ARGRDNAME, ml.YSIZE.ARGRDNAME, ml.RADIUS.ARGRDNAME });
            Assert.Equal(new[] { "GlobalFricData_1", "7", "p20", "[0,0,1]", "3", "tool1", "wobjPart1" },
                new[] { 0, 1, 2, 4, 6, 11, 12 }.Select(i => ml.GetParam(i).ARGRDNAME));
            // Slot 3 holds no parameter for this instruction.
            Assert.Null(ml.GetParam(3));
            Assert.Equal(TuningState.NotTune, ml.ILCSTATE);
        }
    }
}
