using System.Drawing;
using System.Windows.Forms;

namespace TpsView_SelbeVia.CustomizedCtrls
{
    /// <summary>
    /// Thin horizontal line that separates the sections of a panel.
    /// </summary>
    public class SeperateLine : Control
    {
        public SeperateLine(int width, int height)
        {
            this.Size = new Size(width, height);
            this.BackColor = Color.Gray;
        }
    }
}
