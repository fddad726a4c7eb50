// Stand-in for the simulation host: a label and a row (or column) of numeric text boxes.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    public class NumericTextBoxArray : UserControl
    {
        readonly Label label = new Label { Dock = DockStyle.Top, AutoSize = true };
        readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill };
        readonly List<NumericTextBox> boxes = new List<NumericTextBox>();
        ErrorProvider errorProvider;
        bool verticalLayout;
        bool readOnly;

        public NumericTextBoxArray()
        {
            Controls.Add(table);
            Controls.Add(label);
            Height = 44;
            NumTextBoxes = 3;
        }

        public NumericTextBox this[int index] => boxes[index];

        public int NumTextBoxes
        {
            get => boxes.Count;
            set
            {
                while (boxes.Count < value)
                {
                    var box = new NumericTextBox { ShowLabel = false, Dock = DockStyle.Fill, ErrorProviderControl = errorProvider, ReadOnly = readOnly };
                    box.ExpressionErrorString = ExpressionErrorString;
                    box.MinValueErrorString = MinValueErrorString;
                    box.MaxValueErrorString = MaxValueErrorString;
                    boxes.Add(box);
                }
                while (boxes.Count > value)
                {
                    boxes[boxes.Count - 1].Dispose();
                    boxes.RemoveAt(boxes.Count - 1);
                }
                Arrange();
            }
        }

        public bool VerticalLayout
        {
            get => verticalLayout;
            set { verticalLayout = value; Arrange(); }
        }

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

        public BuiltinQuantity LabelQuantity { get; set; }

        public bool ReadOnly
        {
            get => readOnly;
            set { readOnly = value; boxes.ForEach(b => b.ReadOnly = value); }
        }

        public ErrorProvider ErrorProviderControl
        {
            get => errorProvider;
            set { errorProvider = value; boxes.ForEach(b => b.ErrorProviderControl = value); }
        }

        public string ExpressionErrorString { get; set; } = "Invalid expression";
        public string MinValueErrorString { get; set; } = "Value is below minimum";
        public string MaxValueErrorString { get; set; } = "Value exceeds maximum";

        void Arrange()
        {
            table.SuspendLayout();
            table.Controls.Clear();
            table.ColumnStyles.Clear();
            table.RowStyles.Clear();
            table.ColumnCount = verticalLayout ? 1 : System.Math.Max(1, boxes.Count);
            table.RowCount = verticalLayout ? System.Math.Max(1, boxes.Count) : 1;
            for (int i = 0; i < boxes.Count; i++)
            {
                if (verticalLayout) table.Controls.Add(boxes[i], 0, i);
                else
                {
                    table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / boxes.Count));
                    table.Controls.Add(boxes[i], i, 0);
                }
            }
            table.ResumeLayout();
        }
    }
}
