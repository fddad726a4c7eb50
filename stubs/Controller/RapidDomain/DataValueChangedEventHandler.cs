// Stand-in for the robot controller's PC API: handler of a RAPID data value change.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public delegate void DataValueChangedEventHandler(object sender, DataValueChangedEventArgs e);
}
