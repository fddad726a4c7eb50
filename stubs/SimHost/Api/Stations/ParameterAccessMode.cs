// Stand-in for the simulation host's station model: the access mode of an instruction parameter.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum ParameterAccessMode
    {
        Read, ReadWrite, ReadWriteReadOnly, WriteRead, Var, Persistent, InOut,
        VAR = Var, PERS = Persistent, INOUT = InOut
    }
}
