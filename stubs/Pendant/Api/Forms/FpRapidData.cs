// Stand-in for the teach pendant's RAPID data editor: a form that edits one data value of the controller in its literal form.
using System;
using System.Drawing;
using ABB.Robotics.Controllers.RapidDomain;

namespace ABB.Robotics.Tps.Windows.Forms
{
    /// <summary>
    /// OK writes the edited literal to the controller and closes; a literal the data's type does not
    /// take is reported and the form stays open. Cancel closes without writing.
    /// </summary>
    public class FpRapidData : TpsForm
    {
        private readonly RapidData _data;
        private readonly TextBox _value = new TextBox();

        public FpRapidData(RapidData data)
        {
            _data = data;
            _value.Multiline = true;
            _value.Font = TpsFont.Font12;
            _value.Location = new Point(10, 10);
            _value.Size = new Size(600, 300);
            _value.Text = data.StringValue;
            Controls.Add(_value);
            MenuItem ok = new MenuItem { Text = "OK", Width = 128 };
            ok.Click += OnOk;
            MenuItem cancel = new MenuItem { Text = "Cancel", Width = 128 };
            cancel.Click += delegate { CloseMe(); };
            MainMenu.MenuItems.Add(ok);
            MainMenu.MenuItems.Add(cancel);
        }

        private void OnOk(object sender, EventArgs e)
        {
            try
            {
                IRapidData value = _data.Value;
                value.FillFromString(_value.Text);
                _data.Value = value;
            }
            catch (Exception ex)
            {
                GTPUMessageBox.Show(this, null, ex.Message, "Error", System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }
            CloseMe();
        }
    }
}
