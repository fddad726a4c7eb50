// Stand-in for the simulation host: a physical quantity with its active display unit (mm, degrees).
namespace ABB.Robotics.RobotStudio
{
    public class Quantity
    {
        /// <summary>
        /// Fixed units here; the host follows its unit options.
        /// </summary>
        public static Quantity Length { get; } = new Quantity(BuiltinQuantity.Length, new MeasuringUnit("mm", 0.001, 2));
        public static Quantity Angle { get; } = new Quantity(BuiltinQuantity.Angle, new MeasuringUnit("deg", System.Math.PI / 180.0, 2));
        static readonly Quantity none = new Quantity(BuiltinQuantity.None, new MeasuringUnit(string.Empty, 1.0, 3));

        Quantity(BuiltinQuantity kind, MeasuringUnit unit)
        {
            Kind = kind;
            ActiveMeasuringUnit = unit;
        }

        public BuiltinQuantity Kind { get; }
        public MeasuringUnit ActiveMeasuringUnit { get; }

        public static Quantity GetBuiltinQuantity(BuiltinQuantity quantity)
        {
            switch (quantity)
            {
                case BuiltinQuantity.Length: return Length;
                case BuiltinQuantity.Angle: return Angle;
                default: return none;
            }
        }
    }
}
