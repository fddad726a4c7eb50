// Stand-in for the robot controller's PC API: a value text that does not fit its RAPID type.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public class RapidDataFormatException : GeneralException
    {
        public RapidDataFormatException(string message) : base(message) { }
    }
}
