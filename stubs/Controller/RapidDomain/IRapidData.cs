// Stand-in for the robot controller's PC API: a RAPID value that reads and writes its literal text.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public interface IRapidData
    {
        void FillFromString(string value);

        string ToString();
    }
}
