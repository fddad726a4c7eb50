// Stand-in for the teach pendant's number field: a text field whose text is a decimal Value.
using System;
using System.Globalization;

namespace ABB.Robotics.Tps.Windows.Forms
{
    /// <summary>
    /// Typing a number changes Value (and raises ValueChanged); text that is no number leaves Value
    /// as it was.
    /// </summary>
    public class NumEditor : TextBox
    {
        private decimal _value;

        public NumEditor()
        {
            Text = "0";
        }

        public decimal Minimum { get; set; }

        public decimal Maximum { get; set; }

        public decimal Value
        {
            get { return _value; }
            set { Text = value.ToString(CultureInfo.CurrentCulture); }
        }

        public event EventHandler ValueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            decimal value;
            if (decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out value) && value != _value)
            {
                _value = value;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
