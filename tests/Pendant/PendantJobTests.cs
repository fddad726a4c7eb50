/*
 * Tests drive pendant view wrappers inside a PendantWindow host. Launch opens a wrapper by file
 * and type and returns the view inside it, and SampleSystem points RC_SYSTEM_DIR at a temporary
 * copy of the sample folder and restores the variable on disposal. Private fields and the latest
 * open message box are reached by reflection. Tests press buttons, answer boxes and set I/O
 * signals through a Controller, then check what the views show. The last test runs the host's own
 * entry point and does its work on the first Application.Idle.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.IOSystemDomain;
using ABB.Robotics.ScreenMaker.Windows.Forms;
using PendantHost;
using Xunit;
using TpsButton = ABB.Robotics.Tps.Windows.Forms.Button;

namespace Tests.Pendant
{
    public class PendantJobTests
    {
        /// <summary>
        /// Default wrapper type: the LaserEqu and LaserStdEqu files use it, while the other two
        /// wrappers name their own type.
        /// </summary>
        private const string Wrapper = "ABB.Robotics.SDK.Views.MainScreen";

        /// <summary>
        /// Asserts that the launch succeeds and shows the window. The returned cookie is the
        /// wrapper control, and its first child is the view the wrapper loaded.
        /// </summary>
        private static Control Launch(PendantWindow window, string wrapperFile, string wrapper = Wrapper)
        {
            object cookie;
            Assert.True(window.LaunchView(wrapperFile, wrapper, null, false, out cookie));
            window.Show();
            return ((Control)cookie).Controls[0];
        }

        /// <summary>Points the controller stand-in at a fresh copy of its sample system.</summary>
        private sealed class SampleSystem : IDisposable
        {
            /// <summary>
            /// Read in the field initializer, before the constructor sets the variable, so Dispose
            /// restores the earlier value; a null value removes the variable again.
            /// </summary>
            private readonly string _old = Environment.GetEnvironmentVariable("RC_SYSTEM_DIR");
            /// <summary>
            /// A GUID in "N" format gives each instance its own folder, so repeated or parallel
            /// runs never share files.
            /// </summary>
            private readonly string _dir = Path.Combine(Path.GetTempPath(), "pendant_rc_" + Guid.NewGuid().ToString("N"));

            public SampleSystem()
            {
                // The sample folder lies next to the Controller assembly; CodeBase is a URI, so it
                // is turned into a local path first.
                string sample = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Controller).Assembly.CodeBase).LocalPath), "SampleSystem");
                foreach (string file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories))
                {
                    // Keeps the file's path relative to the sample folder: with sample ending in
                    // SampleSystem, the file SampleSystem\HOME\a.cfg becomes _dir + \HOME\a.cfg.
                    string copy = _dir + file.Substring(sample.Length);
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.Copy(file, copy);
                }
                // Set only after every file is copied, so a copy that throws leaves the variable
                // as it was.
                Environment.SetEnvironmentVariable("RC_SYSTEM_DIR", _dir);
            }

            public void Dispose()
            {
                Environment.SetEnvironmentVariable("RC_SYSTEM_DIR", _old);
                // Recursive delete, because the copy holds subfolders.
                Directory.Delete(_dir, true);
            }
        }

        private static Form OpenBox()
        {
            // The most recently opened visible form that is not a host window is taken as the open
            // message box; null means no box is open.
            return Application.OpenForms.Cast<Form>().LastOrDefault(f => !(f is PendantWindow) && f.Visible);
        }

        private static T Field<T>(object view, string name)
        {
            // Looks only at non-public instance fields. An unknown name makes GetValue throw, and
            // a field of another type fails the cast.
            return (T)view.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
        }

        // P1: the host opens each wrapper by file and type; the wrapper loads its view from its
        // own folder, forwards Install (the LaserStdEqu screen registers its variables) and shows
        // it; closing removes it; an absent wrapper file is refused.
        [Theory]
        [InlineData("TpsViewLaserEqu.gtpu.dll", Wrapper, "LaserEqu.MainScreen")]
        [InlineData("TpsViewLaserStdEqu.gtpu.dll", Wrapper, "LaserStdEqu.MainScreen")]
        [InlineData("TpsView_Calibration.gtpu.dll", "ABB.Robotics.SDK.Views.TpsForm_calibration", "TpsView_Calibration.TpsForm_calibration")]
        [InlineData("TpsView_SelbeVia.gtpu.dll", "ABB.Robotics.SDK.Views.TpsView_SelbeVia", "TpsView_SelbeVia.TpsView_SelbeVia")]
        public void P1_WrapperLoadsItsViewAndForwardsTheLifecycle(string file, string wrapper, string view)
        {
            // The sample system scope is outermost, so the window is disposed before the folder is
            // deleted and the variable restored.
            using (new SampleSystem())
            using (PendantWindow window = new PendantWindow())
            {
                object none;
                // A wrapper file that does not exist makes LaunchView return false rather than
                // throw.
                Assert.False(window.LaunchView("Absent.gtpu.dll", wrapper, null, false, out none));

                Control shown = Launch(window, file, wrapper);
                Assert.Equal(view, shown.GetType().FullName);
                // The variable count is checked only for the LaserStdEqu view, whose Install
                // registers them.
                if (file == "TpsViewLaserStdEqu.gtpu.dll")
                    Assert.Equal(36, ((ScreenForm)shown).ScreenServices.ApplicationVariables.Count);
                // The view's parent is the wrapper. Closing it must dispose the view and leave the
                // window empty.
                window.CloseView(shown.Parent);
                Assert.True(shown.IsDisposed);
                Assert.Empty(window.Controls);
            }
        }

        // P2: each of the seven LaserEqu buttons asks a Yes/No warning; answering closes it.
        [Fact]
        public void P2_LaserEquButtonsAskYesNo()
        {
            // This test needs no sample system: the LaserEqu buttons only ask questions.
            using (PendantWindow window = new PendantWindow())
            {
                Control view = Launch(window, "TpsViewLaserEqu.gtpu.dll");
                // Searches two levels down, among the children of the view's children, so buttons
                // placed directly on the view are not counted.
                var buttons = view.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<TpsButton>().ToList();
                Assert.Equal(7, buttons.Count);
                foreach (TpsButton button in buttons)
                {
                    button.PerformClick();
                    Form box = OpenBox();
                    Assert.NotNull(box);
                    Assert.Equal("Warning", box.Text);
                    var answers = box.Controls.OfType<System.Windows.Forms.Button>().Select(b => b.Text).ToArray();
                    Assert.Equal(new[] { "Yes", "No" }, answers);
                    // After the assertion above, the last button is No.
                    box.Controls.OfType<System.Windows.Forms.Button>().Last().PerformClick();
                    Assert.Null(OpenBox());
                }
            }
        }

        // P3: LaserStdEqu against the controller stand-in. A head button drives its group output to
        // the command number and pulses exec; a failure the controller reports during the wait
        // shows "Failed!". A laser button that gets no answer shows "TimeOut!" and swaps to its
        // partner button. The LEDs follow their signals; the timeout editor sets Delay3000ms.
        [Fact]
        public void P3_LaserStdEquRunsTheIoHandshake()
        {
            using (new SampleSystem())
            using (PendantWindow window = new PendantWindow())
            {
                ScreenForm view = (ScreenForm)Launch(window, "TpsViewLaserStdEqu.gtpu.dll");
                // The timeout editor's text is written into the Delay3000ms application variable.
                Field<Control>(view, "numEditor3").Text = "20";
                Assert.Equal("20", view.ScreenServices.ApplicationVariables["Delay3000ms"].Value.ToString());

                // A second Controller connection that plays the controller's side of the handshake
                // on the same signals.
                IOSystem io = new Controller().IOSystem;
                // The controller's side of the head handshake: it sees the command when exec
                // rises, reports failure and drops exec.
                float headCommand = -1;
                io.GetSignal("cwoHdExecCommand_R1").Changed += (s, e) =>
                {
                    // Reacts only to exec rising. Setting exec back to 0 inside the handler raises
                    // Changed again, and that call does nothing.
                    if (e.NewValue == 1)
                    {
                        headCommand = io.GetSignal("cwgoHdCommand_R1").Value;
                        io.GetSignal("cwoHdCommandFailed_R1").Value = 1;
                        io.GetSignal("cwoHdExecCommand_R1").Value = 0;
                    }
                };
                Field<TpsButton>(view, "button_HdRetract").PerformClick();
                // HdRetract sends command 3. The value is read when exec rises; it stays -1 if
                // exec never rises.
                Assert.Equal(3, headCommand);
                Assert.True(Field<Control>(view, "tpsLabel2").Visible);
                Assert.False(Field<Control>(view, "tpsLabel1").Visible);

                Field<TpsButton>(view, "button_Activate").PerformClick();
                // Nothing answers the laser command, so exec is back at 0 after its pulse, the
                // timeout label shows and Activate gives way to Deactivate.
                Assert.Equal(1, io.GetSignal("cwgoLsCommand_R1").Value);
                Assert.Equal(0, io.GetSignal("cwoLsExecCommand_R1").Value);
                Assert.True(Field<Control>(view, "tpsLabel_LsTimeout").Visible);
                Assert.False(Field<Control>(view, "tpsLabel_LsFail").Visible);
                Assert.False(Field<Control>(view, "button_Activate").Visible);
                Assert.True(Field<Control>(view, "button_Deactivate").Visible);

                io.GetSignal("cwoLsReady_R1").Value = 1;
                io.GetSignal("cwoShowLaserOn_R1").Value = 1;
                // Lets the queued signal changes reach the LEDs before they are read.
                Application.DoEvents();
                Assert.Equal(1, Field<ABB.Robotics.Tps.Windows.Forms.Led>(view, "led_LsReady").Value);
                Assert.Equal(1, Field<ABB.Robotics.Tps.Windows.Forms.Led>(view, "led_showlaseron").Value);
            }
        }

        // From the host's start: SelbeVia's Setup opens the equipment view on top (SelbeVia drops its
        // motion-task subscription); the host's Close closes it, SelbeVia is on top and active again,
        // and Setup opens the equipment view once more.
        [Fact]
        public void HostCloseClosesTheViewOnTop()
        {
            using (new SampleSystem())
            {
                // Declared before it is assigned, so the handler can unhook itself.
                EventHandler steps = null;
                steps = delegate
                {
                    // Idle fires again and again; unhooking first makes the steps run once.
                    Application.Idle -= steps;
                    PendantWindow window = Application.OpenForms.OfType<PendantWindow>().Last();
                    Control selbeVia = window.Controls[0];
                    // MotionTask is a static property of SelbeVia's SDKWrapper type. Its
                    // ProgramChanged field is the event's delegate, whose invocation list counts
                    // the subscribers.
                    object task = selbeVia.Controls[0].GetType().Assembly.GetType("TpsView_SelbeVia.SDKWrapper").GetProperty("MotionTask").GetValue(null);
                    Func<int> subscribed = () => Field<Delegate>(task, "ProgramChanged")?.GetInvocationList().Length ?? 0;
                    int active = subscribed();
                    PathView.PathViewTests.Press(selbeVia.Controls[0], "btn_Setup");
                    Assert.Equal("LaserStdEqu.MainScreen", window.Controls[0].Controls[0].GetType().FullName);
                    // While the equipment view is on top, SelbeVia holds one subscription fewer.
                    Assert.Equal(active - 1, subscribed());
                    System.Windows.Forms.MenuItem close = window.Menu.MenuItems.Cast<System.Windows.Forms.MenuItem>().Single(m => m.Text == "Close");
                    Assert.True(close.Enabled);
                    close.PerformClick();
                    Assert.Same(selbeVia, window.Controls.Cast<Control>().Single());
                    Assert.Equal(active, subscribed());
                    PathView.PathViewTests.Press(selbeVia.Controls[0], "btn_Setup");
                    Assert.Equal("LaserStdEqu.MainScreen", window.Controls[0].Controls[0].GetType().FullName);
                    // Closing the window ends the host's message loop, so the entry point returns.
                    window.Close();
                };
                Application.Idle += steps;
                string[] args = { "TpsView_SelbeVia.gtpu.dll", "ABB.Robotics.SDK.Views.TpsView_SelbeVia" };
                // Blocks in the host's message loop until the Idle steps close the window; the
                // host must then return exit code 0.
                Assert.Equal(0, typeof(PendantWindow).Assembly.EntryPoint.Invoke(null, new object[] { args }));
            }
        }
    }
}
