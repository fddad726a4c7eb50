// Stand-in for the simulation host: its main window (ribbon tabs as buttons, dock areas for tool windows, document area).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ABB.Robotics.RobotStudio.Environment
{
    public class HostMainWindow : Form
    {
        readonly FlowLayoutPanel tabButtons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30, AutoSize = true };
        readonly ToolStrip ribbon = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
        readonly Dictionary<DockStyle, TabControl> dockAreas = new Dictionary<DockStyle, TabControl>();
        readonly Timer idle = new Timer { Interval = 500 };

        public HostMainWindow()
        {
            Text = "Simulation host";
            Size = new Size(1280, 800);
            DocumentArea = new TabControl { Dock = DockStyle.Fill };
            Controls.Add(DocumentArea);
            foreach (DockStyle dock in new[] { DockStyle.Bottom, DockStyle.Right, DockStyle.Left })
            {
                var area = new TabControl { Dock = dock, Visible = false };
                if (dock == DockStyle.Bottom) area.Height = 220; else area.Width = 320;
                dockAreas[dock] = area;
                Controls.Add(new Splitter { Dock = dock });
                Controls.Add(area);
            }
            Controls.Add(ribbon);
            Controls.Add(tabButtons);

            UIEnvironment.RibbonTabs.Changed += (s, e) => RebuildRibbon();
            UIEnvironment.ActiveRibbonTabChanged += (s, e) => RebuildRibbon();
            idle.Tick += (s, e) => UpdateRibbonItems();
            idle.Start();
        }

        /// <summary>The area that holds the document windows.</summary>
        public TabControl DocumentArea { get; }

        /// <summary>The tab control of a dock side (Left, Right, Bottom; Top and others go right, Fill to the documents).</summary>
        public TabControl GetDockArea(DockStyle dock)
        {
            if (dock == DockStyle.Fill) return DocumentArea;
            return dockAreas.TryGetValue(dock, out TabControl area) ? area : dockAreas[DockStyle.Right];
        }

        /// <summary>Shows a button for each ribbon tab and, in the strip below, the groups of the active tab.</summary>
        public void RebuildRibbon()
        {
            tabButtons.Controls.Clear();
            foreach (RibbonTab tab in UIEnvironment.RibbonTabs)
            {
                RibbonTab t = tab;
                var button = new Button { Text = tab.Caption, Name = tab.Id, AutoSize = true, Tag = tab };
                if (tab == UIEnvironment.ActiveRibbonTab) button.Font = new Font(button.Font, FontStyle.Bold);
                button.Click += (s, e) => UIEnvironment.ActiveRibbonTab = t;
                tabButtons.Controls.Add(button);
            }

            ribbon.Items.Clear();
            RibbonTab active = UIEnvironment.ActiveRibbonTab;
            if (active == null) return;
            foreach (RibbonGroup group in active.Groups)
            {
                if (ribbon.Items.Count > 0) ribbon.Items.Add(new ToolStripSeparator());
                ribbon.Items.Add(new ToolStripLabel(group.Caption) { Font = new Font(ribbon.Font, FontStyle.Bold) });
                foreach (CommandBarControl control in group.Controls) ribbon.Items.Add(control.CreateItem());
            }
        }

        /// <summary>Asks every shown ribbon command for its state, as the host does when idle.</summary>
        public void UpdateRibbonItems()
        {
            foreach (ToolStripItem item in ribbon.Items) (item.Tag as CommandBarControl)?.UpdateItem(item);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) idle.Dispose();
            base.Dispose(disposing);
        }
    }
}
