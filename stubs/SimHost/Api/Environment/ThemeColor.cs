// Stand-in for the simulation host: named colours of the active theme.
namespace ABB.Robotics.RobotStudio.Environment
{
    public enum ThemeColor
    {
        MainWindowBackground1,
        SeparatorColor
    }
}
