// Stand-in for the simulation host: internal helpers of its station API.
using ABB.Robotics.RobotStudio.Stations;

namespace RobotStudio.API.Internal
{
    public static class StationsHelper
    {
        /// <summary>The data-recorder signal of a controller's motion value <paramref name="signalNumber"/> for an axis of a mechanical unit.</summary>
        public static DataRecorderSignal GetMotionSignal(RsIrc5Controller controller, string mechanicalUnit, int axis, int signalNumber, DataRecorderSignalInfo info, string unit)
        {
            return new DataRecorderSignal(controller.SystemId + "/Motion/" + mechanicalUnit + "/" + axis + "/" + signalNumber,
                mechanicalUnit + "_" + signalNumber + "_" + axis, info);
        }
    }
}
