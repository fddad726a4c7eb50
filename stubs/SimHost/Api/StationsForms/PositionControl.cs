// Stand-in for the simulation host: an x/y/z position input shown in the active length unit, valued in metres.
using System;
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    public class PositionControl : NumericTextBoxArray
    {
        bool setting;
        bool isValid = true;

        public PositionControl()
        {
            LabelQuantity = BuiltinQuantity.Length;
            for (int i = 0; i < NumTextBoxes; i++)
            {
                NumericTextBox box = this[i];
                box.ValueChanged += (s, e) => { if (!setting) ValueChanged?.Invoke(this, EventArgs.Empty); };
                box.Validated += (s, e) => SetValid(box.Commit());
            }
        }

        public event EventHandler ValueChanged;
        public event EventHandler IsValidChanged;

        /// <summary>The frame the position is shown in; null means world.</summary>
        public RefCoordSys RefCoordSys { get; set; }

        public bool IsValid => isValid;

        public Vector3 Value
        {
            get
            {
                MeasuringUnit unit = Quantity.Length.ActiveMeasuringUnit;
                return new Vector3(unit.ConvertToSI(this[0].Value), unit.ConvertToSI(this[1].Value), unit.ConvertToSI(this[2].Value));
            }
            set
            {
                MeasuringUnit unit = Quantity.Length.ActiveMeasuringUnit;
                setting = true;
                this[0].Value = unit.ConvertFromSI(value.x);
                this[1].Value = unit.ConvertFromSI(value.y);
                this[2].Value = unit.ConvertFromSI(value.z);
                setting = false;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        void SetValid(bool valid)
        {
            if (valid == isValid) return;
            isValid = valid;
            IsValidChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
