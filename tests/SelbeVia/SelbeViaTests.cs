/*
 * Drives the SelbeVia view end to end on a private copy of the sample system. Each test builds
 * that copy through Fresh and then opens the view, or runs the host's entry point. It presses
 * buttons and menu items by field name and checks the RAPID data, configuration files or message
 * boxes the view leaves behind. Private controls are reached by reflection through Field, and
 * RAPID values go through a new Controller on every call. Application.DoEvents or Wait pumps the
 * message loop so the view's handlers have run before each assert. xUnit builds a new instance for
 * each test, so _dir, _window and _view serve one test only, and Dispose tears them down.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.RapidDomain;
using PendantHost;
using Xunit;
using TpsListView = ABB.Robotics.Tps.Windows.Forms.ListView;
using TpsLabel = ABB.Robotics.Tps.Windows.Forms.TpsLabel;
using View = TpsView_SelbeVia.TpsView_SelbeVia;

namespace Tests.SelbeVia
{
    /// <summary>P5: the SelbeVia view (008/009) opened through wrapper 001 on a fresh sample system.</summary>
    public class SelbeViaTests : IDisposable
    {
        /// <summary>
        /// A fresh directory name per instance, so Fresh can copy files with File.Copy and never
        /// meet a file from another test.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "selbevia_rc_" + Guid.NewGuid().ToString("N"));
        private readonly PendantWindow _window = new PendantWindow();
        /// <summary>
        /// Set by Open or by the host test's idle step; the tests read the view's private fields
        /// through it.
        /// </summary>
        private View _view;

        /// <summary>Copies the sample system (with the given operating mode) and drops the views' cached handles.</summary>
        private void Fresh(string mode = "ManualReduced")
        {
            // The sample lies next to the assembly that holds Controller; CodeBase is a URI, so it
            // is turned into a local path first.
            string sample = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Controller).Assembly.CodeBase).LocalPath), "SampleSystem");
            foreach (string file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories))
            {
                // Keeps each file's path relative to the sample root, so the folder layout is
                // rebuilt under _dir.
                string copy = _dir + file.Substring(sample.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                // Copies without overwrite, so calling Fresh twice on one instance throws on the
                // first file.
                File.Copy(file, copy);
            }
            // Appends the mode as a last line of controller.cfg, so Auto or ManualReduced is in
            // force when the system is first read.
            File.AppendAllText(Path.Combine(_dir, "controller.cfg"), "\nOperatingMode = " + mode + "\n");
            // MONO_IOMAP=all lets Mono resolve paths whatever their case or separator, which the
            // copied system files may need.
            Environment.SetEnvironmentVariable("MONO_IOMAP", "all");
            Environment.SetEnvironmentVariable("RC_SYSTEM_DIR", _dir);
            // Destroy is static on an internal type, hence the reflection; it drops the view's
            // cached SDK handles so the next open binds to the new RC_SYSTEM_DIR rather than a
            // previous test's directory.
            typeof(View).Assembly.GetType("TpsView_SelbeVia.SDKWrapper").GetMethod("Destroy").Invoke(null, null);
            // The calibration view's file-system handle is dropped for the same reason, since both
            // views can share one test process.
            TpsView_Calibration.FileSysHandle.Dispose();
        }

        /// <summary>A fresh system (see Fresh) with the view opened on it.</summary>
        private View Open(string mode = "ManualReduced")
        {
            Fresh(mode);
            object cookie;
            // The cookie returned by LaunchView is the wrapper control; its first child is the
            // view itself.
            Assert.True(_window.LaunchView("TpsView_SelbeVia.gtpu.dll", "ABB.Robotics.SDK.Views.TpsView_SelbeVia", null, false, out cookie));
            // Shown before the view is used, so its load code runs and its buttons count as on
            // screen for Click.
            _window.Show();
            _view = (View)((Control)cookie).Controls[0];
            return _view;
        }

        public void Dispose()
        {
            // Closes any message box a test left open, so it cannot spill into the next test.
            Boxes();
            _window.Dispose();
            // Cleared so a later Controller in the same process does not pick up this test's
            // deleted directory.
            Environment.SetEnvironmentVariable("RC_SYSTEM_DIR", null);
            // Deletes the whole copy recursively, including files the view wrote.
            Directory.Delete(_dir, true);
        }

        private static T Field<T>(object o, string name)
        {
            // Looks only at instance fields of the object's runtime type; an unknown name makes
            // GetField return null, and the call then throws a NullReferenceException instead of a
            // clear message.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>Presses the view's button or command bar item of that field (an enabled one, on screen).</summary>
        private static void Click(object o, string button)
        {
            // Press refuses a control that is disabled or off screen, so a Click on a refused
            // action fails inside the test itself.
            PathView.PathViewTests.Press((Control)o, button);
            Application.DoEvents();
        }

        private static RapidData Data(string module, string name)
        {
            // A new Controller for each read, so the value comes from the system and not from a
            // copy the view holds.
            return new Controller().Rapid.GetTask("T_ROB1").GetRapidData(module, name);
        }

        private static void Set(string module, string name, string literal)
        {
            RapidData data = Data(module, name);
            // Value hands back a value object; it is filled from the RAPID literal and then
            // assigned back, and only that assignment writes it to the controller.
            IRapidData value = data.Value;
            value.FillFromString(literal);
            data.Value = value;
        }

        private string Config(string attribute)
        {
            // Takes the first line that contains "/attribute =" and returns the trimmed text after
            // its first '='; First throws if no line matches, and a second '=' would cut the value
            // short.
            return File.ReadAllLines(Path.Combine(_dir, "config.cfg")).First(l => l.Contains("/" + attribute + " =")).Split('=')[1].Trim();
        }

        /// <summary>Texts of the message boxes shown so far; the boxes are closed.</summary>
        private static string Boxes()
        {
            string texts = string.Empty;
            // The list is copied first because closing a form changes Application.OpenForms while
            // it is being read.
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => !(f is PendantWindow) && f.Visible).ToList())
            {
                // Each box gives its controls' texts joined by spaces and then "|", so two boxes
                // read as "a b|c d|" and no box gives an empty string.
                texts += string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text)) + "|";
                box.Close();
            }
            return texts;
        }

        /// <summary>The controller stand-in's system, to start or stop RAPID or turn the key switch.</summary>
        private static object Rc()
        {
            // Current is a static property on an internal type, so it is read through reflection
            // with a null target.
            return typeof(Controller).Assembly.GetType("ABB.Robotics.Controllers.ControllerSystem").GetProperty("Current").GetValue(null);
        }

        private static void Status(ExecutionStatus status)
        {
            // The first argument is passed as null; DoEvents afterwards lets the view handle the
            // status change before the caller asserts.
            Rc().GetType().GetMethod("SetExecutionStatus").Invoke(Rc(), new object[] { null, status });
            Application.DoEvents();
        }

        private static void Wait(Func<bool> done)
        {
            // Polls at most 200 times at 25 ms, about five seconds, pumping messages so work the
            // view finishes later can complete.
            for (int i = 0; i < 200 && !done(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(25);
            }
            // Checks once more after the loop, so a timeout shows up as a failed assert rather
            // than a silent return.
            Assert.True(done());
        }

        /// <summary>Opens Shape tuning and waits until the setting module has been parsed.</summary>
        private TpsView_SelbeVia.View_ShapeTunning Tuning(string mode = "ManualReduced")
        {
            Click(Open(mode), "btn_FricTune");
            var tuning = Field<TpsView_SelbeVia.View_ShapeTunning>(_view, "view_FricTune");
            // The sample module holds three shape instructions, so a count of three means parsing
            // has finished.
            Wait(() => Field<TpsListView>(tuning, "lv_Instrutions").Items.Count == 3);
            return tuning;
        }

        [Fact]
        public void P5_IndicatorFollowsCwState()
        {
            var indicator = Field<TpsView_SelbeVia.CtrlBlockingIndicator>(Open(), "ctrl_BlockIndicator");
            // On a fresh system everything is blocked except ILC.
            Assert.True(indicator.BlockLaser && indicator.BlockProcess && indicator.BlockFric && !indicator.ActiveILC);
            // 35 is 32 + 3, the values the ILC and laser/gas toggles give in
            // ProcessBlockTogglesFollowTheBitRules; the indicator follows the write with no extra
            // message pumping.
            Set("CwInterfaceData", "CW_State", "35");
            Assert.False(indicator.BlockLaser || indicator.BlockProcess);
            Assert.True(indicator.BlockFric && indicator.ActiveILC && !indicator.ContILC);
            Set("CwInterfaceData", "CW_State", "80");
            Assert.True(indicator.BlockLaser && !indicator.BlockFric && !indicator.ActiveILC && indicator.ContILC);
        }

        [Theory]
        [InlineData("TpsViewLaserStdEqu.dll", "LaserStdEqu.MainScreen")]
        [InlineData("TpsViewLaserEqu.dll", "LaserEqu.MainScreen")]
        public void P5_SetupOpensTheConfiguredEquipmentScreen(string dll, string screen)
        {
            Open();
            // The equipment DLL is written after the view has opened, so btn_Setup must read the
            // setting when pressed rather than at load time.
            new Controller().Configuration.Write(dll, "PROC", "CUTTING_UI", "Cutting_UI_1", "EQUIPMENT_DLL");
            Click(_view, "btn_Setup");
            Control launched = Field<Control>(_view, "_cookieD");
            Assert.Equal(screen, launched.Controls[0].GetType().FullName);
            // No message box must have come up while the screen was launched.
            Assert.Equal(string.Empty, Boxes());
        }

        [Fact]
        public void P5_ShapeTuningListsTheModuleInProgramOrderWithDetails()
        {
            var tuning = Tuning();
            TpsListView list = Field<TpsListView>(tuning, "lv_Instrutions");
            // The items appear in the order they stand in the program.
            Assert.Equal(new[] { "CircleL", "RectL", "HexL" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            // The second item, RectL, is selected; its size, first parameter and friction data
            // name fill the labels.
            list.SelectedIndex = 1;
            Application.DoEvents();
            Assert.Equal("Rectangle, X: 40, Y: 20", Field<TpsLabel>(tuning, "tpsLabel_Size").Text);
            Assert.Equal("Power:2000", Field<TpsLabel>(tuning, "tpsLabel_cdInfo1").Text);
            Assert.Equal("GlobalFricData_2", Field<TpsLabel>(tuning, "tpsLabel_fdN").Text);
            Click(tuning, "button_pgmedit");
            Control editor = Field<Control>(tuning, "_cookie");
            Assert.Equal("CutProgram", editor.Text);
            // The editor opens on the module with the selected instruction's line highlighted,
            // indentation included.
            Assert.StartsWith("    LsCutRectL 2,", editor.Controls.OfType<TextBox>().Single().SelectedText);
        }

        [Fact]
        public void P5_TuneSettingsChangeTheModuleResetPathMemoryAndClearLogs()
        {
            var tuning = Tuning();
            Click(tuning, "menuItem_setting");
            var settings = Field<TpsView_SelbeVia.View_TuneSetting>(tuning, "form_Configuration");
            Click(settings, "menuItem_Reset");
            // Reset writes TRUE to the reset flag, which the path-memory routine reads.
            Assert.Equal("TRUE", Data("CwInterfaceData", "bCwLocalResetShapePth").Value.ToString());
            Click(settings, "menuItem_Log");
            // Log deletes the HMI log file from HOME.
            Assert.False(File.Exists(Path.Combine(_dir, "HOME", "CuttingHMI.log")));
            Field<ComboBox>(settings, "cb_Module").Text = "MainModule";
            Click(settings, "menuItem_OK");
            Assert.Equal("MainModule", Config("EDITTING_MODULE"));
            // After the module changes the list reloads, and the wait allows for that reload
            // finishing later.
            Wait(() => Field<TpsListView>(tuning, "lv_Instrutions").Items.Count == 0);
        }

        [Fact]
        public void TuneSettingsStoreTaskScopeWithoutAModule()
        {
            var tuning = Tuning();
            Click(tuning, "menuItem_setting");
            var settings = Field<TpsView_SelbeVia.View_TuneSetting>(tuning, "form_Configuration");
            // The task option stores an empty module name, as the assert below checks.
            Field<RadioButton>(settings, "rd_Task").PerformClick();
            Click(settings, "menuItem_OK");
            Assert.Equal(string.Empty, Config("EDITTING_MODULE"));
        }

        [Fact]
        public void P5_AdvancedShowsAndWritesFrictionStatusAndLimits()
        {
            var tuning = Tuning();
            Click(tuning, "menuItem_Advanced");
            var advanced = Field<TpsView_SelbeVia.TpsForm_Advanced>(tuning, "form_advancedSetting");
            TpsListView status = Field<TpsListView>(advanced, "listView_fricdataStatus");
            // The check boxes mirror the five-element GlobalFricDataStatus array of the sample.
            Assert.Equal(new[] { true, false, true, false, false }, status.Items.Cast<ListViewItem>().Select(i => i.Checked));
            // The second row's value column shows that friction data record as a RAPID literal.
            Assert.Equal("[110,100,100,100,100,100]", Field<TpsListView>(advanced, "listView_FricDataList").Items[1].SubItems[1].Text);
            status.Items[1].Checked = true;
            Field<ABB.Robotics.Tps.Windows.Forms.NumEditor>(advanced, "textBox_maxNum").Value = 250;
            Click(advanced, "menuItem_OK");
            // Checking row 1 and pressing OK writes the whole array back with only that element
            // changed.
            Assert.Equal("[TRUE,TRUE,TRUE,FALSE,FALSE]", Data("CW_Base2", "GlobalFricDataStatus").Value.ToString());
            Assert.Equal("250", Data("LsDefaultData", "nTuneFricLevelMax").Value.ToString());
        }

        [Fact]
        public void AdvancedOkKeepsLimitsItCouldNotRead()
        {
            var tuning = Tuning();
            // A fractional maximum is set before the form opens.
            Set("LsDefaultData", "nTuneFricLevelMax", "200.5");
            Click(tuning, "menuItem_Advanced");
            Click(Field<TpsView_SelbeVia.TpsForm_Advanced>(tuning, "form_advancedSetting"), "menuItem_OK");
            // With that fractional maximum in place, OK leaves both limits as they were: 200.5 and
            // the sample's minimum of 50.
            Assert.Equal("200.5", Data("LsDefaultData", "nTuneFricLevelMax").Value.ToString());
            Assert.Equal("50", Data("LsDefaultData", "nTuneFricLevelMin").Value.ToString());
        }

        [Fact]
        public void P5_FrameWritesTheReferenceVectorFromP1ToTheRobotPosition()
        {
            var tuning = Tuning();
            Click(tuning, "button_frame");
            var frame = Field<Control>(tuning, "form_Frame");
            // Index 1 is P2, which takes the robot's position when modified.
            Field<TpsListView>(frame, "listView_Points").SelectedIndex = 1;
            Click(frame, "menuItem_ModifyPos");
            Click(frame, "menuItem_OK");
            // P1 is pCircle1 [500,100,300]; the robot stands at [600,0,800].
            Assert.Equal("[0.1925,-0.1925,0.9623]", Data("CutProgram", "pRefX1").Value.ToString());
            Assert.Equal(string.Empty, Boxes());
        }

        [Fact]
        public void FrameOkWaitsForPoint2()
        {
            var tuning = Tuning();
            Click(tuning, "button_frame");
            var frame = Field<Control>(tuning, "form_Frame");
            TpsListView points = Field<TpsListView>(frame, "listView_Points");
            points.SelectedIndex = 0;
            Click(frame, "menuItem_ModifyPos");
            // Only P1 is captured: there is no vector to write yet.
            Assert.False(Field<Control>(frame, "menuItem_OK").Enabled);
            // P2 is captured and P1 captured again, so both points are set before OK is checked.
            points.SelectedIndex = 1;
            Click(frame, "menuItem_ModifyPos");
            points.SelectedIndex = 0;
            Click(frame, "menuItem_ModifyPos");
            Assert.True(Field<Control>(frame, "menuItem_OK").Enabled);
        }

        [Fact]
        public void P5_ProcessBlockApplyWritesCwState()
        {
            Click(Open(), "btn_BlockState");
            var block = Field<TpsView_SelbeVia.TpsForm_ProcessBlock>(_view, "view_StateBolck");
            // Switching laser/gas on also sets the process bit, giving 3 as
            // ProcessBlockTogglesFollowTheBitRules shows; Apply writes it while the form stays
            // open.
            Click(block, "button_deviceState");
            Click(block, "menuItem_Apply");
            Assert.Equal("3", Data("CwInterfaceData", "CW_State").Value.ToString());
            Click(block, "button_FricState");
            Click(block, "menuItem_OK");
            // Adding the friction toggle's 16 to 3 gives 19; OK writes the mode as well.
            Assert.Equal("19", Data("CwInterfaceData", "CW_State").Value.ToString());
        }

        [Fact]
        public void P5_TableListActivatesAndTheEditorSavesAndSavesAs()
        {
            Click(Open(), "btn_table");
            var tables = Field<TpsView_SelbeVia.TpsForm_TablesList>(_view, "view_Table");
            TpsListView list = Field<TpsListView>(tables, "listView1");
            // The "(*)" prefix marks the table that config.cfg names as active.
            Assert.Equal(new[] { "Alu1mm", "(*)Steel2mm" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            list.SelectedIndex = 0;
            Click(tables, "menuItem_active");
            Assert.Equal("Alu1mm", Config("sActiveLsCuttingTable"));
            // Activating Alu1mm moves the marker, so Steel2mm loses its prefix.
            Assert.Equal("Steel2mm", list.Items[1].Text);

            Click(tables, "menuItem_edit");
            var editor = Field<TpsView_SelbeVia.TpsForm_TableEditor>(tables, "tableEditor");
            // The first tab holds the table head as a list whose second column is the value.
            var head = (TpsListView)Field<ABB.Robotics.Tps.Windows.Forms.TabControl>(editor, "tabControl1").TabPages[0].Controls[0];
            head.Items[0].SubItems[1].Text = "2500";
            Click(editor, "menuItem_save");
            string folder = Path.Combine(_dir, "HOME", "LsCutTables");
            // Save writes the edited value back as a RAPID assignment in the table's module under
            // HOME/LsCutTables.
            Assert.Contains("CuttingParamTableHead.CutPower := 2500;", File.ReadAllText(Path.Combine(folder, "Alu1mm.mod")));

            Click(editor, "menuItem_saveas");
            // The save dialog is added beside the editor in its parent, not as a separate form.
            var dialog = editor.Parent.Controls.OfType<ABB.Robotics.Tps.Windows.Forms.GTPUSaveFileDialog>().Single();
            Field<TextBox>(dialog, "_name").Text = "Alu1mmFast";
            // OK is pressed straight from the dialog's main menu, since the dialog has no field
            // that Click could name.
            PathView.PathViewTests.Press(dialog.MainMenu.MenuItems.OfType<ABB.Robotics.Tps.Windows.Forms.MenuItem>().Single(m => m.Text == "OK"));
            Assert.Contains("MODULE Alu1mmFast", File.ReadAllText(Path.Combine(folder, "Alu1mmFast.mod")));
            Click(editor, "menuItem_close");
            // Closing the editor reloads the list: the new table is added at the end and Alu1mm
            // keeps the active marker.
            Assert.Equal(new[] { "(*)Alu1mm", "Steel2mm", "Alu1mmFast" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        [Fact]
        public void TableEditorSavesDecimalsUnchangedUnderACommaDecimalLocale()
        {
            System.Globalization.CultureInfo before = System.Threading.Thread.CurrentThread.CurrentCulture;
            // A comma-decimal culture is set before the view opens, so any number formatted with
            // the current culture would come out with commas.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Click(Open(), "btn_table");
                var tables = Field<TpsView_SelbeVia.TpsForm_TablesList>(_view, "view_Table");
                Field<TpsListView>(tables, "listView1").SelectedIndex = 0;
                Click(tables, "menuItem_edit");
                Click(Field<TpsView_SelbeVia.TpsForm_TableEditor>(tables, "tableEditor"), "menuItem_save");
                string saved = File.ReadAllText(Path.Combine(_dir, "HOME", "LsCutTables", "Alu1mm.mod"));
                // Decimals must be written with a point however the thread's culture formats
                // numbers.
                Assert.Contains("CuttingParamTableHead.FocalPoint := -0.5;", saved);
                Assert.Contains("CuttingParamGroups{1}.Delay := 0.2;", saved);
            }
            finally
            {
                // The culture is restored in finally so a failing assert cannot leak it into later
                // tests.
                System.Threading.Thread.CurrentThread.CurrentCulture = before;
            }
        }

        // P5 from the host's start: the view opened with a RAPID message-box context shows the box
        // and writes the pressed answer into nUIAnswer. Setup's equipment view deactivates SelbeVia
        // (it drops its motion-task subscription) until it is closed; closing the window deactivates
        // and uninstalls the views.
        [Fact]
        public void P5_HostStartedWithAMessageBoxContextAnswersIntoNUIAnswer()
        {
            Fresh();
            // A value the view would never write, so the assert inside the idle step shows the box
            // reset it to 0.
            Set("UnicodeMsgBox", "nUIAnswer", "9");
            new Controller().Configuration.Write("TpsViewLaserEqu.dll", "PROC", "CUTTING_UI", "Cutting_UI_1", "EQUIPMENT_DLL");
            object task = null;
            // Counts the handlers on the motion task's ProgramChanged event, with 0 when nothing
            // is subscribed; task is set only inside the idle step.
            Func<int> subscribed = () => Field<Delegate>(task, "ProgramChanged")?.GetInvocationList().Length ?? 0;
            EventHandler steps = null;
            steps = delegate
            {
                // The handler removes itself before doing anything, so these steps run once, on
                // the first idle of the host's message loop.
                Application.Idle -= steps;
                task = typeof(View).Assembly.GetType("TpsView_SelbeVia.SDKWrapper").GetProperty("MotionTask").GetValue(null);
                // The host creates its own PendantWindow, the last one opened, unlike _window.
                PendantWindow window = Application.OpenForms.OfType<PendantWindow>().Last();
                _view = (View)window.Controls.OfType<ABB.Robotics.Tps.SDK.Base.SDKViewWrapper>().Single().Controls[0];
                var box = Field<TpsView_SelbeVia.UiMsgBox>(_view, "view_UiMsgBox");
                Assert.True(box.Visible);
                Assert.Equal("0", Data("UnicodeMsgBox", "nUIAnswer").Value.ToString());
                Assert.Equal("Process start", Field<TpsLabel>(box, "tpsLabel_Head").Text);
                Assert.Equal("The laser cutting process is about to start.", Field<TpsLabel>(box, "tpsLabel1").Text);
                Assert.Equal("Continue", Field<Control>(box, "menuItem2").Text);
                Click(box, "menuItem2");
                Assert.Equal("2", Data("UnicodeMsgBox", "nUIAnswer").Value.ToString());
                Assert.Equal(2, subscribed());
                Click(_view, "btn_Setup");
                Assert.Equal(1, subscribed());
                window.CloseView(Field<object>(_view, "_cookieD"));
                Assert.Equal(2, subscribed());
                // Closing the host window ends its message loop, so the entry point returns below.
                window.Close();
            };
            Application.Idle += steps;
            // The third argument is the message-box context: a 0, a text key, three button labels
            // and two empty parts.
            string[] args = { "TpsView_SelbeVia.gtpu.dll", "ABB.Robotics.SDK.Views.TpsView_SelbeVia", "[0,LC_ACT1,OK,Continue,Stop,,]" };
            // The host's Main runs the whole sequence through the idle step and must return 0.
            Assert.Equal(0, typeof(PendantWindow).Assembly.EntryPoint.Invoke(null, new object[] { args }));
            // Once the window has closed, nothing is subscribed to the motion task any more.
            Assert.Equal(0, subscribed());
        }

        // Rules the jobs rest on.

        [Theory]
        [InlineData("Auto", "btn_Setup", "Not allowed in auto mode")]
        [InlineData("Auto", "btn_BlockState", "Not allowed in auto mode")]
        [InlineData("ManualReduced", "btn_Setup", "Not allowed while the program is running")]
        [InlineData("ManualReduced", "btn_FricTune", "Not allowed while the program is running")]
        public void IllegalActionsAreRefusedWithTheirMessage(string mode, string button, string message)
        {
            Open(mode);
            // In Auto the key switch alone blocks the action, while in manual mode a running
            // program is needed to block it.
            if (mode != "Auto")
                Status(ExecutionStatus.Running);
            // Read before the action so the final assert shows the refused action wrote no
            // CW_State.
            string before = Data("CwInterfaceData", "CW_State").Value.ToString();
            Click(_view, button);
            // In Auto the block form does open; the refusal comes when a toggle is pressed.
            if (button == "btn_BlockState")
            {
                var block = Field<TpsView_SelbeVia.TpsForm_ProcessBlock>(_view, "view_StateBolck");
                Click(block, "button_deviceState");
                // The refused toggle leaves nothing to confirm.
                Assert.False(Field<Control>(block, "menuItem_OK").Enabled);
            }
            Assert.Contains(message, Boxes());
            // Neither the equipment screen nor Shape tuning may have been created for any refused
            // action.
            Assert.Null(Field<object>(_view, "_cookieD"));
            Assert.Null(Field<object>(_view, "view_FricTune"));
            Assert.Equal(before, Data("CwInterfaceData", "CW_State").Value.ToString());
        }

        [Fact]
        public void FrameRefusesAutoAndWritesNothing()
        {
            var tuning = Tuning();
            Click(tuning, "button_frame");
            var frame = Field<Control>(tuning, "form_Frame");
            Field<TpsListView>(frame, "listView_Points").SelectedIndex = 1;
            Click(frame, "menuItem_ModifyPos");
            // The key switch is turned to Auto while the frame form is open.
            Rc().GetType().GetField("OperatingMode").SetValue(Rc(), ControllerOperatingMode.Auto);
            Click(frame, "menuItem_ModifyPos");
            Click(frame, "menuItem_OK");
            Assert.Contains("Not allowed in auto mode", Boxes());
            // pRefX1 keeps the sample's value, so the refused OK wrote nothing.
            Assert.Equal("[510,100,300]", Data("CutProgram", "pRefX1").Value.ToString());
        }

        [Fact]
        public void ProcessBlockTogglesFollowTheBitRules()
        {
            Click(Open(), "btn_BlockState");
            var block = Field<TpsView_SelbeVia.TpsForm_ProcessBlock>(_view, "view_StateBolck");
            // Presses a toggle and returns the form's pending mode, which is not yet written to
            // CW_State.
            Func<string, int> press = b => { Click(block, b); return Field<int>(block, "_CW_Mode"); };
            // ILC cycles off -> init -> continue -> off.
            Assert.Equal(new[] { 32, 64, 0 }, new[] { press("button_ILC"), press("button_ILC"), press("button_ILC") });
            // Laser/gas on brings the process with it; while linked, process off takes laser/gas along.
            Assert.Equal(3, press("button_deviceState"));
            // While linked, turning the process off clears laser/gas as well, so the mode falls
            // from 3 to 0.
            Assert.Equal(0, press("button_ProcessState"));
            Assert.Equal(16, press("button_FricState"));
        }

        [Theory]
        [InlineData("[0,LC_ACT1,OK,Continue]", "7", "wrong number of parts")]
        [InlineData("[0,NO_SUCH_KEY,OK,,,,]", "7", "")]
        public void MessageBoxContextsThatCannotBeShownAnswerSeven(string context, string answer, string message)
        {
            // NewContext is public, so the context is given straight to the open view instead of
            // through the host.
            Open().NewContext(context);
            Assert.False(Field<Control>(_view, "view_UiMsgBox").Visible);
            Assert.Equal(answer, Data("UnicodeMsgBox", "nUIAnswer").Value.ToString());
            // An empty message always passes Contains, so the unknown key case only checks the
            // answer and that the box stays hidden.
            Assert.Contains(message, Boxes());
        }

        [Fact]
        public void MessageBoxAnswersSixWhenTheProgramStopsWaiting()
        {
            Open().NewContext("[0,GC_ACT2,OK,,,,]");
            // Ready means the program is no longer waiting, so the view answers 6 and hides the
            // box.
            Status(ExecutionStatus.Ready);
            Assert.Equal("6", Data("UnicodeMsgBox", "nUIAnswer").Value.ToString());
            Assert.False(Field<Control>(_view, "view_UiMsgBox").Visible);
        }
    }
}
