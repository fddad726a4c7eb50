// Stand-in for the simulation host's station model: a text label placed in the station.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class Markup : GraphicComponent
    {
        public string Text { get; set; } = "";
    }
}
