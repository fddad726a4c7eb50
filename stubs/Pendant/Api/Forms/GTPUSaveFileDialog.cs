// Stand-in for the teach pendant's save-file dialog: a form that asks a file name in a controller folder.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ABB.Robotics.Tps.Windows.Forms
{
    /// <summary>
    /// OK sets FileName to the name typed in, inside InitialDirectory (with DefaultExt added when
    /// AddExtension is set and the name has none), DialogResult to OK, and closes; Cancel closes
    /// with DialogResult Cancel.
    /// </summary>
    public class GTPUSaveFileDialog : TpsForm
    {
        private readonly TextBox _name = new TextBox();

        public GTPUSaveFileDialog()
        {
            Controls.Add(new TpsLabel { Title = "File name", Font = TpsFont.Font12b, Location = new Point(10, 10), Size = new Size(300, 24) });
            _name.Font = TpsFont.Font12;
            _name.Location = new Point(10, 40);
            _name.Size = new Size(400, 28);
            Controls.Add(_name);
            MenuItem ok = new MenuItem { Text = "OK", Width = 128 };
            ok.Click += OnOk;
            MenuItem cancel = new MenuItem { Text = "Cancel", Width = 128 };
            cancel.Click += delegate
            {
                DialogResult = DialogResult.Cancel;
                CloseMe();
            };
            MainMenu.MenuItems.Add(ok);
            MainMenu.MenuItems.Add(cancel);
        }

        public string InitialDirectory { get; set; }

        public string Filter { get; set; }

        public string DefaultExt { get; set; }

        public bool AddExtension { get; set; }

        public string FileName { get; set; }

        public DialogResult DialogResult { get; set; } = DialogResult.None;

        private void OnOk(object sender, EventArgs e)
        {
            string name = _name.Text.Trim();
            if (name.Length == 0)
                return;
            if (AddExtension && !string.IsNullOrEmpty(DefaultExt) && Path.GetExtension(name).Length == 0)
                name += DefaultExt.StartsWith(".") ? DefaultExt : "." + DefaultExt;
            FileName = string.IsNullOrEmpty(InitialDirectory) ? name : InitialDirectory.TrimEnd('/', '\\') + "/" + name;
            DialogResult = DialogResult.OK;
            CloseMe();
        }
    }
}
