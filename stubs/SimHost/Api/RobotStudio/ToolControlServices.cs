// Stand-in for the simulation host: shows one tool panel at a time in the main window's tool-control window.
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations.Forms;

namespace ABB.Robotics.RobotStudio
{
    public static class ToolControlServices
    {
        public const string WindowId = "ToolControlWindow";

        /// <summary>The panel shown now, or null.</summary>
        public static Control ActiveToolControl { get; private set; }

        public static void ShowToolControl(Control control) => ShowToolControl(control, null, null);

        /// <summary>
        /// Replaces the shown panel with <paramref name="control"/> in the tool-control window (docked right),
        /// with the Apply, Clear and Close buttons that a ToolControlBase asks for.
        /// </summary>
        public static void ShowToolControl(Control control, object owner, object position)
        {
            CloseActiveToolControl();
            ActiveToolControl = control;
            var tool = control as ToolControlBase;
            string caption = tool != null ? tool.Caption : control.Text;

            var frame = new Panel { Name = "ToolControlFrame" };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            if (tool == null || tool.ShowCloseButton) buttons.Controls.Add(Button("Close", CloseActiveToolControl));
            if (tool != null && tool.ShowClearButton) buttons.Controls.Add(Button("Clear", tool.OnClear));
            if (tool != null && tool.ShowApplyButton) buttons.Controls.Add(Button("Apply", tool.OnApply));
            control.Dock = DockStyle.Fill;
            frame.Controls.Add(control);
            frame.Controls.Add(buttons);

            Window window = UIEnvironment.Windows[WindowId];
            if (window == null)
            {
                window = new ToolWindow(WindowId, frame, caption);
                UIEnvironment.Windows.AddDocked(window, DockStyle.Right);
            }
            else
            {
                window.Control = frame;
                window.Caption = caption;
            }
            Window.ActiveWindow = window;
            tool?.OnActivate();
        }

        static Button Button(string text, System.Action click)
        {
            var b = new Button { Text = text, AutoSize = true };
            b.Click += (s, e) => click();
            return b;
        }

        /// <summary>Takes the shown panel down: its Deactivate event, then it is removed and disposed.</summary>
        public static void CloseActiveToolControl()
        {
            Control control = ActiveToolControl;
            if (control == null) return;
            ActiveToolControl = null;
            (control as ToolControlBase)?.OnDeactivate();
            Window window = UIEnvironment.Windows[WindowId];
            if (window != null && window.Control != null && window.Control.Contains(control))
            {
                Control frame = window.Control;
                window.Control = null;
                window.Visible = false;
                frame.Dispose();
            }
            else
            {
                control.Dispose();
            }
        }
    }
}
