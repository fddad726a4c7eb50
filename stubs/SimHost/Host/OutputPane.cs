// Stand-in for the simulation host: the output pane that lists the log's messages.
using System;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;

namespace SimHost
{
    public class OutputPane : ListBox
    {
        public OutputPane()
        {
            Name = "OutputPane";
            HorizontalScrollbar = true;
            IntegralHeight = false;
            foreach (LogMessage m in Logger.Messages) Items.Add(m.ToString());
            Logger.MessageAdded += OnMessageAdded;
        }

        void OnMessageAdded(object sender, LogMessage message)
        {
            if (IsDisposed) return;
            if (InvokeRequired) { BeginInvoke(new Action(() => OnMessageAdded(sender, message))); return; }
            Items.Add(message.ToString());
            TopIndex = Items.Count - 1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Logger.MessageAdded -= OnMessageAdded;
            base.Dispose(disposing);
        }
    }
}
