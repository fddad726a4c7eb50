/*
 * Implements a repeat button hosted in a SliderEx. A press steps the parent's Value once, then a
 * WinForms timer keeps stepping, first after 300 ms and then every 40 ms, until the mouse is
 * released or the parent enters edit mode. The step size comes from the parent's small, large or
 * fine-tune delta, depending on Shift and on fine-tune mode, and m_bForward picks the sign. Typing
 * a minus sign or a digit hands control to the parent's edit box. Every handler casts Parent to
 * SliderEx, so the button must sit inside one.
 */
using System;
using SWF = System.Windows.Forms;

namespace ProcessPac.UI
{
    internal class SliderButton : SWF.Button
    {
        #region Constructors (1) 

        /// <summary>
        /// Construct SliderButton
        /// </summary>
        public SliderButton()
        {
            // The button never takes focus from a click; OnMouseDown gives focus to the parent
            // instead.
            SetStyle(SWF.ControlStyles.Selectable, false);
            m_Timer = new SWF.Timer();
            m_Timer.Tick += new System.EventHandler(this.TimerEventProcessor);
        }

        #endregion Constructors 

        #region Methods (6)

        private void TimerEventProcessor(Object myObject,
                                             EventArgs myEventArgs)
        {
            SliderEx parent = (SliderEx)Parent;
            if (parent.m_bEditMode)
            {
                m_Timer.Stop();
                return;
            }

            // Example: with Shift held, m_largeDelta is used; in fine-tune mode an m_fineTuneDelta
            // of 0.1 becomes 1.0 with Shift.
            Double delta = (SWF.Control.ModifierKeys & SWF.Keys.Shift) == SWF.Keys.Shift ? parent.m_largeDelta : parent.m_smallDelta;

            if (parent.m_bFineTune)
            {
                delta = (SWF.Control.ModifierKeys & SWF.Keys.Shift) == SWF.Keys.Shift ? parent.m_fineTuneDelta * 10 : parent.m_fineTuneDelta;
            }

            parent.Value += m_bForward ? delta : -delta;

            // The first tick comes after the 300 ms set in OnMouseDown; from then on the timer
            // repeats every 40 ms.
            m_Timer.Interval = 40;
        }

        /// <summary>
        /// Key event handler
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(SWF.KeyEventArgs e)
        {
            if (e.KeyCode == SWF.Keys.Space)
            {
                MoveSlider();
            }

            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(SWF.KeyPressEventArgs e)
        {
            Char keyPressed = e.KeyChar;
            // A minus sign or a digit opens the parent's edit box seeded with that character, so
            // typing starts a new value.
            if (ValidChars.activateChars.IndexOf(keyPressed) != -1)
            {
                ((SliderEx)Parent).DisplayEditBox(keyPressed.ToString());
            }

            base.OnKeyPress(e);
        }

        private void MoveSlider()
        {
            SliderEx parent = (SliderEx)Parent;

            if (parent.m_bEditMode)
            {
                return;
            }
            Double delta = (SWF.Control.ModifierKeys & SWF.Keys.Shift) == SWF.Keys.Shift ? parent.m_largeDelta : parent.m_smallDelta;

            if (parent.m_bFineTune)
            {
                delta = (SWF.Control.ModifierKeys & SWF.Keys.Shift) == SWF.Keys.Shift ? parent.m_fineTuneDelta * 10 : parent.m_fineTuneDelta;
            }

            parent.Value += m_bForward ? delta : -delta;
        }

        /// <summary>
        /// Mouse event handler
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(SWF.MouseEventArgs e)
        {
            // Only presses inside the button's own area start the drag and the repeat timer.
            if (ClientRectangle.Contains(e.X, e.Y))
            {
                m_isDragging = true;
                ((SliderEx)Parent).OnBeginDrag();

                Parent.Focus();

                base.OnMouseDown(e);

                MoveSlider();

                m_Timer.Interval = 300;
                m_Timer.Start();
            }
            else
            {
                base.OnMouseDown(e);
            }
        }

        /// <summary>
        /// Mouse event handler
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(SWF.MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (m_isDragging)
            {
                // The timer is stopped before OnEndDrag so that no further step lands after the
                // drag ends.
                m_Timer.Stop();

                ((SliderEx)Parent).OnEndDrag();
                m_isDragging = false;
            }
        }

        #endregion Methods 

        #region Fields (3) 

        /// <summary>
        /// When m_bForward is true each step adds delta to the parent's Value; when it is false the
        /// step subtracts it.
        /// </summary>
        internal bool m_bForward; private SWF.Timer m_Timer;
        private bool m_isDragging;

        #endregion Fields 
    }
}
