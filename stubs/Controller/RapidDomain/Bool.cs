// Stand-in for the robot controller's PC API: RAPID bool.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public struct Bool : IRapidData
    {
        public bool Value;

        public Bool(bool value)
        {
            Value = value;
        }

        public void FillFromString(string value)
        {
            Value = RapidLiteral.ParseBool(value);
        }

        public void FillFromBool(bool value)
        {
            Value = value;
        }

        public bool ToBoolean()
        {
            return Value;
        }

        public override string ToString()
        {
            return RapidLiteral.FormatBool(Value);
        }

        public static implicit operator bool(Bool b)
        {
            return b.Value;
        }
    }
}
