/*
 * Draws a value slider itself and places the value on a scale set by the outer limits. The Value
 * setter holds the value inside the inner limits and raises ValueChanged only when it really
 * changes. Presses and drags on the track go through SetValueFromX. Typed activation characters
 * open an edit box over the track, and its LostFocus handler commits the text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using SWF = System.Windows.Forms;

namespace ProcessPac.UI
{
    /// <summary>
    /// A value slider: a track between the outer limits, the value held inside the inner limits,
    /// step buttons (small step, large step with Shift, fine step in fine-tune mode), dragging on
    /// the track, and an edit box opened by typing a digit.
    /// </summary>
    public class SliderEx : SWF.UserControl
    {
        /// <summary>
        /// True while the edit box is open; EditBox_LostFocus acts only then and clears the flag
        /// first, so one edit is committed at most once.
        /// </summary>
        internal bool m_bEditMode;
        internal bool m_bAutoFocus;
        internal bool m_bFineTune;
        /// <summary>
        /// Step sizes; SetValueFromX snaps to the fine step in fine-tune mode and to the small step
        /// otherwise.
        /// </summary>
        internal double m_smallDelta = 1.0;
        internal double m_largeDelta = 10.0;
        internal double m_fineTuneDelta = 0.1;

        private double m_value;
        /// <summary>
        /// The outer limits scale the track; the inner limits bound Value and are drawn as the
        /// lighter band.
        /// </summary>
        private double m_innerMin = -180, m_innerMax = 180, m_outerMin = -180, m_outerMax = 180;
        private bool m_dragging;
        private readonly SliderButton m_btnLeft = new SliderButton();
        private readonly SliderButton m_btnRight = new SliderButton();
        private readonly SliderTextBox m_editBox = new SliderTextBox();

        public event EventHandler ValueChanged;

        public SliderEx()
        {
            SetStyle(SWF.ControlStyles.AllPaintingInWmPaint | SWF.ControlStyles.UserPaint | SWF.ControlStyles.OptimizedDoubleBuffer, true);
            m_btnLeft.Text = "<";
            m_btnRight.Text = ">";
            m_btnRight.m_bForward = true;
            m_editBox.Visible = false;
            m_editBox.LostFocus += new EventHandler(EditBox_LostFocus);
            Controls.Add(m_btnLeft);
            Controls.Add(m_btnRight);
            Controls.Add(m_editBox);
            Height = SliderMetrics.SliderHeight;
            ShowButtons = true;
            ShowLimits = true;
            ShowSliderValue = true;
            AllowEdit = true;
            LayoutParts();
        }

        #region Properties
        [DefaultValue(0.0)]
        public double Value
        {
            get { return m_value; }
            set
            {
                // Clamps to the inner limits first: with inner limits -90..90, setting 120 stores
                // 90. An unchanged result neither repaints nor raises ValueChanged.
                double v = Math.Max(m_innerMin, Math.Min(m_innerMax, value));
                if (v == m_value)
                {
                    return;
                }
                m_value = v;
                Invalidate();
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Moving an inner limit re-clamps the current value through Value; the outer limits only
        /// change the scale, so they just repaint.
        /// </summary>
        public double InnerMinLimit { get { return m_innerMin; } set { m_innerMin = value; Clamp(); } }
        public double InnerMaxLimit { get { return m_innerMax; } set { m_innerMax = value; Clamp(); } }
        public double OuterMinLimit { get { return m_outerMin; } set { m_outerMin = value; Invalidate(); } }
        public double OuterMaxLimit { get { return m_outerMax; } set { m_outerMax = value; Invalidate(); } }
        public double SmallDelta { get { return m_smallDelta; } set { m_smallDelta = value; } }
        public double LargeDelta { get { return m_largeDelta; } set { m_largeDelta = value; } }
        public double FineTuneDelta { get { return m_fineTuneDelta; } set { m_fineTuneDelta = value; } }
        public bool FineTune { get { return m_bFineTune; } set { m_bFineTune = value; } }
        public bool AllowEdit { get; set; }
        public bool IsExtAxis { get; set; }
        public bool RubberBandMode { get; set; }
        public bool ShowLimits { get; set; }
        public bool ShowSliderValue { get; set; }

        public bool ShowButtons
        {
            get { return m_btnLeft.Visible; }
            set { m_btnLeft.Visible = m_btnRight.Visible = value; LayoutParts(); }
        }
        #endregion

        /// <summary>
        /// Opens the edit box with the typed text; leaving it (Enter or focus loss) sets the value,
        /// Escape drops the edit.
        /// </summary>
        public void DisplayEditBox(string text)
        {
            if (!AllowEdit || !Enabled)
            {
                return;
            }
            m_bEditMode = true;
            // Clears a cancel left over from an earlier edit so that this one can commit.
            m_editBox.m_bCancelled = false;
            // The box covers the track strip, and the caret goes to the end so further typing
            // follows the first character passed from OnKeyPress.
            m_editBox.Bounds = TrackRectangle;
            m_editBox.Text = text;
            m_editBox.Visible = true;
            m_editBox.Focus();
            m_editBox.Select(m_editBox.Text.Length, 0);
        }

        internal void OnBeginDrag()
        {
            // A synthetic left press at (0,0); it starts a drag only when that point lies in
            // TrackRectangle, which begins at x 0 only with the buttons hidden, and then sets the
            // value from the outer minimum.
            OnMouseDown(new SWF.MouseEventArgs(SWF.MouseButtons.Left, 1, 0, 0, 0));
        }

        internal void OnEndDrag()
        {
            OnMouseUp(new SWF.MouseEventArgs(SWF.MouseButtons.Left, 1, 0, 0, 0));
        }

        private void EditBox_LostFocus(object sender, EventArgs e)
        {
            if (!m_bEditMode)
            {
                return;
            }
            m_bEditMode = false;
            m_editBox.Visible = false;
            double parsed;
            // Commas become dots, so "12,5" parses as 12.5 in the invariant culture.
            string text = m_editBox.Text.Replace(',', '.').Trim();
            if (!m_editBox.m_bCancelled && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed))
            {
                // Goes through the setter, so the typed value is clamped: "500" with inner limits
                // of ±180 gives 180. A cancelled or unparsable edit leaves Value as it was.
                Value = parsed;
            }
            m_bAutoFocus = false;
        }

        private void Clamp()
        {
            // Setting Value only when the value is out of range keeps ValueChanged for real
            // changes; the repaint always runs because the inner band moved.
            double v = Math.Max(m_innerMin, Math.Min(m_innerMax, m_value));
            if (v != m_value)
            {
                Value = v;
            }
            Invalidate();
        }

        private Rectangle TrackRectangle
        {
            get
            {
                int b = ShowButtons ? SliderMetrics.SliderButtonWidth : 0;
                // The strip between the buttons. Its width is at least 1 so the divisions in
                // SetValueFromX and OnPaint never divide by zero. Example: Width 200 with 20-pixel
                // buttons gives a track at x 20 with width 160.
                return new Rectangle(b, 0, Math.Max(1, Width - 2 * b), Height);
            }
        }

        private void LayoutParts()
        {
            m_btnLeft.Bounds = new Rectangle(0, 0, SliderMetrics.SliderButtonWidth, Height);
            m_btnRight.Bounds = new Rectangle(Width - SliderMetrics.SliderButtonWidth, 0, SliderMetrics.SliderButtonWidth, Height);
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutParts();
        }

        protected override void OnKeyPress(SWF.KeyPressEventArgs e)
        {
            // Only characters listed in ValidChars.activateChars open the edit box, with that
            // character as its starting text.
            if (ValidChars.activateChars.IndexOf(e.KeyChar) != -1)
            {
                DisplayEditBox(e.KeyChar.ToString());
            }
            base.OnKeyPress(e);
        }

        protected override void OnMouseDown(SWF.MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Taking focus lets later key presses reach OnKeyPress. Presses on the buttons go to
            // those child controls, so only the track area starts a drag here.
            Focus();
            if (TrackRectangle.Contains(e.Location) && e.Button == SWF.MouseButtons.Left)
            {
                m_dragging = true;
                SetValueFromX(e.X);
            }
        }

        protected override void OnMouseMove(SWF.MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (m_dragging)
            {
                SetValueFromX(e.X);
            }
        }

        protected override void OnMouseUp(SWF.MouseEventArgs e)
        {
            m_dragging = false;
            base.OnMouseUp(e);
        }

        private void SetValueFromX(int x)
        {
            Rectangle track = TrackRectangle;
            // An empty or reversed outer range has no scale to map onto, so the press is ignored.
            if (m_outerMax <= m_outerMin)
            {
                return;
            }
            // The ratio of x across the track is clamped to 0..1, so dragging past either end pins
            // the value to an outer limit before the inner clamp.
            double ratio = Math.Max(0.0, Math.Min(1.0, (x - track.Left) / (double)track.Width));
            double step = m_bFineTune ? m_fineTuneDelta : m_smallDelta;
            double v = m_outerMin + ratio * (m_outerMax - m_outerMin);
            if (step > 0)
            {
                // Snaps to the step before the inner-limit clamp. Example: outer ±180 and a track
                // at x 20 with width 160; x 61 gives ratio 0.25625 and v -87.75, which rounds with
                // step 1 to -88.
                v = Math.Round(v / step) * step;
            }
            Value = v;
        }

        protected override void OnPaint(SWF.PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle track = TrackRectangle;
            Graphics g = e.Graphics;
            g.FillRectangle(Enabled ? SystemBrushes.Window : SystemBrushes.Control, track);
            if (m_outerMax > m_outerMin)
            {
                // Same linear mapping as SetValueFromX. With outer ±180 and inner -90..90 on a
                // track at x 20 with width 160, the band runs from x 60 to x 140.
                int innerLeft = track.Left + (int)((m_innerMin - m_outerMin) / (m_outerMax - m_outerMin) * track.Width);
                int innerRight = track.Left + (int)((m_innerMax - m_outerMin) / (m_outerMax - m_outerMin) * track.Width);
                g.FillRectangle(SystemBrushes.ControlLight, innerLeft, track.Top + 2, Math.Max(1, innerRight - innerLeft), track.Height - 4);
                int pos = track.Left + (int)((m_value - m_outerMin) / (m_outerMax - m_outerMin) * track.Width);
                g.FillRectangle(SystemBrushes.Highlight, pos - 2, track.Top, 4, track.Height);
            }
            g.DrawRectangle(SystemPens.ControlDark, track.Left, track.Top, track.Width - 1, track.Height - 1);
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                if (ShowSliderValue)
                {
                    // The text uses the current culture with at most two decimals: 3.14159 shows
                    // as 3.14.
                    g.DrawString(m_value.ToString("0.##", CultureInfo.CurrentCulture), Font, SystemBrushes.ControlText, track, format);
                }
                if (ShowLimits)
                {
                    // One StringFormat is reused, with its alignment moved so the inner minimum
                    // sits at the left edge and the inner maximum at the right.
                    format.Alignment = StringAlignment.Near;
                    g.DrawString(m_innerMin.ToString("0.##", CultureInfo.CurrentCulture), Font, SystemBrushes.GrayText, track, format);
                    format.Alignment = StringAlignment.Far;
                    g.DrawString(m_innerMax.ToString("0.##", CultureInfo.CurrentCulture), Font, SystemBrushes.GrayText, track, format);
                }
            }
        }
    }
}
