// Stand-in for the simulation host: what a screenshot of the 3D view holds.
namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    public enum ScreenshotOptions
    {
        Default,
        SceneOnly
    }
}
