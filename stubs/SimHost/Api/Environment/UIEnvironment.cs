// Stand-in for the simulation host: its user interface environment (main window, windows, ribbon, command events).
using System;

namespace ABB.Robotics.RobotStudio.Environment
{
    public static class UIEnvironment
    {
        static HostMainWindow mainWindow;
        static RibbonTab activeRibbonTab;

        public static HostMainWindow MainWindow => mainWindow ?? (mainWindow = new HostMainWindow());

        public static WindowCollection Windows { get; } = new WindowCollection();

        public static RibbonTabCollection RibbonTabs { get; } = new RibbonTabCollection();

        public static CommandBar QuickAccessToolBar { get; } = new CommandBar();

        public static VisualStyle VisualStyle { get; } = new VisualStyle();

        public static event EventHandler ActiveRibbonTabChanged;
        public static event EventHandler<ExecutedCommandEventArgs> ExecutedCommand;
        public static event EventHandler<UpdateCommandUIEventArgs> UpdateCommandUI;
        public static event EventHandler<TrackCommandBarControlEventArgs> TrackCommandBarControl;

        /// <summary>The shown ribbon tab. Windows bound to other tabs are hidden when it changes.</summary>
        public static RibbonTab ActiveRibbonTab
        {
            get => activeRibbonTab;
            set
            {
                if (activeRibbonTab == value) return;
                activeRibbonTab = value;
                foreach (Window w in Windows)
                {
                    if (!w.IsShownOnTab(value)) w.Visible = false;
                }
                ActiveRibbonTabChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        internal static void RaiseExecutedCommand(CommandBarControl control) =>
            ExecutedCommand?.Invoke(null, new ExecutedCommandEventArgs(control));

        internal static void RaiseUpdateCommandUI(CommandBarControl control, UpdateCommandUIEventArgs e) =>
            UpdateCommandUI?.Invoke(control, e);

        /// <summary>The tooltip of a command: its help text, or why it is disabled.</summary>
        internal static string TrackToolTip(CommandBarControl control, bool enabled)
        {
            var e = new TrackCommandBarControlEventArgs(control.Id, enabled);
            TrackCommandBarControl?.Invoke(control, e);
            return string.IsNullOrEmpty(e.DisabledReason) ? control.HelpText : e.DisabledReason;
        }
    }
}
