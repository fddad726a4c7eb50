// Stand-in for the robot controller's PC API: a value of a type this library has no class for, kept as its literal text.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public class UserDefined : IRapidData
    {
        private string _text = string.Empty;

        public void FillFromString(string value)
        {
            string t = (value ?? string.Empty).Trim();
            if (t.StartsWith("["))
            {
                RapidLiteral.SplitAggregate(t);
            }
            _text = t;
        }

        public override string ToString()
        {
            return _text;
        }
    }
}
