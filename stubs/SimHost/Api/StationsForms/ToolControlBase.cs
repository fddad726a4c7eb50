// Stand-in for the simulation host: base of a tool panel that the host shows in its tool-control window, with Apply/Clear/Close buttons.
using System;
using System.Windows.Forms;

namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    public class ToolControlBase : UserControl
    {
        /// <summary>Title of the tool-control window.</summary>
        public string Caption { get; set; } = string.Empty;

        /// <summary>Whether the host adds the selected object's name to the caption.</summary>
        public bool AppendSelectionNameToCaption { get; set; } = true;

        /// <summary>Which of the host's buttons the tool-control window shows under the panel.</summary>
        public bool ShowApplyButton { get; set; }
        public bool ShowClearButton { get; set; }
        public bool ShowCloseButton { get; set; } = true;

        /// <summary>The host's Apply button was clicked.</summary>
        public event EventHandler Apply;

        /// <summary>The host's Clear button was clicked.</summary>
        public event EventHandler Clear;

        /// <summary>Raised when the host shows the panel.</summary>
        public event EventHandler Activate;

        /// <summary>Raised when the host takes the panel down (closed or replaced).</summary>
        public event EventHandler Deactivate;

        public void OnApply() => Apply?.Invoke(this, EventArgs.Empty);
        public void OnClear() => Clear?.Invoke(this, EventArgs.Empty);
        public void OnActivate() => Activate?.Invoke(this, EventArgs.Empty);
        public void OnDeactivate() => Deactivate?.Invoke(this, EventArgs.Empty);
    }
}
