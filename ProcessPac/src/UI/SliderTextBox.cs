/*
 * Provides the text box a SliderEx uses for typed values. Enter, Return and Escape are caught in
 * PreProcessMessage before the TextBox sees them: each sets the parent's m_bAutoFocus and moves
 * focus to the grandparent, which ends editing, and Escape also sets m_bCancelled. Up and Down
 * move to another tab stop around the parent. Key presses are limited to ValidChars.validateChars,
 * with Backspace let through, and gaining focus selects all the text.
 */
using System;
using Drawing = System.Drawing;
using SWF = System.Windows.Forms;

namespace ProcessPac.UI
{
    internal class SliderTextBox : SWF.TextBox
    {
        #region Constructors (1) 

        public SliderTextBox()
        {
            m_bCancelled = false;
            m_bPressedBackKey = false;
            m_errorProvider = new SWF.ErrorProvider();
        }

        #endregion Constructors 

        #region Methods (5)

        // Public Methods (1) 

        public override bool PreProcessMessage(ref SWF.Message msg)
        {


            if (msg.Msg == WM_KEYDOWN)
            {
                if (((SWF.Keys)(int)msg.WParam == SWF.Keys.Enter) ||
                    ((SWF.Keys)(int)msg.WParam == SWF.Keys.Return))
                {
                    ((SliderEx)Parent).m_bAutoFocus = true;
                    Parent.Parent.Focus();
                    // Returning true marks the key as handled, so the TextBox never processes it.
                    return true;
                }
                if ((SWF.Keys)(int)msg.WParam == SWF.Keys.Escape)
                {
                    m_bCancelled = true;
                    ((SliderEx)Parent).m_bAutoFocus = true;
                    Parent.Parent.Focus();
                    return true;
                }
            }
            return base.PreProcessMessage(ref msg);
        }

        // Protected Methods (4) 

        /// <summary>
        /// Key event handler for Edit Control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(SWF.KeyEventArgs e)
        {
            if (e.KeyCode == SWF.Keys.Down || e.KeyCode == SWF.Keys.Up)
            {
                // Down moves forward and Up moves backward, only among tab stops, not into nested
                // children, wrapping at the ends.
                Parent.Parent.SelectNextControl(Parent,
                                                       e.KeyCode == SWF.Keys.Down,
                                                       true,
                                                       false,
                                                       true);
            }

            base.OnKeyDown(e);

            if (e.KeyCode == SWF.Keys.Back)
            {
                // The flag is set here, before KeyPress, so the backspace character that follows
                // is not rejected there.
                m_bPressedBackKey = true;
            }
        }

        /// <summary>
        /// Key event handler for Edit Control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyUp(SWF.KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Event handler upon receiving focus for the edit control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);

            Select(0, Text.Length);
        }

        protected override void OnKeyPress(SWF.KeyPressEventArgs e)
        {
            Char keyPressed = e.KeyChar;
            // The backspace character is not in validateChars; the flag lets it through once and
            // is cleared on every key press.
            if (ValidChars.validateChars.IndexOf(keyPressed) == -1 && !m_bPressedBackKey)
            {
                e.Handled = true;
            }
            m_bPressedBackKey = false;

            base.OnKeyPress(e);
        }

        #endregion Methods 

        #region Fields (3) 

        /// <summary>
        /// Windows message id for a key-down message.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;

        public bool m_bCancelled; public SWF.ErrorProvider m_errorProvider;
        private bool m_bPressedBackKey;

        #endregion Fields 
    }
}
