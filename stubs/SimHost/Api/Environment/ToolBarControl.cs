// Stand-in for the simulation host: a WinForms tool strip that shows a command bar and keeps its items' states current.
using System;
using System.Windows.Forms;

namespace ABB.Robotics.RobotStudio.Environment
{
    public class ToolBarControl : ToolStrip
    {
        readonly Timer refresh = new Timer { Interval = 500 };

        public ToolBarControl()
        {
            GripStyle = ToolStripGripStyle.Hidden;
            CommandBar.Controls.Changed += (s, e) => Rebuild();
            refresh.Tick += (s, e) => { if (Visible) UpdateItems(); };
            refresh.Start();
        }

        public CommandBar CommandBar { get; } = new CommandBar();

        void Rebuild()
        {
            Items.Clear();
            foreach (CommandBarControl c in CommandBar.Controls) Items.Add(c.CreateItem());
        }

        /// <summary>Asks every item for its state (the host does this when idle).</summary>
        public void UpdateItems()
        {
            foreach (ToolStripItem item in Items) (item.Tag as CommandBarControl)?.UpdateItem(item);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) refresh.Dispose();
            base.Dispose(disposing);
        }
    }
}
