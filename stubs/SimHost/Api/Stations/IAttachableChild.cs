// Stand-in for the simulation host's station model: an object that can be attached to a flange or a part.
namespace ABB.Robotics.RobotStudio.Stations
{
    public interface IAttachableChild
    {
    }
}
