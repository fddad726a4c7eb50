// Stand-in for the simulation host: a window of the main window (a tab page in a dock area or the document area).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ABB.Robotics.RobotStudio.Environment
{
    public abstract class Window : IDisposable
    {
        static Window activeWindow;
        readonly HashSet<string> tabsShownOn = new HashSet<string>();
        Control control;
        bool visible = true;

        protected Window(string id, Control control, string caption)
        {
            Id = id;
            Page = new TabPage(caption ?? string.Empty) { Name = id };
            Control = control;
        }

        public string Id { get; }

        /// <summary>The tab page that shows the window's control.</summary>
        public TabPage Page { get; }

        /// <summary>The tab control that holds the page while the window is visible; set by the window collection.</summary>
        public TabControl Host { get; set; }

        public object Tag { get; set; }
        public bool VisibleLocked { get; set; }
        public Size PreferredSize { get; set; }

        /// <summary>False: shown only on the ribbon tabs given to SetTabVisibility.</summary>
        public bool DefaultTabVisibility { get; set; } = true;

        public event EventHandler VisibleChanged;
        public event CancelEventHandler Closing;
        public event EventHandler Closed;

        public string Caption
        {
            get => Page.Text;
            set => Page.Text = value ?? string.Empty;
        }

        public Control Control
        {
            get => control;
            set
            {
                if (control != null) Page.Controls.Remove(control);
                control = value;
                if (control != null)
                {
                    control.Dock = DockStyle.Fill;
                    Page.Controls.Add(control);
                }
            }
        }

        public bool Visible
        {
            get => visible;
            set
            {
                if (visible == value) return;
                visible = value;
                ShowPage();
                VisibleChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Whether the window's page is the selected one of its area; setting true selects it.</summary>
        public bool ActiveTab
        {
            get => Host != null && Host.SelectedTab == Page;
            set
            {
                if (value && Host != null && Host.TabPages.Contains(Page)) Host.SelectedTab = Page;
            }
        }

        /// <summary>The window that has the focus; setting it shows and selects the window.</summary>
        public static Window ActiveWindow
        {
            get => activeWindow;
            set
            {
                activeWindow = value;
                if (value == null) return;
                value.Visible = true;
                value.ActiveTab = true;
            }
        }

        public void SetTabVisibility(string ribbonTabId, bool visible)
        {
            if (visible) tabsShownOn.Add(ribbonTabId);
            else tabsShownOn.Remove(ribbonTabId);
        }

        public void SetTabVisibility(RibbonTab ribbonTab, bool visible)
        {
            if (ribbonTab != null) SetTabVisibility(ribbonTab.Id, visible);
        }

        /// <summary>Whether the window may be shown while the given ribbon tab is active.</summary>
        public bool IsShownOnTab(RibbonTab tab) => DefaultTabVisibility || (tab != null && tabsShownOn.Contains(tab.Id));

        /// <summary>Closes the window unless a Closing handler cancels.</summary>
        public void Close()
        {
            var e = new CancelEventArgs();
            Closing?.Invoke(this, e);
            if (e.Cancel) return;
            UIEnvironment.Windows.Remove(this);
            Closed?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            UIEnvironment.Windows.Remove(this);
            Page.Dispose();
        }

        /// <summary>Puts the page into its area while visible, and takes it out while hidden.</summary>
        public void ShowPage()
        {
            if (Host == null) return;
            if (visible && !Host.TabPages.Contains(Page)) Host.TabPages.Add(Page);
            else if (!visible && Host.TabPages.Contains(Page)) Host.TabPages.Remove(Page);
            Host.Visible = Host.TabPages.Count > 0 || Host.Dock == DockStyle.Fill;
        }
    }
}
