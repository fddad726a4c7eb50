// Stand-in for the robot controller's PC API: RAPID string (literal form "text", with "" for a quote).
namespace ABB.Robotics.Controllers.RapidDomain
{
    public struct String : IRapidData
    {
        private string _value;

        public String(string value)
        {
            _value = value;
        }

        public string Value
        {
            get { return _value ?? string.Empty; }
            set { _value = value; }
        }

        /// <summary>Takes a quoted literal, or plain text as it is.</summary>
        public void FillFromString(string value)
        {
            _value = RapidLiteral.Unquote(value ?? string.Empty);
        }

        public override string ToString()
        {
            return RapidLiteral.Quote(Value);
        }

        public static implicit operator string(String s)
        {
            return s.Value;
        }
    }
}
