// Stand-in for the simulation host: handler of a pick in the 3D view.
namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    public delegate void GraphicPickEventHandler(object sender, GraphicPickEventArgs e);
}
