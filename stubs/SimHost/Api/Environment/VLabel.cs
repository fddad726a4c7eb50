// Stand-in for the simulation host: a label that draws its text turned by 90 degrees unless DisplayNormal is set.
using System.Drawing;
using System.Windows.Forms;

namespace ABB.Robotics.RobotStudio.Environment
{
    public class VLabel : Label
    {
        /// <summary>True: plain horizontal text; false: text read from bottom to top.</summary>
        public bool DisplayNormal { get; set; } = true;

        protected override void OnPaint(PaintEventArgs e)
        {
            if (DisplayNormal)
            {
                base.OnPaint(e);
                return;
            }
            e.Graphics.TranslateTransform(0, Height);
            e.Graphics.RotateTransform(-90);
            using (var brush = new SolidBrush(ForeColor))
                e.Graphics.DrawString(Text, Font, brush, new PointF(0, 0));
            e.Graphics.ResetTransform();
        }
    }
}
