// Stand-in for the teach pendant's push button: a WinForms button with the pendant's alignment names and states.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ABB.Robotics.Tps.Windows.Forms
{
    public class Button : System.Windows.Forms.Button
    {
        private ContentAlignmentABB _textAlign;

        public new ContentAlignmentABB TextAlign
        {
            get { return _textAlign; }
            set
            {
                _textAlign = value;
                base.TextAlign = value == ContentAlignmentABB.MiddleCenter ? ContentAlignment.MiddleCenter
                    : value == ContentAlignmentABB.MiddleLeft ? ContentAlignment.MiddleLeft : ContentAlignment.TopLeft;
            }
        }

        public int BaseValue { get; set; }

        public bool AllowMultipleStates { get; set; }

        public List<StateObject> States { get; } = new List<StateObject>();

        public BorderStyle BorderStyle { get; set; }
    }
}
