// Stand-in for the simulation host: the data-recorder signals that the station's controllers offer.
using System;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class ControllerDataRecorderSignals
    {
        static readonly DataRecorderSignalInfo real = new DataRecorderSignalInfo(SignalDataType.Real, SignalInterpolationType.PiecewiceConstant, BuiltInControllerSourceSignals.MotionSignalTag);

        static DataRecorderSignal Signal(Guid systemId, string path, string name) =>
            new DataRecorderSignal(systemId + "/" + path, name, real);

        public DataRecorderSignal GetMotionSignal(Guid systemId, string mechanicalUnit, BuiltInDataRecorderMotionSignal signal) =>
            Signal(systemId, "Motion/" + mechanicalUnit + "/" + signal, signal.ToString());

        public DataRecorderSignal GetJointSignalByMechanicalUnit(Guid systemId, string mechanicalUnit, int axis) =>
            Signal(systemId, "Joint/" + mechanicalUnit + "/" + axis, mechanicalUnit + "_J" + axis);

        public DataRecorderSignal GetEventLogSignal(Guid systemId, int domain) =>
            Signal(systemId, "EventLog/" + domain, "EventLog");

        public DataRecorderSignal GetIOSignal(Guid systemId, string signalName) =>
            Signal(systemId, "IO/" + signalName, signalName);
    }
}
