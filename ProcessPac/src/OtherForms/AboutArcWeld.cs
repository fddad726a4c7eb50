/*
 * Builds the About dialog entirely in code. It has three fixed labels for name, version and
 * licence text, and a single OK button. The version is read from the application settings and
 * shown as four dot-separated numbers, for example 1.2.3.4.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ProcessPac.ppSupport;

namespace ProcessPac.OtherForms
{
    /// <summary>
    /// The About dialog: product name, version and licence state. A date is shown as the licence
    /// expiry; any other text (such as "no licence found") is shown as it is.
    /// </summary>
    public class AboutArcWeld : Form
    {
        public Label NameLabel = new Label();
        public Label VersionLabel = new Label();
        public Label LicenseLabel = new Label();

        public AboutArcWeld(string Name, string ExpiryText)
        {
            ApplicationInformation Version = AppSettings.Information.Version;

            Text = ResManager.GetString("HELP_About") + " " + Name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 130);

            NameLabel.Text = Name;
            NameLabel.Font = new Font(Font, FontStyle.Bold);
            NameLabel.SetBounds(12, 12, 296, 20);
            VersionLabel.Text = string.Format("{0}.{1}.{2}.{3}", Version.Major, Version.Minor, Version.Build, Version.Revision);
            VersionLabel.SetBounds(12, 36, 296, 20);
            DateTime Expiry;
            // Only a text that DateTime.TryParse accepts under the current culture gets the "valid
            // until" prefix. The parsed value itself is not used; the original text is shown after
            // the prefix. Text that does not parse is shown unchanged.
            LicenseLabel.Text = DateTime.TryParse(ExpiryText, out Expiry)
                ? ResManager.GetString("HELP_LicenseValidUntil") + ": " + ExpiryText
                : ExpiryText;
            LicenseLabel.SetBounds(12, 60, 296, 20);

            Button OkButton = new Button();
            OkButton.Text = ResManager.GetString("COMMAND_BUTTON_TEXT_OK");
            OkButton.DialogResult = DialogResult.OK;
            OkButton.SetBounds(233, 95, 75, 23);
            // The same button is both the accept and the cancel button, so Enter and Esc both
            // close the dialog with OK.
            AcceptButton = OkButton;
            CancelButton = OkButton;

            Controls.AddRange(new Control[] { NameLabel, VersionLabel, LicenseLabel, OkButton });
        }
    }
}
