// Stand-in for the simulation host: a drop-down of command-bar items.
using System.Windows.Forms;

namespace ABB.Robotics.RobotStudio.Environment
{
    public class CommandBarPopup : CommandBarControl
    {
        public CommandBarPopup(string id, string caption) : base(id, caption) { }

        public CommandBarControlCollection Controls { get; } = new CommandBarControlCollection();

        public CommandBarPopupEnableMode Enabled { get; set; } = CommandBarPopupEnableMode.Popup;

        public override bool IsEnabled()
        {
            switch (Enabled)
            {
                case CommandBarPopupEnableMode.Enabled: return true;
                case CommandBarPopupEnableMode.DisabledByDefault: return false;
                default:
                    foreach (CommandBarControl c in Controls)
                    {
                        if (!(c is CommandBarSeparator) && c.IsEnabled()) return true;
                    }
                    return false;
            }
        }

        public override ToolStripItem CreateItem()
        {
            var item = new ToolStripDropDownButton(Caption, Image) { Tag = this, Name = Id, ToolTipText = HelpText };
            foreach (CommandBarControl c in Controls) item.DropDownItems.Add(c.CreateItem());
            // The items' states are asked for each time the drop-down opens.
            item.DropDownOpening += (s, e) =>
            {
                foreach (ToolStripItem sub in item.DropDownItems) (sub.Tag as CommandBarControl)?.UpdateItem(sub);
            };
            UpdateItem(item);
            return item;
        }

        public override void UpdateItem(ToolStripItem item) => item.Enabled = IsEnabled();
    }
}
