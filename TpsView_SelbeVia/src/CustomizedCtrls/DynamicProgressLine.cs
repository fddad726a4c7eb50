/*
 * Draws a thin horizontal bar whose filled width from the left edge matches the value's position
 * between minimum and maximum, and can run as an animated sweep. Start shows the control, derives
 * a tick count from its width and a timer interval from the given period. Each timer tick then
 * advances the value and wraps it back to the start. Stop hides the control and resets the
 * counters. Setting the value repaints only the strip that changed, while range and colour changes
 * repaint the whole control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TpsView_SelbeVia.CustomizedCtrls
{
    public class DynamicProgressLine : System.Windows.Forms.Control
    {
        /// <summary>
        /// Pixels the bar should advance per timer tick; Start divides the width by this to get the
        /// number of ticks in one sweep.
        /// </summary>
        private const int PIXEL_STEP = 10;

        private int min;
        private int val;
        private int max = 100;

        private System.Windows.Forms.Timer _timer; // timer
        private int count;                         // passed count
        /// <summary>
        /// Set by Start to Width / PIXEL_STEP, so it holds the tick count of one sweep and is also
        /// the divisor of the timer interval.
        /// </summary>
        private int step;                          // step interval: pixel value
        Color BarColor = Color.Blue;             // progress bar color

        public DynamicProgressLine()
        {
            this.Size = new Size(640, 3);  // default size
            _timer = new Timer();
            _timer.Enabled = false;
            _timer.Tick += new EventHandler(_timer_Tick);
        }

        protected override void OnResize(EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Fills the left part of the client area: with minimum 0, maximum 100, value 25 and width
        /// 640, the fraction is 0.25 and a 160-pixel rectangle is filled in the bar colour.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            System.Drawing.Graphics gphs = e.Graphics;

            SolidBrush sbr = new SolidBrush(BarColor);
            float v = (float)(val - min) / (float)(max - min);
            Rectangle rect = this.ClientRectangle;
            rect.Width = (int)(rect.Width * v); 
            gphs.FillRectangle(sbr, rect);


            sbr.Dispose();
            gphs.Dispose();
        }

        /// <summary>
        /// Negative minimums are clamped to zero; after storing, a current value below the new
        /// minimum is raised to it.
        /// </summary>
        public int Minimum
        {
            get
            {
                return min;
            }
            set
            {
                if (value < 0)
                {
                    min = 0;
                }
                else if (value > max)
                {
                    min = value;
                }
                else
                {
                    min = value;
                }

                // If value is less than minimal value
                if (val < min)
                {
                    val = min;
                }

                Invalidate();
            }
        }

        public int Maximum
        {
            get
            {
                return max;
            }
            set
            {
                // A maximum below the minimum pulls the minimum down to it, and a value above the
                // new maximum is lowered to it.
                if (value < min)
                {
                    min = value;
                }

                max = value;

                if (val > max)
                {
                    val = max;
                }
                Invalidate();
            }
        }

        public int Value
        {
            get
            {
                return val;
            }
            set
            {
                // The previous value is kept so only the strip between old and new widths is
                // invalidated: at width 640, going from 25 to 50 of 0..100 gives widths 160 and
                // 320, so the rectangle starts at x 160 and is 160 pixels wide.
                int oldValue = val;

                if (value < min)
                {
                    val = min;
                }
                else if (value > max)
                {
                    val = max;
                }
                else
                {
                    val = value;
                }


                float temp;

                Rectangle newValueRect = this.ClientRectangle;
                Rectangle oldValueRect = this.ClientRectangle;

                // Calculate the pixel value of new value
                temp = (float)(val - min) / (float)(max - min);
                newValueRect.Width = (int)(newValueRect.Width * temp);

                temp = (float)(oldValue - min) / (float)(max - min);
                oldValueRect.Width = (int)(oldValueRect.Width * temp);

                Rectangle r;
                r = new Rectangle();
                // Either direction yields a rectangle from the shorter width to the longer, so
                // shrinking also repaints the part that becomes empty.
                if (newValueRect.Width > oldValueRect.Width)
                {
                    r.X = oldValueRect.Size.Width;
                    r.Width = newValueRect.Width - oldValueRect.Width;
                }
                else
                {
                    r.X = newValueRect.Size.Width;
                    r.Width = oldValueRect.Width - newValueRect.Width;
                }

                r.Height = Height;

                Invalidate(r);
            }
        }

        public Color ProgressBarColor
        {
            get
            {
                return BarColor;
            }

            set
            {
                BarColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Each tick maps the count onto 0..100: with step 64, successive ticks give values 1, 3, 4
        /// and so on, reaching 100 at count 64, after which count resets and the next tick starts
        /// the bar over near zero.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e)
        {
            count++;
            Value = count * 100 / step;

            if (count >= step)
                count = 0;
        }



        /// <summary>
        /// Writes the field directly rather than through Value, so no repaint is requested; the
        /// control is hidden at the same time.
        /// </summary>
        private void _hiberate()
        {
            Visible = false;
            _timer.Enabled = false;
            step = 0;
            count = 0;
            val = 0;
        }

        /// <summary>
        /// Periods under 1000 ms are rejected with false, and the control stays as it was.
        /// </summary>
        public bool Start(int estimation_period)
        {
            // estimation_proid must longer than 1s
            if (estimation_period < 1000)
            {
                return false;
            }

            Visible = true;
            BringToFront();

            _timer.Enabled = true;
            // With width 640, step is 64; a 3200 ms period gives a 50 ms interval, so the 64 ticks
            // of one sweep take about the period, integer division rounding the interval down.
            step = Width / PIXEL_STEP;  // step interval(pixel value)
            _timer.Interval = estimation_period / step;     // every interval should forward PIXEL_STEP pixels
            count = 0;                 // counter value
            Value = 0;                 // value is 0

            return true;
        }

        public void Stop()
        {
            _hiberate();
        }
    }
}
