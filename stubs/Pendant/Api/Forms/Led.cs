// Stand-in for the teach pendant's status lamp: a circle, lit while Value is not 0.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ABB.Robotics.Tps.Windows.Forms
{
    public class Led : Control
    {
        private int _value;

        public int Value
        {
            get { return _value; }
            set
            {
                if (_value == value)
                    return;
                _value = value;
                Invalidate();
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler ValueChanged;

        protected override void OnPaint(PaintEventArgs e)
        {
            int d = Math.Min(Width, Height) - 2;
            using (Brush brush = new SolidBrush(_value != 0 ? Color.LimeGreen : Color.DarkGray))
                e.Graphics.FillEllipse(brush, 0, 0, d, d);
            e.Graphics.DrawEllipse(Pens.Black, 0, 0, d, d);
        }
    }
}
