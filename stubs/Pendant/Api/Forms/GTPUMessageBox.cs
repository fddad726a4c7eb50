// Stand-in for the teach pendant's message box: a small window over the view that reports the answer to a handler.
using System.Drawing;
using System.Windows.Forms;

namespace ABB.Robotics.Tps.Windows.Forms
{
    /// <summary>
    /// Show returns at once; the answer goes to the handler (if any) when the box is closed.
    /// </summary>
    public static class GTPUMessageBox
    {
        public static void Show(Control owner, MessageBoxEventHandler handler, string text, params object[] args)
        {
            string caption = args != null && args.Length > 0 ? args[0] as string : null;
            Show(owner, handler, text, caption, MessageBoxIcon.None, MessageBoxButtons.OK);
        }

        public static void Show(Control owner, MessageBoxEventHandler handler, string text, string caption,
            MessageBoxIcon icon, MessageBoxButtons buttons)
        {
            Form box = new Form
            {
                Text = caption ?? string.Empty,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                ControlBox = false,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                ClientSize = new Size(420, 200),
                Font = TpsFont.Font12
            };
            box.Controls.Add(new System.Windows.Forms.Label
            {
                Text = caption,
                Font = TpsFont.Font12b,
                Location = new Point(10, 10),
                Size = new Size(400, 24)
            });
            box.Controls.Add(new System.Windows.Forms.Label
            {
                Text = text,
                Location = new Point(10, 40),
                Size = new Size(400, 100)
            });
            DialogResult[] answers = Answers(buttons);
            for (int i = 0; i < answers.Length; i++)
            {
                DialogResult answer = answers[i];
                System.Windows.Forms.Button button = new System.Windows.Forms.Button
                {
                    Text = answer.ToString(),
                    Location = new Point(420 - (answers.Length - i) * 110, 150),
                    Size = new Size(100, 40)
                };
                button.Click += delegate
                {
                    box.DialogResult = answer;
                    box.Close();
                };
                box.Controls.Add(button);
            }
            box.FormClosed += delegate
            {
                handler?.Invoke(box, new MessageBoxEventArgs(box.DialogResult));
            };
            Form ownerForm = owner?.FindForm();
            if (ownerForm != null)
            {
                box.Owner = ownerForm;
                box.Location = new Point(ownerForm.Left + (ownerForm.Width - box.Width) / 2,
                    ownerForm.Top + (ownerForm.Height - box.Height) / 2);
            }
            box.Show();
        }

        private static DialogResult[] Answers(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                default: return new[] { DialogResult.OK };
            }
        }
    }
}
