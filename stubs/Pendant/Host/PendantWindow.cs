// Stand-in for the teach pendant's screen: a 640x480 window that opens views and serves their launch requests.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.Tps.Taf;
using ABB.Robotics.Tps.Windows.Forms;
using MenuItem = ABB.Robotics.Tps.Windows.Forms.MenuItem;
using Module = ABB.Robotics.Controllers.RapidDomain.Module;

namespace PendantHost
{
    /// <summary>
    /// Each launched view fills the window; the last one opened lies on top and is the active one.
    /// The cookie handed out for a view is the view itself. Close on the window's menu closes the view on top.
    /// </summary>
    public class PendantWindow : Form, ITpsViewLaunchServices
    {
        public PendantWindow()
        {
            Text = "Pendant";
            Menu = new System.Windows.Forms.MainMenu();
            Menu.MenuItems.Add("Close", delegate { CloseView(TopView); });
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ClientSize = new Size(640, 480);
            MaximizeBox = false;
        }

        /// <summary>
        /// Loads the type from the assembly file in the views' folder, installs it with this window
        /// as its site, activates and shows it. False when the file or the type is not there.
        /// </summary>
        public bool LaunchView(string assemblyName, string typeName, object initData, bool reuse, out object cookie)
        {
            cookie = null;
            string folder = Path.GetDirectoryName(new Uri(typeof(ITpsViewSetup).Assembly.CodeBase).LocalPath);
            string file = Path.Combine(folder, assemblyName);
            if (!File.Exists(file))
                return false;
            Control view = Assembly.LoadFrom(file).CreateInstance(typeName, false) as Control;
            if (view == null)
                return false;
            Open(view, initData);
            cookie = view;
            return true;
        }

        /// <summary>
        /// The RAPID editor shows the text of the module named in the init data, with the given row
        /// (counted from 1) selected. False when the task or module is not there.
        /// </summary>
        public bool LaunchView(FpStandardView view, object initData, bool reuse, out object cookie)
        {
            cookie = null;
            RapidEditorInitData data = initData as RapidEditorInitData;
            if (view != FpStandardView.RapidEditor || data == null)
                return false;
            Module module;
            using (Controller controller = new Controller())
                module = controller.Rapid.GetTask(data.TaskName)?.GetModule(data.ModuleName);
            if (module == null)
                return false;
            TpsForm editor = new TpsForm { Text = data.ModuleName };
            System.Windows.Forms.TextBox text = new System.Windows.Forms.TextBox
            {
                Multiline = true,
                ReadOnly = true,
                WordWrap = false,
                ScrollBars = ScrollBars.Both,
                HideSelection = false,
                Dock = DockStyle.Fill,
                Font = new Font(FontFamily.GenericMonospace, 12, GraphicsUnit.Pixel),
                Lines = module.GetText().Replace("\r", string.Empty).Split('\n')
            };
            editor.Controls.Add(text);
            text.BringToFront();
            int line = Math.Max(0, Math.Min(data.Row - 1, text.Lines.Length - 1));
            text.Select(text.GetFirstCharIndexFromLine(line), text.Lines[line].Length);
            text.ScrollToCaret();
            MenuItem close = new MenuItem { Text = "Close", Width = 128 };
            close.Click += delegate { CloseView(editor); };
            editor.MainMenu.MenuItems.Add(close);
            Open(editor, data);
            cookie = editor;
            return true;
        }

        public void CloseView(object cookie)
        {
            Control view = cookie as Control;
            if (view == null || !Controls.Contains(view))
                return;
            (view as ITpsViewActivation)?.Deactivate();
            (view as ITpsViewSetup)?.Uninstall();
            Controls.Remove(view);
            view.Dispose();
            TopView?.Activate();
        }

        /// <summary>Closing the window deactivates the view on top and uninstalls every view.</summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            TopView?.Deactivate();
            foreach (Control view in Controls.OfType<ITpsViewSetup>().Cast<Control>().ToList())
            {
                ((ITpsViewSetup)view).Uninstall();
                Controls.Remove(view);
                view.Dispose();
            }
            base.OnFormClosed(e);
        }

        /// <summary>The topmost view that takes activation; the views beneath it are deactivated.</summary>
        private ITpsViewActivation TopView
        {
            get { return Controls.OfType<ITpsViewActivation>().FirstOrDefault(); }
        }

        private void Open(Control view, object initData)
        {
            TopView?.Deactivate();
            (view as ITpsViewSetup)?.Install(this, initData);
            (view as ITpsViewActivation)?.Activate();
            view.Dock = DockStyle.Fill;
            Controls.Add(view);
            view.BringToFront();
        }
    }
}
