// Stand-in for the simulation host's station model: the kind of a mechanism.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum MechanismType
    {
        Robot, ExternalAxis, TCPPositioner, Device,
        SerialRobot = Robot, RobotArm = Robot, SerialKinematic = Robot, ExternalAxes = ExternalAxis,
        SerialDevice = Device, TransSerialDevice = Device, TransferDevice = Device
    }
}
