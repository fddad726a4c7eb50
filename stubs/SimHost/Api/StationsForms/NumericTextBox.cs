// Stand-in for the simulation host: a labelled text box that holds a number, checked against its limits.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    public class NumericTextBox : UserControl
    {
        readonly Label label = new Label { Dock = DockStyle.Top, AutoSize = true };
        readonly TextBox box = new TextBox { Dock = DockStyle.Top };
        double value;

        public NumericTextBox()
        {
            Controls.Add(box);
            Controls.Add(label);
            Height = 40;
            box.Text = Format(value);
            box.Validating += (s, e) => Commit();
            box.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Commit(); };
        }

        public event EventHandler ValueChanged;

        public ErrorProvider ErrorProviderControl { get; set; }
        public string ExpressionErrorString { get; set; } = "Invalid expression";
        public string MinValueErrorString { get; set; } = "Value is below minimum";
        public string MaxValueErrorString { get; set; } = "Value exceeds maximum";
        public double MinValue { get; set; } = double.MinValue;
        public double MaxValue { get; set; } = double.MaxValue;
        public double StepSize { get; set; } = 1.0;
        public BuiltinQuantity Quantity { get; set; }

        /// <summary>True once the user has typed a value.</summary>
        public bool UserEdited { get; set; }

        public string LabelText
        {
            get => label.Text;
            set => label.Text = value;
        }

        public bool ShowLabel
        {
            get => label.Visible;
            set => label.Visible = value;
        }

        public bool ReadOnly
        {
            get => box.ReadOnly;
            set => box.ReadOnly = value;
        }

        public override string Text
        {
            get => box.Text;
            set => box.Text = value;
        }

        public double Value
        {
            get => value;
            set
            {
                box.Text = Format(value);
                if (this.value == value) return;
                this.value = value;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        static string Format(double v) => v.ToString("0.###", CultureInfo.CurrentCulture);

        /// <summary>Takes the typed text as the value when it is a number within the limits; else shows the error.</summary>
        public bool Commit()
        {
            string error = null;
            if (!double.TryParse(box.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out double v)
                && !double.TryParse(box.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                error = ExpressionErrorString;
            else if (v < MinValue) error = MinValueErrorString;
            else if (v > MaxValue) error = MaxValueErrorString;
            ErrorProviderControl?.SetError(box, error ?? string.Empty);
            if (error != null) return false;
            if (v != value) UserEdited = true;
            Value = v;
            return true;
        }
    }
}
