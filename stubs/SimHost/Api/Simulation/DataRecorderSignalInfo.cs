// Stand-in for the simulation host: how a recorded signal's values are typed and read.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class DataRecorderSignalInfo
    {
        public DataRecorderSignalInfo(SignalDataType dataType, SignalInterpolationType interpolation, string sourceTag)
        {
            DataType = dataType;
            Interpolation = interpolation;
            SourceTag = sourceTag;
        }

        public SignalDataType DataType { get; }
        public SignalInterpolationType Interpolation { get; }
        public string SourceTag { get; }
    }
}
