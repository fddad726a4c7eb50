// Stand-in for the simulation host's station model: an object holding graphic components.
namespace ABB.Robotics.RobotStudio.Stations
{
    public interface IHasGraphicComponents
    {
        ProjectObjectCollection<GraphicComponent> GraphicComponents { get; }
    }
}
