// Stand-in for the simulation host: an item of a ribbon group, toolbar or popup, shown as a WinForms tool-strip item.
using System.Drawing;
using System.Windows.Forms;

namespace ABB.Robotics.RobotStudio.Environment
{
    public abstract class CommandBarControl
    {
        protected CommandBarControl(string id, string caption)
        {
            Id = id;
            Caption = caption;
        }

        public string Id { get; }
        public string Caption { get; set; }
        public string HelpText { get; set; }
        public Image Image { get; set; }
        public object Tag { get; set; }

        /// <summary>Makes the tool-strip item that shows this control.</summary>
        public abstract ToolStripItem CreateItem();

        /// <summary>Brings a shown item up to date (enabled, checked, tooltip).</summary>
        public virtual void UpdateItem(ToolStripItem item) { }

        /// <summary>Whether the control is enabled now, after asking its handlers.</summary>
        public virtual bool IsEnabled() => true;

        public override string ToString() => Id;
    }
}
