// Stand-in for the robot controller's PC API: RAPID num.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public struct Num : IRapidData
    {
        public double Value;

        public Num(double value)
        {
            Value = value;
        }

        public void FillFromString(string value)
        {
            Value = RapidLiteral.ParseNum(value);
        }

        public override string ToString()
        {
            return RapidLiteral.FormatNum(Value);
        }

        public static implicit operator double(Num num)
        {
            return num.Value;
        }
    }
}
