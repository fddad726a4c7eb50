// Stand-in for the simulation host: a command button; a click raises ExecuteCommand with its id.
using System.Collections.Generic;
using System.Windows.Forms;

namespace ABB.Robotics.RobotStudio.Environment
{
    public class CommandBarButton : CommandBarControl
    {
        static readonly Dictionary<string, CommandBarButton> byId = new Dictionary<string, CommandBarButton>();

        public CommandBarButton(string id, string caption) : base(id, caption)
        {
            lock (byId) byId[id] = this;
        }

        public bool DefaultEnabled { get; set; } = true;
        public bool DefaultChecked { get; set; }

        public event ExecuteCommandEventHandler ExecuteCommand;
        public event UpdateCommandUIEventHandler UpdateCommandUI;

        /// <summary>The button with this command id; the host's own commands are made on first use.</summary>
        public static CommandBarButton FromID(string id)
        {
            lock (byId)
            {
                if (byId.TryGetValue(id, out CommandBarButton b)) return b;
            }
            return new CommandBarButton(id, id);
        }

        /// <summary>Runs the command: its handlers, then the environment's ExecutedCommand.</summary>
        public void Execute()
        {
            ExecuteCommand?.Invoke(this, new ExecuteCommandEventArgs(Id));
            UIEnvironment.RaiseExecutedCommand(this);
        }

        /// <summary>Asks the button's and the environment's handlers for the current state.</summary>
        public UpdateCommandUIEventArgs QueryState()
        {
            var e = new UpdateCommandUIEventArgs(Id, DefaultEnabled, DefaultChecked);
            UpdateCommandUI?.Invoke(this, e);
            UIEnvironment.RaiseUpdateCommandUI(this, e);
            return e;
        }

        public override bool IsEnabled() => QueryState().Enabled;

        public override ToolStripItem CreateItem()
        {
            var item = new ToolStripButton(Caption, Image) { Tag = this, Name = Id };
            item.DisplayStyle = Image != null && string.IsNullOrEmpty(Caption) ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
            item.Click += (s, e) => Execute();
            UpdateItem(item);
            return item;
        }

        public override void UpdateItem(ToolStripItem item)
        {
            UpdateCommandUIEventArgs state = QueryState();
            item.Enabled = state.Enabled;
            if (item is ToolStripButton b) b.Checked = state.Checked;
            item.ToolTipText = UIEnvironment.TrackToolTip(this, state.Enabled);
        }
    }
}
