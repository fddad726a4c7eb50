// Stand-in for the simulation host's station model: the kind of a mechanism. A serial device is a
// robot arm; a device is a mechanism that is not a robot.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum MechanismType
    {
        Robot, ExternalAxis, TCPPositioner, Device,
        SerialRobot = Robot, RobotArm = Robot, SerialKinematic = Robot, SerialDevice = Robot, ExternalAxes = ExternalAxis,
        TransSerialDevice = Device, TransferDevice = Device
    }
}
