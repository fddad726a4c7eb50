// Stand-in for the pendant's data binding object that names one IO signal of the controller.
namespace ABB.Robotics.DataBinding
{
    public class SignalObject
    {
        public SignalObject(string signalName)
        {
            SignalName = signalName;
        }

        public string SignalName { get; }
    }
}
