// Stand-in for the teach pendant's message box answer.
using System;
using System.Windows.Forms;

namespace ABB.Robotics.Tps.Windows.Forms
{
    public class MessageBoxEventArgs : EventArgs
    {
        public MessageBoxEventArgs(DialogResult dialogResult)
        {
            DialogResult = dialogResult;
        }

        public DialogResult DialogResult { get; }
    }
}
