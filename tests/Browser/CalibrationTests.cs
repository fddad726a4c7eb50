/*
 * Each test gets its own add-in session and drives the add-in as a user does: it opens context
 * menus on browser nodes through BrowserMenu and presses buttons of the tool panels they open.
 * Every modal dialog is answered in advance with AddInSession.AnswerNextDialog, queued before the
 * click that shows it. CreateCalibration is the shared setup: it fills the create-calibration
 * editor, previews, creates, and returns the new Calibration node. The assertions then check the
 * browser tree, the targets and path procedures of the first task, files under the controller's
 * system directory, and the calibration data read back through LgTask.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using ProcessPac.PpSettingCtrl;
using Tests.AddIn;
using Xunit;
using Type = ProcessPac.TreeViewNodeData.NodeBase.ENodeType;

namespace Tests.Browser
{
    // Calibrations as the create-calibration panel makes them, and the context menus of their nodes.
    public class CalibrationTests
    {
        /// <summary>
        /// Every assertion about targets, paths and stored data reads this task, the first of the
        /// first controller.
        /// </summary>
        static RsTask Task(AddInSession s) => s.Station.Irc5Controllers[0].Tasks[0];
        /// <summary>
        /// The file the screenshot writes; its name is the "Pic1.png" typed into textBox_picName.
        /// </summary>
        static string Picture(AddInSession s) => Path.Combine(s.SystemDir, "HOME", "Pic1.png");
        /// <summary>
        /// Find searches nested controls too, and Single throws when the name is missing or appears
        /// twice, so a renamed control fails the test here; the cast through object lets T be any
        /// control type.
        /// </summary>
        static T Find<T>(Control c, string name) => (T)(object)c.Controls.Find(name, true).Single();

        // A click on a button of a tool panel, pressed on screen: only an enabled one can be.
        static void Click(Button button) => PathView.PathViewTests.Press(button);

        /// <summary>
        /// The using block disposes the session even when an assertion in the test throws.
        /// </summary>
        static void Run(Action<AddInSession> test)
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                test(s);
            }
        }

        // Answers the screenshot preview with OK, which saves the picture into the controller's HOME.
        static void AnswerScreenShot() =>
            AddInSession.AnswerNextDialog(DialogResult.OK, f => Click(Find<Button>(f, "m_OK")));

        // As the user creates one: picture name, work object (the first is selected), Preview, the
        // given changes after the preview, if any, then Create.
        static TreeNode CreateCalibration(AddInSession s, Action<CreateCalibEditor> afterPreview = null)
        {
            PpBrowser b = s.Browser;
            // BrowserMenu.Menu matches the exact item text, so the "..." that the menu appends to
            // the resource text must be passed as the suffix.
            b.Menu(b.Node(Type.CalibrationList), "TXT_CALIB_TITLE", "...");
            CreateCalibEditor editor = Assert.IsType<CreateCalibEditor>(ToolControlServices.ActiveToolControl);
            Find<TextBox>(editor, "textBox_picName").Text = "Pic1.png";
            // The path is named after this work object, so Calib_1__wobjTable below depends on it.
            Assert.Equal("wobjTable", editor.comboBox_wobj.SelectedItem.ToString());
            // The answer is queued before the click because the preview dialog is modal and has to
            // be answered once it opens.
            AnswerScreenShot();
            Click(editor.button_capture);
            afterPreview?.Invoke(editor);
            Click(editor._btnCreate);
            // A null active tool control shows that Create closed the panel instead of stopping on
            // a warning.
            Assert.Null(ToolControlServices.ActiveToolControl);
            // Node searches depth first and returns the first match, which is the new calibration
            // because there is only one.
            return b.Node(Type.Calibration);
        }

        [Fact]
        public void CreateCalibrationAddsPointsPathAndPictureAndTheBrowserLoadsIt()
        {
            Run(s =>
            {
                TreeNode calib = CreateCalibration(s);
                string[] points = { "Calib_1__CAD_P1", "Calib_1__CAD_P2", "Calib_1__CAD_P3" };
                Assert.Equal("Calib_1", calib.Text);
                // The calibration node lists the three CAD points, then its path, named after the
                // calibration and the work object.
                Assert.Equal(points.Concat(new[] { "Calib_1__wobjTable" }), calib.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // Where keeps the task's order, so this also checks that there are exactly three
                // such targets, in the order P1, P2, P3.
                Assert.Equal(points, Task(s).Targets.Cast<RsTarget>().Select(t => t.Name).Where(points.Contains));
                Assert.NotNull(Task(s).PathProcedures["Calib_1__wobjTable"]);
                // The picture is the one saved by the screenshot answered in CreateCalibration.
                Assert.True(File.Exists(Picture(s)));

                // A browser built again (the add-in activated anew) loads the calibration from the
                // task, with the work object of its path.
                using (PpBrowser again = new PpBrowser())
                    Assert.Equal(points.Concat(new[] { "wobjTable" }), again.Node(Type.Calibration, "Calib_1").Nodes.Cast<TreeNode>().Select(n => n.Text));
            });
        }

        // A name and a point changed after the preview are those of the created calibration.
        [Fact]
        public void NameAndPointChangedAfterThePreviewAreCreated()
        {
            Run(s =>
            {
                TreeNode calib = CreateCalibration(s, editor =>
                {
                    Find<TextBox>(editor, "_tbName").Text = "CalibB";
                    Find<PositionControl>(editor, "_pt0").Value = new Vector3(1.2, -0.1, 0.205);
                });

                Assert.Equal("CalibB", calib.Text);
                Vector3 p1 = Task(s).Targets["CalibB__CAD_P1"].Transform.GlobalMatrix.Translation;
                // Rounding to six places absorbs floating-point error from the global matrix, so
                // the 1.2, -0.1, 0.205 typed into _pt0 come back unchanged.
                Assert.Equal(new[] { 1.2, -0.1, 0.205 }, new[] { Math.Round(p1.x, 6), Math.Round(p1.y, 6), Math.Round(p1.z, 6) });
            });
        }

        // The editor's title and the warning for a name that is no RAPID name show their texts,
        // not their resource keys.
        [Fact]
        public void CreateWithAnInvalidNameWarnsInPlainText()
        {
            Run(s =>
            {
                PpBrowser b = s.Browser;
                b.Menu(b.Node(Type.CalibrationList), "TXT_CALIB_TITLE", "...");
                CreateCalibEditor editor = Assert.IsType<CreateCalibEditor>(ToolControlServices.ActiveToolControl);
                Assert.Equal("Create calibration", editor.Title);
                Find<TextBox>(editor, "textBox_picName").Text = "Pic1.png";
                Find<TextBox>(editor, "_tbName").Text = "1 Calib";
                AnswerScreenShot();
                Click(editor.button_capture);
                string[] warning = null;
                // The title and the private msgbox_text field are read from the warning dialog
                // before it is answered with OK.
                AddInSession.AnswerNextDialog(DialogResult.OK, f => warning = new[] { f.Text, (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f) });
                Click(editor._btnCreate);
                Assert.Equal(new[] { "ProcessPac", "The name is not a valid RAPID name or is already in use" }, warning);
                // After the warning, no calibration node exists.
                Assert.Empty(b.Node(Type.CalibrationList).Nodes);
            });
        }

        // Synchronize to VC from the robot node declares, in the controller's calibration module,
        // a robtarget for each measured point of the calibration (the names in its __Pts).
        [Fact]
        public void SyncToVcDeclaresARobTargetForEachMeasuredPoint()
        {
            Run(s =>
            {
                CreateCalibration(s);
                // Confirms the dialog that Synchronize to VC opens, using its m_OK button.
                AddInSession.AnswerNextDialog(DialogResult.OK, f => Click(Find<Button>(f, "m_OK")));
                s.Browser.Menu(s.Browser.Node(Type.Robot), "Menu_Synchronize_To_VC", "...");
                string mod = File.ReadAllText(Path.Combine(s.SystemDir, "RAPID", "T_ROB1", "CalibData.mod"));
                // Takes the list inside the three-element Calib_1__Pts array, splits it on commas
                // and strips the quotes, so "Calib_1__P1","Calib_1__P2","Calib_1__P3" yields the
                // three bare names.
                string[] points = Regex.Match(mod, @"Calib_1__Pts\{3\}:=\[(.*?)\]").Groups[1].Value.Split(',').Select(n => n.Trim('"')).ToArray();
                Assert.Equal(new[] { "Calib_1__P1", "Calib_1__P2", "Calib_1__P3" }, points);
                // The names contain only word characters and underscores, so they need no regex
                // escaping.
                Assert.All(points, n => Assert.Matches(@"robtarget " + n + ":=", mod));
            });
        }

        [Fact]
        public void PointPropertiesMoveThePointRenameAndScreenshotAreStored()
        {
            Run(s =>
            {
                PpBrowser b = s.Browser;
                TreeNode calib = CreateCalibration(s);

                // Nodes[0] is the first CAD point, Calib_1__CAD_P1.
                b.Menu(calib.Nodes[0], "BROWSER_POPUPMENU_PROPERTIES");
                Control editor = Assert.IsType<CalibrationPointEditor>(ToolControlServices.ActiveToolControl);
                Find<PositionControl>(editor, "_pickPosition").Value = new Vector3(0.1, 0.2, 0.3);
                Click(Find<Button>(editor, "_btnApply"));
                Transform frame = Task(s).Targets["Calib_1__CAD_P1"].RobTarget.Frame;
                // Unlike the other position checks, the frame is compared without rounding.
                Assert.Equal(new[] { 0.1, 0.2, 0.3 }, new[] { frame.X, frame.Y, frame.Z });
                ToolControlServices.CloseActiveToolControl();

                b.Menu(calib, "BROWSER_POPUPMENU_RENAME");
                // Rename only turns on label editing. Finishing the edit is simulated by invoking
                // the private AfterLabelEdit handler with the new label.
                Assert.True(b.m_ActiveProcTree.LabelEdit);
                typeof(PpBrowser).GetMethod("ActiveProcTree_AfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(b, new object[] { b.m_ActiveProcTree, new NodeLabelEditEventArgs(calib, "CalibA") });
                Assert.Equal("CalibA", calib.Text);

                // The screenshot saves the picture under the calibration's picture name, and the
                // calibrations (with the new name) in the task.
                File.Delete(Picture(s));
                AnswerScreenShot();
                b.Menu(calib, "BROWSER_POPUPMENU_SREENSHOT");
                // The picture was deleted just before this, so its presence shows that this
                // screenshot wrote it.
                Assert.True(File.Exists(Picture(s)));
                // Single requires exactly one stored calibration, read anew from the task, so the
                // rename did not add a second one.
                PpCalibData data = new LgTask(Task(s)).MachiningDataStructure.CalibDatas.Cast<PpCalibData>().Single();
                Assert.Equal(new[] { "CalibA", "Pic1.png" }, new[] { data.CalibDataName, data.pictureName });
            });
        }

        [Fact]
        public void DeleteCalibrationWorkObjectRemovesItForGood()
        {
            Run(s =>
            {
                CreateCalibration(s);
                // A rebuilt browser loads the calibration from the task, and there its work object
                // appears as a CalibWobj node.
                using (PpBrowser again = new PpBrowser())
                {
                    // Yes answers the delete confirmation.
                    AddInSession.AnswerNextDialog(DialogResult.Yes);
                    again.Menu(again.Node(Type.CalibWobj), "BROWSER_POPUPMENU_DELETE");
                    Assert.Null(again.Node(Type.CalibWobj));
                }
                // A browser built after the delete shows that the removal persisted: only the
                // three point nodes remain.
                using (PpBrowser again = new PpBrowser())
                    Assert.Equal(3, again.Node(Type.Calibration).Nodes.Count);
                // The stored calibration is kept, but its list of work object names is now empty.
                Assert.Empty(new LgTask(Task(s)).MachiningDataStructure.CalibDatas.Cast<PpCalibData>().Single().WObjNames);
            });
        }

        [Fact]
        public void DeleteCalibrationRemovesItsTargetsPathAndStoredData()
        {
            Run(s =>
            {
                TreeNode calib = CreateCalibration(s);
                // Yes answers the delete confirmation before the Delete item is clicked.
                AddInSession.AnswerNextDialog(DialogResult.Yes);
                s.Browser.Menu(calib, "BROWSER_POPUPMENU_DELETE");
                Assert.Empty(s.Browser.Node(Type.CalibrationList).Nodes);
                // The prefix covers every target named after the calibration, including all three
                // CAD points.
                Assert.DoesNotContain(Task(s).Targets.Cast<RsTarget>(), t => t.Name.StartsWith("Calib_1"));
                Assert.Null(Task(s).PathProcedures["Calib_1__wobjTable"]);
                // Deleting the calibration leaves no stored calibration data in the task.
                Assert.Empty(new LgTask(Task(s)).MachiningDataStructure.CalibDatas);
            });
        }
    }
}
