// Stand-in for the teach pendant's view base: a control with a command bar that shows itself over another control.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ABB.Robotics.Tps.Windows.Forms
{
    /// <summary>
    /// ShowMe lays the form over the given control; CloseMe takes it away again (Closing may
    /// cancel that) and reports Closed. The form is kept, so it can be shown again.
    /// </summary>
    public class TpsForm : UserControl
    {
        public TpsForm()
        {
            MainMenu = new MainMenu();
            Controls.Add(MainMenu);
        }

        public MainMenu MainMenu { get; }

        public Image Icon { get; set; }

        public event CancelEventHandler Closing;

        public event EventHandler Closed;

        public void ShowMe(Control parent)
        {
            Dock = DockStyle.Fill;
            Visible = true;
            if (parent != null && Parent != parent)
                parent.Controls.Add(this);
            BringToFront();
        }

        public void CloseMe()
        {
            CancelEventArgs e = new CancelEventArgs();
            Closing?.Invoke(this, e);
            if (e.Cancel)
                return;
            Parent?.Controls.Remove(this);
            Closed?.Invoke(this, EventArgs.Empty);
        }
    }
}
